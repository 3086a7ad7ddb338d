/*
 * Keeps the area list and the edited entry for a check-and-edit screen and tells the bound view
 * when either changes. Each property is tied by its State attribute to a key in the shared
 * application state. A StateChanged handler for the same key copies each published value in, and
 * the setter raises PropertyChanged with that key string. The keys match those of the other
 * controller, so one published value reaches both screens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    public sealed class VerschlagwortungskniggeCheckEditController : Controller, INotifyPropertyChanged, IDisposable
    {
        private IActionSourceHost actionSourceHost;
        private IList<IArpBereich> bereichCollection;
        /// <summary>
        /// This field is typed IBetreff, while the other controller expects IBoBetreff under the
        /// same key; a published value that is not an IBetreff arrives as null and is still
        /// announced.
        /// </summary>
        private IBetreff beschreibungNewEditData;

        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // Walks from this WorkItem up through each Parent and takes a host only from a
                // level holding exactly one IActionSourceHost. A failed search is not cached and
                // is retried on the next read.
                if (actionSourceHost == null)
                {
                    for (WorkItem workItem = WorkItem; workItem != null && actionSourceHost == null; workItem = workItem.Parent)
                    {
                        ICollection<IActionSourceHost> hosts = workItem.Items.FindByType<IActionSourceHost>();
                        if (hosts.Count == 1)
                            actionSourceHost = hosts.First();
                    }
                }
                return actionSourceHost;
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion")]
        public IList<IArpBereich> BereichCollection
        {
            get { return bereichCollection; }
            private set
            {
                // Null is accepted, so a published value that is not an IList<IArpBereich> clears
                // the list and still notifies.
                bereichCollection = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData")]
        public IBetreff BeschreibungNewEditData
        {
            get { return beschreibungNewEditData; }
            set
            {
                beschreibungNewEditData = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData");
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion", ThreadOption.PublisherThread)]
        public void BereichCollectionChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                BereichCollection = e.NewValue as IList<IArpBereich>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData", ThreadOption.PublisherThread)]
        public void BeschreibungNewEditDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                BeschreibungNewEditData = e.NewValue as IBetreff;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds nothing to release, and subscribers to PropertyChanged remain attached.
        /// </summary>
        public void Dispose()
        {
        }

        private void FirePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
