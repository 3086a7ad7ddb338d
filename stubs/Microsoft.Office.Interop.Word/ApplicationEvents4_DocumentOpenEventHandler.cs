/*
 * Stand-in for Word's object model
 * (Microsoft.Office.Interop.Word.ApplicationEvents4_DocumentOpenEventHandler): a document was
 * opened.
 */
namespace Microsoft.Office.Interop.Word
{
    public delegate void ApplicationEvents4_DocumentOpenEventHandler(Document Doc);
}
