/*
 * Prepares the audit records of the recycle-bin actions: the record of a document (its fields as
 * the old and new values) in a document context, and the protocol text of a data access error.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DocumentActions
{
    public interface IDmsProtocolEntryCreatorService
    {
        IDataQualityInfo PrepareProtocolEntryForDocuments(IDmsDocument document, string documentContext);

        string CreateProtocolMessageByException(DmsDataAccessException exception);
    }
}
