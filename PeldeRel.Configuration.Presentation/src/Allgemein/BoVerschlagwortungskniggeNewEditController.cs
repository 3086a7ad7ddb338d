/*
 * Keeps a screen's copies of shared values and tells the bound view when each one changes. Each
 * public property is tied by its State attribute to a key in the shared application state. A
 * StateChanged handler for the same key copies each newly published value into that property. The
 * setter then calls FirePropertyChanged with the key string, so values flow from state to
 * controller to view. Only the edited entry also has a public setter, and ActionSourceHost is
 * looked up lazily from the enclosing work items.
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
    /// <summary>
    /// Stores values only; Dispose releases nothing, and PropertyChanged subscribers stay attached
    /// after it.
    /// </summary>
    public sealed class BoVerschlagwortungskniggeNewEditController : Controller, INotifyPropertyChanged, IDisposable
    {
        private IActionSourceHost actionSourceHost;
        private List<Field> fields;
        private IList<IArpBereich> bereichCollection;
        private IList<IDmsUser> dmsUsers;
        private IList<IBoPrioritaet> boPrioritaetData;
        private IList<IBoMandant> boBeschreibungMandantData;
        private IList<IBoDokumentstatus> boBeschreibungDokuStatusData;
        /// <summary>
        /// The edited entry is typed IBoBetreff here, so a published value of another type becomes
        /// null in BeschreibungNewEditDataChanged.
        /// </summary>
        private IBoBetreff beschreibungNewEditData;
        private IList<string> formatregeln;

        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                // Searches from this controller's WorkItem up through each Parent and takes a host
                // only from a level holding exactly one IActionSourceHost; a level with none, or
                // with two or more, is passed over. For example, if the own item holds two hosts
                // and its parent holds one, the parent's host is returned. A found host is cached,
                // but if no level qualifies, null is returned and the next read searches again.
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

        /// <summary>
        /// The State key is also the name sent in PropertyChanged, so listeners must compare
        /// against this key string, not against "Fields".
        /// </summary>
        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder")]
        public List<Field> Fields
        {
            get { return fields; }
            private set 
            {
                // This is the only setter that ignores null: if FieldsChanged gets a value that is
                // not a List<Field>, the old list is kept and no notification is raised.
                if (value != null)
                {
                    fields = value;
                    FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder");
                }
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion")]
        public IList<IArpBereich> BereichCollection
        {
            get { return bereichCollection; }
            private set
            {
                // Unlike Fields, null is stored and announced here and in every setter below.
                bereichCollection = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDmsUsersData")]
        public IList<IDmsUser> DmsUsers
        {
            get { return dmsUsers; }
            private set
            {
                dmsUsers = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDmsUsersData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungPrioritaetData")]
        public IList<IBoPrioritaet> BoPrioritaetData
        {
            get { return boPrioritaetData; }
            private set
            {
                boPrioritaetData = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungPrioritaetData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungMandantData")]
        public IList<IBoMandant> BoBeschreibungMandantData
        {
            get { return boBeschreibungMandantData; }
            private set
            {
                boBeschreibungMandantData = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungMandantData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDokuStatusData")]
        public IList<IBoDokumentstatus> BoBeschreibungDokuStatusData
        {
            get { return boBeschreibungDokuStatusData; }
            private set
            {
                boBeschreibungDokuStatusData = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDokuStatusData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData")]
        public IBoBetreff BeschreibungNewEditData
        {
            get { return beschreibungNewEditData; }
            set
            {
                // The setter is public so the view can replace the edited entry; this raises the
                // same notification as an update from state.
                beschreibungNewEditData = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData");
            }
        }

        /// <summary>
        /// The format rules live under the key ending in Beschreibungen, so BeschreibungenChanged,
        /// not a handler named after Formatregeln, fills this list.
        /// </summary>
        [State("PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen")]
        public IList<string> Formatregeln
        {
            get { return formatregeln; }
            private set
            {
                formatregeln = value;
                FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen");
            }
        }

        /// <summary>
        /// PublisherThread asks for the handler to run on the thread that published the change, so
        /// PropertyChanged is raised on that thread too.
        /// </summary>
        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion", ThreadOption.PublisherThread)]
        public void BereichCollectionChanged(object sender, StateChangedEventArgs e)
        {
            // Null event args are ignored and leave the value unchanged, but a value of the wrong
            // type passes this check and arrives as null through the as cast.
            if (e != null)
                BereichCollection = e.NewValue as IList<IArpBereich>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder", ThreadOption.PublisherThread)]
        public void FieldsChanged(object sender, StateChangedEventArgs e)
        {
            // Only the concrete List<Field> class survives this cast; any other IList<Field> turns
            // into null, which the Fields setter then ignores.
            if (e != null)
                Fields = e.NewValue as List<Field>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDmsUsersData", ThreadOption.PublisherThread)]
        public void BoBeschreibungDmsUsersDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                DmsUsers = e.NewValue as IList<IDmsUser>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungPrioritaetData", ThreadOption.PublisherThread)]
        public void BoBeschreibungPrioritaetDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                BoPrioritaetData = e.NewValue as IList<IBoPrioritaet>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungMandantData", ThreadOption.PublisherThread)]
        public void BoBeschreibungMandantDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                BoBeschreibungMandantData = e.NewValue as IList<IBoMandant>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BoBeschreibungDokuStatusData", ThreadOption.PublisherThread)]
        public void BoBeschreibungDokuStatusDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                BoBeschreibungDokuStatusData = e.NewValue as IList<IBoDokumentstatus>;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData", ThreadOption.PublisherThread)]
        public void BeschreibungNewEditDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                BeschreibungNewEditData = e.NewValue as IBoBetreff;
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen", ThreadOption.PublisherThread)]
        public void BeschreibungenChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
                Formatregeln = e.NewValue as IList<string>;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Dispose()
        {
        }

        /// <summary>
        /// The sender is always this controller, and PropertyName is one of the state keys above.
        /// </summary>
        private void FirePropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
