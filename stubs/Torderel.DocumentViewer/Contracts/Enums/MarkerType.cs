/*
 * Stand-in for the document viewer's kind of a marker (Torderel.DocumentViewer.Contracts.Enums
 * .MarkerType): a marked text area of a page.
 */
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum MarkerType
    {
        Text
    }
}
