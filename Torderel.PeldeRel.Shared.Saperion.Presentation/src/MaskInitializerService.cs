/*
 * Prepares the state object that belongs to a mask window. InitializeMaskStateObject converts the
 * supplied object to the native mask and asks the mask-state handler for the state registered
 * under the window handle. If a state exists, it first synchronizes that state with the mask and
 * then records whether the responsible-employee field has a preset. The handle has to be passed
 * in, because the fallback lookup from the mask yields IntPtr.Zero and leaves no state to
 * initialize. Failures inside the body are recorded and swallowed, so the caller gets no exception
 * from them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Schema;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DiagnosticData;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using IMask = Torderel.PeldeRel.Shared.Saperion.IMask;
using IControl = Torderel.PeldeRel.Shared.Saperion.IControl;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Masken - Initialisierer
    /// </summary>
    [DmsServiceAttribute(typeof(IDmsMaskInitializerService))]
    public sealed class MaskInitializerService : MaskBaseService, IDmsMaskInitializerService
    {
        #region interface members

        /// <summary>
        /// Initializes the mask state object.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <param name="topLevelHwnd">The top level window of the mask.</param>
        public void InitializeMaskStateObject(object saperionMask, IntPtr topLevelHwnd)
        {
            // The scope records the mask's ToString text, or <null> when no mask was given.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.MethodStart
                , OpCodes.MasksModule.InitializeMaskStateObject,
                                              (saperionMask != null) ? saperionMask.ToString() : "<null>"))
            {
                try
                {
                    // initialize native objects
                    IMask nativeSaperionMask = ToNative<IMask>(typeof(LowLevel.Api.Mask), saperionMask);

                    // get mask state
                    IDmsMaskStateObject maskState = GetMaskStateObject(nativeSaperionMask, topLevelHwnd);

                    // A null state means there was no handle, no handler or no registered state;
                    // the mask is then left as is and no error is raised.
                    if (maskState != null)
                    {
                        InitializeMaskStateObjectFromMask(maskState, nativeSaperionMask);
                        // Runs after synchronization, so the flag it writes into the state is the
                        // value left there.
                        InitializeErledigerVorbelegungForMask(maskState, nativeSaperionMask);
                    }
                }
                catch (Exception exc)
                {
                    // Every exception ends here and is recorded without being rethrown. This
                    // includes the ArgumentNullException raised below when the converted mask is
                    // null.
                    DmsRecorder.RecordError(OpCodes.MasksModule.InitializeMaskStateObject,
                                            exc);
                }
            }
        }

        #endregion interface members

        #region private members

        /// <summary>
        /// Gets the mask state object.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <param name="topLevelHwnd">The top level window of the mask.</param>
        /// <returns></returns>
        private IDmsMaskStateObject GetMaskStateObject(IMask saperionMask,
                                                       IntPtr topLevelHwnd)
        {
            IDmsMaskStateObject maskState = null;
            // A null mask is rejected before the scope opens, so no scope entry is written for it.
            if (saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", "saperionMask is <null>");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.MethodEnd,
                                                                  OpCodes.MasksModule.
                                                                      GetMaskStateObject,
                                                                  topLevelHwnd.ToString()))
            {
                // A zero handle falls back to the mask lookup, which returns IntPtr.Zero. A caller
                // passing zero therefore always reaches the warning branch below and gets a null
                // state.
                if (topLevelHwnd == IntPtr.Zero)
                {
                    topLevelHwnd = GetTopLevelHwndFromMask(saperionMask);
                }

                if (topLevelHwnd != IntPtr.Zero)
                {
                    // SmartDocsService holen
                    IDmsMaskStateHandler smartDocsService
                        = DmsServiceProvider.GetService<IDmsMaskStateHandler>();

                    // A missing handler is recorded as a warning instead of thrown, and the method
                    // returns null.
                    if (smartDocsService != null)
                    {
                        maskState = smartDocsService.GetMaskState(topLevelHwnd);
                    }
                    else
                    {
                        DmsRecorder.RecordWarning(Reasons.MethodStart, OpCodes.MasksModule.
                                                      GetMaskStateObject, null,
                                                  "mask-state NOT retrieved [ {0} ]!",
                                                  topLevelHwnd.ToString());
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.MethodStart, OpCodes.MasksModule.
                                                  GetMaskStateObject, null,
                                              "top-level-window-HWND NOT present!");
                }

                // The scope's return value is the state's ToString text, or <null>.
                scope.SetScopeReturnValue((maskState != null) ? maskState.ToString() : "<null>");
            }

            return maskState;
        }

        /// <summary>
        /// Gets the top level window handle of the mask; currently always <see cref="IntPtr.Zero"/>.
        /// </summary>
        /// <param name="saperionMask">The saperion mask.</param>
        /// <returns>window-handle</returns>
        private IntPtr GetTopLevelHwndFromMask(IMask saperionMask)
        {
            // Nothing assigns hwnd after this line, so every non-null mask yields IntPtr.Zero.
            IntPtr hwnd = IntPtr.Zero;

            if (saperionMask == null)
            {
                throw new ArgumentNullException("saperionMask", "saperionMask is <null>");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.MethodEnd,
                                                                  OpCodes.MasksModule.
                                                                      GetTopLevelHwndFromMask))
            {
                scope.SetScopeReturnValue(hwnd.ToString());
            }

            return hwnd;
        }

        /// <summary>
        /// Initializes the mask state object from mask.
        /// </summary>
        /// <param name="maskState">State of the mask.</param>
        /// <param name="nativeSaperionMask">The saperion mask.</param>
        private void InitializeMaskStateObjectFromMask(IDmsMaskStateObject maskState,
                                                       IMask nativeSaperionMask)
        {
            SynchronizeMaskWithState(maskState, nativeSaperionMask);
        }

        /// <summary>
        /// Sets HasErledigerVorbelegung on the state. It is true only when the mask has a
        /// responsible-employee control and the meta-information service reports a preset; every
        /// other outcome, including any exception, leaves false.
        /// </summary>
        private void InitializeErledigerVorbelegungForMask(
            IDmsMaskStateObject maskState, IMask nativeSaperionMask)
        {
            using (IRecorderScope scope =
                DmsRecorder.RecordScope(Reasons.MethodStart,
                                        OpCodes.MasksModule.
                                            InitializeErledigerVorbelegungForMask))
            {
                try
                {
                    // A null result means the mask has no responsible-employee field.
                    IControl control = FindControlByName(nativeSaperionMask,
                                                         GlobalConstants.MaskConstants.
                                                             FieldNames.
                                                             ResponsibleEmployee.Name);

                    // Reset first, so a mask without the field ends with false instead of keeping
                    // an earlier value.
                    maskState.HasErledigerVorbelegung = false;

                    if (control != null)
                    {
                        // The service is looked up on every call and not kept. A null result
                        // throws on the next call and is handled by the catch.
                        var meta = DmsServiceProvider
                            .GetService<IResponsibleEmployeeFieldMetaInformation>();
                        maskState.HasErledigerVorbelegung =
                            meta.ResponsibleEmployeeHasPreset(nativeSaperionMask);
                    }
                }
                catch (Exception exception)
                {
                    DmsRecorder.RecordError(OpCodes.MasksModule.
                                                InitializeErledigerVorbelegungForMask,
                                            exception);
                    // Needed when FindControlByName throws, because that happens before the reset
                    // above.
                    maskState.HasErledigerVorbelegung = false;
                }

                scope.SetScopeReturnValue(maskState.HasErledigerVorbelegung);
            }
        }

        #endregion private members
    }
}
