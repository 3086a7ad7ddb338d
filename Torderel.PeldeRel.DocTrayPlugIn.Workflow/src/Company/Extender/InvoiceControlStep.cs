/*
 * Represents one numbered invoice review step and whether the current user has approved it.
 * Approval rights come from the active process's step definition at index Number minus one and are
 * rechecked against the user's groups on every read. To approve, the step's mandatory fields must
 * first be filled, and then its dependent step must not already be approved. Either failure shows
 * a message and leaves the step unapproved. The shared list of all steps lets a step inspect its
 * dependent step. Control users come from the DMS and can be narrowed by excluding one user.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	/// <summary>
	/// Implements <see cref="IInvoiceControlStep"/>.
	/// </summary>
	public class InvoiceControlStep : IInvoiceControlStep
	{
	   #region Attributes

		private string selectedUser;
		private bool setResponsible;
		private bool stepChecked;
		/// <summary>
		/// Nullable only so the latest permission check can be traced; StepCheckable recomputes it
		/// on every read.
		/// </summary>
		private bool? stepCheckable;
		private string archiveInfo;
		private ICompanyConfigurationManager companyConfigurationManager;
		private IDmsDataAccess dmsDataAccess;
		private BindingList<IBenutzer> controlUsers;
		private IList<IBenutzer> excludedUsers;
		private IAccountingExtender accountingExtender;
		private IMessageManager messageManager;
		private readonly UIWorkItem workItem;
		private IResourceDataManager resourceDataManager;
		/// <summary>
		/// Shared list of all steps of the process, which CheckDoubleCheck searches for the
		/// dependent step. When it is null, the dependency check is skipped.
		/// </summary>
		private readonly IList<IInvoiceControlStep> invoiceControlSteps;

	   #endregion

      #region Constructor

	   /// <summary>
	   /// Initializes a new instance of the <see cref="InvoiceControlStep"/> class.
	   /// </summary>
	   /// <param name="workItem">The <see cref="UIWorkItem"/> that represents the application instance.</param>
	   /// <param name="companyMaskPresentation">An instance of type <see cref="ICompanyMaskPresentation"/>.</param>
	   /// <param name="invoiceControlSteps">A list containing all invoice control steps.</param>
		public InvoiceControlStep(UIWorkItem workItem, ICompanyMaskPresentation companyMaskPresentation, IList<IInvoiceControlStep> invoiceControlSteps)
		{
			this.workItem = workItem;
			CompanyMaskPresentation = companyMaskPresentation;
			this.invoiceControlSteps = invoiceControlSteps;
		}

	   #endregion

	   #region Internal properties

		private ICompanyMaskPresentation CompanyMaskPresentation { get; set; }

	   /// <summary>
	   /// Gets the <see cref="ICompanyConfigurationManager"/>.
	   /// </summary>
	   private ICompanyConfigurationManager CompanyConfigurationManager { get { return companyConfigurationManager ?? (companyConfigurationManager = workItem.Services.Get<ICompanyConfigurationManager>(true)); } }

	   /// <summary>
	   /// Gets the <see cref="IDmsDataAccess"/>.
	   /// </summary>
	   protected IDmsDataAccess DmsDataAccess { get { return dmsDataAccess ?? (dmsDataAccess = workItem.Services.Get<IDmsDataAccess>(true)); } }

	   /// <summary>
	   /// Gets the <see cref="IMessageManager"/>.
	   /// </summary>
	   private IMessageManager MessageManager { get { return messageManager ?? (messageManager = workItem.Services.Get<IMessageManager>(true)); } }

	   /// <summary>
	   /// Gets the <see cref="IResourceDataManager"/>
	   /// </summary>
	   private IResourceDataManager ResourceDataManager
	   {
		   // Like the other service properties above, the service is fetched from the work item's
		   // services on first use and then kept in its field.
		   get { return resourceDataManager ?? (resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
	   }
	   #endregion

	   #region IInvoiceControlStep Member

	   /// <summary>
	   /// Gets or sets the key of the step.
	   /// </summary>
	   public string Key
	   {
		   get;
		   set;
	   }

	   /// <summary>
	   /// Gets or sets the caption of the step.
	   /// </summary>
	   public string Caption
	   {
		   get;
		   set;
	   }

	   /// <summary>
	   /// Gets or sets the number of the step.
	   /// </summary>
	   public int Number
	   {
		   get;
		   set;
	   }

		/// <summary>
		/// Determines whether the selected user shall be set as responsible for the document.
		/// </summary>
		public bool SetResponsible
		{
			get { return setResponsible; }
			set
			{
				// Turning this on pushes the current control user to the mask immediately. Turning
				// it off leaves the mask's user unchanged.
				if (value != setResponsible)
				{
					setResponsible = value;
					RefreshResponsible();
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected control user.
		/// </summary>
		/// <value>
		/// The selected control user.
		/// </value>
		public string SelectedControlUser
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, selectedUser);
					return selectedUser;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
				{
					if (selectedUser != value)
					{
						selectedUser = value;
						// The mask's responsible user is updated before listeners are notified, so
						// their handlers already see the new value there.
						RefreshResponsible();
						FirePropertyChanged("SelectedControlUser");
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the list of the control users.
		/// </summary>
		/// <value>
		/// The control users.
		/// </value>
		public BindingList<IBenutzer> ControlUsers
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					if (controlUsers == null)
					{
						// Assigned before RefreshControlUsers runs because that method reads
						// ControlUsers. The nested read returns this empty list instead of
						// recursing.
						controlUsers = new BindingList<IBenutzer>();
						RefreshControlUsers(null);
					}

					Tracer.SetMethodReturnValue(trace, controlUsers);
					return controlUsers;
				}
			}
			private set
			{
				using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					controlUsers = value;
				}
			}
		}

		#region Public functions

		/// <summary>
		/// Filters out a specific employee from the control steps.
		/// </summary>
		/// <param name="employee">The employee to be filtered out.</param>
		public void ExcludeUser(IBenutzer employee)
		{
			if (employee == null)
				return;

			// Resetting first restores every DMS user, so only one user is excluded at a time. For
			// example, excluding B after A brings A back.
			ResetUsers();
			// Matches by ID. The matches are copied with ToList because removing items from the
			// list while enumerating the query over it would throw.
			var userToBeRemoved = ControlUsers.Where(existingItem => existingItem.ID == employee.ID).ToList();
			foreach (var emp in userToBeRemoved)
				ControlUsers.Remove(emp);
		}

		/// <summary>
		/// Resets the filter of the control users.
		/// </summary>
		public void ResetUsers()
		{
			// Re-adds any DMS users that are missing. Entries already in the list, including ones
			// the DMS no longer returns, stay.
			RefreshControlUsers(null);
		}


		#endregion

		/// <summary>
		/// Gets or sets a value that indicates whether the control step has been approved by the current user or not.<para/>
		/// If <see cref="StepCheckable"/> is <c>false</c>, the attempt to set <see cref="StepChecked"/> is ignored.<para/>
		/// If the user has the permission to approve this step, but it already has been approved, it can be revoked. <para />
		/// If information that is mandatory for this step is missing, approval and storing it to the database is refused.&nbsp;<br/>
		/// A warning with the reason for refusal will be displayed.
		/// </summary>
		public bool StepChecked
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, stepChecked);
					return stepChecked;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
				{
					// An unchanged value, or a user without permission, changes nothing. Removing
					// an approval skips both checks.
					if (stepChecked != value && StepCheckable)
					{
						bool result = true;
						if (value)
						{
							result = CheckMandatoryFields();
							// The dependency check runs only after the mandatory fields pass, so
							// at most one warning is shown.
							if (result) result = CheckDoubleCheck();
						}

						// On failure the flag is forced to false and ArchiveInfo is left
						// untouched.
						if (result)
						{
							stepChecked = value;
							// Must come after the assignment, because UpdateArchiveInfo reads
							// StepChecked to choose between fresh archive info and null.
							UpdateArchiveInfo();
						}
						else
							stepChecked = false;
					}

					// Raised even when the value was refused or ignored, so a bound check box
					// returns to the real state.
					FirePropertyChanged("StepChecked");
				}
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the user has the permission to approve the invoice control step or not.&nbsp;<br/>
		/// The property always reflects the current state of the permission.
		/// </summary>
		public bool StepCheckable
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					// Number is 1-based: step 1 reads StepDefinitions[0]. Number must lie between
					// 1 and the count of definitions.
					string group = ActiveInvoiceProcess.StepDefinitions[Number - 1].AllowedGroup;
					stepCheckable = CompanyConfigurationManager.IsCurrentUserInGroup(@group);

					Tracer.SetMethodReturnValue(trace, stepCheckable);
					// The ?? only covers a null result; nothing is reused between reads.
					return stepCheckable ?? false;
				}
			}
		}

		/// <summary>
		/// Gets or sets the active <see cref="IInvoiceProcess"/> object.
		/// </summary>
		public IInvoiceProcess ActiveInvoiceProcess { get; set; }

		/// <summary>
		/// Gets a user readable representation of the archive information.<para/>
		/// If the step has not been approved (<see cref="StepChecked"/>) the property returns null.
		/// </summary>
		public string ArchiveInfo
		{
			get
			{
				using (var trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
				{
					Tracer.SetMethodReturnValue(trace, archiveInfo);
					return archiveInfo;
				}
			}
			set
			{
				using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
				{
					if (archiveInfo != value)
					{
						archiveInfo = value;
						FirePropertyChanged("ArchiveInfo");
					}
				}
			}
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Refreshes the property <see cref="CompanyMaskPresentation.SelectedDmsUser"/> by the selected control user.
		/// </summary>
		private void RefreshResponsible()
		{
			if (CompanyMaskPresentation == null || !SetResponsible)
				return;

			// Copies the selected user string as is; a null selection is passed on as null.
			CompanyMaskPresentation.SelectedDmsUser = SelectedControlUser;
		}

	   /// <summary>
	   /// Refreshes the list of control users.
	   /// </summary>
		private void RefreshControlUsers(IList<IBenutzer> entriesToRemove)
		{
			using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
			{
				var companyUsersBefore = DmsDataAccess.ReadBenutzer();
				// Change events are suspended while the list is edited. A single reset is raised
				// at the end, so a bound view redraws once.
				ControlUsers.RaiseListChangedEvents = false;
				if (entriesToRemove != null)
				{
					foreach (var emp in entriesToRemove)
					{
						ControlUsers.Remove(emp);
					}
				}

				// Collects the IDs already present. These IDs must be unique, because
				// Hashtable.Add throws on a duplicate key.
				var filteredEntryHash = new Hashtable();
				foreach (var employee in ControlUsers)
				{
					filteredEntryHash.Add(employee.ID, employee);
				}

				// Example: with IDs 1 and 3 in the list and DMS users 1, 2 and 3, only user 2 is
				// appended.
				bool predicate(IBenutzer newEntry) => !filteredEntryHash.ContainsKey(newEntry.ID);

				foreach (var company in companyUsersBefore.Where(predicate))
				{
					ControlUsers.Add(company);
				}

				ControlUsers.RaiseListChangedEvents = true;
				ControlUsers.ResetBindings();
			}
		}
		#endregion

		#region INotifyPropertyChanged

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Method to fire property changed events on every change
		/// </summary>
		/// <param name="propertyName"></param>
		protected void FirePropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion

		#region private functions

		/// <summary>
		/// Updates the archive info property for the control user.
		/// </summary>
		private void UpdateArchiveInfo()
		{
			// Cleared when the step is unchecked, so ArchiveInfo is null whenever the step is not
			// approved.
			if (StepChecked && CompanyConfigurationManager != null)
			{
				ArchiveInfo = CompanyConfigurationManager.GetArchiveInfo();
			}
			else
			{
				ArchiveInfo = null;
			}
		}

		/// <summary>
		/// Checks the existence of mandatory fields.
		/// </summary>
		private bool CheckMandatoryFields()
		{
			var result = true;
			// The index data is built once and then checked for each required field.
			var indexData = CompanyMaskPresentation.BuildCompanyArchiveData();

			// With no definitions, or fewer definitions than Number, no field is required and the
			// check passes.
			if (ActiveInvoiceProcess.StepDefinitions != null
				&& ActiveInvoiceProcess.StepDefinitions.Count >= Number)
			{
				// Get the list of fields that are mandatory for this step
				var missingFields = ActiveInvoiceProcess.StepDefinitions[Number - 1].MandatoryFields;
				if (missingFields != null && missingFields.Count > 0)
				{
					var missingFieldsList = new List<string>();

					foreach (string missingField in missingFields)
					{
						var missingFieldFound = false;

						// Unfortunately, the first version of the data structure holds
						// the Remark field under RE_NOTIZ in Outgoing Invoice Index Data
						// but if changed, it is saved under BEMERKUNG in Company Data!
						#region workaround
						if(String.CompareOrdinal(missingField, "RE_NOTIZ") == 0
							|| String.CompareOrdinal(missingField, "BEMERKUNG") == 0)
						{
							// Both remark keys are judged by the mask's Note rather than by the
							// index data, whichever of the two keys the step lists.
							if (String.IsNullOrWhiteSpace(CompanyMaskPresentation.Note))
								missingFieldFound = true;
						}
						#endregion
						else if (!indexData.ContainsKey(missingField)
							|| String.IsNullOrWhiteSpace(indexData[missingField]))
						{
							// A field counts as missing when its key is absent or its value is
							// null, empty or whitespace.
							missingFieldFound = true;
						}

						if (missingFieldFound)
						{
							result = false;
							// The label shown is the resource text for the field key. When no text
							// is found, the raw key is used instead.
							var missingFieldResourceString = ResourceDataManager.Get<string>(missingField, "Torderel.PeldeRel.DocTrayPlugIn.Resources.Default");
							missingFieldsList.Add(!String.IsNullOrWhiteSpace(missingFieldResourceString)
								? missingFieldResourceString
								: missingField);
						}
					}

					var missingFieldConcats = String.Empty;
					foreach (string s in missingFieldsList)
						missingFieldConcats = missingFieldConcats + s + ", ";
					// Example: "Amount, Date, " becomes "Amount, Date". Trim removes commas and
					// spaces from both ends.
					missingFieldConcats = missingFieldConcats.Trim(new[] { ',', ' ' });

					// One message lists all missing fields at once. When nothing is missing, no
					// message is shown.
					if (!result)
						MessageManager.Show(workItem, @"DKO10041", missingFieldConcats);
				}
			}

			return result;
		}

		/// <summary>
		/// Checks whether the dependent step has already been approved; if so, this step cannot be approved.
		/// </summary>
		private bool CheckDoubleCheck()
		{
			// Only a positive DependendStep is checked; zero or less means the step has no
			// dependency.
			var dependendStep = ActiveInvoiceProcess.StepDefinitions[Number - 1].DependendStep;
			if (dependendStep > 0 && invoiceControlSteps != null)
			{
				// Only the first step with that number is examined. The break ends the loop
				// whether or not that step was approved.
				foreach (var step in invoiceControlSteps.Where(step => step.Number == dependendStep))
				{
					if (step.StepChecked)
					{
						// The message receives the lower and the higher step number. For example,
						// with this step 3 and approved dependent step 5, it shows 3 and 5.
						var minValue = Number >= step.Number ? step.Number.ToString() : Number.ToString();
						var maxValue = Number <= step.Number ? step.Number.ToString() : Number.ToString();

						MessageManager.Show(workItem, @"DKO10044", minValue, maxValue);
						return false;
					}
					break;
				}
			}

			return true;
		}
	   #endregion
	}
}
