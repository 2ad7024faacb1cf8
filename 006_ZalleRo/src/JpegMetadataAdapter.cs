using System.IO;
using System.Text;

namespace ZalleRo
{
    /// <summary>
    /// Wraps one JPEG file and exposes its metadata; the file is read once, in the constructor.
    /// </summary>
    public class JpegMetadataAdapter
    {
        private readonly string path;
        public readonly JpegMetadata Metadata;

        public JpegMetadataAdapter(string path)
        {
            this.path = path;
            this.Metadata = new JpegMetadata { Comment = readComment(path) };
        }

        /// <summary>
        /// Walks the JPEG segments up to the image data and returns the text of the first comment
        /// (COM) segment, or null when there is none. A file that is not a JPEG throws.
        /// </summary>
        private static string readComment(string path)
        {
            using (var reader = new BinaryReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read)))
            {
                if (reader.ReadByte() != 0xFF || reader.ReadByte() != 0xD8)
                {
                    throw new InvalidDataException("not a JPEG file: " + path);
                }
                while (true)
                {
                    if (reader.ReadByte() != 0xFF)
                    {
                        throw new InvalidDataException("broken JPEG segment in " + path);
                    }
                    byte marker = reader.ReadByte();
                    if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                    {
                        continue;
                    }
                    // Start of scan or end of image: no comment comes before the image data.
                    if (marker == 0xDA || marker == 0xD9)
                    {
                        return null;
                    }
                    int length = (reader.ReadByte() << 8) | reader.ReadByte();
                    byte[] data = reader.ReadBytes(length - 2);
                    if (marker == 0xFE)
                    {
                        return Encoding.GetEncoding("iso-8859-1").GetString(data).TrimEnd('\0');
                    }
                }
            }
        }
    }

    public class JpegMetadata
    {
        public string Comment { get; set; }
    }
}
