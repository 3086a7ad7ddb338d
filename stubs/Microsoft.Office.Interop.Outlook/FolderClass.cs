/*
 * Stand-in for a folder of Outlook's mailbox: its name, its parent (the name space) and its items;
 * adding an item raises the items' ItemAdd.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class FolderClass : Folder
    {
        private readonly ItemsClass items = new ItemsClass();

        internal FolderClass(string name, object parent)
        {
            Name = name;
            Parent = parent;
        }

        public string Name { get; }

        public object Parent { get; }

        public Items Items => items;

        /// <summary>Puts a mail into the folder (a mail received or sent).</summary>
        public void Add(MailItemClass mail)
        {
            mail.Parent = this;
            items.Add(mail);
        }

        internal void Remove(MailItemClass mail)
        {
            items.Items.Remove(mail);
        }
    }
}
