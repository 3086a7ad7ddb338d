/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: decodes a
 * JPEG image.
 */
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Media.Imaging
{
  public sealed class JpegBitmapDecoder : BitmapDecoder
  {
    public JpegBitmapDecoder(Stream bitmapStream, BitmapCreateOptions createOptions, BitmapCacheOption cacheOption)
      : base(bitmapStream, ImageFormat.Jpeg)
    {
    }
  }
}
