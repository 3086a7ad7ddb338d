/*
 * Mirrors a set of shared state entries into properties that a view can bind to. Each handler
 * below runs on the user interface thread when its state key changes. It casts the new value to
 * the expected list or object type and hands it to the matching setter, which stores it and raises
 * PropertyChanged, named by that same state key. The controller loads no data itself, so its
 * values are only as current as the last state change it received. ActionSourceHost is resolved
 * separately, on first use, by searching the work item chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
    /// Diese Klasse übernimmt die Controllerfunktionalität für die UserControl VerschlagwortungskniggeNewEdit.
    /// </summary>
    public sealed class VerschlagwortungskniggeNewEditController : Controller, INotifyPropertyChanged, IDisposable
    {

        #region Member

        /// <summary>
        /// Cached by the ActionSourceHost getter. It stays null until a lookup succeeds, so a
        /// failed lookup is repeated on every later access.
        /// </summary>
        private IActionSourceHost actionSourceHost;

        private List<Field> fields;
        private IList<IArpBereich> bereichCollection;
        private IList<IPeDokuArt> peDokuArtData;
        private IList<IPaDokuArt> paDokuArtDat;
        private IList<IAbsenderEmpfaenger> absenderData;
        private IList<IAbsenderEmpfaenger> empfaengerData;
        private IBetreff beschreibungNewEditData;
        private IList<string> formatregeln;
        #endregion Member

        #region Properties

        /// <summary>
        /// Walks from this controller's work item up through its parents and takes the host from
        /// the first work item that holds exactly one. A work item with none, or with two or more,
        /// is skipped and the search moves to its parent. The loop ends as soon as a host is cached
        /// or the chain runs out; if nothing matches, null is returned.
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (this.actionSourceHost == null)
                {
                    for (WorkItem item = this.WorkItem; (item != null) && (this.actionSourceHost == null); item = item.Parent)
                    {
                        ICollection<IActionSourceHost> actionSourceHostCollection = item.Items.FindByType<IActionSourceHost>();
                        if (actionSourceHostCollection.Count == 1)
                        {
                            // The count is known to be one, so a single MoveNext positions the
                            // enumerator on the only element.
                            IEnumerator<IActionSourceHost> enumerator = actionSourceHostCollection.GetEnumerator();
                            enumerator.MoveNext();
                            this.actionSourceHost = enumerator.Current;
                        }
                    }
                }
                return this.actionSourceHost;
            }
        }

        /// <summary>
        /// Each State key here equals the key its StateChanged handler listens to and the name
        /// passed to FirePropertyChanged, so bindings must use the full key string rather than the
        /// property name.
        /// </summary>
        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder")]
        public List<Field> Fields
        {
            get
            {
                return this.fields;
            }
            private set
            {
                // Unlike the other setters, this one ignores null. A state change carrying null,
                // or anything other than a List<Field>, leaves the previous list in place and
                // raises no event.
                if (value != null)
                {
                    this.fields = value;
                    this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder");
                }
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion")]
        public IList<IArpBereich> BereichCollection
        {
            get
            {
                return this.bereichCollection;
            }
            private set
            {
                this.bereichCollection = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData")]
        public IList<IPeDokuArt> PeDokuArtData
        {
            get
            {
                return this.peDokuArtData;
            }
            private set
            {
                this.peDokuArtData = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData")]
        public IList<IPaDokuArt> PaDokuArtData
        {
            get
            {
                return this.paDokuArtDat;
            }
            private set
            {
                this.paDokuArtDat = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData")]
        public IList<IAbsenderEmpfaenger> AbsenderData
        {
            get
            {
                return this.absenderData;
            }
            private set
            {
                this.absenderData = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData")]
        public IList<IAbsenderEmpfaenger> EmpfaengerData
        {
            get
            {
                return this.empfaengerData;
            }
            private set
            {
                this.empfaengerData = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData");
            }
        }

        [State("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData")]
        public IBetreff BeschreibungNewEditData
        {
            get
            {
                return this.beschreibungNewEditData;
            }
            // This is the only public setter, so this is the one value other code can replace
            // directly. Doing so raises the same notification that a state change would.
            set
            {
                this.beschreibungNewEditData = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData");
            }
        }

        /// <summary>
        /// Published under the Beschreibungen key, so the change notification for this property
        /// carries that key rather than Formatregeln.
        /// </summary>
        [State("PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen")]
        public IList<string> Formatregeln
        {
            get
            {
                return this.formatregeln;
            }
            private set
            {
                this.formatregeln = value;
                this.FirePropertyChanged("PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen");
            }
        }

        #endregion Properties

        #region EventTopicSubscriber

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungBereichColletion", ThreadOption.UserInterface)]
        public void BereichCollectionChanged(object sender, StateChangedEventArgs e)
        {
            // A null argument is skipped silently, and the current value stays unchanged.
            if (e != null)
            {
                // The as cast yields null when the new value is not an IList<IArpBereich>. That
                // null is then stored and announced like any other value.
                this.BereichCollection = e.NewValue as IList<IArpBereich>;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungFelder", ThreadOption.UserInterface)]
        public void FieldsChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // The cast requires a List<Field> instance. Any other object yields null, which
                // the setter's null check then drops.
                this.Fields = e.NewValue as List<Field>;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPeDokuArtData", ThreadOption.UserInterface)]
        public void PeDokuArtDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.PeDokuArtData = e.NewValue as IList<IPeDokuArt>;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungPaDokuArtData", ThreadOption.UserInterface)]
        public void PaDokuArtDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.PaDokuArtData = e.NewValue as IList<IPaDokuArt>;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungAbsenderData", ThreadOption.UserInterface)]
        public void AbsenderDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.AbsenderData = e.NewValue as IList<IAbsenderEmpfaenger>;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungEmpfaengerData", ThreadOption.UserInterface)]
        public void EmpfaengerDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.EmpfaengerData = e.NewValue as IList<IAbsenderEmpfaenger>;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungNewEditData", ThreadOption.UserInterface)]
        public void BeschreibungNewEditDataChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                this.BeschreibungNewEditData = e.NewValue as IBetreff;
            }
        }

        [StateChanged("PeldeRel.Configuration.Verschlagwortungsknigge.Beschreibungen", ThreadOption.UserInterface)]
        public void BeschreibungenChanged(object sender, StateChangedEventArgs e)
        {
            if (e != null)
            {
                // The list delivered under the Beschreibungen key becomes Formatregeln; a value
                // that is not an IList<string> clears it to null.
                this.Formatregeln = e.NewValue as IList<string>;
            }
        }
        #endregion EventTopicSubscriber

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised by FirePropertyChanged from every setter, with the state key as the property
        /// name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged

        #region IDisposable

        public void Dispose()
        {
        }
        #endregion

        private void FirePropertyChanged(string property)
        {
            // With no subscribers nothing happens; otherwise every handler receives this
            // controller as sender and the key string as PropertyName.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

    }
}
