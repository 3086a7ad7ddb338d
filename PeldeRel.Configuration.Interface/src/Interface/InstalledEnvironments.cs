/*
 * Flags for installed products, one bit each. All is 0x23F: the first six flags plus Eo, without
 * EoCompact, EoClassic or EoComfort.
 */
using System;

namespace PeldeRel.Configuration.Interface
{
    [Flags]
    public enum InstalledEnvironments
    {
        None = 0x00,
        Default = None,
        CompanyBusiness = 0x01,
        CompanyStructures = 0x02,
        Mpi = 0x04,
        RewePro = 0x08,
        PhantasyPro = 0x10,
        TaxConsultingBusiness = 0x20,
        EoCompact = 0x40,
        EoClassic = 0x80,
        EoComfort = 0x100,
        Eo = 0x200,
        All = 0x23F
    }
}
