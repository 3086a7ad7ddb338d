/*
 * The work item of the receipt list: it shows the quick-info tab view (receipts and documents of
 * the client) in the workspace that its State names (WorkSpace); the client number to filter by
 * (FilterNumber) and the quick info to start with (ActiveQuickInfo) are in its State for the
 * views. Terminating it takes the view out of the workspace.
 */
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.PlugIn.Dibu.Workflow
{
    [WorkItem("Torderel.PeldeRel.PlugIn.Dibu.Interface.TypeCatalogKeys.QuickInfoTabWorkItem")]
    public class QuickInfoTabWorkItem : UIWorkItem
    {
        private ISmartPart tabView;

        private IWorkspace Workspace => State["WorkSpace"] as IWorkspace;

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            tabView = Services.Get<ISmartPartManager>(true).AddNewSmartPart(null, "Torderel.PeldeRel.PlugIn.Dibu.Interface.SmartPartKeys.QuickInfoTabView", this);
            Workspace.Show(tabView);
        }

        protected override void OnTerminating(System.ComponentModel.CancelEventArgs args)
        {
            base.OnTerminating(args);
            if (tabView != null)
            {
                Workspace?.Close(tabView);
                Services.Get<ISmartPartManager>(true).RemoveSmartPart(tabView, this);
                tabView = null;
            }
        }
    }
}
