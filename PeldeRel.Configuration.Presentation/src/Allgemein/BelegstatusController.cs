/*
 * Holds the state of the document status view: the status list and the selected status, both fed
 * from framework state-change notifications. A new status list is copied item by item into the
 * existing BindingList. Each item's PropertyChanged is subscribed, so an edit to any single status
 * is raised again from this controller under the item's own property name. Selection changes are
 * stored and announced under their state key. The action source host is found lazily by walking up
 * the work item chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Torderel.Framework.ActionModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.WorkItemModel;

using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Business.ARP;
using PeldeRel.Configuration.Presentation;


using Framework = Torderel.Framework;
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    /// <summary>
	/// Controller of the document status view.
	/// </summary>
    public sealed class BelegstatusController : Framework.PresentationModel.Controller, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Cached once found; it stays null while no level of the work item chain holds exactly one
		/// host.
		/// </summary>
		private IActionSourceHost actionSourceHost = null;
        /// <summary>
        /// Backing store for belegstatusData.
        /// </summary>
        private BindingList<IStatus> belegstatusData = new BindingList<IStatus>();
        /// <summary>
        /// Backing store for row selected
        /// </summary>
        private IStatus selectedRowBelegstatus = null;


        /// <summary>
        /// Gets the action source host.
        /// </summary>
		internal IActionSourceHost ActionSourceHost
		{
			get
			{
				if( actionSourceHost == null )
				{
					for( WorkItem i = this.WorkItem; i != null && actionSourceHost == null; i = i.Parent )
					{
						ICollection<IActionSourceHost> hosts = i.Items.FindByType<IActionSourceHost>();

						// Zero or several hosts at a level means no choice is made there, and the
						// search moves on to the parent.
						if( hosts.Count == 1 )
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
        /// Belegstatus Daten
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusData")]
        public BindingList<IStatus> BelegstatusData
        {
            get { return this.belegstatusData; }
            set
            {
                // Null is ignored, so the list reference is never null.
                if (value != null)
                {
                    this.belegstatusData = value;
                    FirePropertyChanged("PeldeRel.Configuration.BelegstatusData");
                }
            }
        }


        /// <summary>
        /// selected Row of belegstatusData
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusSelectedRow")]
        public IStatus SelectedRowBelegstatus
        {
            get { return this.selectedRowBelegstatus; }
            set { this.selectedRowBelegstatus = value; }
        }


        /// <summary>
        /// The BelegstatusDataChanged to store into view.
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusData", ThreadOption.UserInterface)]
        public void BelegstatusDataChanged(object sender, StateChangedEventArgs e)
        {
            // A null new value leaves the list as it is; a value that is not an IList of IStatus
            // empties it.
            if (e.NewValue != null)
            {
                // With events off, the clear and the adds raise nothing; ResetBindings below then
                // sends one reset to bound controls.
                this.BelegstatusData.RaiseListChangedEvents = false;
                foreach (IStatus old in this.BelegstatusData)
                {
                    old.PropertyChanged -= new PropertyChangedEventHandler(BelegstatusPropertyChanged);
                }
                this.BelegstatusData.Clear();

                IList<IStatus> collection = e.NewValue as IList<IStatus>;

                if (collection != null)
                {
                    foreach (IStatus item in collection)
                    {
                        // Each incoming item is subscribed here once; earlier items were
                        // unsubscribed before Clear.
                        item.PropertyChanged -= new PropertyChangedEventHandler(BelegstatusPropertyChanged);
                        item.PropertyChanged += new PropertyChangedEventHandler(BelegstatusPropertyChanged);
                        this.BelegstatusData.Add(item);
                    }
                }
                this.BelegstatusData.RaiseListChangedEvents = true;
                this.BelegstatusData.ResetBindings();

                FirePropertyChanged("PeldeRel.Configuration.BelegstatusDataChanged");
            }
        }

		/// <summary>
		/// Passes on the property changes of a status.
		/// </summary>
        private void BelegstatusPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		    // Listeners receive this controller as sender and only the property name, not which
		    // status changed.
		    this.FirePropertyChanged(e.PropertyName);
		}

        /// <summary>
        /// The Belegstatus to store into view.
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusSelectedRow", ThreadOption.UserInterface)]
        public void SelectedRowBelegsatusChanged(object sender, StateChangedEventArgs e)
        {
            // A null selection is ignored, so the previous selection stays.
            if ( e.NewValue != null )
            {
                this.SelectedRowBelegstatus = e.NewValue as IStatus;
                FirePropertyChanged("PeldeRel.Configuration.BelegstatusSelectedRow");
            }
        }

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
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }


        /// <summary>
        /// Disposes the controller and performes clean-up.
        /// </summary>
        public void Dispose()
        {
            foreach (IStatus item in this.BelegstatusData)
            {
                item.PropertyChanged -= new PropertyChangedEventHandler(BelegstatusPropertyChanged);
            }
        }

        #endregion
    }
}
