/*
 * Stand-in for Aspose.Cells: renders a workbook to images. Every member needs the engine and
 * throws.
 */
namespace Aspose.Cells.Rendering
{
  public class WorkbookRender
  {
    public WorkbookRender(Workbook workbook, ImageOrPrintOptions options) { throw Engine.NotRebuilt(); }
    public int PageCount { get { throw Engine.NotRebuilt(); } }
    public void ToImage(string fileName) { throw Engine.NotRebuilt(); }
  }
}
