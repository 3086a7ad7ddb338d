/*
 * Directory tree entry that adds a revision number.
 */
namespace PeldeRel.MobileClient.Business.BusinesObjects.Allgemein
{
    public class RevisionDocumentTreeEntry : DirectoryDocumentTreeEntry
    {
        public int Revision { get; set; }
    }
}
