/*
 * Holds the state for updating saved filters after a document status is changed or deleted: the
 * filter list, the old and new status, whether a delete is running, whether the run failed, and
 * two document counts. Every value arrives through its own WorkItem state key. The matching
 * StateChanged handler copies the value into the property, and the property's setter raises
 * PropertyChanged. The flags and counts are kept as strings, so whoever writes them into state
 * must store strings. ActionSourceHost finds the action host by walking up the work item chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Presentation;

namespace PeldeRel.Configuration.Presentation.Allgemein.Filter
{
	/// <summary>
	/// Zuständigkeit des <see cref="DokumentstatusFilterUpdateController"/> ist das Updaten von Filtern wenn der Dokumentstatus verändert wird.
	/// </summary>
	public sealed class DokumentstatusFilterUpdateController : Controller, INotifyPropertyChanged, IDisposable
	{
		#region Fields - Lokal

		/// <summary>
		/// Cached after the first successful lookup; it stays null while no level of the work item
		/// chain has exactly one host.
		/// </summary>
		private IActionSourceHost actionSourceHost = null;

		private IList<IFilter> filterList;
		private IStatus filterOldStatus;
		private IStatus filterNewStatus;
		/// <summary>
		/// Kept as text rather than bool; this class never interprets it and only stores and
		/// announces it.
		/// </summary>
		private string isDeleteProcess;
		private string isFailed;
		/// <summary>
		/// Counts are kept as strings, for example "12", and are never parsed here.
		/// </summary>
		private string countOfDocuments;
		private string countOfFailedDocuments;

		#endregion

		#region Properties

		/// <summary>
		/// Liefert den der Aktion zugeordneten ActionSourceHost.
		/// </summary> 
		internal IActionSourceHost ActionSourceHost
		{
			get
			{
				// The search runs only while nothing is cached, so a failed lookup is repeated on
				// every access.
				if (this.actionSourceHost == null)
				{
					// Climbs from this controller's work item through each Parent until a host is
					// found or the root has been passed.
					for (var workItem = this.WorkItem; workItem != null && this.actionSourceHost == null; workItem = workItem.Parent)
					{
						var hosts = workItem.Items.FindByType<IActionSourceHost>();

						// Levels with zero or several hosts are skipped rather than guessed, so
						// the nearest level with exactly one host wins.
						if (hosts.Count == 1)
						{
							var hostEnumerator = hosts.GetEnumerator();
							hostEnumerator.MoveNext();

							this.actionSourceHost = hostEnumerator.Current;
						}
					}
				}

				return this.actionSourceHost;
			}
		}


		/// <summary>
		/// Die Liste der Filter.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusFilterUpdateData")]
		public IList<IFilter> FilterList
		{
			get
			{
				return this.filterList;
			}
			// The setter is private, so the list can only be replaced through the state key that
			// FilterListChanged handles.
			private set
			{
				this.filterList = value;
				// Listeners must match this exact string. FilterList announces
				// DokumentstatusFilterUpdateData, the suffix of its state key, and not its
				// property name.
				this.FirePropertyChanged("DokumentstatusFilterUpdateData");
			}
		}

		[State("PeldeRel.Configuration.DokumentstatusFilterUpdateOldStatus")]
		public IStatus FilterOldStatus
		{
			get
			{
				return this.filterOldStatus;
			}
			set
			{
				this.filterOldStatus = value;
				// Announced under the suffix of its state key,
				// DokumentstatusFilterUpdateOldStatus, and not under the name FilterOldStatus.
				FirePropertyChanged("DokumentstatusFilterUpdateOldStatus");
			}
		}

		[State("PeldeRel.Configuration.DokumentstatusFilterUpdateNewStatus")]
		public IStatus FilterNewStatus
		{
			get
			{
				return this.filterNewStatus;
			}
			set
			{
				this.filterNewStatus = value;
				FirePropertyChanged("DokumentstatusFilterUpdateNewStatus");
			}
		}

		/// <summary>
		/// Die Info ob der Filterupdate Prozess läuft.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusFilterIsDeleteProcess")]
		public string IsDeleteProcess
		{
			get
			{
				return this.isDeleteProcess;
			}
			set
			{
				this.isDeleteProcess = value;
				// Announced under the plain property name, unlike FilterList and the two status
				// properties, which use their state-key suffix.
				FirePropertyChanged("IsDeleteProcess");
			}
		}

		/// <summary>
		/// Die Info ob der Filterupdate Prozess fehlerfrei gelaufen ist.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusFailedIsFailedProcess")]
		public string IsFailed
		{
			get
			{
				return this.isFailed;
			}
			set
			{
				this.isFailed = value;
				// Also announced under the property name, while the two count properties below use
				// their state-key suffix.
				FirePropertyChanged("IsFailed");
			}
		}


		/// <summary>
		/// Die Anzahl aller Dokumentstatus.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusFilterFailCountOfDocuments")]
		public string CountOfDocuments
		{
			get
			{
				return this.countOfDocuments;
			}
			set
			{
				this.countOfDocuments = value;
				FirePropertyChanged("DokumentstatusFilterFailCountOfDocuments");
			}
		}

		/// <summary>
		/// Die Anzahl aller fehlgeschlagene Dokumentstatus.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusFilterFailCountOfFailedDocuments")]
		public string CountOfFailedDocuments
		{
			get
			{
				return this.countOfFailedDocuments;
			}
			set
			{
				this.countOfFailedDocuments = value;
				FirePropertyChanged("DokumentstatusFilterFailCountOfFailedDocuments");
			}
		}

		#endregion

		#region Methods - Event
		/// <summary>
		/// FilterList changed.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFilterUpdateData", ThreadOption.UserInterface)]
		public void FilterListChanged(object sender, StateChangedEventArgs e)
		{
			// The guard only covers missing event arguments; a null NewValue still clears the
			// list.
			if (e != null)
			{
				// A value that does not implement IList<IFilter> arrives as null, for example a
				// List<object> holding filters.
				this.FilterList = e.NewValue as IList<IFilter>;
			}
		}

		/// <summary>
		/// FilterOldStatus changed.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFilterUpdateOldStatus", ThreadOption.UserInterface)]
		public void FilterOldStatusChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// A value that is not an IStatus clears the old status.
				this.FilterOldStatus = e.NewValue as IStatus;
			}
		}

		/// <summary>
		/// FilterNewStatus changed.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFilterUpdateNewStatus", ThreadOption.UserInterface)]
		public void FilterNewStatusChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// A value that is not an IStatus clears the new status.
				this.FilterNewStatus = e.NewValue as IStatus;
			}
		}

		/// <summary>
		/// States beim Changen bestimmter State Wert.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFilterIsDeleteProcess", ThreadOption.UserInterface)]
		public void IsDeleteProcessStatusChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// A state value that is not a string, such as a boolean true, arrives as null, so
				// the flag must be written as text.
				this.IsDeleteProcess = e.NewValue as string;
			}
		}

		/// <summary>
		/// States beim Changen bestimmter State Wert.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFailedIsFailedProcess", ThreadOption.UserInterface)]
		public void IsFailedProcessStatusChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// This state key begins with DokumentstatusFailed rather than
				// DokumentstatusFilter; writers must use exactly that key, or this handler never
				// fires.
				this.IsFailed = e.NewValue as string;
			}
		}

		/// <summary>
		/// States beim Changen bestimmter State Wert.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFilterFailCountOfDocuments", ThreadOption.UserInterface)]
		public void CountOfDocumentsChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// An int 3 written under this key would become null here; only the text "3" passes
				// the cast.
				this.CountOfDocuments = e.NewValue as string;
			}
		}

		/// <summary>
		/// States beim Changen bestimmter State Wert.
		/// </summary>
		/// <param name="sender"> Objekt, das das Ereignis ausgelöst hat.</param>
		/// <param name="e">Die dem Ereignis zugeordneten StateChangedEventArgs.</param>
		[StateChanged("PeldeRel.Configuration.DokumentstatusFilterFailCountOfFailedDocuments", ThreadOption.UserInterface)]
		public void CountOfFailedDocumentsChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// The same text-only rule applies as for the document count, so the failed count
				// must be written as a string.
				this.CountOfFailedDocuments = e.NewValue as string;
			}
		}

		#endregion

		#region Methods - private

		private void FirePropertyChanged(string property)
		{
			// With no listener attached the event is null, and this check avoids a
			// NullReferenceException.
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

		#region INotifyPropertyChanged Members

		/// <summary> Wird ausgelöst, wenn ein Property des Controllers geändert wird. </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion
	}
}
