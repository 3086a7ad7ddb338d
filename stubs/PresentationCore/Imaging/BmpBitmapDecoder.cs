/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: decodes a BMP
 * image.
 */
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Media.Imaging
{
  public sealed class BmpBitmapDecoder : BitmapDecoder
  {
    public BmpBitmapDecoder(Stream bitmapStream, BitmapCreateOptions createOptions, BitmapCacheOption cacheOption)
      : base(bitmapStream, ImageFormat.Bmp)
    {
    }
  }
}
