/*
 * Contract for turning an integer sample into a pixel colour, and a pixel colour back into a value
 * whose boxed type depends on the codec.
 */
using System.Drawing;

namespace RdmTools.Lib.Codecs
{
    public interface IDataCodec
    {
        Color Encode(int data);

        object Decode(Color color);
    }
}
