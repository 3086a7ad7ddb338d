/*
 * Trace codes for the area data-model manager: Read, Insert, Update and Delete, numbered 1 to 4
 * within module AreaDataModelManager (32).
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class AreaDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.AreaDataModelManager;

        public static readonly OPCode Read = Create(1, OPCodeTags.None);
        public static readonly OPCode Insert = Create(2, OPCodeTags.None);
        public static readonly OPCode Update = Create(3, OPCodeTags.None);
        public static readonly OPCode Delete = Create(4, OPCodeTags.None);

        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // E.g. Read becomes OPCode(OPDomain.SharedComponents, 9,
            // (int)Component.SharedLayerData, 32, 1, OPCodeTags.None).
            return new OPCode(OPDomain.SharedComponents, (int)Layer, (int)COMPONENT, (int)MODULE, code, tags);
        }
    }
} // <--- End of NameSpace
