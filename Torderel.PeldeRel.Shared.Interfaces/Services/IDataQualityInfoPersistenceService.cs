/*
 * Stores the audit records of changes to archive documents.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IDataQualityInfoPersistenceService
    {
        void InsertDataQualityInfo(IDataQualityInfo dataQualityInfo);
    }
}
