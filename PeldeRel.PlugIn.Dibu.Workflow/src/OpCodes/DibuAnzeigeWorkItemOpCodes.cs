/*
 * Tracing codes for DibuAnzeigeWorkItem calls. Each is built by Create from fixed leading values,
 * the DibuAnzeigenWorkItem module and a code number.
 */
using Torderel.DmsBase.OpCodes;

using OPDomain = Torderel.Framework.Diagnostics.RealTimeTracing.OPDomain;
using OPCode = Torderel.Framework.Diagnostics.RealTimeTracing.OPCode;
using OPCodeTags = Torderel.Framework.Diagnostics.RealTimeTracing.OPCodeTags;

namespace PeldeRel.PlugIn.Dibu.Workflow.OpCodes
{
    public sealed class DibuAnzeigeWorkItemOpCodes :
    DibuComponent
    {
        const Module MODULE = Module.DibuAnzeigenWorkItem;

        static OPCode Create( int code, OPCodeTags tags = OPCodeTags.Default )
        {
            return new OPCode( (OPDomain) 15, (int) APPLICATION, (int) COMPONENT, (int) MODULE, code, tags );
        }

        /// <summary>
        /// Codes 1 to 5 are taken. Numbers shared with the other classes are kept apart by this
        /// module.
        /// </summary>
        public static readonly OPCode Constructor = Create( code : 1 );
        public static readonly OPCode OnTerminating = Create( code : 2 );
        public static readonly OPCode DocumentExists = Create( code : 3 );
        public static readonly OPCode ShowBeleg = Create( code : 4 );
        public static readonly OPCode CreateSmartPartDetail = Create( code : 5 );
    }
}
