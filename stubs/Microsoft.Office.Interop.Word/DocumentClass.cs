/*
 * Stand-in for one Word document: its file (path and bytes as read, written as they are on saving)
 * and what the add-in reads and writes in it, kept in the object: the text of its main story,
 * where the selection is its end, its hyperlinks, fields, form fields, bookmarks and variables, its
 * built-in document properties (Author, creation and save times from the file) and custom
 * document properties, its protection and its window. Saving raises DocumentBeforeSave (which may
 * cancel it) and writes the file; closing raises DocumentBeforeClose (which may keep the document
 * open), saves when asked and the document is changed, and removes it from Word's documents.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Keeps a file's bytes and writes them unchanged on saving, so the main-story text,
    /// properties, variables and protection held in the object never reach the file, and SaveAs
    /// ignores FileFormat and every option, where Word converts and writes the document.
    /// </summary>
    public sealed class DocumentClass : Document
    {
        private static readonly string[] BuiltInNames =
        {
            "Title", "Subject", "Author", "Keywords", "Comments", "Template", "Last Author", "Revision Number",
            "Application Name", "Last Print Date", "Creation Date", "Last Save Time", "Total Editing Time",
            "Number of Pages", "Number of Words", "Number of Characters", "Security", "Category", "Format",
            "Manager", "Company"
        };

        private readonly ApplicationClass application;
        private byte[] content;
        private string fullName;
        private string name;

        internal DocumentClass(ApplicationClass application, string fullName, string name, byte[] content)
        {
            this.application = application;
            this.fullName = fullName;
            this.name = name;
            this.content = content;
            Text = new StringBuilder();
            Selection = new SelectionClass(this);
            Hyperlinks = new HyperlinksClass(this);
            Variables = new VariablesClass(this);
            Windows = new WindowsClass(new WindowClass { Caption = name });
            BuiltInDocumentProperties = new OfficeDocumentProperties(BuiltInNames);
            CustomDocumentProperties = new OfficeDocumentProperties();
            BuiltInDocumentProperties["Author"].Value = Environment.UserName;
            BuiltInDocumentProperties["Application Name"].Value = "Microsoft Office Word";
            var created = fullName != null ? File.GetCreationTime(fullName) : DateTime.Now;
            BuiltInDocumentProperties["Creation Date"].Value = created;
            BuiltInDocumentProperties["Last Save Time"].Value = fullName != null ? File.GetLastWriteTime(fullName) : created;
            Saved = true;
        }

        /// <summary>The text of the main story.</summary>
        public StringBuilder Text { get; }

        public string FullName => fullName ?? name;

        public string Name => name;

        public string Path => fullName == null ? string.Empty : System.IO.Path.GetDirectoryName(fullName);

        public bool Saved { get; set; }

        public bool ReadOnly => false;

        public bool HasVBProject => fullName != null && (fullName.EndsWith(".docm", StringComparison.OrdinalIgnoreCase) || fullName.EndsWith(".dotm", StringComparison.OrdinalIgnoreCase));

        public WdProtectionType ProtectionType { get; private set; } = WdProtectionType.wdNoProtection;

        public Application Application => application;

        public SelectionClass Selection { get; }

        public Hyperlinks Hyperlinks { get; }

        public StoryRanges StoryRanges => new StoryRangesClass(new RangeClass(this, WdStoryType.wdMainTextStory));

        public Fields Fields { get; } = new FieldsClass();

        public FormFields FormFields { get; } = new FormFieldsClass();

        public Bookmarks Bookmarks { get; } = new BookmarksClass();

        public Variables Variables { get; }

        public Windows Windows { get; }

        public dynamic BuiltInDocumentProperties { get; }

        public dynamic CustomDocumentProperties { get; }

        public void Save()
        {
            // Word shows its Save As dialog for a document without a file; this stub throws
            // instead.
            if (fullName == null)
                throw new COMException("The document " + name + " has no file yet; save it with SaveAs.");
            if (application.RaiseDocumentBeforeSave(this, false))
                return;
            Write(fullName);
        }

        public void SaveAs(object FileName = null, object FileFormat = null, object LockComments = null, object Password = null,
            object AddToRecentFiles = null, object WritePassword = null, object ReadOnlyRecommended = null, object EmbedTrueTypeFonts = null,
            object SaveNativePictureFormat = null, object SaveFormsData = null, object SaveAsAOCELetter = null, object Encoding = null,
            object InsertLineBreaks = null, object AllowSubstitutions = null, object LineEnding = null, object AddBiDiMarks = null)
        {
            var target = FileName as string ?? fullName ?? throw new COMException("No file name to save " + name + " under.");
            if (application.RaiseDocumentBeforeSave(this, false))
                return;
            Write(System.IO.Path.GetFullPath(target));
        }

        public void Close(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            if (application.RaiseDocumentBeforeClose(this))
                return;
            // Only wdSaveChanges saves here; wdPromptToSaveChanges or no argument closes a changed
            // document without asking, where Word prompts.
            if (SaveChanges != null && Convert.ToInt32(SaveChanges) == (int)WdSaveOptions.wdSaveChanges && !Saved && fullName != null)
                Save();
            ((DocumentsClass)application.Documents).Remove(this);
        }

        /// <summary>
        /// The password is ignored, and Unprotect accepts any password, where Word requires the one
        /// used to protect.
        /// </summary>
        public void Protect(WdProtectionType Type, object NoReset = null, object Password = null)
        {
            ProtectionType = Type;
        }

        public void Unprotect(object Password = null)
        {
            ProtectionType = WdProtectionType.wdNoProtection;
        }

        public void UndoClear()
        {
        }

        internal void Change()
        {
            Saved = false;
        }

        private void Write(string target)
        {
            File.WriteAllBytes(target, content);
            fullName = target;
            name = System.IO.Path.GetFileName(target);
            BuiltInDocumentProperties["Last Save Time"].Value = DateTime.Now;
            Saved = true;
        }
    }
}
