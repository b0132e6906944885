// Stand-in for the GeoCoding library's GoogleAddress: a geocoding match and its coordinates.
namespace GeoCoding.Google
{
    public class GoogleAddress
    {
        public GoogleAddress(Location coordinates)
        {
            Coordinates = coordinates;
        }

        public Location Coordinates { get; private set; }
    }
}
