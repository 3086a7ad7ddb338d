/*
 * Stand-in implementation of the host's smart part manager (see ISmartPartManager): the view is
 * the Windows Forms control registered under the type key in the type catalog, built in the work
 * item (so that it gets its services and state) and entered in its SmartParts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.Collections;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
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
            return control as ISmartPart ?? new SmartPart(typeKey, control);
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
