/*
 * Captures an order record number and an optional date for the company filing mask. The view is
 * shown only while the mask's selected filing configuration equals "Auftragsverwaltung". The
 * constructor subscribes to the mask presentation's PropertyChanged, so visibility follows that
 * selection, and IsActive simply mirrors Visible. The two bound properties are the only state:
 * CreateNewIndexData clears them, StoreIndexData and RestoreIndexData round-trip them through
 * string keys, and GetArchiveData turns them into the BELEG_NR and BELEG_DATUM archive fields.
 * Saving and configuration confirmation add no behaviour of their own.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Torderel.PeldeRel.DocTrayPlugIn;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	/// <summary>
	///   Kapselt die Arbeitslogik der Ansicht OrderRecords.
	/// </summary>
	[IndexMaskExtender(typeof(OrderRecordsExtender), 6)]
	public sealed class OrderRecordsExtender : ExtenderBase, IOrderRecordsExtender
	{
		/// <summary>
		/// Both fields start as null, which means nothing has been entered; CreateNewIndexData sets
		/// them back to null.
		/// </summary>
		private string recordNumber;
		private DateTime? recordDate;

		#region Constructors

		/// <summary>
		///   Initialisiert eine neue Instanz.
		/// </summary>
		/// <param name="workItem">Das UIWorkItem des aufrufenden Moduls.</param>
		/// <param name="companyMaskPresentation">Die CompanyMaskPresentation</param>
		public OrderRecordsExtender([ServiceDependency] UIWorkItem workItem,
			[Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
			: base(workItem, companyMaskPresentation)
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, workItem))
			{
				// Without this subscription the extender would keep its initial visibility and
				// never react to the chosen filing type.
				this.CompanyMaskPresentation.PropertyChanged += this.CompanyMaskPresentation_PropertyChanged;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		///   Ruft die Auftrags-Nummer ab, die von der Ansicht per 2-Wege Bindung gesetzt wird.
		/// </summary>
		/// <returns>Auftrags - Nummer</returns>
		public string RecordNumber
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, this.recordNumber);
					return this.recordNumber;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, value))
				{
					// Assigning the same value again raises no change notification, so the two-way
					// bound view does not feed back into this setter.
					if (this.recordNumber != value)
					{
						this.recordNumber = value;
						this.FirePropertyChanged(nameof(this.RecordNumber));
					}
				}
			}
		}


		/// <summary>
		///   Ruft das Auftrags-Datum ab, die von der Ansicht per 2-Wege Bindung gesetzt wird.
		/// </summary>
		/// <returns>Auftrags - Datum</returns>
		public DateTime? RecordDate
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, this.recordDate);
					return this.recordDate;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, value))
				{
					// Nullable comparison: null against null counts as equal, and null against a
					// date counts as a change, so clearing the date is announced as well.
					if (this.recordDate != value)
					{
						this.recordDate = value;
						this.FirePropertyChanged(nameof(this.RecordDate));
					}
				}
			}
		}

		#endregion
		#region IExtender Members

		/// <summary>
		///   Stellt den Schlüssel zur Identifikation der Erweiterung bereit.
		/// </summary>
		public string Key => "ProgramPart.CompanyOrderRecords";

		/// <summary>
		///   Ruft den Typ des SmartParts ab.
		/// </summary>
		public Type SmartPartType => TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderRecordsView");



		private void CompanyMaskPresentation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(this.CompanyMaskPresentation.SelectedFilingConfiguration):
					// This is an exact, case-sensitive string comparison, so any other
					// configuration, or null, hides the view.
					this.Visible = this.CompanyMaskPresentation.SelectedFilingConfiguration == "Auftragsverwaltung";
					break;

			}
		}
		#endregion

		#region IIndexMaskPresentationExtender Members

		/// <summary>
		///   Schlüssel zum Abrufen der Konfiguration zur entsprechenden Maske aus der DMS-Mandantenkonfiguration
		/// </summary>
		public string MaskConfigurationKey
		{
			// The key is fixed; the setter discards any value assigned to it.
			get => "2B0C1659-0547-4CF1-9F09-13E0484FEC53";
			set
			{
			}
		}

		/// <summary>
		///   Erstellt für den Archivierungsvorgang neue Indexdaten (Metadaten).<br />
		///   Die Erweiterung soll sich auf ihren initialen Zustand zurücksetzen.
		/// </summary>
		public void CreateNewIndexData()
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
			{
				this.RecordNumber = null;
				this.RecordDate = null;
			}
		}

		/// <summary>
		///   Speichert die Indexdaten (Metadaten) in einem Dictionary.
		///   Die Schlüssel sind den einzelnen Werten eindeutig zugeordnet. (<seealso cref="System.Collections.Generic.IDictionary{TKey,TValue}" />)<br />
		///   Darüber hinaus werden die Daten in den Objekten nicht verändert.
		/// </summary>
		/// <returns>
		///   Gefüllte <seealso cref="System.Collections.Generic.IDictionary{TKey,TValue}" />
		/// </returns>
		public IDictionary<string, string> StoreIndexData()
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
			{
				// The date entry is written even when no date is set: a null date becomes
				// DateTime.MinValue formatted with the current UI culture, which RestoreIndexData
				// recognises and skips. The number is stored as it is, so a missing number yields
				// a null dictionary value.
				return new Dictionary<string, string>
				{
					{ "OrderRecordsView.RecordNumber", this.RecordNumber },
					{ "OrderRecordsView.RecordDate", this.RecordDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture) }
				};
			}
		}

		/// <summary>
		///   Bereitet die Erweiterung zum Wiederherstellen von Indexdaten (Metadaten) vor.
		/// </summary>
		public void PrepareRestoreIndexData()
		{
		}

		/// <summary>
		///   Stellt die Indexdaten (Metadaten) in der Erweiterung wie übergeben dar.
		///   Die Schlüssel sind den einzelnen Werten eindeutig zugeordnet. (<seealso cref="System.Collections.Generic.IDictionary{TKey,TValue}" />)
		/// </summary>
		/// <param name="indexData">Übergebene Indexdaten (Metadaten)</param>
		public void RestoreIndexData(IDictionary<string, string> indexData)
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, indexData))
			{
				foreach (var key in indexData.Keys)
				{
					switch (key)
					{
						case "OrderRecordsView.RecordNumber":
							// Null or empty numbers are skipped rather than assigned, so a restore
							// never clears a number that is already set; continue moves on to the
							// next key.
							if (string.IsNullOrEmpty(indexData[key]))
							{
								continue;
							}
							this.RecordNumber = indexData[key];
							break;
						case "OrderRecordsView.RecordDate":
							// Entries that fail to parse are ignored, and so is the
							// DateTime.MinValue that StoreIndexData writes for a missing date. A
							// missing date therefore leaves the current value unchanged instead of
							// becoming the year one. Parsing uses the current UI culture.
							if (!DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out DateTime result) || result <= DateTime.MinValue)
							{
								continue;
							}
							this.RecordDate = result;
							break;
					}
				}
			}
		}

		/// <summary>
		///   Schließt das Wiederherstellen der Indexdaten (Metadaten) ab.
		/// </summary>
		public void FinishRestoreIndexData()
		{
		}
		#endregion

		#region ISaveExtender Members

		/// <summary>
		///   Gibt einen Querylink zurück (own Property to dictionary)
		/// </summary>
		/// <returns></returns>
		public IDictionary<string, string> GetArchiveData()
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
			{
				var dict = new Dictionary<string, string>();
				// Each archive field is added only when its value is present, so with nothing
				// entered the dictionary comes back empty.
				if (this.RecordNumber != null)
				{
					dict.Add("BELEG_NR", this.RecordNumber);
				}
				if (this.RecordDate != null)
				{
					// Writes the day and month with two digits and the year with four, separated
					// by dots.
					dict.Add("BELEG_DATUM", this.RecordDate.GetValueOrDefault().ToString("dd.MM.yyyy"));
				}
				return dict;
			}
		}

		#endregion

		#region IValidationExtender Members

		/// <summary>
		///   Führt die Validierung der Daten für die Erweiterung durch.
		/// </summary>
		/// <returns>Valildierungsergebnisse</returns>
		public IValidationResultCollection Validate()
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
			{
				// Delegates to the base class overload, passing this view type, the mask key and
				// ConfirmConfigurationValue as the callback.
				return this.Validate(Constants.OrderRecordsViewType, this.MaskConfigurationKey, this.ConfirmConfigurationValue, nameof(ContractsExtender));
			}
		}

		#endregion

		#region IDbExtender Members

		/// <summary>
		///   Generisches IDB-Extender-Interface. Wird überladen, um dem Speicherprozess in der Basisklasse generisch
		///   erforderliche Aktionen anzustoßen.
		/// </summary>
		/// <param name="documentGuid">
		///   Document-Guid. Dient der Zuordnung der erweiterungsspezifischen Daten zum Dokument.
		/// </param>
		/// <returns>
		///   Rückgabewert gibt Auskunft über den Ausgang des Speichervorgangs, <para>
		///     true = Erweiterungsspezifische Daten wurden erfolgreich gespeichert;
		///   </para>
		///   <para>
		///     false = Erweiterungsspezifische Daten wurden nicht gespeichert.
		///   </para>
		/// </returns>
		public bool Save(Guid documentGuid)
		{
			//no own save actions
			return true;
		}
		#endregion

		#region IConfigurationExtender Members

		public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
		{
			// Accepts every configured control setting as proposed, so the mask configuration
			// alone decides.
			return preferredValue;
		}
		#endregion

		#region IExtender Members

		/// <summary>
		///   Überprüft, ob die Erweiterung an das angegebene Objekt angefügt werden kann.
		/// </summary>
		/// <param name="extendee">Option, auf die der Erweiterer angewendet wird.</param>
		/// <param name="extenderContext">Kontext der Erweiterung.</param>
		/// <returns>
		///   Rückgabewert gibt Auskunft darüber, ob die Erweiterung auf den Erweiterer, angewendet werden kann<para>
		///     true = Erweiterung kann angewendet werden;
		///   </para>
		///   <para>
		///     false = Erweiterung kann nicht angewendet werden.
		///   </para>
		/// </returns>
		public bool CanExtend(object extendee, Framework.Extenders.IExtenderContext extenderContext)
		{
			// Attaches to any extendee; whether it takes part is decided by Visible.
			return true;
		}

		#endregion

		public bool IsActive
		{
			// Active exactly while visible; assignments to IsActive are ignored.
			get => this.Visible;

			set
			{
			}
		}
	}
}
