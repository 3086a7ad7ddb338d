/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.OlAttachmentType): the
 * kinds of attachments.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }
}
