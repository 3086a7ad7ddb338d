/*
 * The stored form of a client (Mandant) of the firm: each mapped property is stored in the column
 * of N_MANDANT its mark names; the related records are copied into their columns: Company
 * (KZL_UNT_ID, KZL_UNT_NR, MANDANT_UNTERNEHMEN), Branch (KZL_NL_ID, KZL_NL_NR, MANDANT_NL),
 * SubjectGroup (KZL_SG_ID, KZL_SG_NR, KZL_SG_BEZ).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    /// <summary>
    /// Maps a client to N_MANDANT and nests three related records, Company, Branch and
    /// SubjectGroup. Each is flattened into N_MANDANT columns by its DmsDataModelMappings mark.
    /// Most other fields, including every Competence one, are plain strings.
    /// </summary>
    [DmsService(typeof(IClient))]
    public sealed class Client : DmsBaseDto, IClient
    {
        public Client() : base("N_MANDANT")
        {
            // Seeds the three related records with DTOs from DmsServiceProvider, each keyed by
            // nameof of its property. If the provider builds Branch through its constructor, that
            // Branch seeds a Company of its own, apart from the one seeded here.
            Initialize(nameof(Company), DmsServiceProvider.GetDto<ICompany>());
            Initialize(nameof(Branch), DmsServiceProvider.GetDto<IBranch>());
            Initialize(nameof(SubjectGroup), DmsServiceProvider.GetDto<ISubjectGroup>());
        }

        /// <summary>
        /// Identifier is a string. This matches the string ClientIdentifier that CompanyCommodity
        /// and CompanyIncident keep in their MANDANT_ID columns.
        /// </summary>
        [DmsDataModelMapping("MANDANT_ID")]
        public string Identifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_NR")]
        public string Number { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// MANDANT_GRUPPE is also the column name ClientGroup maps to its Name. Here the group is
        /// held as a string, not as a nested IClientGroup.
        /// </summary>
        [DmsDataModelMapping("MANDANT_GRUPPE")]
        public string Group { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_STATUS")]
        public string Status { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_STR")]
        public string Street { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_PLZ")]
        public string Zip { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_ORT")]
        public string Location { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_EMAIL")]
        public string Email { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_FAX")]
        public string Fax { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_STEUER")]
        public string TaxNo { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The competence fields, from MANDANT_VERANTW through MANDANT_V_WP, each map one N_MANDANT
        /// column, and all of them are strings.
        /// </summary>
        [DmsDataModelMapping("MANDANT_VERANTW")]
        public string CompetenceMandateResponsibility { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_ABSCHLUSS")]
        public string CompetenceAnnualAccounts { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_FIBU")]
        public string CompetenceAccounting { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_LOHN")]
        public string CompetenceWageAccounting { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_STEUERN")]
        public string CompetenceTaxDeclaration { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_STE_BER")]
        public string CompetenceTaxConsulting { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_BESCHEID")]
        public string CompetenceNoticeAudit { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_ANLAGEN")]
        public string CompetenceAssetAccounting { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_BW_BER")]
        public string CompetenceBusinessCounselling { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_RECHT_BER")]
        public string CompetenceLegalCounselling { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_NOTARIAT")]
        public string CompetenceNotarialTasks { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_V_WP")]
        public string CompetenceFinancialAudit { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// PartnerId has no mapping mark, so no N_MANDANT column is named for it, unlike PartnerNo
        /// and PartnerName below.
        /// </summary>
        public int PartnerId { get => Get<int>(); set => Set(value); }

        /// <summary>
        /// PartnerNo is a plain int and cannot be null, whereas CaseFile keeps its PartnerNumber as
        /// int?.
        /// </summary>
        [DmsDataModelMapping("MANDANT_PARTNER_NR")]
        public int PartnerNo { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("MANDANT_PARTNER_NAME")]
        public string PartnerName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The company is copied into KZL_UNT_ID, KZL_UNT_NR and MANDANT_UNTERNEHMEN. The last of
        /// these is named in the client table's own style. KZL_UNT_ID alone sits in the second
        /// array.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_UNT_ID", "KZL_UNT_NR", "MANDANT_UNTERNEHMEN" }, new[] { "KZL_UNT_ID" })]
        public ICompany Company { get => Get<ICompany>(); set => Set(value); }

        /// <summary>
        /// The branch follows the same pattern: KZL_NL_ID, KZL_NL_NR and MANDANT_NL, with KZL_NL_ID
        /// in the second array. KZL_NL_ID is also the column Branch.Identifier maps.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_NL_ID", "KZL_NL_NR", "MANDANT_NL" }, new[] { "KZL_NL_ID" })]
        public IBranch Branch { get => Get<IBranch>(); set => Set(value); }

        /// <summary>
        /// The subject group uses KZL_SG_ID, KZL_SG_NR and KZL_SG_BEZ, with KZL_SG_ID in the second
        /// array.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_SG_ID", "KZL_SG_NR", "KZL_SG_BEZ" }, new[] { "KZL_SG_ID" })]
        public ISubjectGroup SubjectGroup { get => Get<ISubjectGroup>(); set => Set(value); }
    }
}
