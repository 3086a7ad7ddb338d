/*
 * Trace op codes for the client persistence service, built from the ClientPersistenceService
 * module with offsets 1 and 2.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Business.OpCodes
{
    public sealed class ClientPersistenceServiceModule : SharedLayerBusinessComponent
    {
        private const Module MODULE = Module.ClientPersistenceService;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.OPTag_None)
        {
            return new OPCode(OPDomain.DMSFw, (int)Layer.SharedLayer, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// These names also exist in the order and case file modules; the module number keeps the
        /// codes distinct even though the offsets match.
        /// </summary>
        public static readonly OPCode RefreshRedundantRelationCompanyAndStructures = Create((int)CodeOffset.OFFSET_1, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationCompaniesAndStructures = Create((int)CodeOffset.OFFSET_2, OPCodeTags.OPTag_None);
    }
}
