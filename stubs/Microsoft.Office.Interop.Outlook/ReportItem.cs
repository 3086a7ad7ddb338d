/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.ReportItem): a delivery
 * report: its message class, subject, attachments and user properties.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface ReportItem
    {
        string MessageClass { get; }

        string Subject { get; set; }

        Attachments Attachments { get; }

        UserProperties UserProperties { get; }
    }
}
