/*
 * Op codes of the reading of archive mask definitions.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    /// <summary>
    /// Trace op codes for reading mask definitions, numbered 1 to 8 under the
    /// SaperionMaskSerialization module; the class name lacks the Module suffix of its siblings but
    /// is built the same way. The codes cover serializing mask information, the XML check, the
    /// cache read, field conversion and reading presets and names from fields.
    /// </summary>
    public sealed class SaperionMaskSerialization : SaperionComponent
    {
        private static OPCode Create(int code) { return Create(Module.SaperionMaskSerialization, code); }

        public static readonly OPCode SerializeMaskInformation = Create(1);
        public static readonly OPCode IsSaperionMaskFileXml = Create(2);
        public static readonly OPCode GetFixedPresetFromField = Create(3);
        public static readonly OPCode ReadFromCache = Create(4);
        public static readonly OPCode ConvertFields = Create(5);
        public static readonly OPCode ReadDefaultPresetFromField = Create(6);
        public static readonly OPCode CheckForDmsStandardPreset = Create(7);
        public static readonly OPCode ReadNameFromField = Create(8);
    }
}
