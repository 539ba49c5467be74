/*
 * Common read interface for GeoData, Dtm3Grid and RcpGeoData: one boxed value per coordinate.
 */
using RdmTools.Lib.Types;

namespace RdmTools.Lib.GeoData
{
    public interface IGeoDataProvider
    {
        object GetData(LatLon coords);
    }
}
