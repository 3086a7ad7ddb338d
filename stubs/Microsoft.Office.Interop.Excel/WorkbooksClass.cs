/*
 * Stand-in for Excel's open workbooks: Open reads a file into a new workbook and raises
 * WorkbookOpen; Add creates a new, unsaved workbook from a template file (or an empty one) under
 * the name "MappeN".
 */
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public sealed class WorkbooksClass : ItemList<Workbook>, Workbooks
    {
        private readonly ApplicationClass application;
        private int created;

        internal WorkbooksClass(ApplicationClass application)
        {
            this.application = application;
        }

        public Workbook Add(object Template = null)
        {
            var template = Template as string;
            var workbook = new WorkbookClass(application, null, "Mappe" + ++created, !string.IsNullOrEmpty(template) && File.Exists(template) ? File.ReadAllBytes(template) : new byte[0]);
            Items.Add(workbook);
            return workbook;
        }

        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null,
            object Editable = null, object Notify = null, object Converter = null, object AddToMru = null, object Local = null,
            object CorruptLoad = null)
        {
            var fullName = Path.GetFullPath(Filename);
            var workbook = new WorkbookClass(application, fullName, Path.GetFileName(fullName), File.ReadAllBytes(fullName));
            Items.Add(workbook);
            application.RaiseWorkbookOpen(workbook);
            return workbook;
        }
    }
}
