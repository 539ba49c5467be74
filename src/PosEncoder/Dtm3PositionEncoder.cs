/*
 * Maps coordinates to pixel positions inside one 3-degree DTM3 tile, and derives which tile and
 * file name cover a coordinate. Tile rows are a fixed 3601 pixels high, while the column count
 * shrinks with the cosine of the tile's latitude. Tile origins step by 2 degrees while each tile
 * spans 3, so neighbouring tiles overlap.
 */
using System;
using System.Drawing;
using RdmTools.Lib.Types;

namespace RdmTools.Lib.PosEncoder
{
    public class Dtm3PositionEncoder : IPositionEncoder
    {
        private const int Degrees = 3;
        public const int TileHeight = 3601;
        readonly GeoRect _bounds;

        public Dtm3PositionEncoder(LatLon topLeft)
        {
            // The rectangle spans 3 degrees in both latitude and longitude from the anchor.
            _bounds = new GeoRect(topLeft, topLeft + Degrees);
        }

        public int test { get; }

        /// <summary>
        /// E.g. anchor latitude 45: cos(46/57.296) ≈ 0.6946, and 3601 * 0.6946 truncates to 2501
        /// columns.
        /// </summary>
        public int TileWidth => (int)Math.Truncate(TileHeight * Math.Cos((_bounds.TopLeft.Lat + 1) / 57.296));

        public Point EncodePosition(LatLon coords)
        {
            if (!_bounds.Inside(coords))
                throw new ArgumentException(
                    $"Coordinates {coords} are not inside bounds {_bounds}");

            var x = ((coords.Lon - _bounds.TopLeft.Lon) / Degrees) * TileWidth;
            // Rows grow with latitude from the anchor: anchor (45,5) and point (46.5,6.5) give x =
            // 0.5*2501 = 1250 and y = 0.5*3601 = 1800.
            var y = ((coords.Lat - _bounds.TopLeft.Lat) / Degrees) * TileHeight;

            return new Point((int)x, (int)y);
        }

        public static LatLon GetDtm3FileTopLeft(LatLon coords)
        {
            // Always yields an odd integer origin; e.g. latitude 46.2 gives floor(46.7/2) = 23, so
            // 45, and longitude 6.3 gives 5.
            var lat = 2 * Math.Floor((coords.Lat + 0.5) / 2) - 1;
            var lon = 2 * Math.Floor((coords.Lon + 0.5) / 2) - 1;
            // From latitude 59.5 upward the longitude origin steps by one degree instead:
            // floor(lon) - 1.
            if (coords.Lat >= 59.5)
                lon = Math.Floor(coords.Lon) - 1;
            return new LatLon(lat, lon);
        }

        public static string GetDtm3Filename(LatLon coords, string prefix="dtm3_")
        {
            var topLeft = GetDtm3FileTopLeft(coords);
            // Non-negative values are zero-padded to two digits and negatives written as they are:
            // (45,5) gives "dtm3_45_05", (-3,-7) gives "dtm3_-3_-7".
            var lat = topLeft.Lat < 0 ? $"{topLeft.Lat:0}" : $"{topLeft.Lat:00}";
            var lon = topLeft.Lon < 0 ? $"{topLeft.Lon:0}" : $"{topLeft.Lon:00}";
            return prefix + lat + @"_" + lon;
        }

    }
}
