// Stand-in for the GeoCoding library's GoogleGeoCoder (a web geocoding service): it reaches no service,
// so an address finds no match.
using System.Collections.Generic;

namespace GeoCoding.Google
{
    public class GoogleGeoCoder
    {
        public IEnumerable<GoogleAddress> Geocode(string address)
        {
            return new GoogleAddress[0];
        }
    }
}
