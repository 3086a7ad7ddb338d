/*
 * Lets callers that hold a mask only as a plain object use the state-synchronization logic
 * inherited from MaskBaseService. Both methods convert the object to an IMask, find a state object
 * through a window handle and synchronize the mask with it. They differ only in where the handle
 * comes from.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsService(typeof(IMaskSynchronizerService))]
    public class MaskSynchronizerService : MaskBaseService, IMaskSynchronizerService
    {
        /// <summary>
        /// Finds the control by its id in the mask and uses that control's HWnd; returns true only
        /// when mask, control and state object were all found and synchronization was invoked.
        /// </summary>
        public bool SynchronizeMaskState(object saperionMask, int currentControlId)
        {
            bool result = false;

            var mask = base.ToNative<IMask>(typeof(Mask), saperionMask);
            if (mask != null)
            {
                var saperionControl = GetControlFromId(mask, currentControlId);
                if (saperionControl != null)
                {
                    var stateObject = GetStateObjectViaControl(saperionControl.HWnd);
                    if (stateObject != null)
                    {
                        SynchronizeMaskWithState(stateObject, mask);
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Takes the child window handle directly instead of looking up a control, so no control id
        /// is needed.
        /// </summary>
        public bool SynchronizeMaskStateByWindowHandle(object saperionMask, int hwndChildControl)
        {
            bool result = false;
            var mask = base.ToNative<IMask>(typeof(Mask), saperionMask);
            if (mask != null)
            {
                var stateObject = GetStateObjectViaControl(hwndChildControl);
                if (stateObject != null)
                {
                    SynchronizeMaskWithState(stateObject, mask);
                    result = true;
                }

            }

            return result;
        }
    }
}
