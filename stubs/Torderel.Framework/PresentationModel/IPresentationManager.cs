/*
 * Stand-in for the host framework's presentation manager (Torderel.Framework.PresentationModel
 * .IPresentationManager): it closes a tool's main window and redraws the open windows, also after
 * the texts of a resource set changed.
 */
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.PresentationModel
{
    public interface IPresentationManager
    {
        void CloseShell(IShellWorkspace shell);

        void UpdatePresentations();

        void UpdatePresentations(string resourceSet);

        void UpdatePresentations(string resourceSet, bool recursive);
    }
}
