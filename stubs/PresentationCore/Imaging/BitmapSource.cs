/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: an image of
 * pixels with its size; it holds a System.Drawing bitmap.
 */
using System.Drawing;

namespace System.Windows.Media.Imaging
{
  public abstract class BitmapSource
  {
    internal abstract Bitmap Bitmap { get; }

    public int PixelWidth => Bitmap.Width;
    public int PixelHeight => Bitmap.Height;
  }
}
