/*
 * Stand-in for Excel's object model (Microsoft.Office.Interop.Excel.Workbooks): the open workbooks:
 * their number, opening a file and creating a workbook from a template.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Workbooks : IEnumerable
    {
        int Count { get; }

        Workbook Add(object Template = null);

        Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null);
    }
}
