/*
 * Stand-in for Outlook's object model
 * (Microsoft.Office.Interop.Outlook.ItemsEvents_ItemAddEventHandler): an item was added to a
 * folder.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
}
