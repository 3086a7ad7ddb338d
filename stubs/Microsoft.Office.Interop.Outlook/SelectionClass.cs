/*
 * Stand-in for the items selected in Outlook's explorer, counted from 1.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public sealed class SelectionClass : ItemList<object>, Selection
    {
        public object this[object Index] => At(Index);
    }
}
