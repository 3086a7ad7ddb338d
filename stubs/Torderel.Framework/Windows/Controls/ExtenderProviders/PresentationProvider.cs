/*
 * Stand-in for the host control library's presentation provider (Torderel.Framework.Windows
 * .Controls.ExtenderProviders.PresentationProvider): a component of a view that knows the view's
 * work item; the library's presentation of the view's controls is not rebuilt.
 */
using System.ComponentModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.Windows.Controls.ExtenderProviders
{
    public class PresentationProvider : Component, ISupportInitialize
    {
        public PresentationProvider()
        {
        }

        public PresentationProvider(IContainer container)
        {
            container?.Add(this);
        }

        public WorkItem OwnerWorkItem { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
