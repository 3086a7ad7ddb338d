/*
 * Holds the entries of a tagging-rule check and the current grid selection for the check dialog,
 * each tied to a work-item state key. When the result key changes, KniggeDataChanged refills the
 * one BindingList instance that the view has bound to its grid. It then raises PropertyChanged
 * with "KniggeDataChanged", and the view reacts by recounting rows and recolouring cells. The view
 * writes the grid selection into the selection key, and SelectedRowChanged copies it back into
 * SelectedRow. ActionSourceHost finds the host of the edit and delete actions by walking up the
 * work-item chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Configuration.Presentation.Allgemein.Verschlagwortungsknigge
{
    /// <summary>
    /// Controller.
    /// </summary>
    /// <remarks>
    /// Verschlagwortungsknigge.
    /// </remarks>
    public sealed class VerschlagwortungskniggeCheckController : Controller, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Private Member

        /// <summary>
        /// Starts as an empty list and is never set to null, so the view can bind and count it
        /// before any check result arrives.
        /// </summary>
        private BindingList<IBetreff> beschreibungData = new BindingList<IBetreff>();
        private IActionSourceHost actionSourceHost;

        /// <summary>
        /// Stays null until the first non-null selection state change arrives.
        /// </summary>
        private IList<GridRow> selectedRow;

        #endregion

        #region State

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.ResultRunCheckVerschlagwortungsknigge")]
        public BindingList<IBetreff> BeschreibungData
        {
            get => beschreibungData;
            set
            {
                // A null assignment is ignored, so the list the grid is bound to never becomes
                // null.
                if (value == null) return;
                beschreibungData = value;
                // The event name here is the state key, not "KniggeDataChanged", so the view's
                // handler ignores this notification.
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.ResultRunCheckVerschlagwortungsknigge");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow")]
        public IList<GridRow> SelectedRow
        {
            get => selectedRow;
            private set => selectedRow = value;
        }

        #endregion State

        #region Events

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.ResultRunCheckVerschlagwortungsknigge", ThreadOption.UserInterface)]
        public void KniggeDataChanged(object sender, StateChangedEventArgs e)
        {
            // A null result leaves the current entries in place rather than clearing them.
            if (e.NewValue == null)
            {
                return;
            }

            // List events are suspended while clearing and re-adding, so the bound grid gets one
            // reset at the end instead of one notification per change; 40 results cause one
            // refresh, not 41.
            BeschreibungData.RaiseListChangedEvents = false;
            BeschreibungData.Clear();

            // A value of any other type leaves the list empty after the Clear above.
            if (e.NewValue is IList<IBetreff> stempelSchlagworte)
            {
                foreach (var stempel in stempelSchlagworte)
                {
                    BeschreibungData.Add(stempel);
                }
            }

            BeschreibungData.RaiseListChangedEvents = true;
            BeschreibungData.ResetBindings();

            // Raised only after the list is complete and bindings are reset, so the view's row
            // count and red marking see the new entries.
            FirePropertyChanged("KniggeDataChanged");
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow", ThreadOption.UserInterface)]
        public void SelectedRowChanged(object sender, StateChangedEventArgs e)
        {
            // A null selection keeps the previous one; a value that is not an IList<GridRow> sets
            // SelectedRow to null through the as-cast.
            if (e.NewValue != null)
            {
                SelectedRow = e.NewValue as IList<GridRow>;
            }
        }

        /// <summary>
        /// PropertyChange Event
        /// </summary>
        /// <param name="property"></param>
        private void FirePropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
        #endregion

        #region Overrides of Component
        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region Actions

        /// <summary>
        /// Gets the ActionSourceHost
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (actionSourceHost == null)
                {
                    // Searches from the own work item up through its parents and stops at the
                    // first level holding exactly one IActionSourceHost; levels with none or
                    // several are skipped. For example, two hosts in the own item and one in the
                    // parent yield the parent's host.
                    for (var workitem = WorkItem; workitem != null && actionSourceHost == null; workitem = workitem.Parent)
                    {
                        var actionSourceHosts = workitem.Items.FindByType<IActionSourceHost>();
                        if (actionSourceHosts.Count == 1)
                        {
                            var actionSourceHostEnum = actionSourceHosts.GetEnumerator();
                            actionSourceHostEnum.MoveNext();
                            actionSourceHost = actionSourceHostEnum.Current;
                        }
                    }
                }
                // A found host is cached for later calls; if none is found the result is null and
                // the search runs again on the next access.
                return actionSourceHost;
            }
        }
        #endregion
    }
}
