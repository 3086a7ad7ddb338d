/*
 * The work item of the document tray's global settings page: the settings dialog gives it the
 * workspace of its page and saves the settings through it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public interface IGlobalSettingsWorkItem
    {
        void SetWorkspace(string workspaceKey);

        void SaveGlobalSettings();
    }
}
