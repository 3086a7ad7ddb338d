/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Worksheet): one worksheet: its
 * name, its cells and its hyperlinks.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface Worksheet
    {
        string Name { get; }

        Range Cells { get; }

        Hyperlinks Hyperlinks { get; }
    }
}
