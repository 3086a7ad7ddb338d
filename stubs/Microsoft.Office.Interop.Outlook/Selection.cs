/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Selection): the items
 * selected in an explorer, counted from 1.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Selection : IEnumerable
    {
        int Count { get; }

        object this[object Index] { get; }
    }
}
