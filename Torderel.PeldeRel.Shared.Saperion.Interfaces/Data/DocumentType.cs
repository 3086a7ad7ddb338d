/*
 * What an archive document is in a document structure: a folder that holds sub-documents, or a
 * document with a file.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Data
{
    public enum DocumentType
    {
        Document = 0,
        Folder = 1
    }
}
