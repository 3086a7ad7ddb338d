/*
 * Handles the mask-initialization strategy registered under InitializeMissingValues. It converts
 * the raw Saperion mask object into an IMask and passes it to the
 * IMaskSemanticInitialValuesCorrection service, which fills in the temporary topic. All work runs
 * inside one recorder scope that logs the mask and the child-control handle. A missing mask, a
 * failed conversion or a missing correction service each end the call without changing the mask.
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
    [DmsServiceAttribute(typeof(IDmsMaskInitializationStrategy), Argument = "InitializeMissingValues")]
    public class MaskSemanticMissingValuesInitialization : MaskBaseService, IDmsMaskInitializationStrategy
    {
        public void Execute(object saperionMask, int hwndChildControl)
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Structure, OpCodes.MaskSemanticsModule.Execute, "{0} | {1}",  saperionMask != null ? saperionMask.ToString() : "<null>", hwndChildControl))
            {
                // Only a null mask produces a warning, and the scope opened above is still
                // disposed when the using block ends.
                if (saperionMask != null)
                {
                    IMask Mask = ToNative<IMask>(typeof(Mask), saperionMask);

                    // A failed conversion ends the call silently, with no warning recorded.
                    if (Mask != null)
                    {
                        scope.RecordInformation("mask-object conversion successful");
                        // dispatch mask to value-corrector (proxy)
                        IMaskSemanticInitialValuesCorrection theValueCorrector =
                            DmsServiceProvider.GetService<IMaskSemanticInitialValuesCorrection>();
                        // When no correction service is registered, the mask is left as it is and
                        // only the conversion message has been logged.
                        if (theValueCorrector != null)
                        {
                            scope.RecordInformation("Initialization-Service for value-correction found");

                            theValueCorrector.InitializeTemporaryTopic(Mask);
                        }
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
