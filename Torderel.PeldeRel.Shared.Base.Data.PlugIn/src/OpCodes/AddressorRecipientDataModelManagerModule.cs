/*
 * Exposes the addressor recipient data model manager's five CRUD operation codes as static OPCode
 * values created once when the type initializes.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

// ReSharper disable InconsistentNaming

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    public sealed class AddressorRecipientDataModelManagerModule : SharedLayerDataComponent
    {
        private const Module MODULE = Module.AddressorRecipientDataModelManager;

        public static readonly OPCode ReadSingle = Create(1);
        public static readonly OPCode Read = Create(2);
        public static readonly OPCode Insert = Create(3);
        public static readonly OPCode Update = Create(4);
        public static readonly OPCode Delete = Create(5);

        /// <summary>
        /// Every identity part except Domain is passed cast to int, and the code number then
        /// separates operations within the module.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(Domain, (int)Layer, (int)ComponentType.MethodSet, (int)MODULE, code, tags);
        }
    }
}
