/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.OlInspectorClose): what
 * happens to changes when an item closes.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2
    }
}
