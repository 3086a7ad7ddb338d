/*
 * Keeps two bindable lists of subject descriptions and the current grid row selection in step with
 * shared state. When the state framework publishes a new value under one of the attributed keys,
 * the matching handler refills the existing list, requested on the user-interface thread, and
 * raises PropertyChanged so bound views refresh. The lists are refilled in place rather than
 * replaced, so views bound to them keep a valid reference. GetKniggePath resolves the guide's
 * folder from an environment variable, falling back to installed components from the environment
 * manager. ActionSourceHost lazily finds the toolbar and menu host by walking up the work item
 * chain.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torderel.Framework;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Loader.Xaf;
using Torderel.Framework.Services.Interfaces;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Windows.Forms;
using Torderel.Framework.Windows.Controls;
using Torderel.Framework.StateModel;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.EventModel;
using Torderel.Framework.MessageBoxes;
using Torderel.Framework.Windows.Controls.PanelDesigner;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework.Environment;
using Torderel.Framework.Oe.Errors;
using IComponent = Torderel.Framework.Environment.IComponent;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    /// <summary>
    /// Controller für die Verschlagworungs Knigge
    /// </summary>
    public sealed class VerschlagwortungskniggeController :
        Controller, INotifyPropertyChanged, IDisposable
    {
        #region Members

        /// <summary>
        /// Cached after the first successful lookup in ActionSourceHost and stays null until some
        /// work item level holds exactly one host.
        /// </summary>
        private IActionSourceHost actionSourceHost;
        /// <summary>
        /// Bound by views and refilled in place by KniggeDataChanged, so bindings to this instance
        /// survive; it is replaced only through the setter with a non-null list.
        /// </summary>
        private BindingList<IBetreff> beschreibungData = new BindingList<IBetreff>();
        /// <summary>
        /// Same pattern as beschreibungData, refilled in place by BoKniggeDataChanged.
        /// </summary>
        private BindingList<IBoBetreff> bobeschreibungData = new BindingList<IBoBetreff>();

        #endregion (Members)

        #region Public Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Standard Acces to all other Controllers, Views, Services, ...

        // Standard Toolbar and Menu Host
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // Searches only while nothing is cached; a failed search caches nothing, so every
                // later call walks the chain again and may still return null.
                if (this.actionSourceHost == null)
                {
                    WorkItem item = this.WorkItem;
                    while ((item != null) && (this.actionSourceHost == null))
                    {
                        ICollection<IActionSourceHost> items = item.Items.FindByType<IActionSourceHost>();
                        // A level with zero or several hosts is skipped as ambiguous and the
                        // search moves to the parent, so the nearest level with exactly one host
                        // wins.
                        if (items.Count == 1)
                        {
                            // ICollection has no indexer, so the single element is read through an
                            // enumerator.
                            IEnumerator<IActionSourceHost> enumerator = items.GetEnumerator();
                            enumerator.MoveNext();
                            this.actionSourceHost = enumerator.Current;
                        }
                        item = item.Parent;
                    }
                }
                return this.actionSourceHost;
            }
        }

        #endregion (Standard Acces to all other Controllers, Views, Services, ...)

        internal string GetKniggePath()
        {
            // Stays empty when the folder is not found, so callers get an empty string rather than
            // a path that does not exist.
            string kniggePath = string.Empty;
            string kniggeSubFolder = "KonfigTool\\Verschlagwortungs-Knigge";
            string peldeRelProg = string.Empty;
            string kniggePathToCheck = string.Empty;

            peldeRelProg = System.Environment.GetEnvironmentVariable("pelderelprog");
            // The environment variable takes precedence; the component lookup runs only when it is
            // unset or empty.
            if (string.IsNullOrEmpty(peldeRelProg))
            {
                peldeRelProg = this.GetDmsProgPathOverEnvManager();
            }

            // Example: a program path of D:\Prog gives
            // D:\Prog\KonfigTool\Verschlagwortungs-Knigge, returned only if that directory exists;
            // an empty program path leaves just the relative subfolder, checked against the
            // current directory.
            kniggePathToCheck = Path.Combine(peldeRelProg, kniggeSubFolder);
            if (Directory.Exists(kniggePathToCheck))
            {
                kniggePath = kniggePathToCheck;
            }

            return kniggePath;
        }

        private string GetDmsProgPathOverEnvManager()
        {
            string peldeRelProg = string.Empty;

            IEnvironmentManager environmentManager = this.WorkItem.Services.Get<IEnvironmentManager>(true);
            IComponent comp = environmentManager.GetComponent("K0000150");
            if (comp != null && comp.IsSuccessfullyInstalled())
            {
                peldeRelProg = comp.ProgPathLocal;
            }

            // Checked after the first component, so when both are installed this component's local
            // program path wins; when neither is, the result stays empty.
            comp = environmentManager.GetComponent("K0000128");
            if (comp != null && comp.IsSuccessfullyInstalled())
            {
                peldeRelProg = comp.ProgPathLocal;
            }

            return peldeRelProg;
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData")]
        public BindingList<IBetreff> BeschreibungData
        {
            get { return this.beschreibungData; }
            set
            {
                // A null assignment is ignored, so the property never returns null.
                if (value != null)
                {
                    this.beschreibungData = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.Data");
                }
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungData")]
        public BindingList<IBoBetreff> BoBeschreibungData
        {
            get { return this.bobeschreibungData; }
            set
            {
                if (value != null)
                {
                    this.bobeschreibungData = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData");
                }
            }
        }

        /// <summary>
        /// Rows last published under the selected-row state key; null until the first non-null
        /// value arrives.
        /// </summary>
        private IList<GridRow> selectedRow;

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow")]
        public IList<GridRow> SelectedRow
        {
            get
            {
                return this.selectedRow;
            }
            set
            {
                this.selectedRow = value;
            }
        }

        #region Methods

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungData", ThreadOption.UserInterface)]
        public void KniggeDataChanged(object sender, StateChangedEventArgs e)
        {
            // A null new value leaves the list unchanged instead of clearing it.
            if (e.NewValue != null)
            {
                // Notifications are suppressed during clear and refill so bound controls get one
                // reset afterwards instead of one event per item.
                this.BeschreibungData.RaiseListChangedEvents = false;
                this.BeschreibungData.Clear();

                // A value that is not an IList<IBetreff> leaves the list empty, yet views are
                // still reset and notified.
                IList<IBetreff> result = e.NewValue as IList<IBetreff>;
                if (result != null)
                {
                    foreach (IBetreff item in result)
                    {
                        this.BeschreibungData.Add(item);
                    }
                }

                this.BeschreibungData.RaiseListChangedEvents = true;
                // Issues the single reset notification once events are enabled again, making bound
                // grids reread the whole list.
                this.BeschreibungData.ResetBindings();
                this.FirePropertyChanged("KniggeDataChanged");
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungData", ThreadOption.UserInterface)]
        public void BoKniggeDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Mirrors KniggeDataChanged for BoBeschreibungData, with the same null and type
                // rules.
                this.BoBeschreibungData.RaiseListChangedEvents = false;
                this.BoBeschreibungData.Clear();

                IList<IBoBetreff> result = e.NewValue as IList<IBoBetreff>;
                if (result != null)
                {
                    foreach (IBoBetreff item in result)
                    {
                        this.BoBeschreibungData.Add(item);
                    }
                }

                this.BoBeschreibungData.RaiseListChangedEvents = true;
                this.BoBeschreibungData.ResetBindings();
                this.FirePropertyChanged("KniggeDataChanged");
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow", ThreadOption.UserInterface)]
        public void SelectedRowChanged(object sender, StateChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // A non-null value of another type becomes null through the as cast, which clears
                // the stored selection.
                this.SelectedRow = e.NewValue as IList<GridRow>;
            }
        }

        #endregion

        #region private Helper methods

        /// <summary>
        /// Triggered die PropertyChanged, falls Veraenderungen am Status dieses Controllers vorkommen
        /// </summary>
        /// <param name="property">Property des Controllers, die sich aendert.</param>
        private void FirePropertyChanged(string property)
        {
            // With no subscribers nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
