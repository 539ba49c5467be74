/*
 * Loads a georeferenced image and answers point or window queries. An IPositionEncoder maps each
 * coordinate to a pixel, and an IDataCodec converts that pixel's colour. The file stream, the
 * decoded Image and a Bitmap copy are all held until Dispose. Dispose is a plain method rather
 * than IDisposable, so owners such as Dtm3Grid and RcpGeoData call it themselves.
 */
using System;
using System.Drawing;
using System.IO;
using RdmTools.Lib.Codecs;
using RdmTools.Lib.PosEncoder;
using RdmTools.Lib.Types;

namespace RdmTools.Lib.GeoData
{
    public class GeoData : IGeoDataProvider
    {
        private readonly IDataCodec _codec;
        private readonly FileStream _fs;
        private readonly Image _image;
        private readonly Bitmap _data;
        private readonly IPositionEncoder _posEncoder;

        public GeoData(string filename, IPositionEncoder posEncoder, IDataCodec codec = null)
        {
            if (!File.Exists(filename))
            {
                throw new ArgumentException("File not found "+filename);
            }

            //http://stackoverflow.com/questions/2043259/graphics-fromimage-says-out-of-memory-any-suggestions
            _codec = codec ?? new DefaultAltitudeCodec();
            _posEncoder = posEncoder;
            // The stream stays open for the object's lifetime because a GDI+ image created from a
            // stream needs that stream to remain open.
            _fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                _image = Image.FromStream(_fs);
                // All pixel reads go through this Bitmap copy via GetPixel.
                _data = new Bitmap(_image);
            }
            catch
            {
                // A file that is not a readable image is released before the exception leaves.
                _image?.Dispose();
                _fs.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
            _fs.Dispose();
            _image.Dispose();
            _data.Dispose();
        }

        public IDataCodec Codec => _codec;

        public IPositionEncoder PosEncoder => _posEncoder;

        public object GetData(LatLon coords)
        {
            var pos = _posEncoder.EncodePosition(coords);
            // GetPixel throws if the encoder maps the coordinate outside the bitmap.
            var colorData = _data.GetPixel(pos.X, pos.Y);

            return _codec.Decode(colorData);
        }

        public object[,] GetGrid(LatLon coords, int width, int height)
        {
            // Results are indexed [x, y], column first.
            object[,] res = new object[width, height];

            var pos = _posEncoder.EncodePosition(coords);

            // Centre the window on the coordinate: width 5 reads columns pos.X-2 to pos.X+2, while
            // width 4 reads pos.X-2 to pos.X+1, one more on the left.
            pos.X = pos.X - width / 2;
            pos.Y = pos.Y - height / 2;

            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
 
                    var colorData = _data.GetPixel(pos.X + x, pos.Y + y);

                    res[x, y] = _codec.Decode(colorData);
    
                }
            }

            return res;
        }
              

    }
}
