/*
 * Routes the rename dialog's save and close action targets to the injected
 * DokumentstatusRenameWorkItem and keeps no state except that reference.
 */
using Torderel.Framework.ActionModel;
using Torderel.Framework.ServiceModel;

namespace PeldeRel.Configuration.Workflow.Allgemein.Status
{
	[ActionContext("WorkItem")]
	public sealed class DokumentstatusRenameActionContext
	{
		private readonly DokumentstatusRenameWorkItem workItem;

		public DokumentstatusRenameActionContext([ServiceDependency] DokumentstatusRenameWorkItem workItem)
		{
			this.workItem = workItem;
		}

		/// <summary>
		/// The target name must match the one the view raises for its save action, or this method
		/// is never called.
		/// </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusRenameEntrySaveAction")]
		public void SaveNewDokumentstatusEntry()
		{
			workItem.SaveEntry();
		}

		/// <summary>
		/// The same naming rule applies to the close action.
		/// </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.DokumentstatusRenameEntryCloseAction")]
		public void CloseDokumentstatus()
		{
			workItem.Close();
		}
	}
}
