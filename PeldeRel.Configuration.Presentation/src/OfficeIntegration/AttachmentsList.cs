/*
 * Wraps one settable string property whose constructor gives it a non-null starting value.
 */
namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    public class AttachmentsList
    {
        public string Attachment { get; set; }

        public AttachmentsList()
        {
            // Right after construction, reading Attachment gives an empty string, not null.
            Attachment = string.Empty;
        }
    }
}
