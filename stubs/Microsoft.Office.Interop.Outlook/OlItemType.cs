/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.OlItemType): the kinds of
 * items Outlook creates.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }
}
