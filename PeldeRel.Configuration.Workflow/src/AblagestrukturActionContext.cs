/*
 * Connects the framework's action identifiers for the filing structure screen to methods on the
 * injected work item. The ActionTarget methods forward new, edit and delete requests for areas,
 * folders and registers. The ActionStatus overloads set whether edit and delete are executable.
 * They read the currently selected grid row from the work item's shared State under a fixed key
 * and block Bereich entries whose Id is 1 or 33.
 */
namespace PeldeRel.Configuration.Workflow
{
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.MicroKernel.Attributes;
	using Torderel.Framework.ServiceModel;
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.WorkItemModel;

	/// <summary>
	/// This class contains allactions related to Ablagestruktur
	/// </summary>
	[ActionContext("WorkItem")]
	public sealed class AblagestrukturActionContext
	{
		/// <summary>
		/// Supplied by the container through the constructor. Every handler below does nothing when
		/// it is null.
		/// </summary>
		private readonly AblagestrukturWorkItem workItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="AblagestrukturActionContext" /> class.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		public AblagestrukturActionContext(
			[ServiceDependency] AblagestrukturWorkItem workItem
			)
		{
			this.workItem = workItem;
		}

		/// <summary>Newses the Bereich.</summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichAction")]
		public void NewEditBereich()
		{
			if (this.workItem != null)
			{
				this.workItem.OpenNewBereichView();
			}
		}

		/// <summary>Newses the ordner.</summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditOrdnerAction")]
		public void NewEditOrdner()
		{
			if (this.workItem != null)
			{
				this.workItem.OpenNewOrdnerView();
			}
		}

		/// <summary>
		/// Newses the register.
		/// </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturNewEditRegisterAction")]
		public void NewEditRegister()
		{
			if (this.workItem != null)
			{
				this.workItem.OpenNewRegisterView();
			}
		}

		/// <summary>
		/// Deletes the entry.
		/// </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturDeleteEntryAction")]
		public void DeleteEntry()
		{
			if (this.workItem != null)
			{
				this.workItem.DeleteEntry();
			}
		}

		/// <summary>
		/// Edits the entry.
		/// </summary>
		[ActionTarget("PeldeRel.Configuration.Presentation.AblagestrukturEditEntryAction")]
		public void EditEntry()
		{
			if (this.workItem != null)
			{
				this.workItem.EditEntry();
			}
		}

		/// <summary>
		/// Determines whether the entry can be deleted.
		/// </summary>
		/// <param name="status">The status.</param>
		[ActionStatus("PeldeRel.Configuration.Presentation.AblagestrukturDeleteEntryAction")]
		public void DeleteEntry(CommandStatusQueryResult status)
		{
			if (this.workItem != null)
			{
				// The same State key is read by the edit status check, so both actions follow one
				// selection. The as-cast yields null when nothing is stored or the value is not a
				// GridRow, and that case falls through to the enabling else branch.
				var row = this.workItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] as GridRow;

				// Compares the exact runtime class name, so a subclass or any other bound type
				// counts as not a Bereich.
				if (row != null
					&& row.BindedObject != null
					&& row.BindedObject.GetType().Name == "ArpBereich")
				{
					// If the bound object does not implement IArpBereich, bereich is null and no
					// status is assigned.
					var bereich = row.BindedObject as PeldeRel.Configuration.Interface.Business.ARP.IArpBereich;

					// Example: a selected Bereich with Id 33 makes Delete non-executable.
					if (bereich != null
						&& (bereich.Id == 1 || bereich.Id == 33))
					{
						status.Executable = false;
						return;
					}
					else if (bereich != null)
					{
						status.Executable = true;
						return;
					}
				}
				else
				{
					// Reached for no selection, an empty bound object, or any non-Bereich entry
					// such as a folder or register.
					status.Executable = true;
					return;
				}
			}
		}

		/// <summary>
		/// Determines whether the entry can be edited.
		/// </summary>
		/// <param name="status">The status.</param>
		[ActionStatus("PeldeRel.Configuration.Presentation.AblagestrukturEditEntryAction")]
		public void EditEntry(CommandStatusQueryResult status)
		{
			if (this.workItem != null)
			{
				// Uses the same key and the same Id 1/33 rule as the delete check, so the two
				// checks must be changed together.
				var row = this.workItem.State["PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow"] as GridRow;

				if (row != null
					&& row.BindedObject != null
					&& row.BindedObject.GetType().Name == "ArpBereich")
				{
					var bereich = row.BindedObject as PeldeRel.Configuration.Interface.Business.ARP.IArpBereich;

					if (bereich != null
						&& (bereich.Id == 1 || bereich.Id == 33))
					{
						status.Executable = false;
						return;
					}
					else if (bereich != null)
					{
						status.Executable = true;
						return;
					}
				}
				else
				{
					status.Executable = true;
					return;
				}
			}
		}
	}
}
