/*
 * Holds the single status entry edited by the new-entry dialog and mirrors the
 * DokumentstatusNewEntryData state entry into it. Each state change replaces Dokumentstatus and
 * raises PropertyChanged. The view reads Dokumentstatus when it loads and reaches its actions
 * through ActionSourceHost.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

using PeldeRel.Configuration.Interface.Business;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public sealed class DokumentstatusNewEntryController : Controller, INotifyPropertyChanged, IDisposable
    {
        private IActionSourceHost actionSourceHost;
        /// <summary>
        /// Null until set through the property or the state handler.
        /// </summary>
        private IStatus dokumentstatus = null;

        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // Same search as in DokumentstatusController: up the work item chain to the first
                // level with exactly one IActionSourceHost, cached once found, null if none is
                // found.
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

        /// <summary>
        /// Carries the state key that DokumentstatusChanged listens to.
        /// </summary>
        [State("PeldeRel.Configuration.DokumentstatusNewEntryData")]
        public IStatus Dokumentstatus
        {
            get { return this.dokumentstatus; }
            set
            {
                // Every assignment, null included, raises PropertyChanged named
                // DokumentstatusNewEntryData, without the state key's prefix.
                this.dokumentstatus = value;
               
                FirePropertyChanged("DokumentstatusNewEntryData");
            }
        }

        [StateChanged("PeldeRel.Configuration.DokumentstatusNewEntryData", ThreadOption.UserInterface)]
        public void DokumentstatusChanged(object sender, StateChangedEventArgs e)
        {
            // Only the event arguments are checked; a null new value or one that is not an IStatus
            // sets Dokumentstatus to null.
            if (e != null)
            {
                this.Dokumentstatus = e.NewValue as IStatus;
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
        }
    }
}
