/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Inspector): the window of
 * one open item: the item.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface Inspector
    {
        object CurrentItem { get; }
    }
}
