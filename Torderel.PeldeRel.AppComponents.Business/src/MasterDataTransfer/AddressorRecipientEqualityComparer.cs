/*
 * Matches addressors and recipients on Number and then Name, with two nulls counting as equal and
 * a single null as a mismatch. The hash uses the formatted Number, so entries with the same number
 * share a bucket.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class AddressorRecipientEqualityComparer : IEqualityComparer<IAddressorRecipient>
    {
        #region IEqualityComparer<IAddressorRecipient> Members

        public bool Equals(IAddressorRecipient x, IAddressorRecipient y)
        {
            bool returnValue;
            if (x != null && y != null)
            {
                // Number is compared through x's own Equals. Name is read only when the numbers
                // agree.
                returnValue = x.Number.Equals(y.Number);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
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

        public int GetHashCode(IAddressorRecipient adressorRecipient)
        {
            Guard.ArgumentNotNull(adressorRecipient, "adressorRecipient");

            // The number is turned into text before hashing. For example, 305 hashes as "305", and
            // a null number hashes as an empty string.
            var adressorRecipientNumber = string.Format("{0}", adressorRecipient.Number);
            return adressorRecipientNumber.GetHashCode();
        }

        #endregion IEqualityComparer<IAddressorRecipient> Members
    }
}
