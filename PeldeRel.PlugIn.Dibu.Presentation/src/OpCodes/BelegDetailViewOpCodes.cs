/*
 * Tracing codes of the receipt detail view. Each is built by Create from the DmsBase chain of part
 * 022 (domain, application, component), the BelegDetailView module and its own code number.
 */
using Torderel.DmsBase.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace PeldeRel.PlugIn.Dibu.Presentation.OpCodes
{
    public sealed class BelegDetailViewOpCodes : DibuComponent
    {
        private const Module MODULE = Module.BelegDetailView;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(DOMAIN, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
        }

        public static readonly OPCode Constructor = Create(1);
        public static readonly OPCode OnLoad = Create(2);
        public static readonly OPCode Dispose = Create(3);
        public static readonly OPCode InitializeViewer = Create(4);
        public static readonly OPCode UpdateViewer = Create(5);
    }
}
