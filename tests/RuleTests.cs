/*
 * Unit tests that pin the library's numeric rules. They cover how an RCP image and its JSON
 * descriptor turn a coordinate into a pixel and a scaled value, how the altitude codec maps
 * heights to colours, how rounding treats ties, where a coordinate's DTM3 tile corner and file
 * name fall, and which edges a GeoRect counts as inside.
 */
using System.Drawing;
using System.IO;
using RdmTools.Lib.Codecs;
using RdmTools.Lib.GeoData;
using RdmTools.Lib.Helpers;
using RdmTools.Lib.PosEncoder;
using RdmTools.Lib.Types;
using Xunit;

namespace RdmTools.Lib.Tests
{
    public class RuleTests
    {
        [Fact]
        public void RcpValueIsRawTimesScalePlusOffsetWithNegativeLongitudeWrapped()
        {
            var dir = Path.Combine(Path.GetTempPath(), "rdmtools-" + System.Guid.NewGuid());
            System.IO.Directory.CreateDirectory(dir);
            var png = Path.Combine(dir, "rcp.png");
            var json = Path.Combine(dir, "rcp.json");
            // A 36 by 18 image at 10 degrees per pixel spans the globe; green holds raw / 256 and
            // blue raw % 256, so raw 435 at (35, 4) is green 1, blue 179.
            using (var image = new Bitmap(36, 18))
            {
                // Each pixel holds raw = x + 100*y, so a wrong row or column gives another value.
                for (int y = 0; y < 18; y++)
                    for (int x = 0; x < 36; x++)
                        image.SetPixel(x, y, Color.FromArgb(255, 0, (x + 100 * y) / 256, (x + 100 * y) % 256));
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Column comes from longitude scale 10, row from latitude scale -10 with offset 90,
            // and the value is raw * 0.5 - 20; the second assertion shows fractions drop, so 75 N,
            // 25 E is row 1, column 2.
            File.WriteAllText(json, "{\"longitude\": {\"scale\": 10, \"offset\": 0}, \"latitude\": {\"scale\": -10, \"offset\": 90}," +
                                    " \"data\": {\"scale\": 0.5, \"offset\": -20}, \"image\": {\"width\": 36, \"height\": 18}}");

            var rcp = new RcpGeoData(png, json);
            try
            {
                // Lon -10 wraps to 350, column 35; lat 45 is row 4.
                Assert.Equal((35 + 400) * 0.5 - 20, (double)rcp.GetData(new LatLon(45, -10)), 9);
                Assert.Equal((2 + 100) * 0.5 - 20, (double)rcp.GetData(new LatLon(75, 25)), 9);
            }
            finally
            {
                rcp.Dispose();
            }
        }

        [Fact]
        public void AltitudeCodecRoundTripsAndMarksHeightsBelowMinus500Red()
        {
            var codec = new DefaultAltitudeCodec();

            // Pins one exact colour, so a change of encoding fails here even if round trips still
            // pass.
            Assert.Equal(Color.FromArgb(255, 0, 2, 88), codec.Encode(100));
            foreach (var height in new[] { -500, 0, 100, 8848, 70000 })
                Assert.Equal(height, codec.Decode(codec.Encode(height)));

            // -501, just below the lowest round-tripped height, becomes pure red, which decodes to
            // -999.
            Assert.Equal(Color.Red.ToArgb(), codec.Encode(-501).ToArgb());
            Assert.Equal(-999, codec.Decode(codec.Encode(-501)));
        }

        [Fact]
        public void RoundUsesAPrecisionMultiplierWithTiesToEven()
        {
            var math = new MathHelper();

            Assert.Equal(1.23, math.Round(1.2345, 100));
            // 1.25 * 10 is 12.5, a tie, which goes to the even 12, giving 1.2 rather than 1.3.
            Assert.Equal(1.2, math.Round(1.25, 10));
        }

        /// <summary>
        /// Latitude corners sit on odd degrees with the boundary half a degree above them (43.4
        /// gives 41, 43.5 gives 43). From 59.5 N, 11.3 E gives a longitude corner of 10 instead of
        /// 9. Names pad to two digits and keep the sign.
        /// </summary>
        [Theory]
        [InlineData(44.2, 10.3, 43, 9, "dtm3_43_09")]
        [InlineData(43.5, 11.5, 43, 11, "dtm3_43_11")]
        [InlineData(43.4, 11.4, 41, 9, "dtm3_41_09")]
        [InlineData(59.4, 11.3, 57, 9, "dtm3_57_09")]
        [InlineData(59.5, 11.3, 59, 10, "dtm3_59_10")]
        [InlineData(-10.2, -20.7, -11, -23, "dtm3_-11_-23")]
        [InlineData(0.2, 0.2, -1, -1, "dtm3_-1_-1")]
        public void TileCornerSnapsToOddDegreesAndNamesTheFile(double lat, double lon, double cornerLat, double cornerLon, string name)
        {
            var corner = Dtm3PositionEncoder.GetDtm3FileTopLeft(new LatLon(lat, lon));

            Assert.Equal(cornerLat, corner.Lat);
            Assert.Equal(cornerLon, corner.Lon);
            Assert.Equal(name, Dtm3PositionEncoder.GetDtm3Filename(new LatLon(lat, lon)));
        }

        [Fact]
        public void RectIncludesLowerEdgesAndExcludesUpperEdges()
        {
            var rect = new GeoRect(new LatLon(43, 9), new LatLon(46, 12));

            Assert.True(rect.Inside(new LatLon(43, 9)));
            Assert.True(rect.Inside(new LatLon(45.999, 11.999)));
            Assert.False(rect.Inside(new LatLon(46, 10)));
            Assert.False(rect.Inside(new LatLon(44, 12)));
            Assert.False(rect.Inside(new LatLon(42.999, 10)));
            Assert.False(rect.Inside(new LatLon(44, 8.999)));
        }
    }
}
