/*
 * The base of the op-code modules of the archive access: the wrapper of the archive client and
 * server (the low-level API) and the mask services that work on the client's masks. Every module
 * numbers its codes from 1 under its own module number.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Saperion.OpCodes
{
    public abstract class SaperionComponent : DmsApplication
    {
        protected enum Module
        {
            Queries = 1,
            Configuration = 2,
            Archiving = 3,
            Gui = 4,
            Session = 5,
            Administration = 6,
            SaperionCollections = 7,
            SaperionCursor = 8,
            SaperionDocument = 9,
            Masks = 10,
            SaperionDrives = 11,
            SaperionMedia = 12,
            GlobalPool = 13,
            ServerPool = 14,
            SaperionCaches = 15,
            Server = 16,
            MaskSemantics = 17,
            ContextContainerService = 18,
            SaperionMaskSerialization = 19
        }

        protected static OPCode Create(Module module, int code)
        {
            return new OPCode(Domain, (int)Layer, (int)Component.Saperion, (int)module, code);
        }
    }
}
