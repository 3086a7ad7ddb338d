/*
 * Stand-in for Aspose.Cells: loading a workbook from delimited text.
 */
namespace Aspose.Cells
{
  public class TxtLoadOptions : LoadOptions
  {
  }
}
