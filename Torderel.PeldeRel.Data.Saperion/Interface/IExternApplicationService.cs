/*
 * The data of the external application that archives through the DMS (such as the receipt import
 * of the accounting host): whether it is an external application, the archive table it files into
 * and its application key.
 */
namespace Torderel.PeldeRel.Interface
{
    public interface IExternApplicationService
    {
        bool IsExternApplication { get; }

        string ArchivTyp { get; }

        string ApplicationKey { get; }

        void SetApplcationType(bool isExternApplication);

        void SetArchivTyp(string archivTyp);

        void SetApplicationKey(string applicationKey);
    }
}
