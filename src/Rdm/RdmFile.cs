/*
 * Loads a grid of 16-bit samples from a raw file into memory and can export it as a PNG through an
 * IDataCodec. The constructor checks the file size against the dimensions, then Read fills Data
 * and tracks the smallest and largest sample. Export walks the same grid and writes one pixel per
 * sample.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using RdmTools.Lib.Codecs;

namespace RdmTools.Lib.Rdm
{
    public class RdmFile
    {
        /// <summary>
        /// Indexed [column, row] and sized Width*ValuesPerDegree by Height*ValuesPerDegree.
        /// </summary>
        public int[,] Data { get; private set; }

        public int MinValue { get; private set; }

        public int MaxValue { get; private set; }

        readonly FileInfo _info;

        public RdmFile(string filename, int width, int height, int valuesPerDeg) 
        {
            if (!File.Exists(filename))
                throw new ArgumentException("RDM file does not exist: " + filename);

            _info = new FileInfo(filename);
            Width = width;
            Height = height;
            ValuesPerDegree = valuesPerDeg;

            // Each sample is two bytes, so the file must hold exactly width*height*valuesPerDeg²
            // samples; the long cast keeps the product from overflowing int.
            if (_info.Length != (long)width * height * valuesPerDeg * valuesPerDeg * 2)
                throw new ArgumentException("File size and dimensions mismatch");

            Read();
        }

        public int Height { get; }

        public int ValuesPerDegree { get; }

        public int Width { get; }

        private void Read()
        {
            Data = new int[Width * ValuesPerDegree, Height * ValuesPerDegree];

            int x = 0, y = 0;

            // BinaryReader reads little-endian Int16 values; each row fills left to right before
            // moving down, so x varies fastest.
            using (var reader = new BinaryReader(File.OpenRead(_info.FullName)))
            {
                try
                {
                    while (y < Height * ValuesPerDegree)
                    {
                        Int16 val = reader.ReadInt16();

                        Data[x, y] = val;
                        // The first sample sets both MinValue and MaxValue.
                        if (val < MinValue || (x == 0 && y == 0)) MinValue = val;
                        if (val > MaxValue || (x == 0 && y == 0)) MaxValue = val;

                        x++;
                        if (x >= Width * ValuesPerDegree)
                        {
                            x = 0; y++;
                        }
                    }
                }
                catch (EndOfStreamException)
                { 
                }
            }
        }

        public void Export(string filename, IDataCodec encoder = null)
        {
            // Without a codec the default altitude codec is used, so samples below -500 become red
            // pixels.
            encoder = encoder ?? new DefaultAltitudeCodec(); 

            // The bitmap has the same shape as Data, and the pixel at (x, y) comes from Data[x,
            // y].
            using (var image = new Bitmap(Width * ValuesPerDegree, Height * ValuesPerDegree))
            {
                for (int y = 0; y < Height * ValuesPerDegree; y++)
                {
                    for (int x = 0; x < Width * ValuesPerDegree; x++)
                        image.SetPixel(x, y, encoder.Encode(Data[x, y]));
                }
                image.Save(filename, ImageFormat.Png);
            }
        }

    }
}
