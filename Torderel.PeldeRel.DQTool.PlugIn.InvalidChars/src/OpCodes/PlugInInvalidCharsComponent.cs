/*
 * Base class for this plug-in's trace op-code classes. It fixes the component to Component.PlugIn
 * and numbers the modules that each derived class passes when it builds its OPCode values.
 */
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;


namespace Torderel.PeldeRel.DQTool.PlugIn.InvalidChars.OpCodes
{
    public abstract class PlugInInvalidCharsComponent : DmsApplication
    {
        protected const Component COMPONENT = Component.PlugIn;

        protected enum Module : int
        {
            None = 0,
            ValidationStrategy = 1,
            InvalidCharsDataAccessModule = 2,
            InvalidCharsManagerModule = 3,
        }
    }
}
