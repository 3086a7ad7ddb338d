/*
 * The start page of the master-data transfer tool, shown in the main window by the content work
 * item. It holds the workspace in which the tool runs: once the page is shown it starts the
 * command-line help there when the command line asks for help, else the transfer wizard.
 */
using System;
using System.Windows.Forms;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Windows.Forms;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.MasterDataTransfer;

namespace Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer
{
    [SmartPart("Torderel.PeldeRel.AppComponents.Presentation.MasterDataTransfer.StartPageView")]
    public class StartPageView : UserControl
    {
        private readonly IContentManager contentManager;
        private readonly bool showHelp;
        private readonly DeckWorkspace contentWorkspace = new DeckWorkspace { Dock = DockStyle.Fill, Name = "contentWorkspace" };
        private bool started;

        [InjectionConstructor]
        public StartPageView([ServiceDependency] IContentManager contentManager,
                             [State("Torderel.PeldeRel.AppComponents.MasterDataTransfer.StateKeys.ContentWorkItem.ShowHelp")] bool showHelp)
        {
            this.contentManager = contentManager;
            this.showHelp = showHelp;
            Text = "Stammdatenübernahme";
            Controls.Add(contentWorkspace);
        }

        /// <summary>The workspace in which the wizard or the help runs.</summary>
        public IWorkspace ContentWorkspace => contentWorkspace;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (started)
                return;
            started = true;
            if (showHelp)
                contentManager.StartCommandLineHelp(contentWorkspace);
            else
                contentManager.StartMasterDataTransferWizard(contentWorkspace);
        }
    }
}
