/*
 * The stored form of a law case file (Akte): each mapped property is stored in the column of N_AKTE
 * its mark names; the related records are copied into their columns: CaseFileReference
 * (RA_AKTEN_NR, RA_AZ, RA_RUBRUM, RA_REGISTER_NR, RA_AKTEN_LFD_NR, RA_AKTEN_JAHR,
 * RA_AKTEN_STANDORT, RA_AKTEN_U_STANDORT), Order (AUFTRAG_AJ_NR, AUFTRAG_BEZ), Client (MANDANT_ID,
 * MANDANT_NR, MANDANT_BEZ), Branch (KZL_NL_GUID, KZL_NL_ID, KZL_NL_NR, KZL_NL_BEZ), Company
 * (KZL_UNT_GUID, KZL_UNT_ID, KZL_UNT_NR, KZL_UNT_BEZ).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Besides its own N_AKTE columns, a case file nests five related records. Each one is
    /// flattened into the N_AKTE columns listed in its DmsDataModelMappings mark. Properties
    /// without a mark have no N_AKTE column named for them.
    /// </summary>
    [DmsService(typeof(ICaseFile))]
    public sealed class CaseFile : DmsBaseDto, ICaseFile
    {
        public CaseFile() : base("N_AKTE")
        {
            // Seeds each related record with a DTO from DmsServiceProvider, keyed by nameof of its
            // property. If the provider builds Client and Branch through their constructors, those
            // objects seed their own Company, Branch and SubjectGroup in turn. One new CaseFile
            // can therefore lead to several nested DTO requests.
            Initialize(nameof(CaseFileReference), DmsServiceProvider.GetDto<ICaseFileReference>());
            Initialize(nameof(Order), DmsServiceProvider.GetDto<IOrder>());
            Initialize(nameof(Client), DmsServiceProvider.GetDto<IClient>());
            Initialize(nameof(Branch), DmsServiceProvider.GetDto<IBranch>());
            Initialize(nameof(Company), DmsServiceProvider.GetDto<ICompany>());
        }

        [DmsDataModelMapping("RA_PROJEKT_NR")]
        public string ProjectNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_SB")]
        public string AccountingClerkName { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The type int? lets an empty RA_SB_NR value be held as null, while a plain int would
        /// always need a number. PartnerNumber below follows the same rule.
        /// </summary>
        [DmsDataModelMapping("RA_SB_NR")]
        public int? AccountingClerkNumber { get => Get<int?>(); set => Set(value); }

        /// <summary>
        /// This property has no mapping mark, so no N_AKTE column is named for it. The same holds
        /// for PartnerGuid and UnitNumber.
        /// </summary>
        public string AccountingClerkGuid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_PARTNER")]
        public string Partner { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_PARTNER_NR")]
        public int? PartnerNumber { get => Get<int?>(); set => Set(value); }

        public string PartnerGuid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_REFERAT")]
        public string UnitName { get => Get<string>(); set => Set(value); }

        public string UnitNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_ROLLE")]
        public string Role { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// CastOff keeps RA_AKTE_ABGELEGT as a string, not as a bool.
        /// </summary>
        [DmsDataModelMapping("RA_AKTE_ABGELEGT")]
        public string CastOff { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_AKTEN_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AKTE_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The first array lists the eight N_AKTE columns the case file reference is copied into.
        /// The second array names only RA_AKTEN_NR, which CaseFileReference also maps, to its
        /// Number property.
        /// </summary>
        [DmsDataModelMappings(new[] { "RA_AKTEN_NR", "RA_AZ", "RA_RUBRUM", "RA_REGISTER_NR", "RA_AKTEN_LFD_NR", "RA_AKTEN_JAHR", "RA_AKTEN_STANDORT", "RA_AKTEN_U_STANDORT" }, new[] { "RA_AKTEN_NR" })]
        public ICaseFileReference CaseFileReference { get => Get<ICaseFileReference>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "AUFTRAG_AJ_NR", "AUFTRAG_BEZ" }, new[] { "AUFTRAG_AJ_NR" })]
        public IOrder Order { get => Get<IOrder>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR", "MANDANT_BEZ" }, new[] { "MANDANT_ID" })]
        public IClient Client { get => Get<IClient>(); set => Set(value); }

        /// <summary>
        /// Four branch columns follow one pattern: GUID, id, number and name, with KZL_NL_ID in the
        /// second array. Each of them is also a column Branch maps. Company below repeats the
        /// pattern with KZL_UNT_ columns and KZL_UNT_ID.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_NL_GUID", "KZL_NL_ID", "KZL_NL_NR", "KZL_NL_BEZ" }, new[] { "KZL_NL_ID" })]
        public IBranch Branch { get => Get<IBranch>(); set => Set(value); }

        [DmsDataModelMappings(new[] { "KZL_UNT_GUID", "KZL_UNT_ID", "KZL_UNT_NR", "KZL_UNT_BEZ" }, new[] { "KZL_UNT_ID" })]
        public ICompany Company { get => Get<ICompany>(); set => Set(value); }
    }
}
