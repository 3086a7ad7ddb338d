/*
 * Stand-in for the host framework's controller of a view (Torderel.Framework.PresentationModel
 * .Controller): created with the view ([CreateNew]), it knows the work item the view belongs to.
 */
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public class Controller
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }
    }
}
