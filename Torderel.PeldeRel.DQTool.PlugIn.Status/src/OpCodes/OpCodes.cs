#pragma warning disable CS1591

using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.Status.OpCodes
{
    public sealed class DataAccessModule : PlugInStatusComponent
    {
        /// <summary>
        /// This constant is private to each class, so every module class needs its own copy of
        /// Create to read it, and a new module needs both a new enum value and a class that pairs
        /// with it.
        /// </summary>
        private const Module MODULE = Module.DataAccess;

        /// <summary>
        /// Within a class the numbers must stay unique, because domain, component and module are
        /// the same for every field of the class and a reused number would give two steps the same
        /// code.
        /// </summary>
        public static readonly OPCode MapToStatusQueryResult = Create(1);

        public static readonly OPCode GetIntValueFromField = Create(2);

        public static readonly OPCode ExecuteInactiveStateSqlQuery = Create(3);

        public static readonly OPCode ExecuteNotExistingStateSqlQuery = Create(4);

        public static readonly OPCode GetExistingStatesStatementByTable = Create(5);

        public static readonly OPCode GetInactiveStateStatementByTable = Create(6);

        public static readonly OPCode GetInactiveStatesByTable = Create(7);

        public static readonly OPCode GetInactiveStateDocumentsStatementByTable = Create(8);

        public static readonly OPCode GetExistingStatesByTable = Create(9);

        public static readonly OPCode GetExistingStateDocumentsStatementByTable = Create(10);

        public static readonly OPCode GetAllStatesFromNDokuStatus = Create(11);

        public static readonly OPCode GetAllStatesFromNBoDokuStatus = Create(12);

        public static readonly OPCode GetAllStatesFromNBelegStatus = Create(13);

        /// <summary>
        /// Tags default to None and no field passes any, so every code in the file is untagged; the
        /// constant 9 is passed unchanged by every module class.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Plugin, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }

    public sealed class StatusDataProviderModule : PlugInStatusComponent
    {
        private const Module MODULE = Module.StatusDataProvider;

        public static readonly OPCode ProvideDmsData = Create(1);

        public static readonly OPCode ReadAllDocStates = Create(2);

        public static readonly OPCode ReadAllBelegStates = Create(3);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Plugin, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }

    public sealed class StatusPrinciplesModule : PlugInStatusComponent
    {
        private const Module MODULE = Module.StatusPrinciples;

        /// <summary>
        /// This shares its name with ValidationStrategyModule.CreateDocumentResults, but the codes
        /// differ: module 4 with number 1 here, against module 1 with number 7 there.
        /// </summary>
        public static readonly OPCode CreateDocumentResults = Create(1);

        public static readonly OPCode CreateFailureGroup = Create(2);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Plugin, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }

    public sealed class StatusProposedDataProviderModule : PlugInStatusComponent
    {
        private const Module MODULE = Module.StatusProposedDataProvider;

        public static readonly OPCode ProvideProposedData = Create(1);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Plugin, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }

    public sealed class ValidationStrategyModule : PlugInStatusComponent
    {
        private const Module MODULE = Module.ValidationStrategy;

        public static readonly OPCode Execute = Create(1);

        public static readonly OPCode InitPlugInStatus = Create(2);

        public static readonly OPCode GetStatus = Create(3);

        public static readonly OPCode GetExistingTables = Create(4);

        public static readonly OPCode GetIssueDocumentsByInactiveState = Create(5);

        public static readonly OPCode GetIssueDocumentsByNotExistingState = Create(6);

        public static readonly OPCode CreateDocumentResults = Create(7);

        public static readonly OPCode CreateFailureGroup = Create(8);

        public static readonly OPCode HandleIssues = Create(9);

        public static readonly OPCode CreateCustomFields = Create(10);

        public static readonly OPCode Initialize = Create(11);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Plugin, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }

    public abstract class PlugInStatusComponent : DmsApplication
    {
        /// <summary>
        /// Every module class inherits this value and casts it to int in Create, so all codes in
        /// the file carry the PlugIn_Status component.
        /// </summary>
        protected const Component COMPONENT = DmsApplication.Component.PlugIn_Status;

        #region Modules

        /// <summary>
        /// The enum is protected and nested, so only the module classes can name a module, and
        /// Create casts these values to int when building each code.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// No class in this file uses None, so no code here carries module 0.
            /// </summary>
            None = 0,
            ValidationStrategy = 1,
            DataAccess = 2,
            StatusDataProvider = 3,
            StatusPrinciples = 4,
            StatusProposedDataProvider = 5
        }

        #endregion
    }
}
