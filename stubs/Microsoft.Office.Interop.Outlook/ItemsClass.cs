/*
 * Stand-in for the items of an Outlook folder: adding one raises ItemAdd.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class ItemsClass : ItemList<object>, Items
    {
        public event ItemsEvents_ItemAddEventHandler ItemAdd;

        internal void Add(object item)
        {
            Items.Add(item);
            ItemAdd?.Invoke(item);
        }
    }
}
