/*
 * Holds the shared state for moving filters from an old document status to a new one: the filter
 * list, both statuses, two flag strings and two document counts kept as strings. Each property is
 * tied to a work-item state key. A StateChanged handler with the same key copies the new value
 * into the property, whose setter raises PropertyChanged. The controller itself does no
 * processing. The action source host is found lazily and cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    public sealed class BelegstatusFilterUpdateController : Torderel.Framework.PresentationModel.Controller, INotifyPropertyChanged, IDisposable
    {
        #region Fields

        private IActionSourceHost actionSourceHost;
        private IList<IFilter> filterList;
        private IStatus filterOldStatus;
        private IStatus filterNewStatus;
        /// <summary>
        /// Flags and counts are kept as strings exactly as received through the state; nothing here
        /// parses them.
        /// </summary>
        private string isDeleteProcess;
        private string isFailed;
        private string countOfDocuments;
        private string countOfFailedDocuments;

        #endregion

        #region Properties

        /// <summary>
        /// Searches this work item and then its parents for the first one that holds exactly one
        /// IActionSourceHost, and caches that host; work items with zero or several hosts are
        /// skipped. If none is found anywhere, null is returned and the search repeats on the next
        /// access.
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

        [State("PeldeRel.Configuration.BelegstatusFilterUpdateData")]
        public IList<IFilter> FilterList
        {
            get => this.filterList;
            // The setter is private, so the list changes only through FilterListChanged when its
            // state key receives a new value.
            private set
            {
                this.filterList = value;
                // Raised names differ per property: the list, both statuses and the two counts use
                // the state key suffix, while IsDeleteProcess and IsFailed use the property name.
                // Listeners must match these exact strings.
                this.FirePropertyChanged("BelegstatusFilterUpdateData");
            }
        }

        [State("PeldeRel.Configuration.BelegstatusFilterUpdateOldStatus")]
        public IStatus FilterOldStatus
        {
            get => this.filterOldStatus;
            set
            {
                this.filterOldStatus = value;
                this.FirePropertyChanged("BelegstatusFilterUpdateOldStatus");
            }
        }

        [State("PeldeRel.Configuration.BelegstatusFilterUpdateNewStatus")]
        public IStatus FilterNewStatus
        {
            get => this.filterNewStatus;
            set
            {
                this.filterNewStatus = value;
                this.FirePropertyChanged("BelegstatusFilterUpdateNewStatus");
            }
        }

        [State("PeldeRel.Configuration.BelegstatusFilterIsDeleteProcess")]
        public string IsDeleteProcess
        {
            get => this.isDeleteProcess;
            set
            {
                this.isDeleteProcess = value;
                this.FirePropertyChanged("IsDeleteProcess");
            }
        }

        /// <summary>
        /// This state key has a different form from the others, using BelegstatusFailed rather than
        /// BelegstatusFilter, so writers must use this exact key.
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusFailedIsFailedProcess")]
        public string IsFailed
        {
            get => this.isFailed;
            set
            {
                this.isFailed = value;
                this.FirePropertyChanged("IsFailed");
            }
        }

        [State("PeldeRel.Configuration.BelegstatusFilterFailCountOfDocuments")]
        public string CountOfDocuments
        {
            get => this.countOfDocuments;
            set
            {
                this.countOfDocuments = value;
                this.FirePropertyChanged("BelegstatusFilterFailCountOfDocuments");
            }
        }

        [State("PeldeRel.Configuration.BelegstatusFilterFailCountOfFailedDocuments")]
        public string CountOfFailedDocuments
        {
            get => this.countOfFailedDocuments;
            set
            {
                this.countOfFailedDocuments = value;
                this.FirePropertyChanged("BelegstatusFilterFailCountOfFailedDocuments");
            }
        }

        #endregion

        #region Eventhandler

        [StateChanged("PeldeRel.Configuration.BelegstatusFilterUpdateData", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void FilterListChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // The list is stored by reference; a value that is not an IList<IFilter> becomes
                // null and clears the list.
                this.FilterList = e.NewValue as IList<IFilter>;

            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusFilterUpdateOldStatus", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void FilterOldStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // Non-status values and null both end up as null, and PropertyChanged is raised in
                // either case.
                this.FilterOldStatus = e.NewValue as IStatus;

            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusFilterUpdateNewStatus", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void FilterNewStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.FilterNewStatus = e.NewValue as IStatus;

            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusFilterIsDeleteProcess", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void IsDeleteProcessStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A value that is not a string, for example a boxed bool, becomes null rather than
                // being converted.
                this.IsDeleteProcess = e.NewValue as string;

            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusFailedIsFailedProcess", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void IsFailedProcessStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.IsFailed = e.NewValue as string;
            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusFilterFailCountOfDocuments", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void CountOfDocumentsChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // Counts arrive as strings; a number written to the state as an int would become
                // null through this cast instead of being formatted.
                this.CountOfDocuments = e.NewValue as string;

            }
        }

        [StateChanged("PeldeRel.Configuration.BelegstatusFilterFailCountOfFailedDocuments", Torderel.Framework.EventModel.ThreadOption.Publisher)]
        public void CountOfFailedDocumentsChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.CountOfFailedDocuments = e.NewValue as string;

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
            // Checking for null first avoids an exception when nothing is subscribed.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        /// <summary>
        /// There is nothing to release; the controller holds only references.
        /// </summary>
        public void Dispose()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
