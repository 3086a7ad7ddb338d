/*
 * Stand-in for the document viewer's file types (Torderel.DocumentViewer.Contracts.Enums.FileType).
 */
namespace Torderel.DocumentViewer.Contracts.Enums
{
    public enum FileType
    {
        Unknown,
        Image,
        Pdf,
        Text,
        Office,
        Mail
    }
}
