/*
 * Matches outbound document types on Number, Name and Guid, with two nulls counting as equal and a
 * single null as a mismatch. The hash uses the formatted Number, so types with the same number
 * share a bucket and Equals decides between them.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class OutboundDocumentTypeEqualityComparer : IEqualityComparer<IOutboundDocumentType>
    {
        #region IEqualityComparer<IOutboundDocumentType> Members

        public bool Equals(IOutboundDocumentType x, IOutboundDocumentType y)
        {
            bool returnValue;
            if (x != null && y != null)
            {
                // Number is compared by calling Equals on x's value and is checked first. On a
                // mismatch, Name and Guid are never read.
                returnValue = x.Number.Equals(y.Number);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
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

        public int GetHashCode(IOutboundDocumentType outboundDocumentType)
        {
            Guard.ArgumentNotNull(outboundDocumentType, "outboundDocumentType");

            // The number is formatted to text before hashing, so for example 7 hashes as "7" and a
            // null number hashes as an empty string.
            var documentTypeNumber = string.Format("{0}", outboundDocumentType.Number);
            return documentTypeNumber.GetHashCode();
        }

        #endregion IEqualityComparer<IOutboundDocumentType> Members
    }
}
