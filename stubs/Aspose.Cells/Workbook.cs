/*
 * Stand-in for Aspose.Cells: a workbook (loaded from a file or stream, saved in a format). An
 * empty workbook can be made, and it reports that no licence is set; every other member needs the
 * engine and throws.
 */
using System.IO;

namespace Aspose.Cells
{
  public class Workbook
  {
    public Workbook() { }
    public Workbook(string fileName) { throw Engine.NotRebuilt(); }
    public Workbook(Stream stream) { throw Engine.NotRebuilt(); }
    public Workbook(Stream stream, LoadOptions loadOptions) { throw Engine.NotRebuilt(); }

    public bool IsLicensed
    {
      get { return false; }
    }

    public WorksheetCollection Worksheets { get { throw Engine.NotRebuilt(); } }
    public void Save(string fileName, SaveFormat saveFormat) { throw Engine.NotRebuilt(); }
    public void Save(Stream stream, SaveFormat saveFormat) { throw Engine.NotRebuilt(); }
    public void RemoveMacro() { throw Engine.NotRebuilt(); }
  }
}
