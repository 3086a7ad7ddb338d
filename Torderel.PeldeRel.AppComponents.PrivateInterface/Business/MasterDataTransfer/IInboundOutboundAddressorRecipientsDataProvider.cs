/*
 * Reads the mail master data of the master-data system: inbound and outbound types, inbound and
 * outbound document types, the senders and recipients, and the individual senders and recipients
 * of the ZM_INI.DAT file in the given folder.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    public interface IInboundOutboundAddressorRecipientsDataProvider
    {
        IEnumerable<IInboundType> GetAllInboundTypes();

        IEnumerable<IOutboundType> GetAllOutboundTypes();

        IEnumerable<IInboundDocumentType> GetAllInboundDocumentTypes();

        IEnumerable<IOutboundDocumentType> GetAllOutboundDocumentTypes();

        IEnumerable<IAddressorRecipient> GetAllAddressorRecipients();

        IEnumerable<IAddressorRecipient> GetAllAddressorRecipientsIndividual(string path);
    }
}
