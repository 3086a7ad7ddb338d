/*
 * Stand-in implementation of the host's smart part manager (see ISmartPartManager): the view class
 * comes from the type catalog, is built in the owner's SmartParts (its controller and dependencies
 * filled) and handed out as a SmartPart; removing it takes it out of the work item and disposes it.
 */
using System;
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

        public ISmartPart AddNewSmartPart(string id, string smartPartKey, WorkItem owner)
        {
            Type type = typeCatalog.GetRegisteredType(smartPartKey);
            if (type == null)
                throw new InvalidOperationException("No smart part is registered under " + smartPartKey + ".");
            return new SmartPart(smartPartKey, (Control)owner.SmartParts.AddNew(type, id));
        }

        public void RemoveSmartPart(ISmartPart smartPart, WorkItem owner)
        {
            var control = (Control)smartPart.PlatformObject;
            owner.SmartParts.Remove(control);
            control.Dispose();
        }
    }
}
