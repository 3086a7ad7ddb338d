/*
 * Stand-in for Word itself (the coclass Microsoft.Office.Interop.Word.ApplicationClass), a plain
 * host program: it keeps its open documents (the last opened or created one is active) and raises
 * Word's events when a document is opened, saved or closed. Its selection is that of the active
 * document. Quitting closes every document as asked. No windows are shown.
 */
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class ApplicationClass : Application
    {
        public ApplicationClass()
        {
            Documents = new DocumentsClass(this);
        }

        public event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;

        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;

        public string Name => "Microsoft Word";

        public string Version => "16.0";

        public string Caption { get; set; } = "Word";

        /// <summary>Empty: Word's default format, .docx.</summary>
        public string DefaultSaveFormat => string.Empty;

        public Documents Documents { get; }

        public Document ActiveDocument => ((DocumentsClass)Documents).Items.LastOrDefault();

        public Selection Selection => (ActiveDocument as DocumentClass)?.Selection;

        public bool Quitted { get; private set; }

        public void Quit(object SaveChanges = null, object OriginalFormat = null, object RouteDocument = null)
        {
            foreach (var document in ((DocumentsClass)Documents).Items.ToList())
                document.Close(SaveChanges);
            Quitted = true;
        }

        internal void RaiseDocumentOpen(Document document)
        {
            DocumentOpen?.Invoke(document);
        }

        internal bool RaiseDocumentBeforeClose(Document document)
        {
            var cancel = false;
            DocumentBeforeClose?.Invoke(document, ref cancel);
            return cancel;
        }

        internal bool RaiseDocumentBeforeSave(Document document, bool saveAsUi)
        {
            var cancel = false;
            DocumentBeforeSave?.Invoke(document, ref saveAsUi, ref cancel);
            return cancel;
        }
    }
}
