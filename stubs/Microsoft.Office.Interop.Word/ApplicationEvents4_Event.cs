/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.ApplicationEvents4_Event): the
 * events Word raises for its documents.
 */
namespace Microsoft.Office.Interop.Word
{
    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentOpenEventHandler DocumentOpen;

        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;

        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
    }
}
