/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Folder): a folder of the
 * mailbox as Outlook hands it out.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface Folder : MAPIFolder
    {
    }
}
