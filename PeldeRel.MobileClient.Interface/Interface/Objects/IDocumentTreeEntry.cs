/*
 * The tag of a node in the document tree: the file or folder on disk and the order number taken
 * from its "NN_" name prefix, if any.
 */
using System.IO;

namespace PeldeRel.MobileClient.Interface.Objects
{
  public interface IDocumentTreeEntry
  {
    int? Order { get; }
    FileSystemInfo FileSystemInfo { get; }
  }
}
