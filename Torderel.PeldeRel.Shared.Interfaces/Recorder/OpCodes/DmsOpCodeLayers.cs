/*
 * The base of the program's op-code definitions: the layers of the program that an op code's
 * application part names. DmsApplication fixes its layer under the same name.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class DmsOpCodeLayers : IOPCodeDefinition
    {
        public enum Layer
        {
            /// <summary>The document-management application, 9 as in the parts' literal codes.</summary>
            SharedLayer = 9
        }
    }
}
