/*
 * Stand-in for the host control library's presentation provider (Torderel.Framework.Windows
 * .Controls.ExtenderProviders.PresentationProvider): a component of a view that knows the view's
 * work item and would give the view's controls their presentation keys (the resource keys of their
 * captions); the library's presentation of the controls is not rebuilt, so no control has one.
 */
using System.ComponentModel;
using System.Windows.Forms;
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

        public string GetPresentationKey(Control control)
        {
            return null;
        }

        public string GetPresentationResourceDictionaryKey(Control control)
        {
            return null;
        }
    }
}
