/*
 * Declares one sealed class per shared-layer data component, each exposing static read-only OPCode
 * values that name that component's operations for real-time tracing. Each class has its own
 * private Create helper. That helper passes the same application domain and Module.Application
 * values, then adds the class's MODULE constant, a small per-class number and the tags. The codes
 * are built once, when each class is first initialized, and never change afterwards. Callers only
 * read the fields, so the classes hold no other state and need no call order.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// Follows the basic layout used by most classes here: ReadSingle 1, Read 2, Insert 3, Update
    /// 4, Delete 5.
    /// </summary>
    public sealed class Object03DataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        /// <summary>
        /// MODULE is a compile-time constant, so Create can use it while the static fields below
        /// are initialized, whatever the declaration order. It is the only value that differs
        /// between the otherwise identical Create helpers in this file.
        /// </summary>
        private const Module MODULE = Module.Object03DataModelManager;
        #endregion

        /// <summary>
        /// Builds one code from the application domain, Module.Application passed twice, this
        /// class's MODULE and the given number. Tags default to None and no field in this file
        /// passes any, so every code here carries OPCodeTags.None. Numbers need to be distinct only
        /// within a class, because MODULE is the argument that differs between classes.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        /// <summary>
        /// Changing a number here changes the value emitted for that operation, so trace records
        /// written before and after such a change would not match. Nothing checks that two fields
        /// in a class get different numbers.
        /// </summary>
        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Uses the same numbers as Object03DataModelManagerModule. For example, Read is 2 in both, and
    /// the two codes differ only in the module value.
    /// </summary>
    public sealed class Object02DataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.Object02DataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Another class using the basic layout from 1 to 5, with PropertyDataModelManager as its
    /// module value.
    /// </summary>
    public sealed class PropertyDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.PropertyDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Numbers are grouped by tens. Archive operations take 1 to 3, record operations 11 and 12,
    /// and association operations 21 and 22, which leaves room to grow a group without renumbering.
    /// For example, a further record operation would take 13 and stay inside the record block.
    /// </summary>
    public sealed class DocumentCompositeServicesModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.DocumentCompositeServices;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        /// <summary>
        /// ArchiveRead is 1 and ArchiveReadSingle 2, which is the reverse of the basic layout where
        /// ReadSingle is 1.
        /// </summary>
        public static readonly OPCode ArchiveRead            = Create(1);
        public static readonly OPCode ArchiveReadSingle      = Create(2);
        public static readonly OPCode ArchiveUpdate          = Create(3);
        public static readonly OPCode RecordRead             = Create(11);
        public static readonly OPCode RecordReadSingle       = Create(12);
        public static readonly OPCode AssociationRead        = Create(21);
        public static readonly OPCode AssociationReadSingle  = Create(22);
        #endregion
    }

    /// <summary>
    /// The five statement-building steps take 1 to 5. After that, each data object gets its own
    /// block of ten: archive at 10, record at 20 and association at 30.
    /// </summary>
    public sealed class DocumentDataModelManagersModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.DocumentDataModelManagers;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        /// <summary>
        /// These helper-step codes sit below 10, so they can never collide with the archive block
        /// that starts there.
        /// </summary>
        public static readonly OPCode BuildSelectStatement             = Create(1);
        public static readonly OPCode RetrieveDataColumns              = Create(2);
        public static readonly OPCode GetDataMapperForDocumentContext  = Create(3);
        public static readonly OPCode BuildUpdateStatement             = Create(4);
        public static readonly OPCode AddPropertiesAsSqlParameters     = Create(5);

        /// <summary>
        /// Within each block the order is Read, Update, Insert, Delete, so the offset from the
        /// block start gives the operation. For example, RecordInsert is 20 + 2 = 22 and
        /// AssociationDelete is 30 + 3 = 33. Update comes before Insert here, unlike the basic
        /// layout, so ArchiveUpdate is 11 and ArchiveInsert 12.
        /// </summary>
        public static readonly OPCode ArchiveRead                      = Create(10);
        public static readonly OPCode ArchiveUpdate                    = Create(11);
        public static readonly OPCode ArchiveInsert                    = Create(12);
        public static readonly OPCode ArchiveDelete                    = Create(13);

        public static readonly OPCode RecordRead                       = Create(20);
        public static readonly OPCode RecordUpdate                     = Create(21);
        public static readonly OPCode RecordInsert                     = Create(22);
        public static readonly OPCode RecordDelete                     = Create(23);

        public static readonly OPCode AssociationRead                  = Create(30);
        public static readonly OPCode AssociationUpdate                = Create(31);
        public static readonly OPCode AssociationInsert                = Create(32);
        public static readonly OPCode AssociationDelete                = Create(33);
        #endregion
    }

    /// <summary>
    /// This class has no ReadSingle, so numbering starts with Read at 1 and every later operation
    /// is one lower than in the basic layout. Insert is 2 here but 3 in
    /// EmployeeDataModelManagerModule, so the same name does not carry the same number across
    /// classes.
    /// </summary>
    public sealed class FolderDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.FolderDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode Read   = Create(1);
        public static readonly OPCode Insert = Create(2);
        public static readonly OPCode Update = Create(3);
        public static readonly OPCode Delete = Create(4);
        #endregion
    }

    /// <summary>
    /// Numbers 1 to 3 carry the same names and values as in ClientDataConsistencyManagerModule. The
    /// order-specific refreshes follow in singular and plural pairs (4 and 5, 6 and 7), with the
    /// save at 8.
    /// </summary>
    public sealed class OrderDataConsistencyManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.OrderDataConsistencyManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        /// <summary>
        /// The singular refresh always takes the lower number of its pair and the plural the next
        /// one. For example, RefreshRelationToCaseFile is 6 and RefreshRelationToCaseFiles is 7.
        /// </summary>
        public static readonly OPCode    RefreshRedundantRelationCompanyAndStructures   = Create(1);
        public static readonly OPCode    RefreshRedundantRelationCompaniesAndStructures = Create(2);
        /// <summary>
        /// DataModelConnectionManager is an ordinary code like the others. Its 3 is the same number
        /// the client consistency class uses for the same name.
        /// </summary>
        public static readonly OPCode    DataModelConnectionManager = Create(3);
        public static readonly OPCode    RefreshRedundantRelationClient = Create(4);
        public static readonly OPCode    RefreshRedundantRelationClients = Create(5);
        public static readonly OPCode    RefreshRelationToCaseFile = Create(6);
        public static readonly OPCode    RefreshRelationToCaseFiles = Create(7);
        public static readonly OPCode    SaveOrders = Create(8);
        #endregion
    }

    /// <summary>
    /// After the shared 1 to 3, UpdateAllClientGuids takes 4 and SaveClients 5. The client save
    /// number is therefore not the same as the order consistency class's SaveOrders at 8.
    /// </summary>
    public sealed class ClientDataConsistencyManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.ClientDataConsistencyManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode    RefreshRedundantRelationCompanyAndStructures   = Create(1);
        public static readonly OPCode    RefreshRedundantRelationCompaniesAndStructures = Create(2);
        public static readonly OPCode    DataModelConnectionManager = Create(3);
        /// <summary>
        /// A new client-specific operation inserted before the save would shift SaveClients.
        /// Appending at 6 keeps the existing values unchanged.
        /// </summary>
        public static readonly OPCode    UpdateAllClientGuids = Create(4);
        public static readonly OPCode    SaveClients = Create(5);
        #endregion
    }

    /// <summary>
    /// Uses the basic layout from 1 to 5, told apart from the inbound and document-type classes
    /// only by MODULE.
    /// </summary>
    public sealed class OutboundTypeDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.OutboundTypeDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Uses the basic layout. OutboundDocumentTypeDataModelManagerModule.Read and
    /// OutboundTypeDataModelManagerModule.Read are both 2 and differ only in the module value.
    /// </summary>
    public sealed class OutboundDocumentTypeDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.OutboundDocumentTypeDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Uses the basic layout from 1 to 5 for the InboundTypeDataModelManager module value.
    /// </summary>
    public sealed class InboundTypeDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.InboundTypeDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Uses the basic layout. Its numbers match the inbound type class above, and only MODULE
    /// separates the two.
    /// </summary>
    public sealed class InboundDocumentTypeDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.InboundDocumentTypeDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// Uses the basic layout from 1 to 5. It is the reference for comparing with
    /// FolderDataModelManagerModule, where the same names sit one number lower.
    /// </summary>
    public sealed class EmployeeDataModelManagerModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.EmployeeDataModelManager;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        #endregion
    }

    /// <summary>
    /// The composite service classes extend the basic layout with Save at 6. The order, client and
    /// company composite classes share these numbers, and only MODULE tells them apart.
    /// </summary>
    public sealed class OrderDataModelCompositeServiceModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.OrderDataModelCompositeService;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        /// <summary>
        /// Save follows the five basic operations, so another operation added to this class would
        /// take 7 and leave the existing values intact.
        /// </summary>
        public static readonly OPCode Save       = Create(6);
        #endregion
    }

    /// <summary>
    /// Has the same numbers as the order composite class. For example,
    /// ClientDataModelCompositeServiceModule.Save and OrderDataModelCompositeServiceModule.Save are
    /// both 6.
    /// </summary>
    public sealed class ClientDataModelCompositeServiceModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.ClientDataModelCompositeService;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        public static readonly OPCode Save       = Create(6);
        #endregion
    }

    /// <summary>
    /// The last of the three composite classes, again with numbers 1 to 6 and only its own MODULE
    /// value differing.
    /// </summary>
    public sealed class CompanyDataModelCompositeServiceModule : SharedLayerDataComponent
    {
        #region Constants

        private const Module MODULE = Module.CompanyDataModelCompositeService;
        #endregion

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)                              { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int) MODULE, code, tags); }

        #region Public fields

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read       = Create(2);
        public static readonly OPCode Insert     = Create(3);
        public static readonly OPCode Update     = Create(4);
        public static readonly OPCode Delete     = Create(5);
        /// <summary>
        /// Save is 6 here as in the other composite classes. The consistency managers use separate
        /// save codes (SaveOrders 8, SaveClients 5) under their own modules.
        /// </summary>
        public static readonly OPCode Save       = Create(6);
        #endregion
	}
}
