/*
 * Stand-in for Aspose.PDF: converts the pages of a bound PDF to a TIFF. Every member but Dispose
 * needs the engine and throws; Dispose has nothing to release, since no PDF is ever bound.
 */
using System;
using System.IO;
using Aspose.Pdf.Devices;

namespace Aspose.Pdf.Facades
{
  public class PdfConverter : IDisposable
  {
    public void BindPdf(string fileName) { throw Engine.NotRebuilt(); }
    public void BindPdf(Stream stream) { throw Engine.NotRebuilt(); }
    public int PageCount { get { throw Engine.NotRebuilt(); } }
    public void DoConvert() { throw Engine.NotRebuilt(); }
    public void SaveAsTIFF(string fileName, CompressionType compressionType) { throw Engine.NotRebuilt(); }
    public void Dispose() { }
  }
}
