// Stand-in for the GeoCoding library's GoogleAddress: a place found for an address, with its coordinates.
namespace GeoCoding.Google
{
    public class GoogleAddress
    {
        public GoogleAddress(string formattedAddress, Location coordinates)
        {
            FormattedAddress = formattedAddress;
            Coordinates = coordinates;
        }

        public string FormattedAddress { get; private set; }

        public Location Coordinates { get; private set; }
    }
}
