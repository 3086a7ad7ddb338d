/*
 * Defines the tracing code for building OCR elements. Create builds it from the Workplace domain,
 * the area, the component, the DibuIndexDataConverter module and a local number.
 */
using System.Diagnostics.CodeAnalysis;

using Torderel.DmsBase.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace PeldeRel.PlugIn.Dibu.Business.OpCodes
{
    /// <summary>
    /// The OpCode for the building ocr elements operation.
    /// </summary>
    public sealed class DibuIndexDataConverterOpCodes : DibuComponent
    {
        private const Module MODULE = Module.DibuIndexDataConverter;

        /// <summary>
        /// Creates a new OpCode with for the DiBu area.
        /// </summary>
        /// <param name="code">The specific op code.</param>
        /// <param name="tags">The associated tags for the op code.</param>
        /// <returns>The new op code.</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // The number passed in is the only part that differs between codes of this class, and
            // BuildOcrElements uses 1.
            return new OPCode(OPDomain.Workplace, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Trace building of <see cref="BuildOcrElements"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static readonly OPCode BuildOcrElements = Create(1);
    }
}
