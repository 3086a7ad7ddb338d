/*
 * Stand-in for Aspose.Slides: a presentation (loaded from a file or stream, saved in a format,
 * its slides counted, disposed). Every member but Dispose needs the engine and throws; Dispose
 * has nothing to release, since no presentation is ever loaded.
 */
using System;
using System.IO;
using Aspose.Slides.Export;

namespace Aspose.Slides
{
  public class Presentation : IDisposable
  {
    public Presentation(string fileName) { throw Engine.NotRebuilt(); }
    public Presentation(Stream stream) { throw Engine.NotRebuilt(); }

    public SlideCollection Slides { get { throw Engine.NotRebuilt(); } }
    public void Save(string fileName, SaveFormat saveFormat) { throw Engine.NotRebuilt(); }
    public void Save(Stream stream, SaveFormat saveFormat) { throw Engine.NotRebuilt(); }
    public void Save(string fileName, SaveFormat saveFormat, PdfOptions options) { throw Engine.NotRebuilt(); }
    public void Save(Stream stream, SaveFormat saveFormat, PdfOptions options) { throw Engine.NotRebuilt(); }
    public void Dispose() { }
  }
}
