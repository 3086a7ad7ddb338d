/*
 * Stand-in for Word's object model
 * (Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentBeforeCloseEventHandler): a document is
 * about to close; Cancel keeps it open.
 */
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
}
