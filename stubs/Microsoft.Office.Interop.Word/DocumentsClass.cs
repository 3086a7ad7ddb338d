/*
 * Stand-in for Word's open documents: Open reads a file into a new document and raises
 * DocumentOpen; Add creates a new, unsaved document from a template file (or an empty one) under
 * the name "DokumentN".
 */
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Open ignores ReadOnly, Visible and the other options Word honors, and Add ignores
    /// NewTemplate and DocumentType.
    /// </summary>
    public sealed class DocumentsClass : ItemList<Document>, Documents
    {
        private readonly ApplicationClass application;
        private int created;

        internal DocumentsClass(ApplicationClass application)
        {
            this.application = application;
        }

        public Document Add(ref object Template, object NewTemplate = null, object DocumentType = null, object Visible = null)
        {
            var template = Template as string;
            var content = !string.IsNullOrEmpty(template) && File.Exists(template) ? File.ReadAllBytes(template) : new byte[0];
            var document = new DocumentClass(application, null, "Dokument" + ++created, content);
            Items.Add(document);
            return document;
        }

        public Document Open(object FileName, object ConfirmConversions = null, object ReadOnly = null, object AddToRecentFiles = null,
            object PasswordDocument = null, object PasswordTemplate = null, object Revert = null, object WritePasswordDocument = null,
            object WritePasswordTemplate = null, object Format = null, object Encoding = null, object Visible = null,
            object OpenAndRepair = null, object DocumentDirection = null, object NoEncodingDialog = null, object XMLTransform = null)
        {
            var fullName = Path.GetFullPath((string)FileName);
            var document = new DocumentClass(application, fullName, Path.GetFileName(fullName), File.ReadAllBytes(fullName));
            Items.Add(document);
            application.RaiseDocumentOpen(document);
            return document;
        }

        internal void Remove(Document document)
        {
            Items.Remove(document);
        }
    }
}
