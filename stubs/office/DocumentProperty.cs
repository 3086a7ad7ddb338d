/*
 * Stand-in for a document property of an Office document (Microsoft.Office.Core.DocumentProperty):
 * its name and its value (text, number, date or yes/no).
 */
namespace Microsoft.Office.Core
{
    public interface DocumentProperty
    {
        string Name { get; set; }

        dynamic Value { get; set; }
    }
}
