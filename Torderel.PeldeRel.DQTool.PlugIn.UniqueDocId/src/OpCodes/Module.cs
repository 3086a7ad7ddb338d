/*
 * Defines the operation codes that DmsRecorder scopes and error records in this plug-in use to
 * label each method. Each code is built from the application domain, the fixed value 9, the
 * DQToolUID component, a module number and a per-method number. Together these give every recorded
 * method a distinct code.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.UniqueDocId.OpCodes
{
    /// <summary>
    /// The new constant hides the base COMPONENT, so every Create call in the derived classes uses
    /// DQToolUID.
    /// </summary>
    public abstract class PlugInUIDComponent : DmsApplication
    {
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "COMPONENT")]
        protected new const Component COMPONENT = Component.DQToolUID;

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module")]
        protected enum Module : int
        {
            None = 0,
            ValidationStrategy,
            UIDDataAccess,
            UIDPrinciples
        }
    }

    public sealed class ValidationStrategyModule : PlugInUIDComponent
    {
        private const Module MODULE = Module.ValidationStrategy;
        /// <summary>
        /// Callers pass only the method number, and the tags default to None.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) =>
            new OPCode(OPDomain.Application, 9, (int)COMPONENT, (int)MODULE, code, tags);

        /// <summary>
        /// The numbers are unique within this module but do not follow method order, so a new entry
        /// should take the next unused number, 9.
        /// </summary>
        public static readonly OPCode Execute = Create(1);
        public static readonly OPCode GetStatus = Create(2);
        public static readonly OPCode InitPlugInStatus = Create(3);
        public static readonly OPCode CheckMultipleUiD = Create(4);
        public static readonly OPCode GetExistingTables = Create(5);
        public static readonly OPCode CheckEmptyUiD = Create(6);
        public static readonly OPCode SetProposedData = Create(7);
        public static readonly OPCode CheckCorrectUiD = Create(8);
    }
    
    public sealed class DataBaseAccessModule : PlugInUIDComponent
    {
        private const Module MODULE = Module.UIDDataAccess;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) =>
            new OPCode(OPDomain.Application, 9, (int)COMPONENT, (int)MODULE, code, tags);

        /// <summary>
        /// These numbers, 1 to 8, are reused only in combination with the UIDDataAccess module
        /// number, which keeps them distinct from the strategy's codes.
        /// </summary>
        public static readonly OPCode ExecuteMultipleUidQuery = Create(1);
        public static readonly OPCode ExecuteNullOrEmptyUidQuery = Create(2);
        public static readonly OPCode MapToDocResult = Create(3);
        public static readonly OPCode GetMultipleUidStatementByTable = Create(4);
        public static readonly OPCode GetNullOrEmptyUidStatementByTable = Create(5);
        public static readonly OPCode GetIntValueFromField = Create(6);
        public static readonly OPCode ExecuteUidNotCorrectQuery = Create(7);
        public static readonly OPCode GetUidNotCorrectStatementByTable = Create(8);
    }
    
    public sealed class PrinciplesModule : PlugInUIDComponent
    {
        private const Module MODULE = Module.UIDPrinciples;
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) =>
            new OPCode(OPDomain.Application, 9, (int)COMPONENT, (int)MODULE, code, tags);

        /// <summary>
        /// This is the only code in the UIDPrinciples module, and CreateValidationItems opens its
        /// scope with it.
        /// </summary>
        public static readonly OPCode CreateValidationItems = Create(1);
    }
}
