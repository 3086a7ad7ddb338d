/*
 * Stand-in for WPF imaging (PresentationCore), which Mono lacks, on System.Drawing: an image read
 * from a stream between BeginInit and EndInit; the stand-in always reads the stream at EndInit.
 */
using System.Drawing;
using System.IO;

namespace System.Windows.Media.Imaging
{
  public sealed class BitmapImage : BitmapSource
  {
    private Bitmap _bitmap;

    public BitmapCacheOption CacheOption { get; set; }

    public Stream StreamSource { get; set; }

    internal override Bitmap Bitmap => _bitmap;

    public void BeginInit()
    {
    }

    public void EndInit()
    {
      using (Image image = Image.FromStream(StreamSource))
      {
        _bitmap = new Bitmap(image);
      }
    }

    /// <summary>The image as a System.Drawing bitmap, for the stand-ins that show it in Windows Forms.</summary>
    public Bitmap ToBitmap()
    {
      return _bitmap == null ? null : new Bitmap(_bitmap);
    }
  }
}
