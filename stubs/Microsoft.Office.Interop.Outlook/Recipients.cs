/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Recipients): the recipients
 * of a mail, counted from 1.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipients : IEnumerable
    {
        int Count { get; }
    }
}
