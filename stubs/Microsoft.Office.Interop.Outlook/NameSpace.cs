/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.NameSpace): the MAPI name
 * space: opening a saved mail file and the default folders.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface NameSpace
    {
        object OpenSharedItem(string Path);

        MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType);
    }
}
