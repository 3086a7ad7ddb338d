/*
 * Stand-in for Outlook itself (the coclass Microsoft.Office.Interop.Outlook.ApplicationClass), a
 * plain host program: its MAPI name space with the folders Inbox and Sent Items, new mails
 * (CreateItem), the mail displayed last (the active inspector's item), the explorer with the mails
 * the user selected, and quitting, which raises Quit.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public class ApplicationClass : Application
    {
        private readonly NameSpaceClass nameSpace;
        private readonly ExplorerClass explorer = new ExplorerClass();

        public ApplicationClass()
        {
            nameSpace = new NameSpaceClass(this);
        }

        public event ApplicationEvents_11_QuitEventHandler Quit;

        public string Name => "Outlook";

        internal MailItemClass Displayed { get; set; }

        public NameSpace GetNamespace(string Type)
        {
            return nameSpace;
        }

        public Inspector ActiveInspector()
        {
            return Displayed == null ? null : new InspectorClass(Displayed);
        }

        public Explorer ActiveExplorer()
        {
            return explorer;
        }

        /// <summary>A new mail (olMailItem), not yet in a folder.</summary>
        public object CreateItem(OlItemType ItemType)
        {
            return new MailItemClass(this);
        }

        /// <summary>Quits Outlook: raises Quit.</summary>
        public void DoQuit()
        {
            Quit?.Invoke();
        }

        internal FolderClass Folder(OlDefaultFolders folder)
        {
            return (FolderClass)nameSpace.GetDefaultFolder(folder);
        }
    }
}
