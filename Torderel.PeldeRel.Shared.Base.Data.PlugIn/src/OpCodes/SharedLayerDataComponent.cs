/*
 * Base class for this data layer's trace-code classes. It fixes the component part of every code
 * to Component.SharedLayerData and lists the module numbers. Each derived module class picks one
 * Module value and casts it, with COMPONENT, into the OPCode constructor, so a code is told apart
 * by component, module and a per-module number.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public abstract class SharedLayerDataComponent : DmsApplication
    {
        #region Parameter for OpCode construction

        /// <summary>
        /// Protected so derived module classes can pass it to the OPCode constructor; every code
        /// from these classes carries this component.
        /// </summary>
        protected const Component COMPONENT = Component.SharedLayerData;

        /// <summary>
        /// The numbers, not the names, end up in the codes: AreaDataModelManager = 32 becomes the
        /// module field of every AreaDataModelManagerModule code. Changing an existing value
        /// changes the codes that module emits. Giving two members one number makes their modules'
        /// codes indistinguishable, so a new module needs an unused number.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// Zero is the enum's default, the value an unset Module holds.
            /// </summary>
            None = 0,
            DataMappingService = 1,
            DataModelAccessService = 2,
            DmsDataModelCompositeService = 3,
            DmsDataModelConnectionManager = 4,
            DmsDataModelManager = 5,
            DmsDataModelMapping = 6,
            ConnectionHandler = 7,
            ClientDataModelManager = 8,
            SysTorderelDataModelManager = 9,
            /// <summary>Shares 9 with SysTorderelDataModelManager: the module classes of Object03DataModelManagerModule pass it as their codes' application part, Layer.SharedLayer (9).</summary>
            Application = 9,
            OrderDataModelManager = 10,
            UserSchemaDataModelManager = 11,
            CaseFileDataModelManager = 12,
            CompanyDataModelManager = 13,
            BranchDataModelManager = 14,
            SubjectGroupDataModelManager = 15,
            CostCentreDataModelManager = 16,
            CaseFileReferenceDataModelManager = 17,
            UnitDataModelManager = 18,
            AddressorRecipientDataModelManager = 19,
            CompanyDataModelCompositeService = 20,
            ClientDataModelCompositeService = 21,
            OrderDataModelCompositeService = 22,
            ClientGroupDataModelManager = 23,
            EmployeeDataModelManager = 24,
            InboundDocumentTypeDataModelManager = 25,
            InboundTypeDataModelManager = 26,
            OutboundDocumentTypeDataModelManager = 27,
            OutboundTypeDataModelManager = 28,
            ClientDataConsistencyManager = 29,
            CaseFileDataConsistencyManager = 30,
            OrderDataConsistencyManager = 31,
            AreaDataModelManager = 32,
            FolderDataModelManager = 33,
            RegisterDataModelManager = 34,
            SubjectDataModelManager = 35,
            DocumentCompositeServices = 36,
            DocumentDataModelManagers = 37,
            ArpDataModelCompositeServices = 38,
            PropertyDataModelManager = 39,
            ExtendedTopicDataModelManager = 40,
            EmployeeDataConsistencyManager = 41,
            BranchDataConsistencyManager = 42,
            Object01DataModelManager = 43,
            Object02DataModelManager = 44,
            Object03DataModelManager = 45,
            RecordTypeDataModelManager = 46,
            RecordStateDataModelManager = 47,
            DocumentStateDataModelManager = 48,
            DebCredDataModelManager = 49,
            AccessListDataModelManager = 50,
            CompanyCostCentreDataModelManager = 51,
            CompanyCostUnitDataModelManager = 52,
            CompanyNominalAccountDataModelManager = 53,
            CompanyCommodityDataModelManager = 54,
            CompanyOrderfileDataModelManager = 55,
            CompanyIncidentDataModelManager = 56,
            CompanyContractStateDataModelManager = 57,
            CompanyProjectDataModelManager = 58,
            DataQualityInfoDataModelManager = 59,
        }

        #endregion Parameter for OpCode construction
    }
} // <--- End of NameSpace
