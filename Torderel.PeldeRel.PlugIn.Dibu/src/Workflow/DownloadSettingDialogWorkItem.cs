/*
 * The work item of the dialog of the download settings (the status under which fetched receipts
 * are filed): running it shows the dialog in a window of its own as the dialog describes it (a
 * modal window), and returns when the window closes. The dialog sets DialogResult and disposes the
 * work item, which closes the window.
 */
using System.ComponentModel;
using PeldeRel.PlugIn.Dibu;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.PlugIn.Dibu.Workflow
{
    [WorkItem("Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.DownloadSettingDialogWorkItem")]
    public class DownloadSettingDialogWorkItem : UIWorkItem
    {
        private readonly WindowWorkspace window = new WindowWorkspace();
        private ISmartPart dialog;

        public DibuDialogResult DialogResult { get; set; }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            dialog = Services.Get<ISmartPartManager>(true).AddNewSmartPart(null, "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.DownloadSettingDialog", this);
            var infoProvider = dialog.PlatformObject as ISmartPartInfoProvider;
            window.Show(dialog, infoProvider?.GetSmartPartInfo(typeof(WindowSmartPartInfo)));
        }

        protected override void OnTerminating(CancelEventArgs args)
        {
            base.OnTerminating(args);
            if (dialog != null)
                window.Close(dialog);
        }
    }
}
