/*
 * Tests for DTM3 raw files, their PNG export and lookups by coordinate. A class fixture, built
 * once for TileTests, writes a 376 by 3601 raw tile of synthetic samples into a fresh temp
 * directory and exports it to a PNG named for its coordinate. Tests read that tile or write their
 * own small raw files in the same directory. They check that exported pixels decode to the
 * samples, min and max, refusal of a raw size that fits no grid, grid lookups with -999 where no
 * tile is, and the value and centred window read from one PNG.
 */
using System;
using System.Drawing;
using System.IO;
using RdmTools.Lib.Codecs;
using RdmTools.Lib.GeoData;
using RdmTools.Lib.PosEncoder;
using RdmTools.Lib.Rdm;
using RdmTools.Lib.Types;
using Xunit;

namespace RdmTools.Lib.Tests
{
    /// <summary>
    /// One exported DTM3 tile at 83 N, 9 E (376 columns by 3601 rows), shared by the tile tests.
    /// </summary>
    public class TileFixture
    {
        public static readonly LatLon TopLeft = new LatLon(83, 9);
        /// <summary>A coordinate in the tile, at pixel (188, 1200).</summary>
        public static readonly LatLon Coords = new LatLon(84, 10.5);
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "rdmtools-" + Guid.NewGuid());
        public readonly string Png;

        /// <summary>
        /// Samples step by 50 along x and cycle over y; (188, 1200) gives 9000, and the lowest,
        /// -400, stays above the -500 below which the codec writes red.
        /// </summary>
        public static short Sample(int x, int y) => (short)(x * 50 + y % 50 - 400);

        public TileFixture()
        {
            System.IO.Directory.CreateDirectory(Dir);
            var raw = WriteRaw(Dir, 376, 3601, Sample);
            // Named after Coords, so Dtm3Grid can find the tile from the coordinate alone.
            Png = Path.Combine(Dir, Dtm3PositionEncoder.GetDtm3Filename(Coords) + ".png");
            new Dtm3File(raw).Export(Png);
        }

        /// <summary>
        /// Samples go row by row, x inner, as little-endian shorts from BinaryWriter; extraBytes
        /// appends zero bytes so the size fits no grid, and zero appends nothing.
        /// </summary>
        public static string WriteRaw(string dir, int columns, int rows, Func<int, int, short> sample, int extraBytes = 0)
        {
            var path = Path.Combine(dir, Guid.NewGuid() + ".raw");
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                for (int y = 0; y < rows; y++)
                    for (int x = 0; x < columns; x++)
                        writer.Write(sample(x, y));
                writer.Write(new byte[extraBytes]);
            }
            return path;
        }
    }

    public class TileTests : IClassFixture<TileFixture>
    {
        private readonly TileFixture _tile;

        public TileTests(TileFixture tile)
        {
            _tile = tile;
        }

        [Fact]
        public void ExportWritesPixelsThatDecodeToTheSamples()
        {
            // Values run from -400 at (0, 0) to 5200 at (2, 3600), all within what the codec
            // round-trips.
            var raw = TileFixture.WriteRaw(_tile.Dir, 3, 3601, (x, y) => (short)(x * 1000 + y - 400));
            var png = Path.Combine(_tile.Dir, "small.png");
            var file = new Dtm3File(raw);
            file.Export(png);

            var codec = new DefaultAltitudeCodec();
            using (var image = new Bitmap(png))
            {
                Assert.Equal(3, image.Width);
                Assert.Equal(3601, image.Height);
                for (int y = 0; y < 3601; y++)
                    for (int x = 0; x < 3; x++)
                        Assert.Equal(x * 1000 + y - 400, codec.Decode(image.GetPixel(x, y)));
            }
        }

        [Fact]
        public void MinAndMaxAreTheLowestAndHighestSample()
        {
            // y % 1000 spans 0 to 999, so min and max sit 999 apart, checked on both sides of
            // zero.
            var positive = new Dtm3File(TileFixture.WriteRaw(_tile.Dir, 3, 3601, (x, y) => (short)(1234 + y % 1000)));
            Assert.Equal(1234, positive.MinValue);
            Assert.Equal(2233, positive.MaxValue);

            var negative = new Dtm3File(TileFixture.WriteRaw(_tile.Dir, 3, 3601, (x, y) => (short)(-1234 - y % 1000)));
            Assert.Equal(-2233, negative.MinValue);
            Assert.Equal(-1234, negative.MaxValue);
        }

        [Fact]
        public void RawFileWhoseSizeFitsNoGridIsRefused()
        {
            // Two extra bytes make 10804 samples, one more than 3 by 3601.
            var raw = TileFixture.WriteRaw(_tile.Dir, 3, 3601, (x, y) => 1, extraBytes: 2);
            Assert.Throws<ArgumentException>(() => new Dtm3File(raw));
        }

        [Fact]
        public void GridGivesTheSampleFromTheTileNamedForTheCoordinate()
        {
            var grid = new Dtm3Grid(_tile.Dir);

            Assert.True(grid.HasFileFor(TileFixture.Coords));
            Assert.Equal((int)TileFixture.Sample(188, 1200), grid.GetData(TileFixture.Coords));
        }

        [Fact]
        public void GridGivesMinus999WhereNoTileIs()
        {
            var grid = new Dtm3Grid(_tile.Dir);
            var coords = new LatLon(30, 10.5);

            Assert.False(grid.HasFileFor(coords));
            Assert.Equal(-999, grid.GetData(coords));
        }

        [Fact]
        public void TileGivesValueAndCentredWindow()
        {
            var geoData = new Dtm3GeoData(_tile.Png, TileFixture.TopLeft);
            try
            {
                Assert.Equal((int)TileFixture.Sample(188, 1200), geoData.GetData(TileFixture.Coords));

                // A 3 by 2 window centred on (188, 1200) starts at (187, 1199), one pixel left and
                // one up.
                var window = geoData.GetGrid(TileFixture.Coords, 3, 2);
                Assert.Equal(3, window.GetLength(0));
                Assert.Equal(2, window.GetLength(1));
                for (int x = 0; x < 3; x++)
                    for (int y = 0; y < 2; y++)
                        Assert.Equal((int)TileFixture.Sample(187 + x, 1199 + y), window[x, y]);

                // 86 N lies outside this tile, whose corner is 83 N, so reading it throws.
                Assert.Throws<ArgumentException>(() => geoData.GetData(new LatLon(86, 10.5)));

                // A file that is not an image is released when the constructor throws.
                var notImage = Path.Combine(_tile.Dir, "not-image.png");
                File.WriteAllText(notImage, "not an image");
                Assert.Throws<ArgumentException>(() => new Dtm3GeoData(notImage, TileFixture.TopLeft));
                File.Open(notImage, FileMode.Open, FileAccess.Write).Dispose();
            }
            finally
            {
                geoData.Dispose();
            }
        }
    }
}
