/*
 * Options for archiving a mail: none, with attachment, without attachment, or only the attachment.
 * The Outlook tab names them in the plural (EmailWithAttachments, ...).
 */
namespace PeldeRel.Configuration.Interface.Business
{
    public enum ArchiveMailWorkflowType
    {
        None,
        EmailWithAttachment,
        EmailWithoutAttachment,
        OnlyAttachment,
        EmailWithAttachments = EmailWithAttachment,
        EmailWithoutAttachments = EmailWithoutAttachment,
        OnlyAttachments = OnlyAttachment
    }
}
