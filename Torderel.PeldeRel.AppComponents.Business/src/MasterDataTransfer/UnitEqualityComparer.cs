/*
 * Matches units on Name, Number and Guid, treating two nulls as equal and a single null as a
 * mismatch. The hash is taken from the text form of Number, so units that share a number fall into
 * one bucket and Equals separates them.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class UnitEqualityComparer : IEqualityComparer<IUnit>
    {
        #region IEqualityComparer<IUnit> Members

        public bool Equals(IUnit x, IUnit y)
        {
            bool returnValue;
            if (x != null && y != null)
            {
                returnValue = StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
                // Number uses plain Equals. Name and Guid use EqualsEmptyAsNull.
                returnValue = returnValue && Equals(x.Number, y.Number);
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

        public int GetHashCode(IUnit unit)
        {
            Guard.ArgumentNotNull(unit, "unit");
            // string.Format turns Number into text before hashing. For example, 42 becomes "42",
            // and a null Number becomes an empty string instead of throwing.
            var unitNumber = string.Format("{0}", unit.Number);
            return unitNumber.GetHashCode();
        }

        #endregion IEqualityComparer<IUnit> Members
    }
}
