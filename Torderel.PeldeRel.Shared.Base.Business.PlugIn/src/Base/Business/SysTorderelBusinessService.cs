/*
 * Reads master-data settings to choose name formats. One method picks the format for a responsible
 * employee or partner, and the other decides whether client competence names use two blanks. Both
 * only read ISysTorderel properties, reject a null argument and fall back to FormatTypeV32 and
 * false.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Base.Business.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    [Service(typeof(ISysTorderelBusinessService))]
    public class SysTorderelBusinessService: ISysTorderelBusinessService
    {
        public FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner(ISysTorderel sysTorderel)
        {
            Guard.ArgumentNotNull(sysTorderel, "sysTorderel");
            // V32 is the result for every case except the one matching employee order below.
            FormatTypeResponsibleEmployeeOrPartner result = FormatTypeResponsibleEmployeeOrPartner.FormatTypeV32;

            string scheme = sysTorderel.Scheme;
            // Null becomes empty, and padding is trimmed so " 02_RA " still matches the scheme
            // strings below.
            scheme = !string.IsNullOrEmpty(scheme) ? scheme.Trim() : string.Empty;

            // Either the master-data system or one of three scheme values selects this branch; the
            // scheme comparison is exact and case-sensitive.
            if (sysTorderel.MasterDataSystem == MasterDataSystems.RevenueAccounting || scheme == "02_RA" || scheme == "03_STB_RA_MIT_PROGVERB" || scheme == "04_STB_RA_OHNE_PROGVERB")
            {
                string employeeOrder = sysTorderel.EmployeeOrder;
                employeeOrder = !string.IsNullOrEmpty(employeeOrder) ? employeeOrder.Trim() : string.Empty;
                // Trimmed and compared ignoring case, so "  vorname nachname " gives V30; any
                // other order, including empty, gives V32.
                if (string.Compare(employeeOrder, "VORNAME NACHNAME", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    result = FormatTypeResponsibleEmployeeOrPartner.FormatTypeV30;
                }
                else
                {
                    result = FormatTypeResponsibleEmployeeOrPartner.FormatTypeV32;
                }
            }
            else
            {
                result = FormatTypeResponsibleEmployeeOrPartner.FormatTypeV32;
            }

            return result;
        }

        public bool GetFormatTypeClientCompetenceTwoBlanks(ISysTorderel sysTorderel)
        {
            Guard.ArgumentNotNull(sysTorderel, "sysTorderel");
            bool result = false;

            // Only this master-data system can yield true; all others return false whatever the
            // employee order.
            if (sysTorderel.MasterDataSystem == MasterDataSystems.TorderelPartnerRechnungswesen)
            {
                // Unlike the method above, EmployeeOrder is not trimmed here. Both the literal
                // "<BLANK><BLANK>" spelling and two real spaces are accepted, and a null order
                // compares unequal and gives false.
                if (string.Compare(sysTorderel.EmployeeOrder, "NACHNAME,<BLANK><BLANK>VORNAME", StringComparison.InvariantCultureIgnoreCase) == 0
                    || string.Compare(sysTorderel.EmployeeOrder, "NACHNAME,  VORNAME", StringComparison.InvariantCultureIgnoreCase) == 0
                   )
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
