/*
 * Stand-in for PDFTron PDFNet: renders pages to images; it needs an initialized PDFNet and throws.
 */
using System;
using System.Windows.Media.Imaging;

namespace pdftron.PDF
{
  public class PDFDraw : IDisposable
  {
    public PDFDraw() { throw PDFNet.NotInitialized(); }
    public void SetImageSize(int width, int height) { throw PDFNet.NotInitialized(); }
    public BitmapSource GetBitmapSource(Page page) { throw PDFNet.NotInitialized(); }
    public void Dispose() { }
  }
}
