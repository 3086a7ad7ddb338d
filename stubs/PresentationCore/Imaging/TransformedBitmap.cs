/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: an image
 * scaled by the scale transforms of its Transform, made at EndInit.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Media.Imaging
{
  public sealed class TransformedBitmap : BitmapSource
  {
    private Bitmap _bitmap;

    public BitmapSource Source { get; set; }
    public Transform Transform { get; set; }

    internal override Bitmap Bitmap
    {
      get
      {
        if (_bitmap == null)
        {
          throw new InvalidOperationException("EndInit has not been called.");
        }
        return _bitmap;
      }
    }

    public void BeginInit()
    {
    }

    public void EndInit()
    {
      double scaleX = 1, scaleY = 1;
      Transform?.Scale(ref scaleX, ref scaleY);
      Bitmap source = Source.Bitmap;
      _bitmap = new Bitmap((int)Math.Round(source.Width * scaleX), (int)Math.Round(source.Height * scaleY));
      using (Graphics graphics = Graphics.FromImage(_bitmap))
      {
        graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        graphics.DrawImage(source, 0, 0, _bitmap.Width, _bitmap.Height);
      }
    }
  }
}
