/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Explorer): the window of a
 * folder: the items the user selected.
 */
namespace Microsoft.Office.Interop.Outlook
{
    public interface Explorer
    {
        Selection Selection { get; }
    }
}
