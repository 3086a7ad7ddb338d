/*
 * Keeps the state of the filing structure view: the selected grid row and the list of ARP areas.
 * Both are published under framework state keys and are updated from state-change notifications. A
 * new area list is copied into the existing BindingList instead of replacing it, so controls
 * already bound to that list stay bound and see a single reset. Each change is then announced
 * through PropertyChanged under a key string. The action source host is found lazily by walking up
 * the work item chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;
using PeldeRel.Configuration.Interface.Business.ARP;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
	/// <summary>
	/// Controls the filing structure view. Provides its content.
	/// </summary>
	public sealed class AblagestrukturViewController : Controller, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Contains the parent <see cref="IActionSourceHost"/>.
		/// </summary>
		private IActionSourceHost actionSourceHost;

		/// <summary>
		/// Backing store for the selected grid row.
		/// </summary>
		private GridRow selectedGridRow;

		/// <summary>
		/// Backing store for arpBereichCollection.
		/// </summary>
		private BindingList<IArpBereich> arpBereichCollection = new BindingList<IArpBereich>();

		#region Methods

		/// <summary>
		/// Gets the action source host.
		/// </summary>
		internal IActionSourceHost ActionSourceHost
		{
			get
			{
				// The search runs only while no host is cached; a failed search leaves it null, so
				// the next call searches again.
				if (actionSourceHost == null)
				{
					// Starts at this controller's work item and climbs through the parents,
					// stopping at the first level that yields a host or after the root.
					for (WorkItem i = this.WorkItem; i != null && actionSourceHost == null; i = i.Parent)
					{
						ICollection<IActionSourceHost> hosts = i.Items.FindByType<IActionSourceHost>();

						// A level with zero or several hosts is skipped, so the search continues
						// with the parent.
						if (hosts.Count == 1)
						{
							IEnumerator<IActionSourceHost> enumerator = hosts.GetEnumerator();
							enumerator.MoveNext();
							actionSourceHost = enumerator.Current;
						}
					}
				}
				return actionSourceHost;
			}
		}

		/// <summary>
		/// The selected row of the filing structure.
		/// </summary>
		[State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturSelectedRow")]
		public GridRow SelectedGridRow
		{
			get { return selectedGridRow; }
			set
			{
				selectedGridRow = value;

				// Announces the change under the key the row handler below listens to, not under
				// the property name.
				FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.Bereich");
			}
		}

		/// <summary>
		/// The ARP areas of the filing structure.
		/// </summary>
		[State("PeldeRel.Configuration.Ablagestruktur.Data")]
		public BindingList<IArpBereich> ArpBereichCollection
		{
			get { return arpBereichCollection; }
			set
			{
				// A null assignment is ignored, so the property never returns null.
				if (value != null)
				{
					arpBereichCollection = value;
					FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.Data");
				}
			}
		}

		/// <summary>
		/// Takes over the changed selected row.
		/// </summary>
		[StateChanged("PeldeRel.Configuration.Ablagestruktur.Bereich", ThreadOption.UserInterface)]
		public void SelectedGridRowChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				this.SelectedGridRow = e.NewValue as GridRow;
			}
		}

		/// <summary>
		/// Takes over the changed ARP areas.
		/// </summary>
		[StateChanged("PeldeRel.Configuration.Ablagestruktur.Data", ThreadOption.UserInterface)]
		public void ArpBereichCollectionChanged(object sender, StateChangedEventArgs e)
		{
			// A null new value leaves the list untouched; a value that is not an IList of
			// IArpBereich empties it.
			if (e.NewValue != null)
			{
				// With events off, the clear and the adds raise nothing; ResetBindings below then
				// sends one reset instead of one event per item.
				this.ArpBereichCollection.RaiseListChangedEvents = false;
				this.ArpBereichCollection.Clear();

				IList<IArpBereich> collection = e.NewValue as IList<IArpBereich>;

				if (collection != null)
				{
					foreach (IArpBereich item in collection)
					{
						this.ArpBereichCollection.Add(item);
					}
				}

				this.ArpBereichCollection.RaiseListChangedEvents = true;
				this.ArpBereichCollection.ResetBindings();

				FirePropertyChanged("ARPBereichCollectionChanged");
			}
		}
		#endregion

		#region INotifyPropertyChanged / IDisposable implementation

		/// <summary>
		/// The PropertyChanged event.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Fires the PropertyChanged event with the specified property name.
		/// </summary>
		private void FirePropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		/// <summary>
		/// Disposes the controller and performes clean-up.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
	}
}
