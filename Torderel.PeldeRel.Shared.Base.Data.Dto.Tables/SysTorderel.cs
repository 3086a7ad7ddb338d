/*
 * The stored form of the system settings row of the DMS (SYS_TORDEREL): each mapped property is
 * stored in the column of SYS_TORDEREL its mark names.
 */
using System;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    [DmsService(typeof(ISysTorderel))]
    public sealed class SysTorderel : DmsBaseDto, ISysTorderel
    {
        /// <summary>
        /// The base constructor receives SYS_TORDEREL; no related DTO is set up, so each property
        /// stands on its own column.
        /// </summary>
        public SysTorderel() : base("SYS_TORDEREL")
        {
        }

        [DmsDataModelMapping("FACH")]
        public string Subject { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// MasterDataSystem is read through Get&lt;MasterDataSystems&gt;(), so the STAMMDATEN value
        /// is held as that enum type rather than as a string or int.
        /// </summary>
        [DmsDataModelMapping("STAMMDATEN")]
        public MasterDataSystems MasterDataSystem { get => Get<MasterDataSystems>(); set => Set(value); }

        [DmsDataModelMapping("DDMA_ABLAGEMASKE")]
        public string FilingMask { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("TORDEREL_VERSION")]
        public string Version { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("BUILD")]
        public string Build { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// The four CHECK flags, for outbound post, inbound post, read-only and central outbound,
        /// are all bool properties.
        /// </summary>
        [DmsDataModelMapping("FUB_POSTAUS_CHECK")]
        public bool OutboundPostCheck { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("FUB_POSTEIN_CHECK")]
        public bool InboundPostCheck { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("PA_READONLY_CHECK")]
        public bool OutboundReadOnlyCheck { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("PA_ZENTRAL_CHECK")]
        public bool OutboundCentralCheck { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// The standard cost centre, branch and subject group are strings, while StandardCompany
        /// below is an int.
        /// </summary>
        [DmsDataModelMapping("STANDARD_KST")]
        public string StandardCostCentre { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("STANDARD_NL")]
        public string StandardBranch { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("STANDARD_SACHGEBIET")]
        public string StandardSubjectGroup { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// StandardCompany is typed int, unlike the three string Standard properties above it.
        /// </summary>
        [DmsDataModelMapping("STANDARD_UNTERNEHMEN")]
        public int StandardCompany { get => Get<int>(); set => Set(value); }

        [DmsDataModelMapping("ORDER_MA")]
        public string EmployeeOrder { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// CaseFileSyncDate is DateTime?, so it can hold null, while SysTimeStamp below is
        /// non-nullable.
        /// </summary>
        [DmsDataModelMapping("PHX_UEBERNAHME_DATUM")]
        public DateTime? CaseFileSyncDate { get => Get<DateTime?>(); set => Set(value); }

        [DmsDataModelMapping("SCHEME")]
        public string Scheme { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// Four of the five PH_ columns, all but PH_MANDANT_BEZ, repeat column names that Order
        /// maps, with PH_ in front; all five are strings.
        /// </summary>
        [DmsDataModelMapping("PH_MANDANT_ID")]
        public string PlaceholderClientIdentifier { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PH_MANDANT_NR")]
        public string PlaceholderClientNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PH_MANDANT_BEZ")]
        public string PlaceholderClientName { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PH_AUFTRAG_AJ_NR")]
        public string PlaceholderOrderYearNumber { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("PH_AUFTRAG_BEZ")]
        public string PlaceholderOrderName { get => Get<string>(); set => Set(value); }

        /// <summary>
        /// ForeignCaseFiles, CopyCourtName, MobileExtension and GuidIdMapping are bool switches,
        /// each over one column.
        /// </summary>
        [DmsDataModelMapping("FREMDAKTEN")]
        public bool ForeignCaseFiles { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("COPYGERBEZEICHNUNG1")]
        public bool CopyCourtName { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("MOBILE_EXTENSION")]
        public bool MobileExtension { get => Get<bool>(); set => Set(value); }

        [DmsDataModelMapping("GUID_ID_ABGLEICH")]
        public bool GuidIdMapping { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Three SYS properties are mapped here, with the same types as in the other table classes.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get => Get<DateTime>(); set => Set(value); }

        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get => Get<string>(); set => Set(value); }

        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get => Get<int>(); set => Set(value); }
    }
}
