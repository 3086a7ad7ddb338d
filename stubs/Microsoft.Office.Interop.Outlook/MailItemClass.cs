/*
 * Stand-in for one Outlook mail: its subject, body, sender and recipients (To, CC, BCC), times,
 * importance, flag and categories, its attachments and user properties, and the folder it lies
 * in. Changes make it unsaved until Save. SaveAs writes it as a .msg file in the stand-in's own XML
 * form (a Mail element with its fields, attachments in base64 and user properties), which Load
 * reads back. Display makes it the item of the active inspector; Send puts it into Sent Items;
 * Delete takes it out of its folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public sealed class MailItemClass : MailItem
    {
        private readonly ApplicationClass application;
        private string subject = string.Empty;

        internal MailItemClass(ApplicationClass application)
        {
            this.application = application;
            Attachments = new AttachmentsClass(this);
            UserProperties = new UserPropertiesClass(this);
            CreationTime = DateTime.Now;
            ReceivedTime = CreationTime;
        }

        public string MessageClass { get; set; } = "IPM.Note";

        public string Subject
        {
            get => subject;
            set { subject = value ?? string.Empty; Saved = false; }
        }

        public string Body { get; set; } = string.Empty;

        public string SenderName { get; set; } = string.Empty;

        public string To { get; set; } = string.Empty;

        public string CC { get; set; } = string.Empty;

        public string BCC { get; set; } = string.Empty;

        public string Categories { get; set; } = string.Empty;

        public string FlagStatus { get; set; } = "0";

        public int Importance { get; set; } = 1;

        public DateTime CreationTime { get; set; }

        public DateTime ReceivedTime { get; set; }

        public string EntryID { get; } = Guid.NewGuid().ToString("N").ToUpperInvariant();

        public int Size => Body.Length + Attachments.Cast<AttachmentClass>().Sum(a => a.Content.Length);

        public bool Saved { get; set; }

        public object Parent { get; internal set; }

        public Recipients Recipients => new RecipientsClass(To);

        public Attachments Attachments { get; }

        public UserProperties UserProperties { get; }

        public void Save()
        {
            // Only marks the mail saved, while Outlook also writes it to the store.
            Saved = true;
        }

        public void SaveAs(string Path, object Type = null)
        {
            // Writes the stub's own XML whatever Type asks for, unlike Outlook, which writes the
            // MSG, text or RTF format given.
            new XElement("Mail",
                new XAttribute("Subject", Subject), new XAttribute("SenderName", SenderName), new XAttribute("To", To),
                new XAttribute("CC", CC), new XAttribute("BCC", BCC), new XAttribute("Categories", Categories),
                new XAttribute("Importance", Importance), new XAttribute("CreationTime", CreationTime.ToString("o")),
                new XAttribute("ReceivedTime", ReceivedTime.ToString("o")), new XElement("Body", Body),
                Attachments.Cast<AttachmentClass>().Select(a => new XElement("Attachment", new XAttribute("FileName", a.FileName),
                    new XAttribute("DisplayName", a.DisplayName), Convert.ToBase64String(a.Content))),
                UserProperties.Cast<UserPropertyClass>().Select(p => new XElement("UserProperty", new XAttribute("Name", p.Name),
                    Convert.ToString(p.Value) ?? string.Empty))).Save(Path);
        }

        public void Close(OlInspectorClose SaveMode)
        {
            // olPromptForSave is treated like olDiscard here, whereas Outlook asks the user.
            if (SaveMode == OlInspectorClose.olSave)
                Save();
            if (application.Displayed == this)
                application.Displayed = null;
        }

        /// <summary>
        /// Only takes the mail out of its folder, while Outlook moves it to Deleted Items.
        /// </summary>
        public void Delete()
        {
            (Parent as FolderClass)?.Remove(this);
            Parent = null;
        }

        public void Display(object Modal = null)
        {
            application.Displayed = this;
        }

        /// <summary>Sends the mail: it goes into Sent Items.</summary>
        public void Send()
        {
            Saved = true;
            // The mail lands in Sent Items at once, while Outlook first sends it through the
            // Outbox.
            application.Folder(OlDefaultFolders.olFolderSentMail).Add(this);
        }

        internal static MailItemClass Load(ApplicationClass application, string path)
        {
            var mail = XElement.Load(path);
            var item = new MailItemClass(application)
            {
                Subject = (string)mail.Attribute("Subject"),
                SenderName = (string)mail.Attribute("SenderName"),
                To = (string)mail.Attribute("To"),
                CC = (string)mail.Attribute("CC"),
                BCC = (string)mail.Attribute("BCC"),
                Categories = (string)mail.Attribute("Categories"),
                Importance = (int)mail.Attribute("Importance"),
                CreationTime = (DateTime)mail.Attribute("CreationTime"),
                ReceivedTime = (DateTime)mail.Attribute("ReceivedTime"),
                Body = (string)mail.Element("Body")
            };
            foreach (var attachment in mail.Elements("Attachment"))
                ((AttachmentsClass)item.Attachments).Add((string)attachment.Attribute("FileName"), (string)attachment.Attribute("DisplayName"), Convert.FromBase64String(attachment.Value));
            foreach (var property in mail.Elements("UserProperty"))
                item.UserProperties.Add((string)property.Attribute("Name"), OlUserPropertyType.olText).Value = property.Value;
            item.Saved = true;
            return item;
        }

        internal void Change()
        {
            Saved = false;
        }
    }
}
