/*
 * Stand-in implementation of the host's smart part manager (see ISmartPartManager): the view is
 * the Windows Forms control registered under the type key in the type catalog, built in the work
 * item (so that it gets its controller, services, dependencies and state), entered in its
 * SmartParts and handed out as a SmartPart; removing it closes it in the workspaces, takes it out
 * of the work item and disposes it. A placeholder inside the view (SmartPartPlaceholder) is filled
 * with the smart part of the work item that its name names, else with a new one of the view
 * registered under that name; a workspace inside the view becomes a workspace of the work item
 * under its control's name.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    [Service(typeof(ISmartPartManager))]
    public sealed class SmartPartManager : ISmartPartManager
    {
        private readonly ITypeCatalog typeCatalog;

        [InjectionConstructor]
        public SmartPartManager([ServiceDependency] ITypeCatalog typeCatalog)
        {
            this.typeCatalog = typeCatalog;
        }

        public ISmartPart AddNewSmartPart(string id, string typeKey, WorkItem workItem)
        {
            Type type = typeCatalog.GetRegisteredType(typeKey);
            if (type == null || !typeof(Control).IsAssignableFrom(type))
                throw new InvalidOperationException("No view is registered under " + typeKey + ".");
            id = id ?? Guid.NewGuid().ToString();
            var control = (Control)workItem.Items.AddNew(type, id);
            workItem.SmartParts.Add(control, id);
            FillPlaceholders(control, workItem);
            return control as ISmartPart ?? new SmartPart(typeKey, control);
        }

        public T AddNewSmartPart<T>(string typeKey, WorkItem workItem)
        {
            ISmartPart smartPart = AddNewSmartPart(null, typeKey, workItem);
            return (T)(smartPart is T ? smartPart : smartPart.PlatformObject);
        }

        private void FillPlaceholders(Control view, WorkItem workItem)
        {
            foreach (Control child in view.Controls)
            {
                var workspace = child as IWorkspace;
                if (workspace != null && !string.IsNullOrEmpty(child.Name) && workItem.Workspaces.Get(child.Name) == null)
                {
                    workItem.Workspaces.Add(workspace, child.Name);
                    if (child is DeckWorkspace deck)
                        deck.WorkItem = workItem;
                }
                var placeholder = child as SmartPartPlaceholder;
                if (placeholder == null || string.IsNullOrEmpty(placeholder.SmartPartName))
                {
                    FillPlaceholders(child, workItem);
                    continue;
                }
                placeholder.SmartPart = workItem.SmartParts.Get(placeholder.SmartPartName) as Control
                    ?? AddNewSmartPart(null, placeholder.SmartPartName, workItem).PlatformObject as Control;
            }
        }

        public void RemoveSmartPart(string id, WorkItem workItem)
        {
            object control = id == null ? null : workItem.SmartParts.Get(id);
            if (control != null)
                RemoveSmartPart(control as ISmartPart ?? new SmartPart(id, (Control)control), workItem);
        }

        public void RemoveSmartPart(ISmartPart smartPart, WorkItem workItem)
        {
            if (smartPart == null)
                return;
            object control = smartPart.PlatformObject;
            foreach (var workspace in workItem.Workspaces.ToList())
                workspace.Close(control);
            workItem.SmartParts.Remove(control);
            workItem.Items.Remove(control);
            (control as IDisposable)?.Dispose();
        }
    }
}
