/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: one frame
 * (page) of a decoded image, or an image made ready for an encoder.
 */
using System.Drawing;

namespace System.Windows.Media.Imaging
{
  public sealed class BitmapFrame : BitmapSource
  {
    private readonly Bitmap _bitmap;

    private BitmapFrame(Bitmap bitmap)
    {
      _bitmap = bitmap;
    }

    internal override Bitmap Bitmap => _bitmap;

    public static BitmapFrame Create(BitmapSource source)
    {
      return new BitmapFrame(source.Bitmap);
    }

    internal static BitmapFrame FromBitmap(Bitmap bitmap)
    {
      return new BitmapFrame(bitmap);
    }
  }
}
