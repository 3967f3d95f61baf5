/*
 * Holds a latitude and longitude as doubles with no range checks, so any value is accepted and
 * both read 0 until set.
 */
namespace GALNONIX.Logbooks.Log4OM2.Config
{
    public class StationCoordinates
    {
        private double _latitude;
        private double _longitude;

        public StationCoordinates()
        {
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }
    }
}
