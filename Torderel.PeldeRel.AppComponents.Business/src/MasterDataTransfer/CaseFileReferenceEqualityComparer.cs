/*
 * Matches two case file references by comparing Number first and using it as a gate. If the
 * numbers agree, the location, numbering, text and year fields must also agree. Two nulls count as
 * equal, and a single null never matches. The hash is built from Number alone, so hashed lookups
 * group records by number and leave Equals to tell apart records that share one.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class CaseFileReferenceEqualityComparer : IEqualityComparer<ICaseFileReference>
	{
        public bool Equals(ICaseFileReference x, ICaseFileReference y)
        {
            bool returnValue;

            // When the numbers differ, the field checks are skipped and control falls through to
            // the null checks, which return false because both arguments are set.
            if (x != null && y != null &&
				StringExtensions.EqualsEmptyAsNull(x.Number, y.Number))
            {
                // CompanyLocation, CurrentNumber, Location and Year use plain Equals rather than
                // EqualsEmptyAsNull, and each && stops at the first mismatch.
                returnValue = Equals(x.CompanyLocation, y.CompanyLocation);
                returnValue = returnValue && Equals(x.CurrentNumber, y.CurrentNumber);
                returnValue = returnValue && Equals(x.Location, y.Location);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Reference, y.Reference);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.NumberReference, y.NumberReference);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.RegisterNumber, y.RegisterNumber);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Rubrum, y.Rubrum);
                returnValue = returnValue && Equals(x.Year, y.Year);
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

        public int GetHashCode(ICaseFileReference caseFileReference)
        {
            Guard.ArgumentNotNull(caseFileReference, "caseFileReference");

            var caseFileNumber = caseFileReference.Number;
            // The hash comes from Number only, which is the same field Equals checks first.
            return string.IsNullOrEmpty(caseFileNumber) ? 0 : caseFileNumber.GetHashCode();
        }
    }
}
