/*
 * A profile for archiving Outlook mails: whether the mail itself and its attachments are archived,
 * whether the user picks the attachments, whether only file attachments count, the rule and the
 * list of extensions (separated by semicolons) that filter them, and whether several selected
 * mails go into one DMS document (bulk mode), and whether the mail is deleted once archived.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class OiProfileArchiveMail : OiProfileBase
    {
        public OiProfileArchiveMail()
        {
        }

        public OiProfileArchiveMail(OiApplication application) : base(application)
        {
        }

        public bool ArchiveOriginal { get; set; } = true;

        public bool ArchiveAttachments { get; set; }

        public bool AttachmentSelection { get; set; }

        public bool AttachmentsOnlyFiles { get; set; }

        public AttachmentsRuleType AttachmentsRule { get; set; }

        public string AttachmentsList { get; set; }

        public bool BulkMode { get; set; }

        public bool ArchiveAndDelete { get; set; }
    }
}
