/*
 * Starts the responsible-employee semantic for a mask inside a recorded scope. Execute takes the
 * context container from the mask and, if its application context is known, hands it to the
 * IMaskSemanticErlediger service together with the mask and the control id found from the child
 * window handle. The scope is disposed on every path.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using GlobalConstants = Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Semantik-Klasse, die die Maskenfelder für den verantwortlichen Mitarbeiter initialisiert.
    /// </summary>
    [DmsService(typeof(IDmsMaskInitializationStrategy), Argument = "ResponsibleEmployee")]
    public class MaskSemanticInitializeResponsibleEmployee : MaskBaseService, IDmsMaskInitializationStrategy
    {
        /// <summary>
        /// Schreibt den aktuell angemeldeten Benutzer in die Bearbeiterzeile bzw. initialisiert
        /// die Vertreten (fremde Verteilungszeile), basierend auf der vorher ermittelten ApplicationContext
        /// </summary>
        /// <param name="saperionMask">Das native Maskenobjekt</param>
        /// <param name="hwndChildControl">Handle des bearbeiteten Child-Controls</param>
        public void Execute(object saperionMask, int hwndChildControl)
        {
            // The scope is opened first so every exit path is recorded; a null mask is logged as
            // "<null>".
            var recorder = DmsRecorder.RecordScope(Reasons.CalledByLowLevelApi, OpCodes.MaskSemanticsModule.Execute, "{0} | {1}", saperionMask != null ? saperionMask.ToString() : "<null>", hwndChildControl);
            try
            {
                if (saperionMask != null)
                {
                    IContextContainer contextContainer = GetContextContainer(saperionMask);
                    // A container whose application context is UNKNOW is treated like a missing
                    // one: nothing is done and only an information entry is written.
                    if (contextContainer != null && contextContainer.Application != ApplicationContext.UNKNOW)
                    {
                        recorder.RecordInformation("ContextContainer found, ApplicationContext is {0}", contextContainer.Application);
                        var maskService = DmsServiceProvider.GetService<IMaskSemanticErlediger>();
                        var nativeMask = ToNative<Torderel.PeldeRel.Shared.Saperion.IMask>(typeof(LowLevel.Api.Mask), saperionMask);
                        // If the service or the conversion to the native mask is unavailable, the
                        // method returns without a log entry.
                        if (maskService != null && nativeMask != null)
                        {
                            var controlId = GetControlIdByWindowHandleChildControl(nativeMask, hwndChildControl);
                            recorder.RecordInformation("Setting ContextContainer for MaskSemantics");
                            // The context is handed over in a separate call before the semantic
                            // runs; the semantic call itself gets only the original mask object
                            // and the control id.
                            maskService.SetContextContainer(contextContainer);
                            maskService.PerformErledigerSemantic(saperionMask, controlId);
                        }
                    }
                    else
                    {
                        recorder.RecordInformation("No ContextContainer found - Exiting");
                    }
                    
                }
                else
                {
                    // A null mask is logged as a warning through the static recorder, outside the
                    // scope.
                    DmsRecorder.RecordWarning(Reasons.CalledByLowLevelApi, OpCodes.MaskSemanticsModule.Execute, null, "Warning - No Mask object - Exiting");
                }
            }
            finally
            {
                // Runs even when an exception is thrown, so the scope is always closed.
                if (recorder != null)
                {
                    recorder.Dispose();
                }
            }
        }
    }

}
