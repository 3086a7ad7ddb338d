/*
 * The stored form of a company (Unternehmen) of the firm with its structures: each mapped property
 * is stored in the column of N_KZL_UNTERNEHMEN its mark names.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a company to N_KZL_UNTERNEHMEN and holds three collections of related records. The
    /// collections carry no mapping mark, so no column of the table is named for them. Only the
    /// scalar properties map columns.
    /// </summary>
    [DmsService(typeof(ICompany))]
    public sealed class Company : DmsBaseDto, ICompany
    {
        public Company() : base("N_KZL_UNTERNEHMEN")
        {
            // Seeds each collection with a new empty List, keyed by nameof. Because of this, a
            // Company requests no DTOs from DmsServiceProvider, so Branch and Client can seed a
            // Company without the chain of nested DTOs growing further.
            Initialize(nameof(Branches), new List<IBranch>());
            Initialize(nameof(SubjectGroups), new List<ISubjectGroup>());
            Initialize(nameof(CostCentres), new List<ICostCentre>());
        }

        /// <summary>
        /// Identifier is an int here, while Branch and Client keep their Identifier as a string.
        /// </summary>
        [DmsDataModelMapping("KZL_UNT_ID")]
        public int Identifier { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("KZL_UNT_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_UNT_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_UNT_HKZ")]
        public string MainIndicator { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_UNT_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_UNT_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The collection is exposed as IEnumerable, so the setter accepts any sequence, not only
        /// the List seeded in the constructor.
        /// </summary>
        public IEnumerable<IBranch> Branches { get => Get<IEnumerable<IBranch>>(); set => Set(value); }

        public IEnumerable<ISubjectGroup> SubjectGroups { get => Get<IEnumerable<ISubjectGroup>>(); set => Set(value); }

        public IEnumerable<ICostCentre> CostCentres { get => Get<IEnumerable<ICostCentre>>(); set => Set(value); }
    }
}
