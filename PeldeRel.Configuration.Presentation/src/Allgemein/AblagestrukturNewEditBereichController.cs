/*
 * Holds the area being edited and the access list choices for the area dialog, and finds the
 * action host its view binds buttons to. Two StateChanged handlers copy newly published state into
 * the properties, and each setter then raises PropertyChanged. The action host is looked up lazily
 * by walking up the work item chain, and the result is cached.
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
    public sealed class AblagestrukturNewEditBereichController : Controller, INotifyPropertyChanged, IDisposable
    {
        private IActionSourceHost actionSourceHost;

        /// <summary>
        /// Walks from this controller's work item up through its parents and takes the host from
        /// the first level that holds exactly one. A level with none or several is skipped, so with
        /// two hosts on the own item and one on the parent, the parent's host is used. A found host
        /// is kept in the field, but a null result repeats the whole search on the next read.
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


        private IArpBereich bereich;
        private List<string> zugriffsliste;


        #region Properties

        [State("PeldeRel.Configuration.Ablagestruktur.Bereich")]
        public IArpBereich Bereich
        {
            get { return bereich; }
            set
            {
                bereich = value;
                FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.Bereich");
            }
        }

        [State("PeldeRel.Configuration.Ablagestruktur.BereichZugriffsliste")]
        public List<string> Zugriffsliste
        {
            get { return zugriffsliste; }
            // Set only through ZugriffslisteChanged, from published state.
            private set
            {
                zugriffsliste = value;
                FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.BereichZugriffsliste");
            }
        }

        #endregion


        #region Eventhandler

        [StateChanged("PeldeRel.Configuration.Ablagestruktur.Bereich", ThreadOption.Publisher)]
        public void BereichChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // A new value that is not an IArpBereich becomes null through the as cast, and a
                // null event argument leaves the property unchanged.
                Bereich = (e.NewValue as IArpBereich);
            }
        }

        [StateChanged("PeldeRel.Configuration.Ablagestruktur.BereichZugriffsliste", ThreadOption.Publisher)]
        public void ZugriffslisteChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                Zugriffsliste = (e.NewValue as List<string>);
            }
        }

        #endregion


        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
        }

        /// <summary>
        /// Subscribers receive the state key string, not the property name, and nothing happens
        /// when there are no subscribers.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
