/*
 * Holds the archive profile and the chosen office application for the field-mapping view, and
 * reads both from shared state entries. When either entry changes, its StateChanged handler runs
 * on the user-interface thread and passes the new value to the matching property. The property
 * setter ignores null and raises PropertyChanged, using the state key as the property name.
 * ActionSourceHost is looked up lazily by walking up the work-item chain, and the view uses it to
 * bind its OK and Cancel buttons.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.ActionModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using System.Windows.Forms;
using System.ComponentModel;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace PeldeRel.Configuration.Presentation.OfficeIntegration
{
    public sealed class OfficeIntegrationFieldMappingController : Torderel.Framework.PresentationModel.Controller, INotifyPropertyChanged, IDisposable
    {
        private IActionSourceHost actionSourceHost;
        private OiProfileBase oiProfileArchive;
        private string selectedOiApplication;
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // The lookup is cached only once a host is found, so if none is found the walk is
                // repeated on every access and the result stays null.
                if (this.actionSourceHost == null)
                {
                    // find all action source hosts and determine, if there is exact one
                    // if so, use it, otherwise don't
                    WorkItem wi = this.WorkItem;
                    // Walks from this work item toward the root and stops at the first level that
                    // holds exactly one host. For example, if the own work item has two hosts and
                    // its parent has one, the parent's host is used.
                    while ((wi != null) &&
                            (this.actionSourceHost == null))
                    {
                        var actionHosts = wi.Items.FindByType<IActionSourceHost>();
                        if (actionHosts.Count == 1)
                        {
                            // A Count of 1 guarantees that MoveNext succeeds and Current holds the
                            // single host.
                            IEnumerator<IActionSourceHost> en = actionHosts.GetEnumerator();
                            en.MoveNext();
                            this.actionSourceHost = en.Current;
                        }
                        wi = wi.Parent;
                    }
                }
                return this.actionSourceHost;
            }
        }

        [State("PeldeRel.Configuration.OfficeIntegrationFieldMappings")]
        public OiProfileBase OiProfileArchive
        {
            get { return this.oiProfileArchive; }
            set
            {
                // Null is dropped without an event, so the previously set profile stays in place.
                if (value != null)
                {
                    this.oiProfileArchive = value;
                    // Listeners receive the state key rather than the property name, so they must
                    // match on this string.
                    this.FirePropertyChanged("PeldeRel.Configuration.OfficeIntegrationFieldMappings");
                }
            }
        }
        /// <summary>
        /// Name der Office-Anwendung (Word, Excel)
        /// Für diese Office-Anwendung wird eine zugehörige Feldzuordnung bestimmt
        /// </summary>
        [State("PeldeRel.Configuration.SelectedOiApplicationFieldMappings")]
        public string SelectedOiApplication
        {
            get { return this.selectedOiApplication; }
            set
            {
                if (value != null)
                {
                    this.selectedOiApplication = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.SelectedOiApplicationFieldMappings");
                }
            }
        }



        [StateChanged("PeldeRel.Configuration.OfficeIntegrationFieldMappings", Torderel.Framework.EventModel.ThreadOption.UserInterface)]
        public void OiProfileArchiveChanged(object sender, Torderel.Framework.StateModel.StateChangedEventArgs e)
        {
            // If the new value is not an OiProfileBase, the as-cast yields null and the setter
            // ignores it.
            if (e.NewValue != null)
            {
                this.OiProfileArchive = e.NewValue as OiProfileBase;
            }
        }
        [StateChanged("PeldeRel.Configuration.SelectedOiApplicationFieldMappings", Torderel.Framework.EventModel.ThreadOption.UserInterface)]
        public void SelectedOiApplicationChanged(object sender, Torderel.Framework.StateModel.StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // A value that is not a string becomes null through the as-cast and leaves the
                // current application unchanged.
                this.SelectedOiApplication = e.NewValue as string;
            }
        }

        private void FirePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
