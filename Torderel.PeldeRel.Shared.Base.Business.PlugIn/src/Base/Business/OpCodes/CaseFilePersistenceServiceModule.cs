/*
 * Trace op codes for the case file persistence service's refresh operations. Each code combines
 * the CaseFilePersistenceService module with a sequential offset from 1 to 7.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Business.OpCodes
{
    public sealed class CaseFilePersistenceServiceModule : SharedLayerBusinessComponent
    {
        private const Module MODULE = Module.CaseFilePersistenceService;

        /// <summary>
        /// Only the offset and tags vary, so every code here shares this module's domain, layer and
        /// component parts.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.OPTag_None)
        {
            return new OPCode(OPDomain.DMSFw, (int)Layer.SharedLayer, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Several names repeat those in the order and client modules but carry other offsets and
        /// another module number. For example, RefreshRedundantRelationClients is offset 6 here and
        /// offset 3 for orders, so callers must take the code from the class of the running
        /// service.
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationCompanyAndStructures = Create((int)CodeOffset.OFFSET_1, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationCompaniesAndStructures = Create((int)CodeOffset.OFFSET_2, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationOrderForOrder = Create((int)CodeOffset.OFFSET_3, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationOrderForCaseFile = Create((int)CodeOffset.OFFSET_4, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationOrders = Create((int)CodeOffset.OFFSET_5, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationClients = Create((int)CodeOffset.OFFSET_6, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationClient = Create((int)CodeOffset.OFFSET_7, OPCodeTags.OPTag_None);
    }
}
