/*
 * Op codes of the settings, tables and fields the archive client application reads and writes.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    public sealed class ConfigurationModule : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.Configuration, code); }

        public static readonly OPCode ReadString = Create(1);
        public static readonly OPCode WriteString = Create(2);
        public static readonly OPCode Databases = Create(3);
        public static readonly OPCode DdcFields = Create(4);
        public static readonly OPCode Version = Create(5);
        public static readonly OPCode IsIndexMask = Create(6);
    }
}
