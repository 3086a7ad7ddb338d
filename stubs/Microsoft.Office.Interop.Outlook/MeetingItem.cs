/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.MeetingItem): a meeting
 * request, which the add-in reads like a mail by late binding.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface MeetingItem
    {
    }
}
