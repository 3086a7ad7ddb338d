/*
 * Mirrors three shared states into this controller: the stamp list, the selected stamp and the
 * user the list is filtered to. The State attributes publish the properties under their keys, and
 * the StateChanged handlers, run on the UI thread, copy incoming values back in. Every handler
 * ignores a null new value, so once set, a state is never cleared to null this way.
 * ActionSourceHost is found lazily by walking up the WorkItem hierarchy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public sealed class StempelverwaltungController : Controller, INotifyPropertyChanged, IDisposable
    {
        private BindingList<IStempel> stempelListEntries = new BindingList<IStempel>();
        private IStempel selectedEntry;
        private IDmsUser filteredTo;
        private IActionSourceHost actionSourceHost;
        #region IController Members

        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // The search starts at this controller's WorkItem and stops at the first one
                // holding exactly one IActionSourceHost. Items with none or with several are
                // skipped, and the search moves on to the parent. If nothing is found, the field
                // stays null and the whole search repeats on the next access.
                if (this.actionSourceHost == null)
                {
                    // suche aufwärts im Bereich bis zum ersten Vorkommen
                    for (var workItem = this.WorkItem; workItem != null && this.actionSourceHost == null; workItem = workItem.Parent)
                    {
                        var actionsListViewList = workItem.Items.FindByType<IActionSourceHost>();
                        if (actionsListViewList.Count == 1)
                        {
                            var actionList = actionsListViewList.GetEnumerator();
                            actionList.MoveNext();
                            this.actionSourceHost = actionList.Current;
                        }
                    }
                }
                return this.actionSourceHost;
            }
        }

        internal IList<IDmsUser> DmsUsers
        {
            get
            {
                // Queried anew on every access and never cached, so each read goes to the data
                // manager.
                return WorkItem.Services.Get<IDmsDataManger>().GetDmsUsers(true);
            }
        }
        #endregion

        [State("PeldeRel.Configuration.StempelKanzleiListEntries")]
        public BindingList<IStempel> StempelListEntries
        {
            get
            {
                return stempelListEntries;
            }
            set
            {
                // A null value keeps the current list. PropertyChanged then carries the state key
                // rather than the property name.
                if (value != null)
                {
                    stempelListEntries = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.StempelKanzleiListEntries");
                }
            }
        }

        [State("PeldeRel.Configuration.StempelSelectedEntry")]
        public IStempel SelectedEntry
        {
            get { return this.selectedEntry; }
            private set
            {
                this.selectedEntry = value;
            }
        }

        [State("PeldeRel.Configuration.StempelFilteredTo")]
        public IDmsUser FilteredTo
        {
            get { return this.filteredTo; }
            private set
            {
                this.filteredTo = value;
            }
        }

        [StateChanged("PeldeRel.Configuration.StempelKanzleiListEntries", ThreadOption.UserInterface)]
        public void StempelListEntriesChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The existing list is refilled in place so bound controls keep the same object.
                // With events off during Clear and Add, a list of 50 stamps raises one reset from
                // ResetBindings instead of 51 separate events.
                this.StempelListEntries.RaiseListChangedEvents = false;
                this.StempelListEntries.Clear();
                // A non-null value that is not an IList<IStempel> leaves the list empty.
                if (e.NewValue is IList<IStempel>)
                {
                    var listEntries = e.NewValue as IList<IStempel>;
                    foreach (var entry in listEntries)
                    {
                        this.StempelListEntries.Add(entry);
                    }
                }
                this.StempelListEntries.RaiseListChangedEvents = true;
                this.StempelListEntries.ResetBindings();
            }
        }

        [StateChanged("PeldeRel.Configuration.StempelSelectedEntry", ThreadOption.UserInterface)]
        public void SelectedRowChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // A non-null value that is not an IStempel becomes null through the as cast,
                // whereas a null value keeps the previous selection.
                this.SelectedEntry = e.NewValue as IStempel;
            }
        }

        [StateChanged("PeldeRel.Configuration.StempelFilteredTo", ThreadOption.UserInterface)]
        public void FilteredToChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The same rule holds here: the as cast turns a value that is not an IDmsUser into
                // null, while a null value leaves the filter as it was.
                this.FilteredTo = e.NewValue as IDmsUser;
            }
        }


        #region IDisposable Members

        public void Dispose()
        {
        }
        #endregion

        #region INotifyPropertyChanged Member

        public event PropertyChangedEventHandler PropertyChanged;

        private void FirePropertyChanged(string property)
        {
            // The event is raised only when something has subscribed.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
        #endregion
    }
}
