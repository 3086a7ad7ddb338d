/*
 * Matches outbound types purely on text fields: Name, Active and Guid, each through
 * EqualsEmptyAsNull. Two nulls count as equal and a single null never matches. The hash is based
 * on Name, the field compared first.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class OutboundTypeEqualityComparer : IEqualityComparer<IOutboundType>
    {
        #region IEqualityComparer<IOutboundType> Members

        public bool Equals(IOutboundType x, IOutboundType y)
        {
            bool returnValue;
            if (x != null && y != null)
            {
                returnValue = StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
                // Active is compared as text, so it goes through the same empty-as-null comparison
                // as the name.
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

        public int GetHashCode(IOutboundType outboundType)
        {
            Guard.ArgumentNotNull(outboundType, "outboundType");
            // string.Format renders a null Name as an empty string. A null name and an empty name
            // therefore hash alike, consistent with EqualsEmptyAsNull.
            var outboundTypeName = string.Format("{0}", outboundType.Name);
            return outboundTypeName.GetHashCode();
        }

        #endregion IEqualityComparer<IOutboundType> Members
    }
}
