/*
 * Stand-in for the built-in or custom document properties of an Office document
 * (Microsoft.Office.Core.DocumentProperties): a property by name or by its position (counted from
 * 1), their number, adding one, and walking them.
 */
using System.Collections;

namespace Microsoft.Office.Core
{
    public interface DocumentProperties : IEnumerable
    {
        DocumentProperty this[object Index] { get; }

        int Count { get; }

        DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null);
    }
}
