using System.Windows.Media.Imaging;
using System.IO;

namespace ZalleRo
{
    /// <summary>
    /// Wraps one JPEG file and exposes an editable copy of its metadata; the file is read once, in
    /// the constructor.
    /// </summary>
    public class JpegMetadataAdapter
    {
        private readonly string path;
        private BitmapFrame frame;
        public readonly BitmapMetadata Metadata;

        public JpegMetadataAdapter(string path)
        {
            this.path = path;
            this.frame = this.getBitmapFrame(path);

            // Store a copy of the frame's metadata.
            // You can't modify the frame directly.
            // To modify the metadata, you must create a copy, modify it, and save
            // the modified copy to the file using JpegBitmapEncoder.
            this.Metadata = (BitmapMetadata)this.frame.Metadata.Clone();
        }

        private BitmapFrame getBitmapFrame(string path)
        {
            BitmapDecoder decoder = null;

            // Load the image into a read-only stream.
            using (Stream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // OnLoad decodes the whole image before the stream is closed, so the frame stays
                // usable after the using block and the file is not left locked.
                decoder = new JpegBitmapDecoder(stream,
                    BitmapCreateOptions.PreservePixelFormat,
                    BitmapCacheOption.OnLoad);
            }

            // a jpeg should have only one frame
            BitmapFrame bitmapFrame = decoder.Frames[0];
            return bitmapFrame;
        }
    }
}
