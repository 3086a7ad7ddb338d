/*
 * Subclass that adds no members, so only its type marks the archive root.
 */
namespace PeldeRel.MobileClient.Business.BusinesObjects.Allgemein
{
    public class RootDocumentTreeEntry : DirectoryDocumentTreeEntry
    {
    }
}
