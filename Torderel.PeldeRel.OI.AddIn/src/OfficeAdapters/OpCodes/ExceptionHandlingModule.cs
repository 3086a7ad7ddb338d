/*
 * Declares the trace opcodes for setting up and tearing down exception handling: the first-chance
 * and unhandled exception handlers, the exception trace protocol and disposal. Each field is built
 * once during static initialization by the private Create helper. Create passes the same domain
 * and components as AddInModule and differs only in its module. Codes 1 to 8 interleave setup and
 * teardown steps rather than grouping them, and 7 and 8 pair the unhandled-exception handler's
 * initialization and unsubscription.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

using static Torderel.PeldeRel.AppComponents.Interfaces.OpCodes.OfficeIntegrationComponent;
using static Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
    /// <summary>
    ///     Opcodes implemented in the <c>Torderel.PeldeRel.OI.AddIn.ExceptionHandling</c> project.
    /// </summary>
    public sealed class ExceptionHandlingModule : OfficeIntegrationComponent
    {
        /// <summary>
        /// ExceptionHandling is the module value that separates codes 1 to 8 here from the same
        /// numbers in AddInModule. It is const, so every static initializer sees it regardless of
        /// field order, and changing it would shift all eight opcodes at once.
        /// </summary>
        private const Module MODULE = Module.ExceptionHandling;

        // value = domain + component + module + reserve + code + tags
        // domain can be given as OPDomain:Module or directly as number:number
        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) => new OPCode(OPDomain.Module, 9, 23, (int)MODULE, code, tags);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is initialized.
        /// </summary>
        public static readonly OPCode IniInitializeExceptionHandling = Create(1);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is initialized.
        /// </summary>
        public static readonly OPCode InitializeFirstChanceExceptionHandler = Create(2);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is initialized.
        /// </summary>
        public static readonly OPCode InitializeExceptionTraceProtocol = Create(3);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is terminated.
        /// </summary>
        public static readonly OPCode TerminateExceptionTraceProtocol = Create(4);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is terminated.
        /// </summary>
        public static readonly OPCode Dispose = Create(5);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is terminated.
        /// </summary>
        public static readonly OPCode UnsubscribeFirstChanceExceptionHandler = Create(6);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is initialized.
        /// </summary>
        public static readonly OPCode InitializeUnhandledExceptionHandler = Create(7);

        /// <summary>
        ///     Called when <c>ExceptionHandling</c> is terminated.
        /// </summary>
        public static readonly OPCode UnsubscribeUnhandledExceptionHandler = Create(8);
    }
}
