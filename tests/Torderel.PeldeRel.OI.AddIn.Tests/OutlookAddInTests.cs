/*
 * The add-in's jobs in Outlook through its ribbon callbacks: archiving the open mail as a new DMS
 * document (the mail as .msg and its attachments, the subject as index value), and archiving the
 * mails selected in the explorer, each as a DMS document of its own, with the mail's fields that
 * the profile maps; sent mails are archived once the ribbon's toggle switched from sending only to
 * sending and archiving.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Torderel.PeldeRel.OI.AddIn.OfficeApp;
using Torderel.PeldeRel.Shared.Saperion;
using Xunit;

namespace Torderel.PeldeRel.OI.AddIn.Tests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test connects its own add-in to Outlook
    /// in the constructor and disconnects it in Dispose.
    /// </summary>
    public sealed class OutlookAddInTests : IDisposable
    {
        private readonly ApplicationClass outlook = new ApplicationClass();
        private readonly OutlookConnect addIn = new OutlookConnect();

        public OutlookAddInTests()
        {
            // This forces OfficeHost's static setup of the archive and profiles before the add-in
            // connects.
            Assert.NotNull(OfficeHost.Archive);
            Array custom = null;
            addIn.OnConnection(outlook, ext_ConnectMode.ext_cm_Startup, null, ref custom);
        }

        public void Dispose()
        {
            Array custom = null;
            addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        [Fact]
        public void ArchivingTheOpenMailFilesItWithItsAttachments()
        {
            // A GUID in each subject makes it unique, so Find can require exactly one match.
            var subject = "Rechnung " + Guid.NewGuid();
            var invoice = Encoding.UTF8.GetBytes("%PDF rechnung");
            var mail = Receive(subject, "rechnung.pdf", invoice);
            // Display opens the mail in its own window, which ArchiveNew then archives.
            mail.Display();

            addIn.ArchiveNew(new RibbonControl("cmdArchiveNew"));

            var archived = Find(subject);
            // Two elements: element 0 is the mail saved as a file, element 1 the attachment.
            Assert.Equal(2, archived.NumElems);
            Assert.Equal("E-Mail", archived.GetProperty("WI_BEZ"));
            Assert.Equal(invoice, File.ReadAllBytes(archived.SubDocument(1).FileFullName));
            // OpenSharedItem reads the saved .msg back into Outlook to compare its subject.
            var saved = (MailItemClass)((NameSpaceClass)outlook.GetNamespace("MAPI")).OpenSharedItem(archived.SubDocument(0).FileFullName);
            Assert.Equal(subject, saved.Subject);
            // The original mail is expected to carry the user property SaperionOiIsArchived after
            // archiving.
            Assert.NotNull(mail.UserProperties.Find("SaperionOiIsArchived"));
        }

        [Fact]
        public void ArchivingTheSelectedMailsFilesEachOfThem()
        {
            var first = Receive("Auftrag " + Guid.NewGuid(), "auftrag.txt", Encoding.UTF8.GetBytes("Auftrag"));
            var second = Receive("Lieferung " + Guid.NewGuid(), "lieferung.txt", Encoding.UTF8.GetBytes("Lieferung"));
            // Both mails are selected in the active explorer, whose selection ArchiveFromExpl
            // archives.
            var explorer = (ExplorerClass)outlook.ActiveExplorer();
            explorer.AddToSelection(first);
            explorer.AddToSelection(second);

            addIn.ArchiveFromExpl(new RibbonControl("cmdArchive"));

            // Each mail becomes a document of its own, holding the mail and its one attachment.
            Assert.Equal(2, Find(first.Subject).NumElems);
            Assert.Equal(2, Find(second.Subject).NumElems);
        }

        [Fact]
        public void AnIncludeRuleArchivesOnlyTheAttachmentsOfTheListedTypes()
        {
            // The Include rule with list PDF keeps only the .pdf attachment. The .txt added below
            // is dropped, so the document holds the mail and one attachment.
            using (OfficeHost.UseProfiles(
                "<OiProfileArchiveMail Name=\"Nur PDF\" Application=\"Outlook\" Ddc=\"I_ARCHIV\" Mask=\"Archiv\" ArchiveAttachments=\"true\" " +
                "AttachmentsRule=\"Include\" AttachmentsList=\"PDF\"><FieldMapping SourceType=\"Anwendung\" SourceField=\"Subject\" MaskField=\"BETREFF\" /></OiProfileArchiveMail>"))
            {
                var mail = Receive("Bestellung " + Guid.NewGuid(), "bestellung.pdf", Encoding.UTF8.GetBytes("%PDF bestellung"));
                ((AttachmentsClass)mail.Attachments).Add("notiz.txt", "notiz.txt", Encoding.UTF8.GetBytes("Notiz"));
                // The mail is saved again, so the second attachment is part of it before
                // archiving.
                mail.Save();
                mail.Display();

                addIn.ArchiveNew(new RibbonControl("cmdArchiveNew"));

                var archived = Find(mail.Subject);
                Assert.Equal(2, archived.NumElems);
                Assert.EndsWith("bestellung.pdf", archived.SubDocument(1).FileFullName);
            }
        }

        [Fact]
        public void TheImportanceAndFolderOfTheMailFillTheirMappedFields()
        {
            // Besides the subject, this profile maps the mail's Importance to BETREFF_EXT and its
            // Parent folder to ERLEDIGUNG_BEZ.
            using (OfficeHost.UseProfiles(
                "<OiProfileArchiveMail Name=\"Wichtigkeit\" Application=\"Outlook\" Ddc=\"I_ARCHIV\" Mask=\"Archiv\" ArchiveAttachments=\"false\" AttachmentsRule=\"All\">" +
                "<FieldMapping SourceType=\"Anwendung\" SourceField=\"Subject\" MaskField=\"BETREFF\" />" +
                "<FieldMapping SourceType=\"Anwendung\" SourceField=\"Importance\" MaskField=\"BETREFF_EXT\" />" +
                "<FieldMapping SourceType=\"Anwendung\" SourceField=\"Parent\" MaskField=\"ERLEDIGUNG_BEZ\" /></OiProfileArchiveMail>"))
            {
                var mail = Receive("Mahnung " + Guid.NewGuid(), "mahnung.txt", Encoding.UTF8.GetBytes("Mahnung"));
                mail.Importance = 2;
                mail.Display();

                addIn.ArchiveNew(new RibbonControl("cmdArchiveNew"));

                var archived = Find(mail.Subject);
                // Importance is expected as its number in text, "2".
                Assert.Equal("2", archived.GetProperty("BETREFF_EXT"));
                // The expected value is the name of the mail's parent folder, read from the same
                // mail.
                Assert.Equal(((FolderClass)mail.Parent).Name, archived.GetProperty("ERLEDIGUNG_BEZ"));
            }
        }

        [Fact]
        public void AnExcludeRuleArchivesTheAttachmentsOfTheTypesNotListed()
        {
            // The Exclude list EXE;DOCX; removes setup.exe but keeps vertrag.doc, since DOC is not
            // listed. The document holds the mail and that attachment.
            using (OfficeHost.UseProfiles(
                "<OiProfileArchiveMail Name=\"Ohne Programme\" Application=\"Outlook\" Ddc=\"I_ARCHIV\" Mask=\"Archiv\" ArchiveAttachments=\"true\" " +
                "AttachmentsRule=\"Exclude\" AttachmentsList=\"EXE;DOCX;\"><FieldMapping SourceType=\"Anwendung\" SourceField=\"Subject\" MaskField=\"BETREFF\" /></OiProfileArchiveMail>"))
            {
                var mail = Receive("Vertrag " + Guid.NewGuid(), "vertrag.doc", Encoding.UTF8.GetBytes("Vertrag"));
                ((AttachmentsClass)mail.Attachments).Add("setup.exe", "setup.exe", Encoding.UTF8.GetBytes("MZ"));
                mail.Save();
                mail.Display();

                addIn.ArchiveNew(new RibbonControl("cmdArchiveNew"));

                var archived = Find(mail.Subject);
                Assert.Equal(2, archived.NumElems);
                Assert.EndsWith("vertrag.doc", archived.SubDocument(1).FileFullName);
            }
        }

        [Fact]
        public void SentMailsAreArchivedOnlyInTheSendAndArchiveMode()
        {
            // This mail is sent while the toggle is still in its first state, send only.
            var sentOnly = Compose("Angebot " + Guid.NewGuid());
            sentOnly.Send();
            var toggle = new RibbonControl("cmdShowSendMode");
            Assert.False(addIn.GetToggleButtonPressed(toggle));

            // OnActionTb presses the toggle, switching to sending and archiving for the mails sent
            // after it.
            addIn.OnActionTb(toggle, true);
            var archivedToo = Compose("Auftragsbestätigung " + Guid.NewGuid());
            archivedToo.Send();

            Assert.True(addIn.GetToggleButtonPressed(toggle));
            // The composed mail has no attachment, so its document holds one element, the mail.
            Assert.Equal(1, Find(archivedToo.Subject).NumElems);
            // The mail sent before the switch must have no row at all in I_ARCHIV.
            using (var cursor = OfficeHost.Archive.SelectQuery("I_ARCHIV", "BETREFF = '" + sentOnly.Subject + "'"))
                Assert.Equal(0, cursor.Count);
        }

        private MailItemClass Compose(string subject)
        {
            // Compose gives the mail a recipient and body but no attachment, and does not save it.
            var mail = (MailItemClass)outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.To = "Nordhandel KG";
            mail.Body = "Sehr geehrte Damen und Herren,";
            return mail;
        }

        /// <summary>
        /// Receive saves the mail with one attachment and adds it to the default inbox folder.
        /// </summary>
        private MailItemClass Receive(string subject, string attachmentName, byte[] attachment)
        {
            var mail = (MailItemClass)outlook.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.SenderName = "Nordhandel KG";
            mail.To = "Anna Müller";
            mail.Body = "Sehr geehrte Damen und Herren,";
            ((AttachmentsClass)mail.Attachments).Add(attachmentName, attachmentName, attachment);
            mail.Save();
            ((FolderClass)outlook.GetNamespace("MAPI").GetDefaultFolder(OlDefaultFolders.olFolderInbox)).Add(mail);
            return mail;
        }

        private static IDocument Find(string subject)
        {
            using (var cursor = OfficeHost.Archive.SelectQuery("I_ARCHIV", "BETREFF = '" + subject + "'"))
            {
                // Exactly one archived document must carry the subject; First moves the cursor to
                // it.
                Assert.Equal(1, cursor.Count);
                cursor.First();
                return cursor.Document;
            }
        }
    }
}
