/*
 * Stand-in for Outlook's explorer: the items the user selected (AddToSelection, ClearSelection).
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class ExplorerClass : Explorer
    {
        private readonly SelectionClass selection = new SelectionClass();

        public Selection Selection => selection;

        public void AddToSelection(object Item)
        {
            selection.Items.Add(Item);
        }

        public void ClearSelection()
        {
            selection.Items.Clear();
        }
    }
}
