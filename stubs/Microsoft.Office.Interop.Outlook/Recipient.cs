/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Recipient): one recipient:
 * the name.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipient
    {
        string Name { get; }
    }
}
