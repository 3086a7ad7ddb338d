/*
 * Stand-in for the window of an open Outlook item: the item.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class InspectorClass : Inspector
    {
        internal InspectorClass(object item)
        {
            CurrentItem = item;
        }

        public object CurrentItem { get; }
    }
}
