/*
 * Looks up a sample for any coordinate by picking the DTM3 tile PNG that covers it in a data
 * directory. GetDataFile builds the path from Dtm3PositionEncoder's naming, and GetData opens that
 * tile as a Dtm3GeoData for a single read and then disposes it, so each call reopens the file.
 */
using System;
using System.IO;
using RdmTools.Lib.Types;
using RdmTools.Lib.Helpers;
using RdmTools.Lib.PosEncoder;


namespace RdmTools.Lib.GeoData
{
    public class Dtm3Grid : IGeoDataProvider
    {
        readonly string _dataPath;
        readonly string _prefix;

        public Dtm3Grid(string dataPath, string prefix="dtm3_")
        {
            // Uses the retrying helper, so with its defaults a missing directory waits about 15
            // seconds before the exception.
            if (!Helpers.Directory.Exists(dataPath))
                throw new ArgumentException("Data path does not exist: "+dataPath);

            _dataPath = dataPath;
            _prefix = prefix;
        }

        public bool HasFileFor(LatLon coords)
        {
            return File.Exists(GetDataFile(coords));
        }

        public object GetData(LatLon coords)
        {
            var topLeft = Dtm3PositionEncoder.GetDtm3FileTopLeft(coords);
            var fn = GetDataFile(coords);

            if (!File.Exists(fn))
                return -999;

            var geoData = new Dtm3GeoData(fn, topLeft);
            try
            {
                return geoData.GetData(coords);
            }
            finally
            {
                geoData.Dispose();
            }
        }

        public string GetDataFile(LatLon coords)
        {
            var geoFilename = Dtm3PositionEncoder.GetDtm3Filename(coords, _prefix);
            // E.g. path "data" and coordinate (46.2, 6.3) give "data/dtm3_45_05.png".
            return _dataPath + @"/" + geoFilename + @".png";
        }

    }
}
