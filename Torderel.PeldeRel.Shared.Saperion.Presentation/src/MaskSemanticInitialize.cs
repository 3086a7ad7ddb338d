/*
 * Implements the initialization strategy registered under ExternalInformation. It converts the raw
 * mask and reads its context container. For masks in the DmsOutbox or DmsEditIndex workflow, it
 * hands both to the IMaskInitializationControl service, which first receives the context and then
 * runs on the converted mask. Each step is logged in one recorder scope. A missing mask,
 * container, matching workflow, converted mask or controller each end the call without changes.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    [DmsServiceAttribute(typeof(IDmsMaskInitializationStrategy), Argument = "ExternalInformation")]
    public class MaskSemanticInitialize : MaskBaseService, IDmsMaskInitializationStrategy
    {
        public void Execute(object saperionMask, int hwndChildControl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Structure, OpCodes.MaskSemanticsModule.Execute, "{0} | {1}", saperionMask != null ? saperionMask.ToString() : "<null>", hwndChildControl))
            {
                if (saperionMask != null)
                {
                    // The conversion happens before the workflow check, but its result is used
                    // only when the workflow matches, and a null result ends the call silently.
                    IMask Mask = ToNative<IMask>(typeof(Mask), saperionMask);

                    IContextContainer theContextContainer = GetContextContainer(saperionMask);

                    // A container whose workflow is neither DmsOutbox nor DmsEditIndex takes the
                    // same exit as a null container, so the log reads "No ContextContainer found"
                    // in both cases.
                    if (theContextContainer != null && (theContextContainer.Workflow == WorkflowContext.DmsOutbox || theContextContainer.Workflow == WorkflowContext.DmsEditIndex))
                    {
                        scope.RecordInformation("ContextContainer found, ApplicationContext is {0}", theContextContainer.Application);

                        if (Mask != null)
                        {
                            // find Initialization-Controller (proxy)
                            IMaskInitializationControl theInitializationController =
                                DmsServiceProvider.GetService<IMaskInitializationControl>();

                            if (theInitializationController != null)
                            {
                                scope.RecordInformation("Setting ContextContainer for MaskInitialize");
                                // SetContextContainer comes before Execute on the same controller
                                // instance, so the container is in place when the mask is
                                // processed.
                                theInitializationController.SetContextContainer(theContextContainer);

                                theInitializationController.Execute(Mask);
                            }
                        }
                    }
                    else
                    {
                        scope.RecordInformation("No ContextContainer found - Exiting");
                    }
                }
                else
                {
                    DmsRecorder.RecordWarning(Reasons.Structure, OpCodes.MaskSemanticsModule.Execute, null, "Warning - No Mask object - Exiting");
                }
            }
        }
    }
}
