/*
 * The data-analysis steps whose issue documents are filed under the step's number, which is the
 * plug-in id of the check that runs the step.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface
{
    public enum DataAnalysisStepType
    {
        /// <summary>Documents of deleted clients, the check of the DeletedMandantData plug-in (id 11).</summary>
        DeletedMandant = 11
    }
}
