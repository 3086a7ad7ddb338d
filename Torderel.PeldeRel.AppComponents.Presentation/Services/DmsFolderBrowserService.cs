/*
 * Asks the user for a folder (see IDmsFolderBrowserService): the folder browser opens with the
 * description and at the initial path; the folder chosen, or null when the user cancels.
 */
using System.IO;
using System.Windows.Forms;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;

namespace Torderel.PeldeRel.AppComponents.Presentation.Services
{
    [Service(typeof(IDmsFolderBrowserService))]
    public sealed class DmsFolderBrowserService : IDmsFolderBrowserService
    {
        public string GetDestinationPath(string description, string initialPath)
        {
            using (var dialog = new FolderBrowserDialog { Description = description, ShowNewFolderButton = true })
            {
                if (!string.IsNullOrEmpty(initialPath) && Directory.Exists(initialPath))
                    dialog.SelectedPath = initialPath;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }
    }
}
