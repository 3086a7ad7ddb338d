/*
 * Stand-in for the master-data system's provider of the mail master data (see
 * IInboundOutboundAddressorRecipientsDataProvider): the InboundType, OutboundType,
 * InboundDocumentType, OutboundDocumentType and AddressorRecipient records of the master-data file,
 * and the individual senders and recipients of a ZM_INI.DAT file, one "number=name" line each
 * (sections in brackets and comment lines starting with ';' are skipped).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.Sdd.DataProvider
{
    [Service(typeof(IInboundOutboundAddressorRecipientsDataProvider), AddOnDemand = true)]
    public sealed class InboundOutboundAddressorRecipientsDataProvider : IInboundOutboundAddressorRecipientsDataProvider
    {
        public IEnumerable<IInboundType> GetAllInboundTypes()
        {
            return Records<IInboundType>("InboundType");
        }

        public IEnumerable<IOutboundType> GetAllOutboundTypes()
        {
            return Records<IOutboundType>("OutboundType");
        }

        public IEnumerable<IInboundDocumentType> GetAllInboundDocumentTypes()
        {
            return Records<IInboundDocumentType>("InboundDocumentType");
        }

        public IEnumerable<IOutboundDocumentType> GetAllOutboundDocumentTypes()
        {
            return Records<IOutboundDocumentType>("OutboundDocumentType");
        }

        public IEnumerable<IAddressorRecipient> GetAllAddressorRecipients()
        {
            return Records<IAddressorRecipient>("AddressorRecipient");
        }

        public IEnumerable<IAddressorRecipient> GetAllAddressorRecipientsIndividual(string path)
        {
            var result = new List<IAddressorRecipient>();
            foreach (string line in File.ReadAllLines(path).Select(text => text.Trim()))
            {
                if (line.Length == 0 || line.StartsWith(";", StringComparison.Ordinal) || line.StartsWith("[", StringComparison.Ordinal))
                    continue;
                var pair = line.Split(new[] { '=' }, 2);
                if (pair.Length != 2 || !int.TryParse(pair[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
                    continue;
                var addressorRecipient = DmsServiceProvider.GetDto<IAddressorRecipient>();
                addressorRecipient.Number = number;
                addressorRecipient.Name = pair[1].Trim();
                result.Add(addressorRecipient);
            }
            return result;
        }

        private static List<T> Records<T>(string kind) where T : class
        {
            return MasterDataFile.Records(kind).Select(MasterDataFile.ToDto<T>).ToList();
        }
    }
}
