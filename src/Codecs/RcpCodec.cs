/*
 * Decode-only codec: reads a pixel as a 24-bit integer (R high, G middle, B low) and applies a
 * linear scale and offset, returning a boxed double.
 */
using System;
using System.Drawing;

namespace RdmTools.Lib.Codecs
{
    public class RcpCodec : IDataCodec
    {
        private double _scale;
        private double _offset;

        public RcpCodec(double scale, double offset)
        {
            _scale = scale;
            _offset = offset;
        }

        public Color Encode(int data)
        {
            // Only decoding is provided; encoding always throws.
            throw new NotSupportedException();
        }

        public object Decode(Color color)
        {

            var dataInt = color.R * 65536 + color.G * 256 + color.B;
            
            // E.g. scale 0.1, offset -100 and colour (0,1,0) give 256*0.1-100 = -74.4.
            return dataInt * _scale + _offset;
        }
    }
}
