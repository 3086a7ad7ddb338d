/*
 * Defines the tracing codes used while the plug-in loader is constructed and while it loads
 * document management, the viewer and a plug-in package. Every code goes through Create, which
 * combines the Workplace domain, the application, the component and the DibuPlugInLoader module
 * with a local number.
 */
using System.Diagnostics.CodeAnalysis;

using Torderel.DmsBase.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace PeldeRel.PlugIn.Dibu.Business.OpCodes
{
    /// <summary>
    /// The set of OpCodes for loading DocumentManagement.
    /// </summary>
    public sealed class DibuPlugInLoaderOpCodes : DibuComponent
    {
        /// <summary>
        /// This follows the same Create pattern as the converter codes but uses this module, so the
        /// numbers 1 to 4 here pair with DibuPlugInLoader rather than DibuIndexDataConverter.
        /// </summary>
        private const Module MODULE = Module.DibuPlugInLoader;

        /// <summary>
        /// Creates a new OpCode with for the DiBu area.
        /// </summary>
        /// <param name="code">The specific op code.</param>
        /// <param name="tags">The associated tags for the op code.</param>
        /// <returns>The new op code.</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // tags defaults to OPCodeTags.None, and all four codes here rely on that default.
            return new OPCode(OPDomain.Workplace, (int)APPLICATION, (int)COMPONENT, (int)MODULE, code, tags);
        }

        /// <summary>
        /// Trace creation of <see cref="PlugInLoaderComponent"/>.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static readonly OPCode Constructor = Create(1);

        /// <summary>
        /// Trace loading of DocumentManagement.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static readonly OPCode LoadDocumentManagement = Create(2);

        /// <summary>
        /// Trace loading of Viewer.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static readonly OPCode LoadViewer = Create(3);

        /// <summary>
        /// Trace loading and activation of PlugInPackage PlugInServices.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public static readonly OPCode LoadAndActivatePlugInPackage = Create(4);
    }
}
