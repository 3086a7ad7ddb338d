/*
 * The stored form of an article (Artikel) of a client: each mapped property is stored in the column
 * of N_ARTIKEL its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a client's article to N_ARTIKEL. The client is held by value in two string columns
    /// rather than as a nested IClient, so the constructor seeds nothing.
    /// </summary>
    [DmsService(typeof(ICompanyCommodity))]
    public sealed class CompanyCommodity : DmsBaseDto, ICompanyCommodity
    {
        public CompanyCommodity() : base("N_ARTIKEL")
        {
        }

        [DmsDataModelMapping("ARTIKEL_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("ARTIKEL_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("ARTIKEL_BEZ")]
        public string Description { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Guid maps ARTIKEL_UID, not a column ending in GUID as in Branch, Client or Company.
        /// </summary>
        [DmsDataModelMapping("ARTIKEL_UID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// ClientIdentifier and ClientNumber use the same column names as Client's Identifier and
        /// Number, MANDANT_ID and MANDANT_NR, and the same string type.
        /// </summary>
        [DmsDataModelMapping("MANDANT_ID")]
        public string ClientIdentifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string ClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Unlike most table DTOs here, this one maps no SYSROWID column.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
