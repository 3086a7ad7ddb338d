/*
 * Matches two case files in stages. It gates on the reference Number, then compares the order, the
 * whole reference through the nested reference comparer, clerk, partner, Guid, unit and project
 * text, and finally company, branch and client. Those three related records and the order are
 * compared through the private overloads below. They look only at identifying fields, so a
 * differing client address does not stop two case files from matching. The hash uses the reference
 * Number, just as the gate does.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class CaseFileEqualityComparer : IEqualityComparer<ICaseFile>
    {
        #region IEqualityComparer<ICaseFile> Members

        /// <summary>
        /// The nested reference comparer is created on first access through the property below and
        /// reused for every later comparison by this instance.
        /// </summary>
        private CaseFileReferenceEqualityComparer caseFileReferenceEqualityComparer;

        private CaseFileReferenceEqualityComparer CaseFileReferenceEqualityComparer
        {
            get
            {
                return caseFileReferenceEqualityComparer ?? (caseFileReferenceEqualityComparer = new CaseFileReferenceEqualityComparer());
            }
        }

        public bool Equals(ICaseFile x, ICaseFile y)
        {
            bool returnValue;

			// Both case files must carry a CaseFileReference, because its Number is read before
			// any null check on the reference itself.
			if (x != null && y != null &&
			    StringExtensions.EqualsEmptyAsNull(x.CaseFileReference.Number, y.CaseFileReference.Number))
            {
            	// The this. prefix picks the private IOrder overload, which compares only
            	// YearNumber and Name rather than every order field.
            	returnValue   = this.Equals(x.Order, y.Order);
            	// The nested comparer also checks NumberReference, which the inline reference
            	// checks that follow do not include.
            	returnValue = returnValue  && this.CaseFileReferenceEqualityComparer.Equals(x.CaseFileReference, y.CaseFileReference);
            	returnValue = returnValue  && Equals(x.CaseFileReference.CompanyLocation, y.CaseFileReference.CompanyLocation);
            	returnValue = returnValue && Equals(x.CaseFileReference.CurrentNumber, y.CaseFileReference.CurrentNumber);
            	returnValue = returnValue && Equals(x.CaseFileReference.Location, y.CaseFileReference.Location);
            	returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CaseFileReference.Reference, y.CaseFileReference.Reference);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CaseFileReference.RegisterNumber, y.CaseFileReference.RegisterNumber);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CaseFileReference.Rubrum, y.CaseFileReference.Rubrum);
                returnValue = returnValue && Equals(x.CaseFileReference.Year, y.CaseFileReference.Year);
				// Clerk and partner names go through EqualsEmptyAsNull, while their numbers use
				// plain Equals.
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.AccountingClerkName, y.AccountingClerkName);
                returnValue = returnValue && Equals(x.AccountingClerkNumber, y.AccountingClerkNumber);
                returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Partner, y.Partner);
                returnValue = returnValue && Equals(x.PartnerNumber, y.PartnerNumber);
				returnValue = returnValue && Equals(x.CastOff, y.CastOff);
            	// The Guid goes through GuidEquals, not through the text comparison used for the
            	// other string fields.
            	returnValue = returnValue && StringExtensions.GuidEquals(x.Guid, y.Guid);
            	returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.UnitName, y.UnitName);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.ProjectNumber, y.ProjectNumber);
                // Company, Branch and Client resolve to the private overloads below. Each one
                // treats two nulls as equal and a single null as a mismatch before it compares
                // identifiers.
                returnValue = returnValue && Equals(x.Company, y.Company);
                returnValue = returnValue && Equals(x.Branch, y.Branch);
                returnValue = returnValue && Equals(x.Client, y.Client);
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

        /// <summary>
        /// The result starts as true, so two null companies match. It becomes false when only one
        /// is null, and otherwise depends on the identifiers alone.
        /// </summary>
        private bool Equals(ICompany x, ICompany y)
        {
            bool areEqual = true;
            if (x != null && y != null)
            {
                var xid = x.Identifier;
                var yid = y.Identifier;
                // Company identifiers use == rather than EqualsEmptyAsNull, unlike those of branch
                // and client.
                areEqual = xid == yid;
            }
            else if ((x != null || y != null))
            {
                areEqual = false;
            }
            return areEqual;
        }

        /// <summary>
        /// Branch and client are matched only by Identifier, using EqualsEmptyAsNull. Other fields
        /// of these records play no part.
        /// </summary>
        private bool Equals(IBranch x, IBranch y)
        {
            bool areEqual = true;
            if (x != null && y != null)
            {
                var xid = x.Identifier;
                var yid = y.Identifier;
                areEqual = StringExtensions.EqualsEmptyAsNull(xid, yid);
            }
            else if ((x != null || y != null))
            {
                areEqual = false;
            }
            return areEqual;
        }

        private bool Equals(IClient x, IClient y)
        {
            bool areEqual = true;
            if (x != null && y != null)
            {
                var xid = x.Identifier;
                var yid = y.Identifier;
                areEqual = StringExtensions.EqualsEmptyAsNull(xid, yid);
            }
            else if ((x != null || y != null))
            {
                areEqual = false;
            }
            return areEqual;
        }

        /// <summary>
        /// Two orders match when YearNumber and Name both agree. Name is read only when YearNumber
        /// already matched, so orders with different year numbers stop after one comparison.
        /// </summary>
        private bool Equals(IOrder x, IOrder y)
        {
            bool areEqual = true;
            if (x != null && y != null)
            {
                var xid = x.YearNumber;
                var yid = y.YearNumber;
                areEqual = StringExtensions.EqualsEmptyAsNull(xid, yid);
                if (areEqual)
                {
                    xid = x.Name;
                    yid = y.Name;
                    areEqual = StringExtensions.EqualsEmptyAsNull(xid, yid);
                }
            }
            else if ((x != null || y != null))
            {
                areEqual = false;
            }
            return areEqual;
        }

        public int GetHashCode(ICaseFile caseFile)
        {
            Guard.ArgumentNotNull(caseFile, "caseFile");

            // The reference must be set here too, because Number is read through it to build the
            // hash.
            var caseFileNumber = caseFile.CaseFileReference.Number;
            return (caseFileNumber ?? string.Empty).GetHashCode();
        }
        #endregion
    }
}
