/*
 * Packs altitudes into 24-bit RGB pixels and back, shifted so MinimalHeight maps to black, with
 * pure red as the marker for values below the minimum.
 */
using System.Drawing;

namespace RdmTools.Lib.Codecs
{
    public class DefaultAltitudeCodec : IDataCodec
    {
        public const int MinimalHeight = -500;

        public Color Encode(int data)
        {
            // Values below the minimum become red, which Decode turns into -999.
            if (data < MinimalHeight)
                return Color.Red;

            // Shift so the minimum becomes 0; e.g. 1000 becomes 1500, split into R=0, G=5, B=220.
            data -= MinimalHeight;
            var r = (data / 65536) % 256;
            var g = (data / 256) % 256;
            var b = data % 256;

            return Color.FromArgb(255, r, g, b);
        }

        public object Decode(Color color)
        {
            if (color.ToArgb() == Color.Red.ToArgb())
                return -999;

            var dataInt = color.R * 65536 + color.G * 256 + color.B;
 
            return dataInt + MinimalHeight;
        }
    }
}
