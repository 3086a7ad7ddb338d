/*
 * The stored form of a nominal account (Sachkonto) of a client: each mapped property is stored in
 * the column of N_KONTO_SKIL its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a client's nominal account to N_KONTO_SKIL with no nested records, so the constructor
    /// only passes the table name.
    /// </summary>
    [DmsService(typeof(ICompanyNominalAccount))]
    public sealed class CompanyNominalAccount : DmsBaseDto, ICompanyNominalAccount
    {
        public CompanyNominalAccount() : base("N_KONTO_SKIL")
        {
        }

        /// <summary>
        /// Identifier is an int, while AccountNumber stays a string, so an account number with
        /// leading zeros keeps them.
        /// </summary>
        [DmsDataModelMapping("KONTO_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("KONTO_NR")]
        public string AccountNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KONTO_BEZ")]
        public string AccountDescription { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Type holds KONTO_ART as plain text.
        /// </summary>
        [DmsDataModelMapping("KONTO_ART")]
        public string Type { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The client is linked through KONTO_MANDANT_NR, a string number. The column uses this
        /// table's own KONTO_ prefix rather than the MANDANT_NR name used elsewhere.
        /// </summary>
        [DmsDataModelMapping("KONTO_MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// No SYSROWID column is mapped for this table.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
