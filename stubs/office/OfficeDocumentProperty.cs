/*
 * Stand-in for one document property Office keeps with a document: a name and a value.
 */
namespace Microsoft.Office.Core
{
    public sealed class OfficeDocumentProperty : DocumentProperty
    {
        public string Name { get; set; }

        public dynamic Value { get; set; }
    }
}
