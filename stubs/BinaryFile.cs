// Stand-in for the device library's BinaryFile class: reads and writes bytes of a stream, and
// reads images stored as records (4-byte little-endian Int32 length, then that many bytes of an
// image file).
using System.Drawing;
using System.IO;

namespace BinaryFile
{
    public class BinaryFile
    {
        private readonly Stream stream;

        public BinaryFile(Stream stream, bool ascii)
        {
            this.stream = stream;
        }

        public int ReadBytes(byte[] buffer, int count)
        {
            return stream.Read(buffer, 0, count);
        }

        public void WriteBytes(byte[] buffer, int index, int count)
        {
            stream.Write(buffer, index, count);
        }

        public object RetrieveImage()
        {
            BinaryReader reader = new BinaryReader(stream);
            using (MemoryStream ms = new MemoryStream(reader.ReadBytes(reader.ReadInt32())))
            using (Image image = Image.FromStream(ms))
                return new Bitmap(image);
        }
    }
}
