// Stand-in for the GeoCoding library's GoogleGeoCoder, a client of Google's web geocoding service: the service is
// not reached from here, so an address finds no places.
using System.Collections.Generic;

namespace GeoCoding.Google
{
    public class GoogleGeoCoder
    {
        public IEnumerable<GoogleAddress> GeoCode(string address)
        {
            return new GoogleAddress[0];
        }
    }
}
