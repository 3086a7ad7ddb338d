/*
 * ITraceManager of the app components.
 */

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer
{
    public interface ITraceManager
    {
        void ActivateDflTracing();
        void ResetDflTracing();
    }
}
