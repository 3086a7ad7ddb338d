/*
 * Stand-in: an export (see Export).
 */
namespace TORDEREL.DMS.Exchange
{
    public interface IExport
    {
        IExportSettings Settings { get; set; }

        void LoadSettings(string fileName);

        void SaveSettings(string fileName);

        bool SelectPath();

        void InitWriter();

        void WriteDocument(IDocument document);

        void AddErrorInfo(int index, string description, string guid, string message);

        void CloseWriter();

        void DeleteAll();

        string GetDescription();

        void ShowCompletionDialog();

        void UpdateArchiveData(string description, string clientName, int consultantNumber, int clientNumber);

        void RenameArchive(string archiveName);

        void CompressArchive();

        void ShowArchiveInExplorer();
    }
}
