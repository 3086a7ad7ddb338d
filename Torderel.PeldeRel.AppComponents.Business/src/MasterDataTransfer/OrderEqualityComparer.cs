/*
 * Matches two orders in stages. It gates on YearNumber, then requires the status, year, type,
 * partner, employee and Guid fields to agree, and finally company, branch, subject group, cost
 * centre and client. The related records are compared through the private overloads below by
 * Identifier only, each with the same null rule: two nulls match and one null does not. The hash
 * is taken from YearNumber, the gate field, so orders with the same year number share a bucket and
 * Equals separates them.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class OrderEqualityComparer : IEqualityComparer<IOrder>
    {
        #region IEqualityComparer<IOrder> Members

        public bool Equals(IOrder x, IOrder y)
        {
            bool returnValue;

            // With different year numbers every other field is skipped. Because both orders are
            // set, control then falls to the final branch and returns false.
            if (x != null && y != null &&
                StringExtensions.EqualsEmptyAsNull(x.YearNumber, y.YearNumber))
            {
	            // The text fields use EqualsEmptyAsNull, and the && chain stops at the first field
	            // that differs.
	            returnValue  = StringExtensions.EqualsEmptyAsNull(x.StateOfOrder, y.StateOfOrder);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.StateOfSettlement, y.StateOfSettlement);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.AssessmentYear, y.AssessmentYear);
	            // CreationDate uses plain Equals rather than the text comparison.
	            returnValue = returnValue && Equals(x.CreationDate, y.CreationDate);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.FiscalYear, y.FiscalYear);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.TypeGroup, y.TypeGroup);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.TypeGroupName, y.TypeGroupName);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Type, y.Type);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.TypeName, y.TypeName);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.PartnerNumber, y.PartnerNumber);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.PartnerName, y.PartnerName);
	            returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.ResponsibleEmployee, y.ResponsibleEmployee);
	            // The Guid goes through GuidEquals, separately from the text fields.
	            returnValue = returnValue && StringExtensions.GuidEquals(x.Guid, y.Guid);
	            // Company, Branch, SubjectGroup, CostCentre and Client resolve to the private
	            // overloads below, so only identifiers decide these five.
	            returnValue = returnValue && Equals(x.Company, y.Company);
	            returnValue = returnValue && Equals(x.Branch, y.Branch);
	            returnValue = returnValue && Equals(x.SubjectGroup, y.SubjectGroup);
	            returnValue = returnValue && Equals(x.CostCentre, y.CostCentre);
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
        /// The result starts as true, so two null companies match. It turns false when exactly one
        /// is null.
        /// </summary>
        private bool Equals(ICompany x, ICompany y)
        {
            bool areEqual = true;
            if (x != null && y != null)
            {
                var xid = x.Identifier;
                var yid = y.Identifier;
                // Company identifiers use ==, while the other related records compare identifiers
                // with EqualsEmptyAsNull.
                areEqual = xid == yid;
            }
            else if ((x != null || y != null))
            {
                areEqual = false;
            }
            return areEqual;
        }
        /// <summary>
        /// Branches match on Identifier alone. A single null branch is a mismatch, and two nulls
        /// match.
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

        /// <summary>
        /// Subject groups follow the same identifier-only rule, so any other subject group field
        /// does not affect the order comparison.
        /// </summary>
        private bool Equals(ISubjectGroup x, ISubjectGroup y)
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
        /// Cost centres are matched on Identifier alone, with the same null handling.
        /// </summary>
        private bool Equals(ICostCentre x, ICostCentre y)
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
        /// Clients are matched on Identifier alone, with the same null handling.
        /// </summary>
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

        public int GetHashCode(IOrder order)
        {
            Guard.ArgumentNotNull(order, "order");

            // YearNumber is hashed directly, without the string.Format step used by the unit and
            // document type comparers.
            var orderNumber = order.YearNumber;
            return (orderNumber ?? string.Empty).GetHashCode();
        }

        #endregion IEqualityComparer<IOrder> Members
    }
}
