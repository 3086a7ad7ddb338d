/*
 * Stand-in for Outlook's MAPI name space: the default folders Inbox and Sent Items, and opening a
 * saved mail (.msg in the stand-in's XML form) as a mail outside the folders.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class NameSpaceClass : NameSpace
    {
        private readonly ApplicationClass application;
        private readonly FolderClass inbox;
        private readonly FolderClass sentMail;

        internal NameSpaceClass(ApplicationClass application)
        {
            this.application = application;
            inbox = new FolderClass("Posteingang", this);
            sentMail = new FolderClass("Gesendete Elemente", this);
        }

        public object OpenSharedItem(string Path)
        {
            return MailItemClass.Load(application, Path);
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return FolderType == OlDefaultFolders.olFolderSentMail ? sentMail : inbox;
        }

        public string Name => "MAPI";

        public object Parent => null;
    }
}
