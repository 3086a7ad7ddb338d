/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.OlSaveAsType): the formats
 * an item is saved in.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType
    {
        olTXT = 0,
        olRTF = 1,
        olMSG = 3,
        olMSGUnicode = 9
    }
}
