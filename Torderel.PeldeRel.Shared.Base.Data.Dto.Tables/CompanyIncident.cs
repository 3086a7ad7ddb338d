/*
 * The stored form of an incident (Vorgang) of a client: each mapped property is stored in the
 * column of N_VORGANG its mark names.
 */
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a client's incident to N_VORGANG. No property here is a DateTime, so the file needs no
    /// System import, and no SYSTIMESTAMP column is mapped.
    /// </summary>
    [DmsService(typeof(ICompanyIncident))]
    public sealed class CompanyIncident : DmsBaseDto, ICompanyIncident
    {
        public CompanyIncident() : base("N_VORGANG")
        {
        }

        /// <summary>
        /// The incident number is kept as a string, as are the description and both client fields.
        /// </summary>
        [DmsDataModelMapping("VORGANG_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("VORGANG_BEZ")]
        public string Description { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The client is kept by its MANDANT_ID and MANDANT_NR strings, the same column names
        /// Client uses, rather than as a nested IClient.
        /// </summary>
        [DmsDataModelMapping("MANDANT_ID")]
        public string ClientIdentifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// SysRowId is mapped here, unlike CompanyCommodity and the two cost tables.
        /// </summary>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
