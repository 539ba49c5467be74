using System.IO;

namespace RdmTools.Lib.Rdm
{
    public class Dtm3File : RdmFile
    {
        /// <summary>
        /// Width is derived from file length: bytes / 3601 rows / 2 bytes per sample.
        /// </summary>
        public Dtm3File(string filename) : base(filename, 
            (int)(new FileInfo(filename).Length / 3601 / 2), 
            3601, 1)
        {
        }
    }
}
