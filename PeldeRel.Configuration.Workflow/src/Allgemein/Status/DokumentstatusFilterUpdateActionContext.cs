/*
 * Maps the filter window's print and close action targets onto the owning
 * DokumentstatusFilterUpdateWorkItem and keeps no other state.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	[ActionContext("WorkItem")]
	public sealed class DokumentstatusFilterUpdateActionContext
	{
		private readonly DokumentstatusFilterUpdateWorkItem workItem;

		/// <summary>
		/// The work item supplies itself when it creates this context with Items.AddNew.
		/// </summary>
		public DokumentstatusFilterUpdateActionContext([ServiceDependency] DokumentstatusFilterUpdateWorkItem workItem)
		{
			this.workItem = workItem;
		}

		[ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdatePrint")]
		public void FilterUpdatePrint()
		{
			workItem.Print();
		}

		[ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateClose")]
		public void FilterUpdateClose()
		{
			// This terminates the work item directly.
			workItem.Close();
		}
	}
}
