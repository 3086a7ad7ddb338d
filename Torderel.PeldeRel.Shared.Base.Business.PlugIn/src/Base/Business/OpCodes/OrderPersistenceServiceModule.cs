/*
 * Trace op codes for the order persistence service's refresh operations, built from the
 * OrderPersistenceService module and offsets 1 to 6.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Business.OpCodes
{
    public sealed class OrderPersistenceServiceModule : SharedLayerBusinessComponent
    {
        private const Module MODULE = Module.OrderPersistenceService;

        /// <summary>
        /// Only the offset and tags vary from code to code.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.OPTag_None)
        {
            return new OPCode(OPDomain.DMSFw, (int)Layer.SharedLayer, (int)COMPONENT, (int)MODULE, code, tags);
        }

        public static readonly OPCode RefreshRedundantRelationCompanyAndStructures = Create((int)CodeOffset.OFFSET_1, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationCompaniesAndStructures = Create((int)CodeOffset.OFFSET_2, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationClients = Create((int)CodeOffset.OFFSET_3, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRedundantRelationClient = Create((int)CodeOffset.OFFSET_4, OPCodeTags.OPTag_None);

        /// <summary>
        /// The relation-to-case-file codes continue the same offset sequence after the
        /// redundant-relation codes, so a new code takes the next unused offset.
        /// </summary>
        public static readonly OPCode RefreshRelationToCaseFile = Create((int)CodeOffset.OFFSET_5, OPCodeTags.OPTag_None);
        public static readonly OPCode RefreshRelationToCaseFiles = Create((int)CodeOffset.OFFSET_6, OPCodeTags.OPTag_None);
    }
}
