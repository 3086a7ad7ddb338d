/*
 * Matches inbound types on Name, Active and Guid, all compared as text with EqualsEmptyAsNull. Two
 * nulls count as equal and one null as a mismatch. The hash comes from Name, the first field
 * Equals compares.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class InboundTypeEqualityComparer : IEqualityComparer<IInboundType>
    {
        #region IEqualityComparer<IInboundType> Members

        public bool Equals(IInboundType x, IInboundType y)
        {
            bool returnValue;
            if (x != null && y != null)
            {
                returnValue = StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
                // Active is compared as text like the other two fields, and the && chain stops at
                // the first difference.
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Active, y.Active);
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

        public int GetHashCode(IInboundType inboundType)
        {
            Guard.ArgumentNotNull(inboundType, "inboundType");
            // A null Name is formatted to an empty string. It hashes the same as an empty name,
            // which Equals also accepts as equal.
            var inboundTypeName = string.Format("{0}", inboundType.Name);
            return inboundTypeName.GetHashCode();
        }

        #endregion IEqualityComparer<IInboundType> Members
    }
}
