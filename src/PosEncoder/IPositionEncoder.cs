/*
 * Maps a coordinate to a pixel position in a GeoData image.
 */
using System.Drawing;
using RdmTools.Lib.Types;

namespace RdmTools.Lib.PosEncoder
{
    public interface IPositionEncoder
    {
        Point EncodePosition(LatLon coords);

    }
}
