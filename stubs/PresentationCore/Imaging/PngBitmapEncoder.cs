/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: encodes a PNG
 * image.
 */
using System.Drawing.Imaging;

namespace System.Windows.Media.Imaging
{
  public sealed class PngBitmapEncoder : BitmapEncoder
  {
    internal override ImageFormat Format => ImageFormat.Png;
  }
}
