/*
 * Connects the save and close actions of the delete dialog to the injected delete work item. Each
 * method forwards the call only when the work item is present and otherwise does nothing.
 */
namespace PeldeRel.Configuration.Workflow
{
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.MicroKernel.Attributes;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.WorkItemModel;

	[ActionContext("WorkItem")]
	public sealed class AblagestrukturDeleteActionContext
	{
		/// <summary>
		/// Injected once through the constructor and never reassigned. It is the only target for
		/// both actions.
		/// </summary>
		private readonly AblagestrukturDeleteWorkItem workItem;

		public AblagestrukturDeleteActionContext([ServiceDependency] AblagestrukturDeleteWorkItem workItem)
		{
			this.workItem = workItem;
		}


		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturDeleteSaveChangesAction")]
		public void SaveChanges()
		{
			if (this.workItem != null)
			{
				this.workItem.SaveChanges();
			}
		}

		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturDeleteCloseAction")]
		public void CloseForm()
		{
			if (this.workItem != null)
			{
				this.workItem.CloseForm();
			}
		}
	}
}
