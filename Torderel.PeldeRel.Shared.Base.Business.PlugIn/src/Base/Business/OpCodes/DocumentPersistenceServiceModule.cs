/*
 * Trace op codes for the document persistence service. All of them share the domain, layer,
 * component and DocumentPersistenceService module and differ only by a sequential offset. Most
 * lookups come in pairs, a plain get and an index-table get for a context, keyed by XhDoc,
 * UniqueDocId, XxSysId or SysRowId.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Business.OpCodes
{
    public sealed class DocumentPersistenceServiceModule : SharedLayerBusinessComponent
    {
        private const Module MODULE = Module.DocumentPersistenceService;

        /// <summary>
        /// Same construction as the other module classes; because MODULE differs, equal offsets in
        /// different modules still give distinct codes.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.OPTag_None)
        {
            return new OPCode(OPDomain.DMSFw, (int)Layer.SharedLayer, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Offsets run from 1 to 14 without gaps; reusing one would make two operations show the
        /// same code in traces.
        /// </summary>
        public static readonly OPCode GetDocumentByXhDoc = Create((int)CodeOffset.OFFSET_1, OPCodeTags.OPTag_None);
        public static readonly OPCode CloseModifiableDocument = Create((int)CodeOffset.OFFSET_2, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentAccessForContext = Create((int)CodeOffset.OFFSET_3, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentFromIndexTableForContextByXhDoc = Create((int)CodeOffset.OFFSET_4, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentByUniqueDocId = Create((int)CodeOffset.OFFSET_5, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentFromIndexTableForContextByUniqueDocId = Create((int)CodeOffset.OFFSET_6, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentByXxSysId = Create((int)CodeOffset.OFFSET_7, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentFromIndexTableForContextByXxSysId = Create((int)CodeOffset.OFFSET_8, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentBySysRowId = Create((int)CodeOffset.OFFSET_9, OPCodeTags.OPTag_None);
        public static readonly OPCode GetDocumentFromIndexTableForContextBySysRowId= Create((int)CodeOffset.OFFSET_10, OPCodeTags.OPTag_None);
        /// <summary>
        /// The save, guard and store codes continue the same offset sequence after the lookup
        /// pairs.
        /// </summary>
        public static readonly OPCode SaveModifiedDocument = Create((int)CodeOffset.OFFSET_11, OPCodeTags.OPTag_None);
        public static readonly OPCode GuardModifiableDocument = Create((int)CodeOffset.OFFSET_12, OPCodeTags.OPTag_None);
        public static readonly OPCode StoreNewDocument = Create((int)CodeOffset.OFFSET_13, OPCodeTags.OPTag_None);
        public static readonly OPCode StoreNewDocumentWithIndexMask = Create((int)CodeOffset.OFFSET_14, OPCodeTags.OPTag_None);
    }
}
