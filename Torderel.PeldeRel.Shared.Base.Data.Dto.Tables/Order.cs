/*
 * The stored form of an order (Auftrag) of a client: each mapped property is stored in the column
 * of N_AUFTRAG its mark names; the related records are copied into their columns: Client
 * (MANDANT_ID, MANDANT_NR), Company (KZL_UNT_ID, KZL_UNT_NR, AUFTRAG_UNTERNEHMEN), Branch
 * (KZL_NL_ID, KZL_NL_NR, AUFTRAG_NL), SubjectGroup (KZL_SG_ID, KZL_SG_NR, AUFTRAG_SACHGEBIET),
 * CostCentre (KZL_KST_ID, KZL_KST_NR, AUFTRAG_KST).
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(IOrder))]
    public sealed class Order : DmsBaseDto, IOrder
    {
        /// <summary>
        /// The base constructor receives N_AUFTRAG, and the body then sets up the five linked
        /// records, so each of them has a DTO as soon as the order exists.
        /// </summary>
        public Order() : base("N_AUFTRAG")
        {
            // Each related DTO comes from DmsServiceProvider.GetDto for its interface and is
            // registered under its property name; nameof keeps that key in step with the property
            // if it is renamed.
            Initialize(nameof(Client), DmsServiceProvider.GetDto<IClient>());
            Initialize(nameof(Company), DmsServiceProvider.GetDto<ICompany>());
            Initialize(nameof(Branch), DmsServiceProvider.GetDto<IBranch>());
            Initialize(nameof(SubjectGroup), DmsServiceProvider.GetDto<ISubjectGroup>());
            // All five GetDto calls run on every construction, whether or not the order later gets
            // values for these records.
            Initialize(nameof(CostCentre), DmsServiceProvider.GetDto<ICostCentre>());
        }

        [DmsDataModelMapping("AUFTRAG_AJ_NR")]
        public string YearNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_BEZ")]
        public string Name { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ABRECHNUNG")]
        public string StateOfSettlement { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ABWICKLUNG")]
        public string StateOfOrder { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// CreationDate is DateTime?, so it can hold null, while SysTimeStamp below is a
        /// non-nullable DateTime.
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_ANLAGEDATUM")]
        public DateTime? CreationDate { get => Get<DateTime?>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ARTENGRUPPE")]
        public string TypeGroup { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ARTENGR_BEZ")]
        public string TypeGroupName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ART")]
        public string Type { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ART_BEZ")]
        public string TypeName { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The responsible employee is a plain string column, not a linked record like Client or
        /// Company.
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_VERANTW")]
        public string ResponsibleEmployee { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Assessment year and fiscal year are held as strings, not as numbers.
        /// </summary>
        [DmsDataModelMapping("AUFTRAG_VJ")]
        public string AssessmentYear { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_WJ")]
        public string FiscalYear { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_PARTNER_NR")]
        public string PartnerNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_PARTNER_NAME")]
        public string PartnerName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_GUID")]
        public string Guid { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("AUFTRAG_ACL")]
        public string AccessControlList { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("RA_AKTEN_NR")]
        public string CaseFileNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The first array lists both columns filled from the Client record; the second lists only
        /// MANDANT_ID, the first of them.
        /// </summary>
        [DmsDataModelMappings(new[] { "MANDANT_ID", "MANDANT_NR" }, new[] { "MANDANT_ID" })]
        public IClient Client { get => Get<IClient>(); set => Set(value); }

        /// <summary>
        /// Company spreads over three columns, ending with AUFTRAG_UNTERNEHMEN; the second array
        /// again holds only the id column KZL_UNT_ID.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_UNT_ID", "KZL_UNT_NR", "AUFTRAG_UNTERNEHMEN" }, new[] { "KZL_UNT_ID" })]
        public ICompany Company { get => Get<ICompany>(); set => Set(value); }

        /// <summary>
        /// Same three-column form as Company, with KZL_NL_ID alone in the second array.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_NL_ID", "KZL_NL_NR", "AUFTRAG_NL" }, new[] { "KZL_NL_ID" })]
        public IBranch Branch { get => Get<IBranch>(); set => Set(value); }

        /// <summary>
        /// KZL_SG_ID and KZL_SG_NR are the same column names SubjectGroup maps for its Identifier
        /// and Number.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_SG_ID", "KZL_SG_NR", "AUFTRAG_SACHGEBIET" }, new[] { "KZL_SG_ID" })]
        public ISubjectGroup SubjectGroup { get => Get<ISubjectGroup>(); set => Set(value); }

        /// <summary>
        /// The cost centre follows the same pattern: id, number and AUFTRAG_KST, with only
        /// KZL_KST_ID in the second array.
        /// </summary>
        [DmsDataModelMappings(new[] { "KZL_KST_ID", "KZL_KST_NR", "AUFTRAG_KST" }, new[] { "KZL_KST_ID" })]
        public ICostCentre CostCentre { get => Get<ICostCentre>(); set => Set(value); }
    }
}
