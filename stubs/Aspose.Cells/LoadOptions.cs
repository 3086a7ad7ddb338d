/*
 * Stand-in for Aspose.Cells: how a workbook is loaded.
 */
namespace Aspose.Cells
{
  public class LoadOptions
  {
  }
}
