/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.MAPIFolder): a folder of
 * the mailbox: its name, its parent and its items.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface MAPIFolder
    {
        string Name { get; }

        object Parent { get; }

        Items Items { get; }
    }
}
