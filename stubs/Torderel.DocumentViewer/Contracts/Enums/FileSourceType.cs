/*
 * Stand-in for the document viewer's source of a file (Torderel.DocumentViewer.Contracts.Enums
 * .FileSourceType): a file of the file system named by its URL.
 */
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum FileSourceType
    {
        FileInformation
    }
}
