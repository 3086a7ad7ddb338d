/*
 * The tag of a folder node in the document tree (document root, revision or subfolder).
 */
using System.IO;

namespace PeldeRel.MobileClient.Interface.Objects
{
  public interface IDirectoryDocumentTreeEntry : IDocumentTreeEntry
  {
    DirectoryInfo DirectoryInfo { get; }
  }
}
