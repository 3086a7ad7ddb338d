/*
 * Binds two presentation actions of the Bereich edit dialog to
 * AblagestrukturNewEditBereichWorkItem, forwarding save and close to the injected work item and
 * doing nothing when it is null.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow
{
	/// <summary>
	///  Defines the action context based
	///  on the given work item <see cref="AblagestrukturNewEditBereichWorkItem"/>.
	/// </summary>
	[ActionContext( "WorkItem" )]
	public sealed class AblagestrukturNewEditBereichActionContext
	{
		/// <summary>
		/// Supplied through ServiceDependency; both actions are forwarded to it.
		/// </summary>
		private readonly AblagestrukturNewEditBereichWorkItem workItem;

		public AblagestrukturNewEditBereichActionContext( [ServiceDependency] AblagestrukturNewEditBereichWorkItem workItem )
		{
			this.workItem = workItem;
		}

		#region Actions
		/// <summary>
		/// Called when the presentation's save action fires; the work item does the saving.
		/// </summary>
		[ActionTarget( "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichSaveChangesAction" )]
		public void SaveChanges()
		{
			if( workItem != null )
			{
				workItem.SaveChanges();
			}
		}

		/// <summary>
		/// Called by the presentation's close action, which ends the dialog through the work item.
		/// </summary>
		[ActionTarget( "PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichCloseAction" )]
		public void CloseForm()
		{
			if( workItem != null )
			{
				workItem.CloseForm();
			}
		}
		#endregion
	}
}
