/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.PivotTable): a pivot table,
 * which the add-in's event interface names.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface PivotTable
    {
    }
}
