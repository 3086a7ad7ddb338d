/*
 * Stand-in for Aspose.Words: a document (loaded from a file or stream, saved in a format,
 * counted, rendered). Every member needs the engine and throws.
 */
using System.Drawing;
using System.IO;
using Aspose.Words.Saving;

namespace Aspose.Words
{
  public class Document
  {
    /// <summary>
    /// Every constructor throws in this stub, even this parameterless one, unlike Aspose.Words,
    /// where it creates a blank document.
    /// </summary>
    public Document() { throw Engine.NotRebuilt(); }
    public Document(string fileName) { throw Engine.NotRebuilt(); }
    public Document(Stream stream) { throw Engine.NotRebuilt(); }
    public Document(string fileName, LoadOptions loadOptions) { throw Engine.NotRebuilt(); }
    public Document(Stream stream, LoadOptions loadOptions) { throw Engine.NotRebuilt(); }

    public int PageCount { get { throw Engine.NotRebuilt(); } }
    public SectionCollection Sections { get { throw Engine.NotRebuilt(); } }

    public void Save(string fileName, SaveFormat saveFormat) { throw Engine.NotRebuilt(); }
    public void Save(Stream stream, SaveFormat saveFormat) { throw Engine.NotRebuilt(); }
    public void Save(string fileName, SaveOptions saveOptions) { throw Engine.NotRebuilt(); }
    public PageInfo GetPageInfo(int pageIndex) { throw Engine.NotRebuilt(); }
    public SizeF RenderToSize(int pageIndex, Graphics graphics, float x, float y, float width, float height) { throw Engine.NotRebuilt(); }
    public void UpdateFields() { throw Engine.NotRebuilt(); }
    public void RemoveMacros() { throw Engine.NotRebuilt(); }
    public void RemoveSmartTags() { throw Engine.NotRebuilt(); }
  }
}
