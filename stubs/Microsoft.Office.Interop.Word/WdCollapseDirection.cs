/*
 * Stand-in for Word's object model (Microsoft.Office.Interop.Word.WdCollapseDirection): to which
 * end a selection collapses.
 */
namespace Microsoft.Office.Interop.Word
{
    public enum WdCollapseDirection
    {
        wdCollapseEnd = 0,
        wdCollapseStart = 1
    }
}
