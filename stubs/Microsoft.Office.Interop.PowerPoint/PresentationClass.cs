/*
 * Stand-in for one PowerPoint presentation: its file (path and bytes as read, written as they are
 * on saving), whether it was opened read-only, and its built-in (Author, creation and save times
 * from the file) and custom document properties. Saving raises PresentationBeforeSave (which may
 * cancel it) and writes the file; closing raises PresentationClose and removes it from
 * PowerPoint's presentations.
 */
using System;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    /// <summary>
    /// Keeps an opened presentation's file bytes and writes them unchanged on Save and SaveAs, so
    /// no edits reach the file, and SaveAs ignores FileFormat and EmbedTrueTypeFonts, where
    /// PowerPoint converts and writes the presentation.
    /// </summary>
    public sealed class PresentationClass : Presentation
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

        internal PresentationClass(ApplicationClass application, string fullName, byte[] content, MsoTriState readOnly)
        {
            this.application = application;
            this.fullName = fullName;
            this.content = content;
            ReadOnly = readOnly;
            BuiltInDocumentProperties = new OfficeDocumentProperties(BuiltInNames);
            CustomDocumentProperties = new OfficeDocumentProperties();
            // Author is this machine's user name here, not the author stored in the file as
            // PowerPoint gives it.
            BuiltInDocumentProperties["Author"].Value = Environment.UserName;
            BuiltInDocumentProperties["Creation Date"].Value = File.GetCreationTime(fullName);
            BuiltInDocumentProperties["Last Save Time"].Value = File.GetLastWriteTime(fullName);
        }

        public string Name => System.IO.Path.GetFileName(fullName);

        public string FullName => fullName;

        public string Path => System.IO.Path.GetDirectoryName(fullName);

        public MsoTriState Saved { get; set; } = MsoTriState.msoTrue;

        public MsoTriState ReadOnly { get; }

        public bool HasVBProject => fullName.EndsWith(".pptm", StringComparison.OrdinalIgnoreCase);

        public Application Application => application;

        public dynamic BuiltInDocumentProperties { get; }

        public dynamic CustomDocumentProperties { get; }

        public void Save()
        {
            if (application.RaisePresentationBeforeSave(this))
                return;
            Write(fullName);
        }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat = PpSaveAsFileType.ppSaveAsDefault, MsoTriState EmbedTrueTypeFonts = MsoTriState.msoTriStateMixed)
        {
            if (application.RaisePresentationBeforeSave(this))
                return;
            Write(System.IO.Path.GetFullPath(FileName));
        }

        public void Close()
        {
            application.RaisePresentationClose(this);
            ((PresentationsClass)application.Presentations).Items.Remove(this);
        }

        private void Write(string target)
        {
            File.WriteAllBytes(target, content);
            fullName = target;
            BuiltInDocumentProperties["Last Save Time"].Value = DateTime.Now;
            Saved = MsoTriState.msoTrue;
        }
    }
}
