/*
 * Sends the filter-update view's close action to its work item, which is injected as a service and
 * closed when the action fires.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	[ActionContext("WorkItem")]
	public sealed class BelegstatusFilterUpdateActionContext
	{
		private readonly BelegstatusFilterUpdateWorkItem workItem;
		
		public BelegstatusFilterUpdateActionContext([ServiceDependency]BelegstatusFilterUpdateWorkItem workItem)
		{
			this.workItem = workItem;
		}
		
		/// <summary>
		/// Invoked for this action target name.
		/// </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.BelegstatusFilterUpdateClose")]
		public void FilterUpdateClose()
		{
			workItem.Close();
		}
	}
}
