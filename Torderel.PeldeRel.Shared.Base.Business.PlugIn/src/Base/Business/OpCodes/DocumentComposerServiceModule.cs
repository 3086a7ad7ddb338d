/*
 * Trace op codes for the document composer service, each built from the domain, the shared layer,
 * the component, this module and an offset.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Business.OpCodes
{
    public sealed class DocumentComposerServiceModule : SharedLayerBusinessComponent
    {
        private const Module MODULE = Module.DocumentComposerService;

        /// <summary>
        /// Only the offset and tags vary between codes, so one module's codes differ only by
        /// offset.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.OPTag_None)
        {
            return new OPCode(OPDomain.DMSFw, (int)Layer.SharedLayer, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Offsets must stay unique within the module, or two operations would record the same
        /// code.
        /// </summary>
        public static readonly OPCode InsertPhysicalFile = Create((int)CodeOffset.OFFSET_1, OPCodeTags.OPTag_None);
        public static readonly OPCode GuardPhysicalFile = Create((int)CodeOffset.OFFSET_2, OPCodeTags.OPTag_None);
        public static readonly OPCode CreateInitialNativeDocument = Create((int)CodeOffset.OFFSET_3, OPCodeTags.OPTag_None);
    }
}
