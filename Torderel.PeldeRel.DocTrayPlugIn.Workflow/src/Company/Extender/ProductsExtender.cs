/*
 * Lets the user pick a product from a list read for the mask's selected company. The view is shown
 * only while the selected filing configuration equals "Artikel". The mask presentation's
 * PropertyChanged drives both visibility and a reload of the list whenever the company changes.
 * The selected number is the leading state: setting it looks the product up in Products to derive
 * the name, and a reload clears a selection that the new list no longer holds. Index data stores
 * and restores number and name under string keys, and GetArchiveData emits ARTIKEL_NR and
 * ARTIKEL_BEZ.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	/// <summary>
	///   Kapselt die Arbeitslogik der Ansicht Products.
	/// </summary>
	[IndexMaskExtender(typeof(ProductsExtender), 8)]
	public sealed class ProductsExtender : ExtenderBase, IProductsExtender
	{
		private string productNumber;
		private string productName;
		/// <summary>
		/// Created lazily by the Products getter and never reassigned afterwards, so later
		/// refreshes work on the same bound instance.
		/// </summary>
		private BindingList<IDmsBaseField> products;

		#region Constructors
		/// <summary>
		///   Initialisiert eine neue Instanz.
		/// </summary>
		/// <param name="workItem">Das UIWorkItem des aufrufenden Moduls.</param>
		/// <param name="companyMaskPresentation">Die CompanyMaskPresentation</param>
		public ProductsExtender([ServiceDependency] UIWorkItem workItem,
			[Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
			: base(workItem, companyMaskPresentation)
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, workItem))
			{
				this.CompanyMaskPresentation.PropertyChanged += this.CompanyMaskPresentation_PropertyChanged;
			}
		}
		#endregion

		#region Properties

		/// <summary>
		///   Ruft die Artikel-Nummer ab, die von der Ansicht per 2-Wege Bindung gesetzt wird.
		/// </summary>
		/// <returns>Artikel - Nummer</returns>
		public string SelectedProductNumber
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, this.productNumber);
					return this.productNumber;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, value))
				{
					// Only a real change triggers the lookup and the notifications, which keeps
					// two-way binding from re-entering.
					if (this.productNumber != value)
					{
						this.productNumber = value;
						// The first access to Products loads the list, so setting a number can
						// cause a data read. A number that matches no entry leaves the name null.
						var product = Products.FirstOrDefault(e=> e.Number == productNumber);
						this.SelectedProductName = product?.Description;
						// The name is announced here as well because its own setter raises no
						// event; this is how bound views learn the derived name.
						this.FirePropertyChanged(nameof(this.SelectedProductNumber));
						this.FirePropertyChanged(nameof(this.SelectedProductName));
					}
				}
			}
		}


		/// <summary>
		///   Ruft den Artikel-Text ab, die von der Ansicht per 2-Wege Bindung gesetzt wird.
		/// </summary>
		/// <returns>Artikel - Text</returns>
		public string SelectedProductName
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, this.productName);
					return this.productName;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this, value))
				{
					// No PropertyChanged is raised here, so a name set directly, as by
					// RestoreIndexData or CreateNewIndexData, is not announced to bound views.
					if (this.productName != value)
					{
						this.productName = value;
					}
				}
			}
		}

		/// <summary>
		///   Ruft die Collection ab, an welche die Steuerelemente per 2-Wege Bindung gebunden werden können.
		/// </summary>
		/// <returns></returns>
		public BindingList<IDmsBaseField> Products
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
				{
					// The field is assigned before RefreshProducts runs because RefreshProducts
					// reads this.Products again. Assigning it afterwards would re-enter this
					// branch without end.
					if (products == null)
					{
						products = new BindingList<IDmsBaseField>();
						RefreshProducts();
					}
					Tracer.SetMethodReturnValue(trace, products);
					return products;
				}
			}
		}
		#endregion
		#region Methods
		private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(this.CompanyMaskPresentation.SelectedFilingConfiguration):
					// This is an exact string comparison, so any other configuration hides the
					// view.
					this.Visible = this.CompanyMaskPresentation.SelectedFilingConfiguration == "Artikel";
					break;
				case nameof(this.CompanyMaskPresentation.SelectedCompany):
					// Reloads the list for the newly selected company, which may also clear the
					// current selection.
					this.RefreshProducts();
					break;

			}
		}

		#endregion
		#region IExtender Members

		/// <summary>
		///   Stellt den Schlüssel zur Identifikation der Erweiterung bereit.
		/// </summary>
		public string Key => "ProgramPart.CompanyProducts";


		/// <summary>
		///   Ruft den Typ des SmartParts ab.
		/// </summary>
		public Type SmartPartType => TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ProductsView");

		#endregion

		#region IIndexMaskPresentationExtender Members

		/// <summary>
		///   Schlüssel zum Abrufen der Konfiguration zur entsprechenden Maske aus der DMS-Mandantenkonfiguration
		/// </summary>
		public string MaskConfigurationKey
		{
			// The key is fixed; the setter discards any value assigned to it.
			get => "3FB12EB6-A82D-4F05-A7BE-4AEC9E43AE40";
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
				// Clearing the number also resets the name through the lookup, but only if the
				// number changed. When the number is already null that setter does nothing, so the
				// name has to be cleared explicitly.
				this.SelectedProductNumber = null;
				this.SelectedProductName = null;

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
				// Both values are stored as they are. Missing ones become null dictionary values,
				// which RestoreIndexData skips.
				return new Dictionary<string, string>
				{
					{ "ProductsView.ProductNumber", this.SelectedProductNumber },
					{ "ProductsView.ProductName", this.SelectedProductName },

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
						case "ProductsView.ProductNumber":
							// Null or empty values are skipped, leaving whatever is currently set.
							if (string.IsNullOrEmpty(indexData[key]))
							{
								continue;
							}
							// Goes through the setter, so the name is looked up in the current
							// product list of the selected company.
							this.SelectedProductNumber = indexData[key];
							break;
						case "ProductsView.ProductName":
							if (string.IsNullOrEmpty(indexData[key]))
							{
								continue;
							}
							// A stored name replaces the looked-up one when this key is enumerated
							// after the number key. If it comes first, a later number change
							// overwrites it with the lookup result, so the enumeration order of
							// the passed dictionary matters.
							this.SelectedProductName = indexData[key];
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
				// Both fields depend on the name being set. A number with no name, such as one
				// missing from the list, adds no archive fields, while a name restored without a
				// number adds ARTIKEL_NR with a null value.
				if (this.SelectedProductName != null)
				{
					dict.Add("ARTIKEL_NR", this.SelectedProductNumber);
					dict.Add("ARTIKEL_BEZ", this.SelectedProductName);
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
				return this.Validate(Constants.ProductsViewType, this.MaskConfigurationKey,
					this.ConfirmConfigurationValue, nameof(ProductsExtender));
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

		public bool ConfirmConfigurationValue(string controlName,
			ConfiguredProperty configuredProperty, bool preferredValue)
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
		#region Private Methods
		void RefreshProducts()
		{
			using (Tracer.TraceMethod(Level.Component, Namespace.TraceCategory, this))
			{
				// Reads the product list for the currently selected company and hands it, together
				// with the bound list, to CompanyLookUpTableManager.RefreshMultiSelectField.
				var products = DmsDataAccess.ReadArtikel(this.CompanyMaskPresentation.SelectedCompany);
				CompanyLookUpTableManager.RefreshMultiSelectField(this.Products, products);
				// Clears a selection the reloaded list no longer contains, for example a number
				// chosen under the previous company that the new company lacks. The null check
				// skips the reset when nothing is selected, and clearing goes through the setter,
				// which also updates the name.
				if (this.Products.All(r => r.Number != this.SelectedProductNumber) && this.SelectedProductNumber != null)
				{
					this.SelectedProductNumber = null;
				}
			}
		}
		#endregion
	}
}
