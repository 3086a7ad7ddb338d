/*
 * Matches inbound document types on Number, Name, FriCheck and Guid, with two nulls counting as
 * equal and one null as a mismatch. The hash is the formatted Number, the same field Equals checks
 * first, so equal numbers share a bucket.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class InboundDocumentTypeEqualityComparer : IEqualityComparer<IInboundDocumentType>
    {
        #region IEqualityComparer<IInboundDocumentType> Members

        public bool Equals(IInboundDocumentType x, IInboundDocumentType y)
        {
            bool returnValue;
            if (x != null && y != null)
            {
                // Number is compared first through x's own Equals, so a mismatch skips the text
                // comparisons.
                returnValue = x.Number.Equals(y.Number);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
                // FriCheck is compared as text, the same way as Name and Guid.
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.FriCheck, y.FriCheck);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Guid, y.Guid);
            }
            else if (x == null && y == null)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        public int GetHashCode(IInboundDocumentType inboundDocumentType)
        {
            Guard.ArgumentNotNull(inboundDocumentType, "inboundDocumentType");

            // string.Format renders the number as text, so for example 12 hashes as "12" and null
            // hashes as an empty string.
            var documentTypeNumber = string.Format("{0}", inboundDocumentType.Number);
            return documentTypeNumber.GetHashCode();
        }

        #endregion IEqualityComparer<IInboundDocumentType> Members
    }
}
