/*
 * Defines the trace operation codes that the plug-in's recorder scopes and error entries use. An
 * abstract base holds the shared component constant and the module enum. Each sealed class pairs
 * one module constant with numbered codes from its own private factory. A code value is unique
 * only inside its class; the component, module and code together identify an operation.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.DQTool.PlugIn.DokuBelegNummer.OpCodes
{
    public abstract class PlugInDokuBelegNummerComponent : DmsApplication
    {
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "COMPONENT")]
        protected const Component COMPONENT = Component.PlugInDokuBelegNummer; // 62

        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Module")]
        protected enum Module
        {
            None = 0,
            ValidationStrategy,
            DokuBelegNummerDataAccess,
            DokuBelegNummerPrinciples,
        };
    }

    public sealed class DataAccessModule : PlugInDokuBelegNummerComponent
    {
        private const Module MODULE = Module.DokuBelegNummerDataAccess;     // 2

        /// <summary>
        /// Creates a new instance of an OPCode.
        /// </summary>
        /// <param name="code">The code value identifying the OPCode instance.</param>
        /// <param name="tags">One or more OP code attributes.</param>
        /// <returns>An instance of the OP code.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            // Domain, the fixed second argument and the component are the same for every code of
            // this plug-in; only the module and code vary.
            return new OPCode(OPDomain.DmsApplication, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Codes run 1 to 10 in declaration order, and a new operation should take the next unused
        /// number so it doesn't collide with an existing code in this module.
        /// </summary>
        public static readonly OPCode ExecuteDokuBelegNumberIsZero = Create(1);

        public static readonly OPCode ExecuteDuplicateDokuBelegNumber = Create(2);

        public static readonly OPCode GetDokuBelegNummerIsZero = Create(3);

        public static readonly OPCode GetDuplicateDokuBelegNummer = Create(4);

        public static readonly OPCode MapToDocResult = Create(5);

        public static readonly OPCode GetIntValuesFromField = Create(6);

        public static readonly OPCode GetNextFreeDocumentNumber =Create(7);

        public static readonly OPCode ExecuteNextFreeDocumentNumber = Create(8);

        public static readonly OPCode UpdateXUid = Create(9);

        public static readonly OPCode GetUpdateXUIDStatementByTable = Create(10);
    }

    public sealed class PrinciplesModule : PlugInDokuBelegNummerComponent
    {
        private const Module MODULE = Module.DokuBelegNummerPrinciples;  // 3

        /// <summary>
        /// Creates a new instance of an OPCode.
        /// </summary>
        /// <param name="code">The code value identifying the OPCode instance.</param>
        /// <param name="tags">One or more OP code attributes.</param>
        /// <returns>An instance of the OP code.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            return new OPCode(OPDomain.DmsApplication, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// The principles module has a single operation.
        /// </summary>
        public static readonly OPCode CreateValidationItems = Create(1);
    }

    public sealed class ValidationStrategyModule : PlugInDokuBelegNummerComponent
    {
        private const Module MODULE = Module.ValidationStrategy;     // 1

        #region Static Fields

        /// <summary>
        /// Creates a new instance of an OPCode.
        /// </summary>
        /// <param name="code">The code value identifying the OPCode instance.</param>
        /// <param name="tags">One or more OP code attributes.</param>
        /// <returns>An instance of the OP code.</returns>
        private static OPCode Create(int code, OPCodeTags tags = 0)
        {
            // Same construction as the other modules; only this class's module constant differs.
            return new OPCode(OPDomain.DmsApplication, 9, (int)COMPONENT, (int)MODULE, code, tags);
        }

        public static readonly OPCode Execute = Create(1);

        public static readonly OPCode GetStatus = Create(2);

        public static readonly OPCode InitPlugInStatus = Create(3);

        public static readonly OPCode GetExistingTables = Create(4);

        /// <summary>
        /// ValidationStrategy's zero-number check records under this code.
        /// </summary>
        public static readonly OPCode CheckDokuBelegNumberIsNull = Create(5);

        public static readonly OPCode CheckDuplicateDokuBelegNumber = Create(6);

        public static readonly OPCode SetProposedData = Create(7);

        #endregion Static Fields
    }

}
