/*
 * Holds the state of the dialog that deletes a document status: the status being deleted and the
 * status chosen to replace it. Both values arrive through WorkItem state keys. Each StateChanged
 * handler copies the new value into its property, and the property's setter raises
 * PropertyChanged. The view reads the status being deleted when it loads and writes the chosen
 * replacement into the replacement key. It reaches the dialog's save and close actions through
 * ActionSourceHost.
 */
using System;
using System.ComponentModel;
using Torderel.Framework.ActionModel;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Presentation;

namespace PeldeRel.Configuration.Presentation.Allgemein.Status
{
	/// <summary>
	/// Zuständigkeit des <see cref="DokumentstatusDeleteController"/> ist das Löschen eines Dokumentstatus.
	/// </summary>
	public sealed class DokumentstatusDeleteController : Controller, INotifyPropertyChanged, IDisposable
	{
		#region Fields - Lokal

		/// <summary>
		/// Cached after the first successful lookup in ActionSourceHost; it stays null while no
		/// work item in the parent chain has exactly one host.
		/// </summary>
		private IActionSourceHost actionSourceHost = null;

		private IStatus dokumentstatus;
		private IStatus dokumentstatusNew;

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
				// every access until a host turns up.
				if (this.actionSourceHost == null)
				{
					// Climbs from this controller's work item through each Parent and stops at the
					// first level that yields a host, or after the root.
					for (var workItem = this.WorkItem; workItem != null && this.actionSourceHost == null; workItem = workItem.Parent)
					{
						var hosts = workItem.Items.FindByType<IActionSourceHost>();

						// A level with no host or with several hosts is skipped rather than
						// guessed, so the nearest level with exactly one host wins.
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
		/// Der zu löschende <see cref="IStatus"/>.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusDeleteSelectedData")]
		public IStatus Dokumentstatus
		{
			get
			{
				return this.dokumentstatus;
			}

			set
			{
				this.dokumentstatus = value;
				this.FirePropertyChanged("Dokumentstatus");
			}
		}

		/// <summary>
		/// Der neue <see cref="IStatus"/>.
		/// </summary>
		[State("PeldeRel.Configuration.DokumentstatusDeleteDocsMoveTo")]
		public IStatus DokumentstatusNew
		{
			get
			{
				return this.dokumentstatusNew;
			}
			set
			{
				this.dokumentstatusNew = value;
				this.FirePropertyChanged("DokumentstatusDeleteDocsMoveTo");
			}
		}

		#endregion

		#region Methods - Event
		[StateChanged("PeldeRel.Configuration.DokumentstatusDeleteSelectedData", ThreadOption.UserInterface)]
		public void DokumentstatusChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// A state value that is null or not an IStatus clears the property.
				this.Dokumentstatus = e.NewValue as IStatus;
			}
		}
		[StateChanged("PeldeRel.Configuration.DokumentstatusDeleteDocsMoveTo", ThreadOption.UserInterface)]
		public void DokumentstatusNewChanged(object sender, StateChangedEventArgs e)
		{
			if (e != null)
			{
				// The view writes this key only when a non-empty status is picked, so this holds
				// the last replacement picked.
				this.DokumentstatusNew = e.NewValue as IStatus;
			}
		}

		#endregion

		#region Methods - private

		private void FirePropertyChanged(string property)
		{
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
