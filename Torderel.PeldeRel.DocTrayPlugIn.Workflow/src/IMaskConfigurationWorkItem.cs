/*
 * The work item of the mask configuration page: the settings dialog gives it the workspace of its
 * page and has it save, restore and reset the configuration.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public interface IMaskConfigurationWorkItem
    {
        void SetWorkspace(string workspaceKey);

        void SaveFormConfiguration();

        void RestoreFormConfigurationForCurrentContext();

        bool CanResetFormConfiguration();

        void ResetFormConfiguration();
    }
}
