/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.OlDefaultFolders): the
 * default folders of a mailbox.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderSentMail = 5,
        olFolderInbox = 6
    }
}
