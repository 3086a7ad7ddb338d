/*
 * The base of the op-code classes of the program's parts (their OpCodes folders): a part derives
 * its component class from it, fixes COMPONENT and numbers its modules, and each module class
 * builds its codes as new OPCode(domain, application, (int)COMPONENT, (int)MODULE, code, tags).
 * It holds the domain and layer the shared layers use, and the components, products, component
 * types and code offsets the parts name.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class DmsApplication : DmsOpCodeLayers
    {
        protected const OPDomain Domain = OPDomain.DmsApplication;

        protected new const DmsOpCodeLayers.Layer Layer = DmsOpCodeLayers.Layer.SharedLayer;

        public enum Component
        {
            None = 0,
            SHARED_LAYER_BUSINESS = 1,
            SharedLayerData = 2,
            Konfigurationswerkzeug = 3,
            PlugIn = 10,
            DQToolUID = 11,
            PlugIn_Status = 12,
            PlugIn6 = 16,
            PlugInDokuBelegNummer = 62,
            Saperion = 70
        }

        public enum Product
        {
            DocumentQualityTool = 1
        }

        public enum ComponentType
        {
            MethodSet = 1
        }

        public enum CodeOffset
        {
            OFFSET_1 = 1,
            OFFSET_2,
            OFFSET_3,
            OFFSET_4,
            OFFSET_5,
            OFFSET_6,
            OFFSET_7,
            OFFSET_8,
            OFFSET_9,
            OFFSET_10,
            OFFSET_11,
            OFFSET_12,
            OFFSET_13,
            OFFSET_14
        }
    }
}
