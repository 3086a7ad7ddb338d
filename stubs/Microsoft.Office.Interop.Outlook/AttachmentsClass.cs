/*
 * Stand-in for the attachments of an Outlook mail, counted from 1: adding a file (by value) at a
 * position reads its bytes and changes the mail.
 */
using System;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public sealed class AttachmentsClass : ItemList<Attachment>, Attachments
    {
        private readonly MailItemClass mail;

        internal AttachmentsClass(MailItemClass mail)
        {
            this.mail = mail;
        }

        public Attachment this[object Index] => At(Index);

        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            var path = (string)Source;
            return Add(Path.GetFileName(path), DisplayName as string ?? Path.GetFileName(path), File.ReadAllBytes(path), Position == null ? Count + 1 : Convert.ToInt32(Position));
        }

        /// <summary>An attachment with the given file name and bytes (a mail received with it).</summary>
        public Attachment Add(string fileName, string displayName, byte[] content, int position = 0)
        {
            var attachment = new AttachmentClass(fileName, displayName, content);
            Items.Insert(position <= 0 || position > Count ? Count : position - 1, attachment);
            mail.Change();
            return attachment;
        }
    }
}
