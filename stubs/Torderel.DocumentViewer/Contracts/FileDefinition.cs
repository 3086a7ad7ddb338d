/*
 * Stand-in for the document viewer's description of a file to show (Torderel.DocumentViewer
 * .Contracts.FileDefinition).
 */
using System;
using Torderel.DocumentViewer.Contracts.Enums;

namespace Torderel.DocumentViewer.Contracts
{
    public class FileDefinition
    {
        public FileSourceType FileSourceType { get; set; }

        public Uri FileUrl { get; set; }

        public FileType FileType { get; set; }

        public string FileName { get; set; }
    }
}
