/*
 * Stand-in for Aspose.PDF: a PDF document (loaded from a file or stream, or from XPS; its pages
 * counted and joined, saved as PDF or XPS). It reports that no licence is set; every other member
 * needs the engine and throws.
 */
using System;
using System.IO;

namespace Aspose.Pdf
{
  public class Document : IDisposable
  {
    public Document(string fileName) { throw Engine.NotRebuilt(); }
    public Document(Stream stream) { throw Engine.NotRebuilt(); }
    public Document(string fileName, LoadOptions options) { throw Engine.NotRebuilt(); }

    public static bool IsLicensed
    {
      get { return false; }
    }

    public PageCollection Pages { get { throw Engine.NotRebuilt(); } }
    public void Save(string fileName) { throw Engine.NotRebuilt(); }
    public void Save(string fileName, SaveFormat format) { throw Engine.NotRebuilt(); }
    public void Save(Stream stream, SaveFormat format) { throw Engine.NotRebuilt(); }
    public void Dispose() { }
  }
}
