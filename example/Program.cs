/*
 * Command-line front end that picks one of four actions from its first argument and an exact
 * argument count. It can convert a raw DTM3 file to PNG and print its size and value range, look
 * up a height through a tile directory, print a window of heights from one PNG tile, or print an
 * RCP value rounded to two decimals. A wrong command or count prints the usage line and returns 1.
 * An ArgumentException from an action prints its message and returns 1, and success returns 0.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using RdmTools.Lib.GeoData;
using RdmTools.Lib.Helpers;
using RdmTools.Lib.PosEncoder;
using RdmTools.Lib.Rdm;
using RdmTools.Lib.Types;

namespace Example
{
    public static class Program
    {
        private const string Usage =
            "usage: Example.exe export RAW PNG | height DIR LAT LON | window PNG LAT LON WIDTH HEIGHT | rcp PNG JSON LAT LON";

        public static int Main(string[] args)
        {
            // Parsing and printing below use the current culture, so this makes "45.5" read as
            // forty-five and a half on every machine.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // No arguments gives an empty command, which matches no branch and ends at the usage
            // line.
            var command = args.Length > 0 ? args[0] : "";
            try
            {
                if (command == "export" && args.Length == 3)
                    Export(args[1], args[2]);
                else if (command == "height" && args.Length == 4)
                    Height(args[1], Coords(args[2], args[3]));
                else if (command == "window" && args.Length == 6)
                    Window(args[1], Coords(args[2], args[3]), int.Parse(args[4]), int.Parse(args[5]));
                else if (command == "rcp" && args.Length == 5)
                    Rcp(args[1], args[2], Coords(args[3], args[4]));
                else
                {
                    Console.WriteLine(Usage);
                    return 1;
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
            return 0;
        }

        private static LatLon Coords(string lat, string lon) => new LatLon(double.Parse(lat), double.Parse(lon));

        private static void Export(string raw, string png)
        {
            var file = new Dtm3File(raw);
            file.Export(png);
            // Data is indexed [x, y], so dimension 0 is the width and dimension 1 the height.
            Console.WriteLine($"width {file.Data.GetLength(0)}, height {file.Data.GetLength(1)}, " +
                              $"min {file.MinValue}, max {file.MaxValue}");
        }

        private static void Height(string dir, LatLon coords)
        {
            var grid = new Dtm3Grid(dir);
            Console.WriteLine($"file {grid.GetDataFile(coords)}, present {grid.HasFileFor(coords)}");
            Console.WriteLine($"height {grid.GetData(coords)}");
        }

        private static void Window(string png, LatLon coords, int width, int height)
        {
            // The corner is derived from the same coordinate, so PNG must be the tile that covers
            // that coordinate.
            var geoData = new Dtm3GeoData(png, Dtm3PositionEncoder.GetDtm3FileTopLeft(coords));
            try
            {
                var grid = geoData.GetGrid(coords, width, height);
                for (int y = 0; y < height; y++)
                    Console.WriteLine(string.Join(" ", Enumerable.Range(0, width).Select(x => grid[x, y])));
            }
            finally
            {
                geoData.Dispose();
            }
        }

        private static void Rcp(string png, string json, LatLon coords)
        {
            var rcp = new RcpGeoData(png, json);
            try
            {
                // Multiplier 100 keeps two decimals, so a value of 1.2345 prints as 1.23.
                Console.WriteLine($"value {new MathHelper().Round((double)rcp.GetData(coords), 100)}");
            }
            finally
            {
                rcp.Dispose();
            }
        }
    }
}
