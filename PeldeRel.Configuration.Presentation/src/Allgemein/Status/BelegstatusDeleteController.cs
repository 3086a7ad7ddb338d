/*
 * Holds the two statuses involved in deleting a document status: the status being deleted and the
 * status its documents are to move to. Each status is tied to a work-item state key. The
 * StateChanged handlers copy new values of those keys into the properties, and each setter then
 * raises PropertyChanged. The action source host is looked up lazily from the work-item chain and
 * kept for later calls.
 */
using System;
using System.ComponentModel;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    public sealed class BelegstatusDeleteController : Torderel.Framework.PresentationModel.Controller, INotifyPropertyChanged, IDisposable
    {
        #region Fields

        private IActionSourceHost actionSourceHost;
        private IStatus belegstatus;
        private IStatus belegstatusNew;

        #endregion

        #region Properties

        /// <summary>
        /// Walks from this controller's work item up through its parents and takes the host from
        /// the first work item that holds exactly one IActionSourceHost; work items with none or
        /// several are skipped. For example, two hosts in the own work item and one in the parent
        /// yields the parent's host. The result is cached; if nothing is found, null is returned
        /// and the search runs again on the next access.
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (this.actionSourceHost == null)
                {
                    for (WorkItem workItem = this.WorkItem; workItem != null && this.actionSourceHost == null; workItem = workItem.Parent)
                    {
                        var actionSourceHosts = workItem.Items.FindByType<IActionSourceHost>();
                        if (actionSourceHosts.Count == 1)
                        {
                            var enumerator = actionSourceHosts.GetEnumerator();
                            enumerator.MoveNext();
                            this.actionSourceHost = enumerator.Current;
                        }
                    }
                }
                return this.actionSourceHost;
            }
        }

        [State("PeldeRel.Configuration.BelegstatusDeleteSelectedData")]
        public IStatus Belegstatus
        {
            get => this.belegstatus;
            set
            {
                this.belegstatus = value;
                // The event carries the state key suffix, not the property name, so listeners must
                // compare against that string.
                this.FirePropertyChanged("BelegstatusDeleteSelectedData");
            }
        }

        [State("PeldeRel.Configuration.BelegstatusDeleteDocsMoveTo")]
        public IStatus BelegstatusNew
        {
            get => this.belegstatusNew;
            set
            {
                this.belegstatusNew = value;
                this.FirePropertyChanged("BelegstatusDeleteDocsMoveTo");
            }
        }
        #endregion

        #region Eventhandler

        [StateChanged("PeldeRel.Configuration.BelegstatusDeleteSelectedData", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void BelegstatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A null value or a value of another type becomes null through the cast, which
                // clears the status and still raises PropertyChanged.
                this.Belegstatus = e.NewValue as IStatus;
            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusDeleteDocsMoveTo", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void BelegstatusNewChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.BelegstatusNew = e.NewValue as IStatus;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// PropertyChanged fire
        /// </summary>
        /// <param name="property"></param>
        private void FirePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        public void Dispose()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
