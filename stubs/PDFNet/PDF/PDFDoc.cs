/*
 * Stand-in for PDFTron PDFNet: a PDF document. It can only be opened once PDFNet is initialized,
 * which never happens here, so every constructor throws.
 */
using System;

namespace pdftron.PDF
{
  public class PDFDoc : IDisposable
  {
    public PDFDoc(string fileName) { throw PDFNet.NotInitialized(); }
    public PDFDoc(byte[] buffer, int length) { throw PDFNet.NotInitialized(); }

    public int GetPageCount() { throw PDFNet.NotInitialized(); }
    public Page GetPage(int pageNumber) { throw PDFNet.NotInitialized(); }
    public void Dispose() { }
  }
}
