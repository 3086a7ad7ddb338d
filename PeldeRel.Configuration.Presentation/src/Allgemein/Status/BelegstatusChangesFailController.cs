/*
 * Mirrors shared work-item state entries into properties that a dialog binds to. Each
 * [StateChanged] handler receives a new value for one state key on the user-interface thread,
 * casts it with `as`, and assigns it through a setter that raises PropertyChanged so bound
 * controls refresh. The state attributes on the properties tie each one to the same key as its
 * handler. ActionSourceHost is found on first use by searching the work item chain upward, then
 * cached. The properties are independent of each other, so no call order is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
   
    /// <summary>
    /// Der Controller für den ProcessStatusChangeFailed
    /// </summary>
    public sealed class BelegstatusChangesFailController : Controller, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Cache for the host found by ActionSourceHost; it stays null until a search succeeds.
        /// </summary>
        private IActionSourceHost actionSourceHost;
        private IList<IFilter> filterList;
        private IStatus filterOldStatus;
        private IStatus filterNewStatus;
        private IList<IReturnFailChanges> errorList;
        private string countOfBelege;
        private string countOfFailedBelege;
        private string isDeleteProcess;


        /// <summary>
        /// Searches lazily: a failed search leaves the field null, so every later access searches
        /// the work item chain again.
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (this.actionSourceHost == null)
                {
                    // Walks from this controller's work item up through each Parent and stops at
                    // the first hit or past the root. For example, if the own work item holds two
                    // hosts and its parent holds one, the parent's host is taken.
                    for (WorkItem workItem = WorkItem; workItem != null && this.actionSourceHost == null; workItem = workItem.Parent)
                    {
                        ICollection<IActionSourceHost> hosts = workItem.Items.FindByType<IActionSourceHost>();
                        // Only a work item with exactly one host counts. Zero or several hosts are
                        // treated as no match, and the search moves on to the parent.
                        if (hosts.Count == 1)
                        {
                            // The collection offers no indexer, so the single element is read by
                            // advancing an enumerator once.
                            IEnumerator<IActionSourceHost> enumerator = hosts.GetEnumerator();
                            enumerator.MoveNext();
                            this.actionSourceHost = enumerator.Current;
                        }
                    }
                }

                return this.actionSourceHost;
            }
        }

        /// <summary>
        /// Filter
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusChangesFailFilterData")]
        public IList<IFilter> FilterList
        {
            get { return this.filterList; }
            // Private setter: from outside, the list changes only through FilterListChanged when
            // the shared state entry changes.
            private set
            {
                this.filterList = value;
                // The notification carries this string rather than the property name, so a
                // listener must compare against exactly this text.
                FirePropertyChanged("BelegstatusChangesFailFilterData");
            }
        }

        /// <summary>
        /// Alter Status
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusChangesFailOldStatus")]
        public IStatus FilterOldStatus
        {
            get { return this.filterOldStatus; }
            set
            {
                this.filterOldStatus = value;
                FirePropertyChanged("BelegstatusChangesFailOldStatus");
            }
        }

        /// <summary>
        /// Neuer Status
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusChangesFailNewStatus")]
        public IStatus FilterNewStatus
        {
            get { return this.filterNewStatus; }
            set
            {
                this.filterNewStatus = value;
                FirePropertyChanged("BelegstatusChangesFailNewStatus");
            }
        }

        /// <summary>
        /// Die Fehlerliste
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusChangesFailErrorList")]
        public IList<IReturnFailChanges> ErrorList
        {
            get { return this.errorList; }
            private set
            {
                // Assigns the reference as received, so the dialog shows whatever list instance
                // was put into state, including null.
                this.errorList = value;
                FirePropertyChanged("BelegstatusChangesFailErrorList");
            }
        }

        /// <summary>
        /// Anzahl der Belege
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusChangesFailCountOfDocuments")]
        public string CountOfBelege
        {
            get { return this.countOfBelege; }
            // The count is held as text exactly as it arrives from state; no number parsing
            // happens here.
            set
            {
                this.countOfBelege = value;
                FirePropertyChanged("BelegstatusChangesFailCountOfDocuments");
            }
        }

        /// <summary>
        /// Anzahl der fehlgeschlagenen Belege
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusChangesFailCountOfFailedBelege")]
        public string CountOfFailedBelege
        {
            get { return this.countOfFailedBelege; }
            set
            {
                this.countOfFailedBelege = value;
                // Raises its own string, which a listener has to match character for character.
                FirePropertyChanged("BelegstatusChangesFailCountOfFailedDocuments");
            }
        }

        /// <summary>
        /// Kennzeichen für den Löschprozess
        /// </summary>
        [State("PeldeRel.Configuration.BelegstatusFailedIsDeleteProcess")]
        public string IsDeleteProcess
        {
            get { return this.isDeleteProcess; }
            set
            {
                // The delete-run flag is a string, not a bool, so any meaning beyond null or
                // non-null is left to the consumer.
                this.isDeleteProcess = value;
                FirePropertyChanged("IsDeleteProcess");
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich die Filters ändern
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusChangesFailFilterData", ThreadOption.UserInterface)]
        public void FilterListChanged(object sender, StateChangedEventArgs e)
        {
            // Without event arguments there is no new value, so the property keeps its current
            // content and no notification is raised.
            if (e != null)
            {
                // A value of any other type becomes null through `as`. That clears the filter list
                // and still notifies the view.
                FilterList = e.NewValue as IList<IFilter>;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich der alte Status ändert
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusChangesFailOldStatus", ThreadOption.UserInterface)]
        public void FilterOldStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // As with the other handlers, a wrong-typed state value clears the status to null
                // instead of throwing.
                FilterOldStatus = e.NewValue as IStatus;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich der neue Status ändert
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusChangesFailNewStatus", ThreadOption.UserInterface)]
        public void FilterNewStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                FilterNewStatus = e.NewValue as IStatus;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich die Fehlerliste ändert
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusChangesFailErrorList", ThreadOption.UserInterface)]
        public void ErrorListChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // Runs on the user-interface thread because of ThreadOption.UserInterface, so
                // bound grids may be refreshed directly from the raised notification.
                ErrorList = e.NewValue as IList<IReturnFailChanges>;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich die Anzahl der Belege ändert
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusChangesFailCountOfDocuments", ThreadOption.UserInterface)]
        public void CountOfDocumentsChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A count stored in state as a number, not a string, turns into null here.
                CountOfBelege = e.NewValue as string;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich die Anzahl der fehlgeschlagenen Belege ändert
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusChangesFailCountOfFailedBelege", ThreadOption.UserInterface)]
        public void CountOfFailedDocumentsChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                CountOfFailedBelege = e.NewValue as string;
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn sich das Kennzeichen für den Löschprozess ändert
        /// </summary>
        [StateChanged("PeldeRel.Configuration.BelegstatusFailedIsDeleteProcess", ThreadOption.UserInterface)]
        public void IsDeleteProcessStatusChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // Same pattern as the count handlers: a non-string value clears the flag.
                IsDeleteProcess = e.NewValue as string;
            }
        }

        /// <summary>
        /// Benachrichtigt die View über eine Veränderung eines Objektes
        /// </summary>
        /// <param name="property">Der Name des Objektes</param>
        private void FirePropertyChanged(string property)
        {
            // Copies the delegate first, so a handler that unsubscribes on another thread between
            // the check and the call cannot cause a null reference.
            var propertyChanged = PropertyChanged;
            // With no subscribers the delegate is null and the call is skipped.
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        #region IDisposable-Implementierung

        public void Dispose()
        {
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised by FirePropertyChanged whenever a state handler or a public setter assigns a
        /// property, even if the new value equals the old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
