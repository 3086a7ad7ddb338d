/*
 * Represents a file on disk as a document tree entry with an optional sort order.
 */
namespace PeldeRel.MobileClient.Business.BusinesObjects.Allgemein
{
    using PeldeRel.MobileClient.Interface.Objects;
    using System.IO;

    public class FileDocumentTreeEntry : IDocumentTreeEntry
    {
        public int? Order { get; set; }

        public FileInfo FileInfo { get; set; }
        /// <summary>
        /// Mirrors FileInfo, so it is null until FileInfo is set.
        /// </summary>
        public FileSystemInfo FileSystemInfo => FileInfo;
    }
}
