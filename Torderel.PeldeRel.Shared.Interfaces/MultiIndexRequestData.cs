/*
 * What a multi-index or recycle-bin request of the archive's result list hands over: the archive
 * (its name and the native mask object of the result list), the number of all documents of the
 * list and of the selected ones with their ids (';'-separated), and whether only the selected
 * documents are meant.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public class MultiIndexRequestData
    {
        public string ArchiveName { get; set; }

        public object Mask { get; set; }

        public int AllDocumentsCount { get; set; }

        public int SelectedDocumentsCount { get; set; }

        public string SelectedDocuments { get; set; }

        public bool UseOnlySelected { get; set; }
    }
}
