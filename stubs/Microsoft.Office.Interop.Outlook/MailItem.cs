/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.MailItem): one mail: its
 * message class, subject, recipients, attachments and user properties (the rest is reached by late
 * binding).
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface MailItem
    {
        string MessageClass { get; }

        string Subject { get; set; }

        Recipients Recipients { get; }

        Attachments Attachments { get; }

        UserProperties UserProperties { get; }
    }
}
