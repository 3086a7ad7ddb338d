/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Items): the items of a
 * folder and the event of an added item.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Items : IEnumerable
    {
        int Count { get; }

        event ItemsEvents_ItemAddEventHandler ItemAdd;
    }
}
