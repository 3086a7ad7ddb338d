/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: decodes an
 * image stream of one format into its frames. The stream must hold that format, or the
 * constructor throws; all frames are read at once, whatever the cache option.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Media.Imaging
{
  public abstract class BitmapDecoder
  {
    protected BitmapDecoder(Stream stream, ImageFormat format)
    {
      var frames = new List<BitmapFrame>();
      using (Image image = Image.FromStream(stream))
      {
        if (!image.RawFormat.Equals(format))
        {
          throw new NotSupportedException("The stream does not hold a " + format + " image.");
        }
        int count = image.GetFrameCount(FrameDimension.Page);
        for (int frame = 0; frame < count; frame++)
        {
          image.SelectActiveFrame(FrameDimension.Page, frame);
          frames.Add(BitmapFrame.FromBitmap(new Bitmap(image)));
        }
      }
      Frames = new ReadOnlyCollection<BitmapFrame>(frames);
    }

    public ReadOnlyCollection<BitmapFrame> Frames { get; }
  }
}
