/*
 * IDmsMultiIndexDialogService of the app components.
 */
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts
{
    /// <summary>
    /// Its only member shows a mask for the given request data and returns a bool.
    /// </summary>
    public interface IDmsMultiIndexDialogService
    {
        bool ShowMultiIndexMask(MultiIndexRequestData requestData);
    }
}
