/*
 * Builds a GeoData for an RCP image from a JSON metadata file. The latitude, longitude, data and
 * image sections supply the RcpPositionEncoder and RcpCodec parameters. Reads go straight to the
 * wrapped GeoData, which this wrapper owns and releases through its own Dispose.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using RdmTools.Lib.Codecs;
using RdmTools.Lib.Helpers;
using RdmTools.Lib.PosEncoder;
using RdmTools.Lib.Types;


namespace RdmTools.Lib.GeoData
{
    public class RcpGeoData : IGeoDataProvider
    {
        private GeoData _baseGeoData;

        public RcpGeoData(string filename, string metaFile)
        {
            var jsonValues = ReadJsonParams(metaFile); 

            var rcpPositionEncoder = new RcpPositionEncoder(
                jsonValues["scaleLat"], jsonValues["scaleLon"], jsonValues["offsetLat"], jsonValues["offsetLon"], (int)jsonValues["imgWidth"]);

            var rcpCodec = new RcpCodec(jsonValues["scale"], jsonValues["offset"]);

            _baseGeoData = new GeoData(filename, rcpPositionEncoder, rcpCodec);
        }

        public void Dispose()
        {
            _baseGeoData.Dispose();
        }
      
        public object GetData(LatLon coords)
        {            
            return _baseGeoData.GetData(coords);
        }

        /// <summary>
        /// Expects JSON shaped like {latitude:{scale,offset}, longitude:{scale,offset},
        /// data:{scale,offset}, image:{width,height}}; a missing path makes SelectToken return
        /// null, so the ToObject call on it throws.
        /// </summary>
        public static Dictionary<string, double> ReadJsonParams(string filename)
        {
            // filename: path to metadata file
            string jsonString = File.ReadAllText(filename);

            JObject jsonObject = JObject.Parse(jsonString);

            return new Dictionary<string, double>()
            {
                { "scaleLon", jsonObject.SelectToken("$.longitude.scale").ToObject<double>()},
                { "scaleLat", jsonObject.SelectToken("$.latitude.scale").ToObject<double>()},
                { "offsetLat", jsonObject.SelectToken("$.latitude.offset").ToObject<double>()},
                { "offsetLon", jsonObject.SelectToken("$.longitude.offset").ToObject<double>()},
                { "scale", jsonObject.SelectToken("$.data.scale").ToObject<double>()},
                { "offset", jsonObject.SelectToken("$.data.offset").ToObject<double>()},
                { "imgWidth", jsonObject.SelectToken("$.image.width").ToObject<int>()},
                { "imgHeight", jsonObject.SelectToken("$.image.height").ToObject<int>()}
            };
        }

    }
}
