/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: decodes a
 * TIFF image.
 */
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Media.Imaging
{
  public sealed class TiffBitmapDecoder : BitmapDecoder
  {
    public TiffBitmapDecoder(Stream bitmapStream, BitmapCreateOptions createOptions, BitmapCacheOption cacheOption)
      : base(bitmapStream, ImageFormat.Tiff)
    {
    }
  }
}
