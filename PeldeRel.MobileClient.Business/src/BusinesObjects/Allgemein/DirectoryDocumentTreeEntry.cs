/*
 * Tree tag for a subfolder: Order holds the numeric name prefix or null, and FileSystemInfo
 * exposes the same DirectoryInfo through its base type.
 */
using System.IO;
using PeldeRel.MobileClient.Interface.Objects;

namespace PeldeRel.MobileClient.Business.BusinesObjects.Allgemein
{
    public class DirectoryDocumentTreeEntry: IDirectoryDocumentTreeEntry
    {
        public int? Order { get; set; }
        public DirectoryInfo DirectoryInfo { get; set; }

        public FileSystemInfo FileSystemInfo => DirectoryInfo;
    }
}
