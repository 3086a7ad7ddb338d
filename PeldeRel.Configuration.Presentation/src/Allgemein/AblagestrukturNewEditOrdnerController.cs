/*
 * Holds the folder being edited, the areas a folder can be placed in and the access list choices
 * for the folder dialog, and finds the action host for its buttons. Three StateChanged handlers
 * copy newly published state into the properties, whose setters raise PropertyChanged with the
 * state key. It listens on its own state keys, separate from the area controller's. The action
 * host lookup is the same lazy walk up the work item parents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ActionModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public sealed class AblagestrukturNewEditOrdnerController : Controller, INotifyPropertyChanged, IDisposable
    {
        private IActionSourceHost actionSourceHost;

        /// <summary>
        /// Takes the host from the nearest work item, counting up through parents, that holds
        /// exactly one; levels with zero or several hosts are skipped. Only a found host is cached,
        /// so a null result repeats the search on every read.
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (actionSourceHost == null)
                {
                    WorkItem currentWorkItem = WorkItem;
                    while (currentWorkItem != null && actionSourceHost == null)
                    {
                        ICollection<IActionSourceHost> foundItems = currentWorkItem.Items.FindByType<IActionSourceHost>();
                        if (foundItems.Count == 1)
                        {
                            IEnumerator<IActionSourceHost> enumerator = foundItems.GetEnumerator();
                            enumerator.MoveNext();
                            actionSourceHost = enumerator.Current;
                        }
                        currentWorkItem = currentWorkItem.Parent;
                    }
                }

                return actionSourceHost;
            }
        }


        private IArpOrdner ordner;
        private IList<IArpBereich> bereichCollection;
        private List<string> zugriffsliste;


        #region Properties

        [State("PeldeRel.Configuration.Ablagestruktur.Ordner")]
        public IArpOrdner Ordner
        {
            get { return ordner; }
            set
            {
                ordner = value;
                FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.Ordner");
            }
        }

        [State("PeldeRel.Configuration.Ablagestruktur.OrdnerBereichCollection")]
        public IList<IArpBereich> BereichCollection
        {
            get { return bereichCollection; }
            // Filled only through BereichCollectionChanged, and the published list itself is
            // stored, not a copy.
            private set
            {
                bereichCollection = value;
                FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.OrdnerBereichCollection");
            }
        }

        [State("PeldeRel.Configuration.Ablagestruktur.OrdnerZugriffsliste")]
        public List<string> Zugriffsliste
        {
            get { return zugriffsliste; }
            private set
            {
                zugriffsliste = value;
                FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.OrdnerZugriffsliste");
            }
        }

        #endregion


        #region Eventhandler

        [StateChanged("PeldeRel.Configuration.Ablagestruktur.Ordner", ThreadOption.Publisher)]
        public void OrdnerChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A value of another type becomes null through the as cast, and a null event
                // argument leaves the folder unchanged.
                Ordner = (e.NewValue as IArpOrdner);
            }
        }

        [StateChanged("PeldeRel.Configuration.Ablagestruktur.OrdnerBereichCollection", ThreadOption.Publisher)]
        public void BereichCollectionChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                BereichCollection = (e.NewValue as IList<IArpBereich>);
            }
        }

        [StateChanged("PeldeRel.Configuration.Ablagestruktur.OrdnerZugriffsliste", ThreadOption.Publisher)]
        public void ZugriffslisteChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A published value of any type other than List<string>, such as a plain string
                // array, arrives here as null.
                Zugriffsliste = (e.NewValue as List<string>);
            }
        }

        #endregion


        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
        }

        /// <summary>
        /// Subscribers get the state key string as the property name, and nothing happens without
        /// subscribers.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
