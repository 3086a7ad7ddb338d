/*
 * Stand-in implementation of the host's presentation manager (see IPresentationManager).
 */
using System.Windows.Forms;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel.Workspaces;

namespace Torderel.Framework.PresentationModel
{
    [Service(typeof(IPresentationManager))]
    public sealed class PresentationManager : IPresentationManager
    {
        public void CloseShell(IShellWorkspace shell)
        {
            shell?.Close();
        }

        public void UpdatePresentations(string resourceSet)
        {
            UpdatePresentations();
        }

        public void UpdatePresentations(string resourceSet, bool recursive)
        {
            UpdatePresentations();
        }

        public void UpdatePresentations()
        {
            foreach (Form form in Application.OpenForms)
                form.Refresh();
        }
    }
}
