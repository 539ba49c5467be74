/*
 * Maps coordinates onto a regular grid image by a linear scale and offset per axis, wrapping
 * longitude columns around the image width.
 */
using System.Drawing;
using RdmTools.Lib.Types;

namespace RdmTools.Lib.PosEncoder
{
    public class RcpPositionEncoder : IPositionEncoder
    {
        private double _scaleLat;
        private double _scaleLon;
        private double _offsetLat;
        private double _offsetLon;
        private int _imageWidth;

        public RcpPositionEncoder(double scaleLat, double scaleLon, double offsetLat, double offsetLon, int imageWidth)
        {
            _scaleLat = scaleLat;
            _scaleLon = scaleLon;
            _offsetLat = offsetLat;
            _offsetLon = offsetLon;
            _imageWidth = imageWidth;
        }


        public Point EncodePosition(LatLon coords)
        {
            double lat = coords.Lat;
            double lon = coords.Lon;

            // E.g. -10 becomes 350; with offset 0 and scale 0.25 the column is 1400, which % 1440
            // leaves at 1400 for a 1440-wide image.
            while (lon < 0) // normalize to 0-360 degrees if needed
            {
                lon = lon + 360;
            }

            // The cast truncates toward zero before the modulo, and C# % keeps the sign, so a
            // longitude below the offset yields a negative column.
            var x = (int)((lon - _offsetLon) / _scaleLon) % _imageWidth;
            var y = (int)((lat - _offsetLat) / _scaleLat);

            return new Point(x, y);
        }


    }
}
