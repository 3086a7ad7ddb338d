/*
 * Stand-in for Aspose.Cells: the worksheets of a workbook.
 */
namespace Aspose.Cells
{
  public class WorksheetCollection
  {
    public void Clear() { throw Engine.NotRebuilt(); }
  }
}
