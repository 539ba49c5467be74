/*
 * Immutable coordinate rectangle with a half-open containment test: the TopLeft corner is included
 * and the BottomRight edge excluded.
 */
namespace RdmTools.Lib.Types
{
    public struct GeoRect
    {
        private readonly LatLon _topLeft;
        private readonly LatLon _bottomRight;

        public GeoRect(LatLon topLeft, LatLon bottomRight)
        {
            _topLeft = topLeft;
            _bottomRight = bottomRight;
        }

        public LatLon TopLeft => _topLeft;

        public LatLon BottomRight => _bottomRight;

        public bool Inside(LatLon other)
        {
            // Expects TopLeft to hold the smaller latitude and longitude; a point on the
            // BottomRight latitude or longitude is outside, e.g. (48, 6) lies outside
            // (45,5)-(48,8).
            return (_topLeft.Lat <= other.Lat && _topLeft.Lon <= other.Lon && _bottomRight.Lat > other.Lat && _bottomRight.Lon > other.Lon);
        }

        public override string ToString()
        {
            return $"Rect[({TopLeft.Lat}, {TopLeft.Lon})-({BottomRight.Lat}, {BottomRight.Lon})]";
        }
    }
}
