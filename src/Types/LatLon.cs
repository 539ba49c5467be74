/*
 * Mutable latitude/longitude value type with component-wise arithmetic; as a struct it is copied
 * on assignment, so GeoRect and the encoders work on their own copies.
 */
namespace RdmTools.Lib.Types
{
    public struct LatLon
    {
        public double Lat, Lon;

        public LatLon(double lat, double lon)
        {
            Lat = lat;
            Lon = lon;
        }

        /// <summary>
        /// Adds the same amount to both components; Dtm3PositionEncoder uses this to turn a tile
        /// anchor into its far corner, e.g. (45,5) + 3 = (48,8).
        /// </summary>
        public static LatLon operator +(LatLon a, float val)
        {
            return new LatLon(a.Lat + val, a.Lon + val);
        }
        public static LatLon operator -(LatLon a, float val)
        {
            return new LatLon(a.Lat - val, a.Lon - val);
        }
        /// <summary>
        /// Sum and difference of two points work component by component.
        /// </summary>
        public static LatLon operator +(LatLon a, LatLon b)
        {
            return new LatLon(a.Lat + b.Lat, a.Lon + b.Lon);
        }
        public static LatLon operator -(LatLon a, LatLon b)
        {
            return new LatLon(a.Lat - b.Lat, a.Lon - b.Lon);
        }

        public override string ToString()
        {
            return $"LatLon[{Lat}, {Lon}]";
        }
    }
}
