/*
 * Declares the recorder op codes that ValidationStrategy passes to its recorder scopes. The base
 * class fixes the component as PlugIn6 and lists the modules, and each module class derives its
 * codes from these through one Create helper.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.DQTool.PlugIn.DeletedMandantData.OpCodes
{
    public abstract class PluginDeletedMandantComponent : DmsApplication
    {
        protected const Component COMPONENT = Component.PlugIn6;

        protected enum Module
        {
            None = 0,
            /// <summary>
            /// A new module needs its own value here and a sealed class like the one below.
            /// </summary>
            ValidationStrategy = 1,
        }
        
    }
    #region Declaring OpCodes

    public sealed class ValidationStrategyModule : PluginDeletedMandantComponent
    {
        private const Module MODULE = Module.ValidationStrategy;

        /// <summary>
        /// Component and module are cast to byte, so their values must stay within 0 to 255.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            return new OPCode(OPDomain.Torderel, 9, (byte)COMPONENT, 
                (byte)MODULE, code, tags);
        }

        /// <summary>
        /// Numbers are unique within the module: Execute is 1 and GetStatus is 2, so a new
        /// operation needs an unused one.
        /// </summary>
        public static readonly OPCode Execute = Create(1);
        public static readonly OPCode GetStatus = Create(2);
    }

    #endregion
}
