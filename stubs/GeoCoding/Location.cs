// Stand-in for the GeoCoding library: a plain latitude/longitude location.
namespace GeoCoding
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; private set; }
        public double Longitude { get; private set; }
    }
}
