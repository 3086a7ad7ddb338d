/*
 * Options for archiving a mail: none, with attachment, without attachment, or only the attachment.
 */
namespace PeldeRel.Configuration.Interface.Business
{
    public enum ArchiveMailWorkflowType
    {
        None,
        EmailWithAttachment,
        EmailWithoutAttachment,
        OnlyAttachment
    }
}
