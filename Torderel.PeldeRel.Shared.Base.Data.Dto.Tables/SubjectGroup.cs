/*
 * The stored form of a subject group (Sachgebiet) of a company: each mapped property is stored in
 * the column of N_KZL_SACHGEBIET its mark names; the related records are copied into their columns:
 * Company (KZL_UNT_LINK).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(ISubjectGroup))]
    public sealed class SubjectGroup : DmsBaseDto, ISubjectGroup
    {
        /// <summary>
        /// The base constructor receives N_KZL_SACHGEBIET, and the body then registers the linked
        /// Company DTO under its property name.
        /// </summary>
        public SubjectGroup() : base("N_KZL_SACHGEBIET")
        {
            // The Company DTO comes from DmsServiceProvider.GetDto<ICompany>(), the same call
            // Order makes for its own Company.
            Initialize(nameof(Company), DmsServiceProvider.GetDto<ICompany>());
        }

        /// <summary>
        /// Identifier and Number are both strings, in KZL_SG_ID and KZL_SG_NR, the two column names
        /// Order also maps for its linked subject group.
        /// </summary>
        [DmsDataModelMapping("KZL_SG_ID")]
        public string Identifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_SG_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_SG_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The access control list is kept as a single string column.
        /// </summary>
        [DmsDataModelMapping("KZL_SG_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("KZL_SG_GUID")]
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
        /// Here both arrays name the one column KZL_UNT_LINK, unlike Order, whose first array lists
        /// several columns and whose second holds only the id.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_UNT_LINK" }, new[] { "KZL_UNT_LINK" })]
        public ICompany Company { get => Get<ICompany>(); set => Set(value); }
    }
}
