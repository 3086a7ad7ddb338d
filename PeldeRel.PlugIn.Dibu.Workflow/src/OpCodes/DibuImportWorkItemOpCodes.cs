/*
 * Tracing codes used by DibuImportWorkItem. Create fills in the fixed leading values and the
 * DibuImportWorkitem module, so the fields differ only by code number.
 */
using Torderel.DmsBase.OpCodes;

using OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain;
using OPCode = Torderel.Framework.Diagnostics.RealTimeTracing.OPCode;
using OPCodeTags = Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;

namespace PeldeRel.PlugIn.Dibu.Workflow.OpCodes
{
    public sealed class DibuImportWorkItemOpCodes :
    DibuComponent
    {
        const Module MODULE = Module.DibuImportWorkItem;

        static OPCode Create( int code, OPCodeTags tags = OPCodeTags.Default )
        {
            return new OPCode( (OPDomain) 15, (int) APPLICATION, (int) COMPONENT, (int) MODULE, code, tags );
        }

        public static readonly OPCode Constructor = Create( code : 1 );
        public static readonly OPCode Import = Create( code : 2 );
        public static readonly OPCode ShowSettingsDialog = Create( code : 3 );
        public static readonly OPCode GetSettings = Create( code : 4 );
        /// <summary>
        /// Used by SortImportData. Import serves both as the import call's scope and as the code
        /// its errors are recorded under.
        /// </summary>
        public static readonly OPCode SortImportData = Create( code : 5 );

    }
}
