/*
 * Reads a raw DTM3 tile as an RdmFile 3601 rows high, deriving the column count from the file
 * length at two bytes per sample.
 */
using System.IO;
using RdmTools.Lib.PosEncoder;

namespace RdmTools.Lib.Rdm
{
    public class Dtm3File : RdmFile
    {
        public Dtm3File(string filename) : base(filename, 
            (int)(new FileInfo(filename).Length / Dtm3PositionEncoder.TileHeight / 2), 
            Dtm3PositionEncoder.TileHeight, 1)
        {
        }
    }
}
