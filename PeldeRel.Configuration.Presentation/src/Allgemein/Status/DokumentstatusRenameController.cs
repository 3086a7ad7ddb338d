 /*
  * Holds the document status that the rename dialog edits and tells listeners when it is replaced.
  * The status arrives through the state slot named in the State attribute, is applied in
  * DokumentstatusChanged and stored through the Dokumentstatus setter, which raises
  * PropertyChanged. ActionSourceHost is found lazily by walking up the WorkItem chain.
  * DokumentstatusRenameView reads both properties in its OnLoad and binds its text box to the same
  * status object.
  */
 namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
    using System;
    using System.ComponentModel;

    using Torderel.Framework.ActionModel;
    using Torderel.Framework.EventModel;
    using Torderel.Framework.PresentationModel;
    using Torderel.Framework.StateModel;
    using Torderel.Framework.WorkItemModel;
    using PeldeRel.Configuration.Interface.Business;

    /// <summary>
    /// Dokumentstatus umbenennen Controller
    /// </summary>
    public sealed class DokumentstatusRenameController : Controller, INotifyPropertyChanged, IDisposable
    {
        #region Fields

        /// <summary>
        /// Cached result of the parent-chain search. It stays null until some level yields exactly
        /// one host, and until then the search runs again on every access.
        /// </summary>
        private IActionSourceHost actionSourceHost;

        /// <summary>
        /// The view's BindingSource points at this same instance, so edits in the text box are
        /// written into its StatusBez.
        /// </summary>
        private IStatus dokumentstatus;

        #endregion

        #region Properties

        /// <summary>
        /// Gets ActionSourceHost to ask for Actionsource for Select Action.
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (this.actionSourceHost == null)
                {
                    // Climbs from this controller's WorkItem through each Parent and stops at the
                    // first level that holds exactly one IActionSourceHost. For example, two hosts
                    // on the own level and one on the parent selects the parent's host.
                    for (WorkItem item = this.WorkItem; item != null && this.actionSourceHost == null; item = item.Parent)
                    {
                        var sources = item.Items.FindByType<IActionSourceHost>();

                        if (sources.Count == 1)
                        {
                            // The collection returned here is only counted and enumerated, so its
                            // single element is taken by advancing an enumerator once.
                            System.Collections.Generic.IEnumerator<IActionSourceHost> en = sources.GetEnumerator();
                            en.MoveNext();
                            this.actionSourceHost = en.Current;
                        }
                    }
                }

                // Returns null when no level in the chain has exactly one host.
                return this.actionSourceHost;
            }
        }
        /// <summary>
        /// Gets or sets dokumentstatus
        /// </summary>
        [State("PeldeRel.Configuration.DokumentstatusRenameEntryData")]
        public IStatus Dokumentstatus
        {
            get
            {
                return this.dokumentstatus;
            }

            set
            {
                this.dokumentstatus = value;
                // The property name raised is the last segment of the state key, not
                // "Dokumentstatus", so listeners must match on "DokumentstatusRenameEntryData".
                this.FirePropertyChanged("DokumentstatusRenameEntryData");
            }
        }

        #endregion

        #region Subscribers

        /// <summary>
        /// Event wenn ein neuer Wert in State gegeben wird.
        /// </summary>
        /// <param name="sender">Absender</param>
        /// <param name="e">StateChangedEventArgs</param>
        [StateChanged("PeldeRel.Configuration.DokumentstatusRenameEntryData", ThreadOption.UserInterface)]
        public void DokumentstatusChanged(object sender, StateChangedEventArgs e)
        {
            // A null argument is ignored, and a new value that is not an IStatus clears the status
            // to null.
            if (e != null)
            {
                // Assigning through the property rather than the field makes the change raise
                // PropertyChanged.
                this.Dokumentstatus = e.NewValue as IStatus;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Erzeugt Event PropertyChanged
        /// </summary>
        /// <param name="property">Property</param>
        private void FirePropertyChanged(string property)
        {
            // Raises the event only when at least one handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #region IDisposable Members

        /// <summary>
        /// IDisposable dispose
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Event PropertyChanged von INotifyPropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
