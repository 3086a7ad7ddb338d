/*
 * Matches clients by first requiring their Guids to agree through GuidEquals. After that, status,
 * group, number, address, contact, partner and every competence field must agree, and finally
 * company, branch and subject group by identifier through the private overloads below. Two nulls
 * count as equal and a single null never matches. The hash is taken from the Guid, the same field
 * that gates Equals, so clients with the same Guid share a bucket.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Comparer;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    internal class ClientEqualityComparer : IEqualityComparer<IClient>
    {
        #region IEqualityComparer<IClient> Members

        public bool Equals(IClient x, IClient y)
        {
            bool returnValue;
            // If the Guids differ, none of the remaining fields are compared. With both clients
            // set, the result is then false.
            if (x != null && y != null &&
                StringExtensions.GuidEquals(x.Guid, y.Guid))
            {
            	// Most fields are text and go through EqualsEmptyAsNull, and each && stops at the
            	// first difference.
            	returnValue = StringExtensions.EqualsEmptyAsNull(x.Status, y.Status);
            	returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Group, y.Group);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Number, y.Number);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Name, y.Name);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Street, y.Street);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Zip, y.Zip);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Location, y.Location);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.TaxNo, y.TaxNo);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Fax, y.Fax);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.Email, y.Email);
				// PartnerNo uses plain Equals, unlike the partner name that follows.
				returnValue = returnValue && Equals(x.PartnerNo, y.PartnerNo);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.PartnerName, y.PartnerName);
				// Each competence field is compared as text on its own, so a change in any single
				// one makes the clients unequal.
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceMandateResponsibility, y.CompetenceMandateResponsibility);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceNoticeAudit, y.CompetenceNoticeAudit);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceAccounting, y.CompetenceAccounting);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceWageAccounting, y.CompetenceWageAccounting);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceAssetAccounting, y.CompetenceAssetAccounting);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceTaxDeclaration, y.CompetenceTaxDeclaration);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceAnnualAccounts, y.CompetenceAnnualAccounts);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceTaxConsulting, y.CompetenceTaxConsulting);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceBusinessCounselling, y.CompetenceBusinessCounselling);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceLegalCounselling, y.CompetenceLegalCounselling);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceNotarialTasks, y.CompetenceNotarialTasks);
				returnValue = returnValue && StringExtensions.EqualsEmptyAsNull(x.CompetenceFinancialAudit, y.CompetenceFinancialAudit);
                // Company, Branch and SubjectGroup resolve to the private overloads below. Those
                // overloads match on Identifier and treat a single null as a mismatch.
                returnValue = returnValue && Equals(x.Company, y.Company);
                returnValue = returnValue && Equals(x.Branch, y.Branch);
                returnValue = returnValue && Equals(x.SubjectGroup, y.SubjectGroup);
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
        /// The result starts as true, so two null companies match. Exactly one null gives false.
        /// </summary>
        private bool Equals(ICompany x, ICompany y)
        {
            bool areEqual = true;
            if (x != null && y != null)
            {
                var xid = x.Identifier;
                var yid = y.Identifier;
                // Company identifiers use ==, not EqualsEmptyAsNull as branch and subject group
                // do.
                areEqual = xid == yid;
            }
            else if ((x != null || y != null))
            {
                areEqual = false;
            }
            return areEqual;
        }

        /// <summary>
        /// Branches match on Identifier alone, with two nulls equal and a single null a mismatch.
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
        /// Subject groups match on Identifier alone, with the same null handling as branch.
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

        public int GetHashCode(IClient client)
        {
            Guard.ArgumentNotNull(client, "client");

            // The value read here is the Guid, not a number, so the hash follows the gate field
            // that Equals checks first.
            var clientNumber = client.Guid;
            return (clientNumber ?? string.Empty).GetHashCode();
        }

        #endregion IEqualityComparer<IClient> Members
    }
}
