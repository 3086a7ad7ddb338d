/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Name): one defined name: the
 * range it refers to.
 */
namespace Microsoft.Office.Interop.Excel
{
    public interface Name
    {
        string Name { get; }

        Range RefersToRange { get; }
    }
}
