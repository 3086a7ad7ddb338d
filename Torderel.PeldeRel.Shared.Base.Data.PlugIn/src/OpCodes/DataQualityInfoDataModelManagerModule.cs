/*
 * Trace codes of the data manager of the data-quality records, in the basic layout of the data
 * managers (Read 2, Insert 3).
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class DataQualityInfoDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.DataQualityInfoDataModelManager;

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) { return new OPCode(OPDomain.Application, (int)Module.Application, (int)Module.Application, (int)MODULE, code, tags); }

        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
    }
}
