/*
 * Gives the failure-report view an action context: the framework injects the owning work item, and
 * the action target forwards the close action to that item's Close method.
 */
namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.ServiceModel;

	/// <summary> Action context of the view that reports failed document status changes. </summary>
	[ActionContext("WorkItem")]
	public sealed class DokumentstatusChangesFailActionContext
	{
		#region Fields

		/// <summary> The work item that owns this context. </summary>
		private readonly DokumentstatusChangesFailWorkItem workItem;

		#endregion

		#region Constructor

		/// <summary> Initializes a new instance of the <see cref="DokumentstatusChangesFailActionContext" /> class. </summary>
		/// <param name="workItem">
		/// The owning work item.
		/// </param>
		public DokumentstatusChangesFailActionContext([ServiceDependency] DokumentstatusChangesFailWorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion

		#region Public Method

		/// <summary> Closes the work item. </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusFilterUpdateClose")]
		public void ChangesFailClose()
		{
			// This is the only action here, and it hands the whole close over to the work item.
			this.workItem.Close();
		}

		#endregion
	}
}
