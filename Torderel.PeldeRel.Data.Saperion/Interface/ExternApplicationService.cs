/*
 * The external-application service (see IExternApplicationService): it keeps the values set last.
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.Interface
{
    /// <summary>
    /// Values live only in this service object: each starts as false or null, nothing is checked,
    /// and each setter call replaces what the last call gave, null and empty strings included, so
    /// readers see whatever was set last.
    /// </summary>
    [Service(typeof(IExternApplicationService))]
    public class ExternApplicationService : IExternApplicationService
    {
        public bool IsExternApplication { get; private set; }

        public string ArchivTyp { get; private set; }

        public string ApplicationKey { get; private set; }

        public void SetApplcationType(bool isExternApplication)
        {
            IsExternApplication = isExternApplication;
        }

        public void SetArchivTyp(string archivTyp)
        {
            ArchivTyp = archivTyp;
        }

        public void SetApplicationKey(string applicationKey)
        {
            ApplicationKey = applicationKey;
        }
    }
}
