/*
 * Opens a DTM3 tile image as GeoData, placing pixels with a Dtm3PositionEncoder anchored at the
 * tile's top-left corner.
 */
using RdmTools.Lib.Codecs;
using RdmTools.Lib.PosEncoder;
using RdmTools.Lib.Types;


namespace RdmTools.Lib.GeoData
{
    public class Dtm3GeoData : GeoData
    {

        public Dtm3GeoData(string filename, LatLon topLeft, IDataCodec codec = null) :
            base(filename, new Dtm3PositionEncoder(topLeft), codec) 
        {
        }

    }
}
