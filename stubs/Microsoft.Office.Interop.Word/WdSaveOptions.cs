/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.WdSaveOptions): whether changes
 * are saved when a document closes.
 */
namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions
    {
        wdPromptToSaveChanges = -2,
        wdSaveChanges = -1,
        wdDoNotSaveChanges = 0
    }
}
