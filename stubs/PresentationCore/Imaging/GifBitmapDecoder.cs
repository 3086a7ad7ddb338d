/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: decodes a GIF
 * image.
 */
using System.Drawing.Imaging;
using System.IO;

namespace System.Windows.Media.Imaging
{
  public sealed class GifBitmapDecoder : BitmapDecoder
  {
    public GifBitmapDecoder(Stream bitmapStream, BitmapCreateOptions createOptions, BitmapCacheOption cacheOption)
      : base(bitmapStream, ImageFormat.Gif)
    {
    }
  }
}
