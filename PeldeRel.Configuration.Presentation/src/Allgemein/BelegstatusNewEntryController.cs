/*
 * Holds the status being entered as a new document status and keeps it in step with the framework
 * state key for new entries. The StateChanged handler hands the new value to the property. The
 * property stores it and raises PropertyChanged under "Belegstatus", so a bound view can refresh.
 * The action source host is looked up lazily through the work item chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Business.ARP;

using Framework = Torderel.Framework;
namespace PeldeRel.Configuration.Presentation.Allgemein
{
    /// <summary>
	/// Controler of NewEntry of BelegstatusView
	/// </summary>
    public sealed class BelegstatusNewEntryController : Framework.PresentationModel.Controller, INotifyPropertyChanged, IDisposable
	{
        /// <summary>
		/// Contains the parent <see cref="IActionSourceHost"/>.
		/// </summary>
		private IActionSourceHost actionSourceHost = null;
		/// <summary>
		/// Backing store
		/// </summary>
        private IStatus belegstatus = null;


        
        /// <summary>
        /// Gets the action source host.
        /// </summary>
		internal IActionSourceHost ActionSourceHost
		{
			get
			{
				// Searched only while still null; an unsuccessful search is repeated on the next
				// call.
				if( actionSourceHost == null )
				{
					for( WorkItem i = this.WorkItem; i != null && actionSourceHost == null; i = i.Parent )
					{
						ICollection<IActionSourceHost> hosts = i.Items.FindByType<IActionSourceHost>();

						// Only a level with exactly one host is taken; otherwise the loop
						// continues upward until it passes the root.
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
        /// The Belegstatus to store into view.
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusNewEntryData")]
        public IStatus Belegstatus
        {
            get { return this.belegstatus; }
            set
            {
                // Null is accepted and stored, which clears the entry; the event fires on every
                // set, even when the same object is set again.
                this.belegstatus = value;
                FirePropertyChanged("Belegstatus");
            }
        }

        /// <summary>
        /// The BelegstatusChanged to store into view.
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusNewEntryData", ThreadOption.UserInterface)]
        public void BelegstatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A null value, or one that is not an IStatus, sets the property to null.
                this.Belegstatus = e.NewValue as IStatus;
            }
        }


        /// <summary>
        /// Fires the PropertyChanged event with the specified property name.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            // Without subscribers the value is still stored; only the notification is skipped.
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
        }

        #region INotifyPropertyChanged / IDisposable implementation

        /// <summary>
        /// The PropertyChanged event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
