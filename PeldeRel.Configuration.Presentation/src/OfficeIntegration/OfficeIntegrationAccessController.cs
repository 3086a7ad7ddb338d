/*
 * Holds the controller for the office integration access dialog and locates the action source host
 * that the view uses to bind its OK and Cancel buttons to actions. The host is searched for
 * lazily, by walking from the controller's work item up through its parents, and is cached once
 * found.
 */
namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Windows.Forms;

	using Torderel.Framework;
	using Torderel.Framework.ActionModel;
	using Torderel.Framework.Collections;
	using Torderel.Framework.ObjectBuilder;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.SmartParts;
	using Torderel.Framework.WorkItemModel;
	using Torderel.Framework.Windows.Controls;
	using Torderel.Framework.Windows.Controls.ComplexControls;
	using Torderel.Framework.Windows.Controls.ExtenderProviders;
	using Torderel.Framework.Windows.Controls.ExtendedControls;
	using Torderel.Framework.Windows.Forms;

	using Torderel.PeldeRel.AppComponents.Interfaces;

	public sealed class OfficeIntegrationAccessController : Controller
	{
		#region fields and constants

		/// <summary>
		/// Stays null until a work item with exactly one host is found, so a failed lookup is
		/// repeated on the next access.
		/// </summary>
		private IActionSourceHost actionSourceHost;

		#endregion

		#region properties

		/// <summary>
		/// Gets the action source host of the nearest work item that holds exactly one.
		/// </summary>
		internal IActionSourceHost ActionSourceHost
		{
			get
			{
				if (actionSourceHost == null)
				{
					// The loop stops at the first work item holding exactly one host; work items
					// with none or with several are skipped in favour of their parent, up to the
					// root.
					for (WorkItem workItem = WorkItem; workItem != null && actionSourceHost == null; workItem = workItem.Parent)
					{
						ICollection<IActionSourceHost> elements = workItem.Items.FindByType<IActionSourceHost>();

						// Nur ein eindeutiger IActionSourceHost wird übernommen.
						if (elements.Count == 1)
						{
							// The collection holds one element here, so a single MoveNext reaches
							// it.
							IEnumerator<IActionSourceHost> enumerator = elements.GetEnumerator();
							enumerator.MoveNext();
							actionSourceHost = enumerator.Current;
						}
					}
				}
				// Null when no work item in the chain has exactly one host.
				return actionSourceHost;
			}
		}
		#endregion
	}
}
