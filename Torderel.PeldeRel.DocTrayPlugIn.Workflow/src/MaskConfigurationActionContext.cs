/*
 * Binds the save and reset form configuration actions to the injected mask configuration work
 * item. Each action key has a status method that reports whether the action is executable and a
 * target method that runs the action on the work item.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.ObjectBuilder;

	/// <summary>
	/// Klasse für den Aktionskontext der Vorlagenkonfiguration
	/// </summary>
	[ActionContext("WorkItem")]
	public class MaskConfigurationActionContext
	{
		#region Fields

		private readonly MaskConfigurationWorkItem workItem;

		#endregion
	
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="MaskConfigurationActionContext"/> class.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		[InjectionConstructor]
		public MaskConfigurationActionContext(
			[Dependency] MaskConfigurationWorkItem workItem)
		{
			this.workItem = workItem;
		}

		#endregion
	
		#region Methods

		/// <summary>
		/// Resets the form configuration.
		/// </summary>
		/// <param name="status">The status.</param>
		[ActionStatus("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.ResetFormConfiguration")]
		public void ResetFormConfiguration(CommandStatusQueryResult status)
		{
			// A null status is ignored; otherwise reset is enabled only when the work item reports
			// that it can reset.
			if (status != null)
			{
				status.Executable = workItem.CanResetFormConfiguration();
			}
		}

		/// <summary>
		/// Resets the form configuration.
		/// </summary>
		[ActionTarget("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.ResetFormConfiguration")]
		public void ResetFormConfiguration()
		{
			// Calls the work item directly; CanResetFormConfiguration is not checked again here.
			this.workItem.ResetFormConfiguration();
		}

		/// <summary>
		/// Saves the form configuration.
		/// </summary>
		/// <param name="status">The status.</param>
		[ActionStatus("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveFormConfiguration")]
		public void SaveFormConfiguration(CommandStatusQueryResult status)
		{
			if (status != null)
			{
				// Save is always reported as executable, whatever the work item's state.
				status.Executable = true;
			}
		}

		/// <summary>
		/// Saves the form configuration.
		/// </summary>
		[ActionTarget("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveFormConfiguration")]
		public void SaveFormConfiguration()
		{
			this.workItem.SaveFormConfiguration();
		}

		#endregion
	}
}
