/*
 * Op codes of the context container kept on the document of an archive mask.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    public sealed class ContextContainerServiceModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.ContextContainerService, code); }

        public static readonly OPCode GetContextContainerBasedOnMask = Create(1);
        public static readonly OPCode DeleteContextContainerBasedOnMask = Create(2);
        public static readonly OPCode GetContextContainer = Create(3);
        public static readonly OPCode DeleteContextContainer = Create(4);
    }
}
