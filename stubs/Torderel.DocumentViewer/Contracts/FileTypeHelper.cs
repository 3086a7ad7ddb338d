/*
 * Stand-in for the document viewer's file type lookup (Torderel.DocumentViewer.Contracts
 * .FileTypeHelper): the type of a file by its extension.
 */
using System.IO;
using Torderel.DocumentViewer.Contracts.Enums;

namespace Torderel.DocumentViewer.Contracts
{
    public static class FileTypeHelper
    {
        public static FileType GetFileType(string path)
        {
            switch ((Path.GetExtension(path) ?? string.Empty).ToLowerInvariant())
            {
                case ".png":
                case ".jpg":
                case ".jpeg":
                case ".gif":
                case ".bmp":
                case ".tif":
                case ".tiff":
                    return FileType.Image;
                case ".pdf":
                    return FileType.Pdf;
                case ".txt":
                case ".xml":
                    return FileType.Text;
                case ".doc":
                case ".docx":
                case ".xls":
                case ".xlsx":
                    return FileType.Office;
                case ".msg":
                case ".eml":
                    return FileType.Mail;
                default:
                    return FileType.Unknown;
            }
        }
    }
}
