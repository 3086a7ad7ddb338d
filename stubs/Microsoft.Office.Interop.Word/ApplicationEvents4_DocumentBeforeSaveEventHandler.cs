/*
 * Stand-in for Word's object model
 * (Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeSaveEventHandler): a document is
 * about to be saved; Cancel stops the save.
 */
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
}
