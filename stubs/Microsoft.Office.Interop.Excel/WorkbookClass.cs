/*
 * Stand-in for one Excel workbook: its file (path and bytes as read, written as they are on
 * saving), its format from the file's extension, its one worksheet "Tabelle1", its defined names
 * (none), its window, and its built-in (Author, creation and save times from the file) and custom
 * document properties. Saving raises WorkbookBeforeSave (which may cancel it) and writes the file;
 * closing raises WorkbookBeforeClose (which may keep the workbook open), saves when asked and the
 * workbook is changed, and removes it from Excel's workbooks.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Keeps a file's bytes and writes them back unchanged on saving, so values put into its one
    /// empty worksheet never reach the file, whereas Excel reads and writes the workbook's real
    /// sheets and contents.
    /// </summary>
    public sealed class WorkbookClass : Workbook
    {
        private static readonly string[] BuiltInNames =
        {
            "Title", "Subject", "Author", "Keywords", "Comments", "Template", "Last Author", "Revision Number",
            "Application Name", "Last Print Date", "Creation Date", "Last Save Time", "Total Editing Time",
            "Number of Pages", "Number of Words", "Number of Characters", "Security", "Category", "Format",
            "Manager", "Company"
        };

        private readonly ApplicationClass application;
        private readonly byte[] content;
        private string fullName;
        private string name;

        internal WorkbookClass(ApplicationClass application, string fullName, string name, byte[] content)
        {
            this.application = application;
            this.fullName = fullName;
            this.name = name;
            this.content = content;
            var sheets = new SheetsClass();
            sheets.Items.Add(new WorksheetClass(this, "Tabelle1"));
            Worksheets = sheets;
            Windows = new WindowsClass(new WindowClass { Caption = name });
            BuiltinDocumentProperties = new OfficeDocumentProperties(BuiltInNames);
            CustomDocumentProperties = new OfficeDocumentProperties();
            // Author and both times come from the user name and the file system, not from
            // properties stored in the file, as Excel reads them.
            BuiltinDocumentProperties["Author"].Value = Environment.UserName;
            var created = fullName != null ? File.GetCreationTime(fullName) : DateTime.Now;
            BuiltinDocumentProperties["Creation Date"].Value = created;
            BuiltinDocumentProperties["Last Save Time"].Value = fullName != null ? File.GetLastWriteTime(fullName) : created;
            Saved = true;
        }

        public string Name => name;

        public string FullName => fullName ?? name;

        public string Path => fullName == null ? string.Empty : System.IO.Path.GetDirectoryName(fullName);

        public bool Saved { get; set; }

        public bool ReadOnly => false;

        public bool HasVBProject => FileFormat == XlFileFormat.xlOpenXMLWorkbookMacroEnabled || FileFormat == XlFileFormat.xlOpenXMLTemplateMacroEnabled;

        public bool IsInplace => false;

        public XlFileFormat FileFormat
        {
            get
            {
                switch (System.IO.Path.GetExtension(fullName ?? string.Empty).ToUpperInvariant())
                {
                    case ".XLS": return XlFileFormat.xlExcel8;
                    case ".XLSM": return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                    case ".XLTX": return XlFileFormat.xlOpenXMLTemplate;
                    case ".XLTM": return XlFileFormat.xlOpenXMLTemplateMacroEnabled;
                    case ".CSV": return XlFileFormat.xlCSV;
                    default: return XlFileFormat.xlOpenXMLWorkbook;
                }
            }
        }

        public Application Application => application;

        public Sheets Worksheets { get; }

        public dynamic ActiveSheet => ((SheetsClass)Worksheets).Items[0];

        public Names Names { get; } = new NamesClass();

        public Windows Windows { get; }

        public dynamic BuiltinDocumentProperties { get; }

        public dynamic CustomDocumentProperties { get; }

        public void Save()
        {
            if (fullName == null)
                throw new COMException("The workbook " + name + " has no file yet; save it with SaveAs.");
            if (application.RaiseWorkbookBeforeSave(this, false))
                return;
            Write(fullName);
        }

        /// <summary>
        /// FileFormat, passwords and the other options are ignored, while Excel converts the
        /// workbook to the named format.
        /// </summary>
        public void SaveAs(object Filename = null, object FileFormat = null, object Password = null, object WriteResPassword = null,
            object ReadOnlyRecommended = null, object CreateBackup = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange,
            object ConflictResolution = null, object AddToMru = null, object TextCodepage = null, object TextVisualLayout = null, object Local = null)
        {
            var target = Filename as string ?? fullName ?? throw new COMException("No file name to save " + name + " under.");
            if (application.RaiseWorkbookBeforeSave(this, false))
                return;
            Write(System.IO.Path.GetFullPath(target));
        }

        public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
        {
            if (application.RaiseWorkbookBeforeClose(this))
                return;
            // With SaveChanges omitted, a changed workbook closes unsaved, where Excel asks the
            // user.
            if (SaveChanges is bool save && save && !Saved)
                SaveAs(Filename ?? fullName);
            Remove();
        }

        internal void Remove()
        {
            ((WorkbooksClass)application.Workbooks).Items.Remove(this);
        }

        private void Write(string target)
        {
            File.WriteAllBytes(target, content);
            fullName = target;
            name = System.IO.Path.GetFileName(target);
            BuiltinDocumentProperties["Last Save Time"].Value = DateTime.Now;
            Saved = true;
        }

        internal void Change()
        {
            Saved = false;
        }
    }
}
