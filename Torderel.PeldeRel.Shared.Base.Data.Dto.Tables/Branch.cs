/*
 * The stored form of a branch (Niederlassung) of a company: each mapped property is stored in the
 * column of N_KZL_NL its mark names; the related records are copied into their columns: Company
 * (KZL_UNT_LINK).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a branch to N_KZL_NL and carries its owning company as a nested ICompany. Identifier
    /// and Number are strings here, while Company.Identifier is an int.
    /// </summary>
    [DmsService(typeof(IBranch))]
    public sealed class Branch : DmsBaseDto, IBranch
    {
        public Branch() : base("N_KZL_NL")
        {
            // Seeds Company with a DTO obtained from DmsServiceProvider for ICompany. Because the
            // key comes from nameof, it stays equal to the property name if Company is renamed.
            // Company's own constructor seeds only empty lists, so the Company it builds asks for
            // no further DTOs.
            Initialize(nameof(Company), DmsServiceProvider.GetDto<ICompany>());
        }

        [DmsDataModelMapping("KZL_NL_ID")]
        public string Identifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_NL_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_NL_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_NL_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_NL_GUID")]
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
        /// Both arrays name the single column KZL_UNT_LINK, the only column of N_KZL_NL that the
        /// related company is copied into.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_UNT_LINK" }, new[] { "KZL_UNT_LINK" })]
        public ICompany Company { get => Get<ICompany>(); set => Set(value); }
    }
}
