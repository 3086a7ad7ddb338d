/*
 * Adds an employee choice to the company index mask for the "Personalwesen" filing configuration.
 * The extender listens to the mask presentation: a change of filing configuration shows or hides
 * it, and a change of company reloads the employee list from the DMS. The chosen employee is held
 * as a personnel number. The index-data methods store and restore that number under one key, and
 * GetArchiveData turns it into number and name archive fields. The employee list is created on its
 * first read and then refreshed in place, so it stays the same list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
   [IndexMaskExtender(typeof (PersonnelExtender), 7)]
   public class PersonnelExtender : ExtenderBase, IHumanResourcesExtender
   {
      #region Declaration

      /// <summary>
      /// Number of the chosen employee. Null means no employee is chosen. GetArchiveData matches it
      /// against the Number of the entries in Personnel.
      /// </summary>
      private string personnelNumber;
      /// <summary>
      /// Backing list for Personnel; it stays null until Personnel is first read.
      /// </summary>
      private BindingList<IDmsBaseField> personnel;

      #endregion

      #region Constructor

      /// <summary>
      /// Konstruktor der Klasse
      /// </summary>
      public PersonnelExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
         : base(workItem, companyMaskPresentation)
      {
         using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workItem))
         {
            Key = "PersonnelExtender";
            // From here on, the mask's property changes drive both the visibility of this extender
            // and the reloading of the employee list.
            this.CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
         }
      }

      #endregion

      #region Event-Handler

	  /// <summary>
	  /// Gets called if the <see cref="IIndexMaskPresentation"/> changes a property value
	  /// </summary>
	  private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
	  {
		  switch(e.PropertyName)
		  {
			  case "SelectedFilingConfiguration":
				  // This is an exact, case-sensitive match. Any other configuration name, or null,
				  // hides the extender, and IsActive follows Visible.
				  Visible = this.CompanyMaskPresentation.SelectedFilingConfiguration == "Personalwesen";
				  break;
			  case "SelectedCompany":
				  // Reloads the employees of the new company. This may clear PersonnelNumber when
				  // the previous employee is not in the new list.
				  RefreshPersonnel();
				  break;
		  }
	  }

      #endregion

      #region Public Properties

      public string PersonnelNumber
      {
         get
         {
            using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
               Tracer.SetMethodReturnValue(trace, personnelNumber);
               return personnelNumber;
            }
         }
         set
         {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
            {
               // Assigning the same value raises no PropertyChanged event.
               if (personnelNumber != value)
               {
                  personnelNumber = value;
                  FirePropertyChanged("PersonnelNumber");
               }
            }
         }
      }

      public BindingList<IDmsBaseField> Personnel
	  {
		  get
		  {
			  using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			  {
				  if (personnel == null)
				  {
					  // The field is assigned before RefreshPersonnel runs because
					  // RefreshPersonnel reads Personnel again. That nested read gets this empty
					  // list instead of entering this branch a second time.
					  personnel = new BindingList<IDmsBaseField>();
					  RefreshPersonnel();
				  }

				  Tracer.SetMethodReturnValue(trace, personnel);
				  return personnel;
			  }
		  }
	  }

		#endregion

		#region IHumanResourcesExtender Member

		/// <summary>
		/// Returns or sets a value that identifies the extender within the dictionaries that stores extenders
		/// </summary>
		public string Key { get; protected set; }

	  /// <summary>
	  /// Returns the type of the sp associated with the <see cref="IIndexMaskExtender"/>
	  /// </summary>
	  public Type SmartPartType
	  {
		  get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.HumanResourcesView"); }
	  }

	  /// <summary>
	  /// Gets or sets a value that represent the configuration key to use for the <see cref="IIndexMaskExtender"/>.
	  /// </summary>
	  public string MaskConfigurationKey { get { return "607044F6-C03D-40AA-B31D-A008BB1CFFB7"; } set { } }

	  /// <summary>
	  /// Clears all index data
	  /// </summary>
	  public void CreateNewIndexData()
	  {
		  using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
		  {
               // Goes through the property rather than the field, so PropertyChanged is raised and
               // a bound view clears as well.
               PersonnelNumber = null;
		  }
	  }

	  /// <summary>
	  /// Returns the index data value part for the archive
	  /// </summary>
	  public IDictionary<string, string> StoreIndexData()
	  {
		  using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
		  {
			  // Only the personnel number is stored. The name is looked up again from Personnel
			  // when archive data is built.
			  return new Dictionary<string, string>
				     {
					     {"HumanResourcesView.PersonnelNumber", PersonnelNumber}
				     };
		  }
	  }

	  /// <summary>
	  /// Prepares the restore of the index data
	  /// </summary>
	  public void PrepareRestoreIndexData()
	  {}

	  /// <summary>
	  /// Restores the stored index data back into the index mask
	  /// </summary>
	  /// <param name="indexData">A dictionary that provides the archive index data</param>
	  public void RestoreIndexData(IDictionary<string, string> indexData)
	  {
		  using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, indexData))
		  {
			  foreach (string key in indexData.Keys)
			  {
				  switch (key)
				  {
					  case "HumanResourcesView.PersonnelNumber":
						  // Null or empty stored values are skipped, so an existing personnel
						  // number is kept rather than cleared. Keys other than the one written by
						  // StoreIndexData are ignored.
						  if (!string.IsNullOrEmpty(indexData[key]))
							  PersonnelNumber = indexData[key];
						  break;
					}
			  }
		  }
	  }

	  /// <summary>
	  /// Finishes the restore of the index data
	  /// </summary>
	  public void FinishRestoreIndexData()
	  {}

	  /// <summary>
	  /// Validates the index data
	  /// </summary>
	  public virtual IValidationResultCollection Validate()
	  {
		  using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
		  {
			  // The checks run in the base class with this extender's program part, mask key and
			  // type name. ConfirmConfigurationValue is passed in as the callback and returns
			  // every preferred value unchanged.
			  return Validate("ProgramPart.CompanyHumanResources", MaskConfigurationKey, ConfirmConfigurationValue, "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.PersonnelExtender");
		  }
	  }

	  /// <summary>
	  /// Provides the mask specific index data that shall be inserted into the archive of the copied documents / files
	  /// </summary>
	  /// <returns>An <see cref="IDictionary{TKey,TValue}"/> that contains the index data with name and value as string</returns>
	  public IDictionary<string, string> GetArchiveData()
	  {
		  using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
		  {
			  var archiveData = new Dictionary<string, string>();
			  // Both archive fields are written together or not at all. With no number, or a
			  // number that matches no entry's Number, the result is an empty dictionary.
			  if (PersonnelNumber != null)
			  {
				  // Example: PersonnelNumber "1002" and an entry with Number "1002" yield
				  // PERSONAL_NR "1002" and PERSONAL_NAME set to that entry's Description.
				  var personnel = Personnel.FirstOrDefault(per => per.Number == PersonnelNumber);
				  if (personnel != null)
				  {
					  archiveData.Add("PERSONAL_NAME", personnel.Description);
					  archiveData.Add("PERSONAL_NR", PersonnelNumber);
				  }
			  }
			  return archiveData;
		  }
	  }

        public bool Save(Guid documentGuid)
        {
            // Always reports success; nothing is saved here per document.
            return true;
        }

        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
		{
			return preferredValue;
		}

	  #endregion

	  #region IExtender Member

	  /// <summary>
	  /// Checks whether the given extendee can be extended with an extender of this type or not
	  /// </summary>
	  /// <param name="extendee">The object that shall be extended with an extender of this type</param>
	  /// <param name="extenderContext">An instance of the class that implements the <see cref="IExtenderContext"/> interface<para/>to use when checking the suitability of the extendee</param>
	  /// <returns><b>True</b> if the given extendee can be extended with an extender of this type, otherwise <b>false</b></returns>
	  public bool CanExtend(object extendee, Torderel.Framework.Extenders.IExtenderContext extenderContext)
	  {
		  // Accepts any extendee.
		  return true;
	  }

      public bool IsActive
      {
         // Active exactly when visible, which depends on the selected filing configuration;
         // assignments are ignored.
         get { return Visible; }
         set { }
      }

	  #endregion

	  #region Protected Methods

	  protected void RefreshPersonnel()
	  {
		  using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
		  {
			  // The company is found by matching its Number against SelectedCompany. If none
			  // matches, the method returns and leaves the current list and PersonnelNumber as
			  // they are.
			  var chosenCompany = CompanyMaskPresentation.Companies.FirstOrDefault(c => c.Number == CompanyMaskPresentation.SelectedCompany);
			  if (chosenCompany == null)
				  return;

			   // Workers are read by the company's ID, not by its Number.
			   var workerCollection = DmsDataAccess.ReadWorker(chosenCompany.ID);
			   var workerCollectionForWindForm = new BindingList<IDmsBaseField>();
			   foreach (var worker in workerCollection)
			   {
				   // Each worker is copied into a DmsBaseField so the drop-down column attributes
				   // declared on that class apply to the bound entries.
				   var dmsBaseField = new DmsBaseField
				                      {
				                      	Description = worker.Description, ID = worker.ID, MandantNr = worker.MandantNr, Number = worker.Number
				                      };
				   workerCollectionForWindForm.Add(dmsBaseField);
			   }

			  // The existing Personnel instance is passed in rather than replaced, so anything
			  // bound to it keeps the same object.
			  CompanyLookUpTableManager.RefreshMultiSelectField(Personnel, workerCollectionForWindForm);

			  // Hier prüfen wir, dass nicht der vorher ausgewählte Mitarbeiter in der aktulaisierten Collection nicht enthalten ist.
			  // Wenn dieser Fall auftreten sollte, müssen wir verhindern, dass die bisher benutze PersonnelNumber benutzt wird bzw.
			  // wir müssen sie setzten, damit der Benutzer eventuell einen neuen wählen soll.
			  if (Personnel.All(r => r.Number != PersonnelNumber) && PersonnelNumber != null)
				  PersonnelNumber = null;
	     }
       }

      #endregion

        /// <summary>
        /// Row type for the employee drop-down. Number is shown first, sorted first and searched by
        /// number. Description comes second and is searched by description. ID and MandantNr carry
        /// no drop-down attributes.
        /// </summary>
        private class DmsBaseField : IDmsBaseField
        {
            public string ID { get; set; }

            [DmsListDropDownInfo(SearchStrategy = DmsDropDownSearchStrategy.ByNumber, Position = 1, Sort = true, SortPosition = 1, Visible = true)]
            public string Number { get; set; }

            [DmsListDropDownInfo(SearchStrategy = DmsDropDownSearchStrategy.ByDescription, Position = 2, Sort = true, SortPosition = 2, Visible = true)]
            public string Description { get; set; }

            public string MandantNr { get; set; }
        }
	}
}
