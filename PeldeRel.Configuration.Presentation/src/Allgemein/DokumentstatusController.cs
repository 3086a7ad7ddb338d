/*
 * Holds the list of document statuses and the selected one for binding, and keeps both in step
 * with shared state entries. When the DokumentstatusData state changes, DokumentstatusDataChanged
 * refills the existing BindingList in place and hooks each status so its edits come back out as
 * this controller's PropertyChanged. A change of the selected-row state is copied into
 * SelectedRowDokumentstatus. ActionSourceHost finds the action host by searching the work item
 * chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Collections;

using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public sealed class DokumentstatusController : Controller, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Cached by ActionSourceHost once found; null until then.
        /// </summary>
        private IActionSourceHost actionSourceHost;
        /// <summary>
        /// Created once and refilled in place, so controls bound to this instance keep their data
        /// source across reloads.
        /// </summary>
        private BindingList<IStatus> dokumentstatusData = new BindingList<IStatus>();

        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // Walks from this controller's work item up through its parents and takes the host
                // from the first level that holds exactly one IActionSourceHost; levels with none
                // or several are passed over. Example: two hosts in the own work item and one in
                // its parent gives the parent's host. If no level qualifies, null is returned and
                // the search runs again on the next access.
                if (this.actionSourceHost == null)
                {
                    WorkItem workItem = this.WorkItem;
                    while (workItem != null && this.actionSourceHost == null)
                    {
                        ICollection<IActionSourceHost> collection = workItem.Items.FindByType<IActionSourceHost>();
                        if (collection.Count == 1)
                        {
                            IEnumerator<IActionSourceHost> enumerator = collection.GetEnumerator();
                            enumerator.MoveNext();
                            this.actionSourceHost = enumerator.Current;
                        }

                        workItem = workItem.Parent;
                    }
                }

                return this.actionSourceHost;
            }
        }
     
        [State("PeldeRel.Configuration.DokumentstatusData")]
        public BindingList<IStatus> DokumentstatusData
        {
            get
            {
                return this.dokumentstatusData;
            }

            set
            {
                // A null assignment is ignored, so the list is never null.
                if (value != null)
                {
                    this.dokumentstatusData = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.DokumentstatusData");
                }
            }
        }

        private IStatus selectedRowDokumentstatus;

        [State("PeldeRel.Configuration.DokumentstatusSelectedRow")]
        public IStatus SelectedRowDokumentstatus
        {
            get
            {
                return this.selectedRowDokumentstatus;
            }

            set
            {
                // Raises no change notification; only SelectedRowDokumentstatusChanged announces a
                // new selection.
                this.selectedRowDokumentstatus = value;
            }
        }

        [StateChanged("PeldeRel.Configuration.DokumentstatusData", ThreadOption.UserInterface)]
        public void DokumentstatusDataChanged(object sender, StateChangedEventArgs e)
        {
            // A null new value leaves the current list untouched.
            if (e.NewValue != null)
            {
                // List events are off while clearing and refilling, and one ResetBindings then
                // refreshes bound controls once; for three statuses that is a single reset instead
                // of a clear plus three adds.
                this.DokumentstatusData.RaiseListChangedEvents = false;
                foreach (IStatus oldStatus in this.DokumentstatusData)
                {
                    oldStatus.PropertyChanged -= DokumentstatusPropertyChanged;
                }
                this.DokumentstatusData.Clear();
                // If the new value is not an IList<IStatus>, the list stays empty but the reset
                // and notification still happen.
                IList<IStatus> newStatuses = e.NewValue as IList<IStatus>;
                if (newStatuses != null)
                {
                    foreach (IStatus status in newStatuses)
                    {
                        // Each added status forwards its own property changes through
                        // DokumentstatusPropertyChanged.
                        status.PropertyChanged += DokumentstatusPropertyChanged;
                        this.DokumentstatusData.Add(status);
                    }
                }

                this.DokumentstatusData.RaiseListChangedEvents = true;
                this.DokumentstatusData.ResetBindings();
                this.FirePropertyChanged("PeldeRel.Configuration.DokumentstatusDataChanged");
            }
        }

        private void DokumentstatusPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises under the status's property name, with this controller as sender.
            this.FirePropertyChanged(e.PropertyName);
        }

        // Ereignis fuer geänderte Property DokumentstatusSelectedRow
        [StateChanged("PeldeRel.Configuration.DokumentstatusSelectedRow", ThreadOption.UserInterface)]
        public void SelectedRowDokumentstatusChanged(object sender, StateChangedEventArgs e)
        {
            // A null new value is ignored, so the previous selection stays; a value that is not an
            // IStatus becomes null.
            if (e.NewValue != null)
            {
                this.SelectedRowDokumentstatus = e.NewValue as IStatus;
                this.FirePropertyChanged("PeldeRel.Configuration.DokumentstatusSelectedRow");
            }
        }
        #region INotifyPropertyChanged Implementation

        /// <summary>
        /// The event that is invoked when any of the model's properties have changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event for the specified property.
        /// </summary>
        /// <param name="property">The name of the property.</param>
        private void FirePropertyChanged(string property)
        {
            // If there are subscribers to our PropertyChanged event...
            if (this.PropertyChanged != null)
            {
                // ...raise the PropertyChanged event.
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        public void Dispose()
        {
            foreach (IStatus status in this.dokumentstatusData)
            {
                status.PropertyChanged -= DokumentstatusPropertyChanged;
            }
        }
    }
}
