/*
 * Tracing codes for the shared Dibu work-item calls. Each field is an OPCode built by Create from
 * fixed leading values, the DibuWorkItem module and a code number unique within this class.
 */
using Torderel.DmsBase.OpCodes;

using OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain;
using OPCode = Torderel.Framework.Diagnostics.RealTimeTracing.OPCode;
using OPCodeTags = Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;

namespace PeldeRel.PlugIn.Dibu.Workflow.OpCodes
{
    public sealed class DibuWorkItemOpCodes :
    DibuComponent
    {
        const Module MODULE = Module.DibuWorkItem;

        static OPCode Create( int code, OPCodeTags tags = OPCodeTags.Default )
        {
            return new OPCode( (OPDomain) 15, (int) APPLICATION, (int) COMPONENT, (int) MODULE, code, tags );
        }

        /// <summary>
        /// The module value keeps these apart from same-numbered codes in the sibling classes.
        /// </summary>
        public static readonly OPCode Constructor = Create( code : 1 );
        public static readonly OPCode OnRunStarted = Create( code : 2 );
        public static readonly OPCode OnTerminating = Create( code : 3 );
        public static readonly OPCode InitializeDocumentManagement = Create( code : 4 );
    }
}
