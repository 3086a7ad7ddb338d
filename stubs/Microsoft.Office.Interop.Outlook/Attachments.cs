/*
 * Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook.Attachments): the
 * attachments of an item, counted from 1: their number, one of them and adding a file.
 */
using System.Collections;

namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachments : IEnumerable
    {
        int Count { get; }

        Attachment this[object Index] { get; }

        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
    }
}
