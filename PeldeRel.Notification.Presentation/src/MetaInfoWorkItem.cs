/*
 * The administrators' overview of the notifications' check tasks (work item
 * "PeldeRel.Notification.MetaInfoWorkItem", which the settings page opens): it shows the overview
 * view in a window of its own.
 */
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Notification.Presentation
{
    [WorkItem("PeldeRel.Notification.MetaInfoWorkItem")]
    public class MetaInfoWorkItem : UIWorkItem
    {
        protected override void OnRunStarted()
        {
            ISmartPart view = Services.Get<ISmartPartManager>().AddNewSmartPart(null, "PeldeRel.Notification.Smartpart.MetaInfoSmartpart", this);
            var window = new WindowWorkspace();
            Workspaces.Add(window, "MetaInfoWindow");
            window.Show(view, ((ISmartPartInfoProvider)view.PlatformObject).GetSmartPartInfo(typeof(WindowSmartPartInfo)));
        }
    }
}
