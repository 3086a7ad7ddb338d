/*
 * Holds the contract index values (number, start, end and notice dates, status and reminder user)
 * for a filed document and makes itself visible only while the contract filing configuration is
 * selected on the company mask. Every property setter raises a change notification only when the
 * value actually changes, so the bound view follows the fields. CreateNewIndexData clears the
 * fields and preselects the "aktiv" status. StoreIndexData and RestoreIndexData round-trip the
 * values through a string dictionary. GetArchiveData maps them to archive fields with a fixed date
 * format. Validate merges the configured field checks with the results of optional start-date and
 * end-date validator extenders.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    /// <summary>
    /// Company extender for DocTray plug in app's contract process
    /// </summary>
    [IndexMaskExtender(typeof(ContractsExtender), IndexMaskExtenderAttribute.Position.Middle)]
    public sealed class ContractsExtender : ExtenderBase, IContractsExtender
    {
        /// <summary>The name of the contracts extender's view and validation rules.</summary>
        public const string SmartPartViewId = "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.ContractsExtender";

        private string contractNumber;
        private DateTime? contractStartDate;
        private DateTime? contractEndDate;
        private DateTime? contractPeriod;
        private IList<IVertragStatus> contractStates;
        private string selectedContractState;
        private string selectedReminderUser;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContractsExtender" /> class.
        /// </summary>
        /// <param name="workItem">UI work item</param>
        /// <param name="companyMaskPresentation">Company mask presentation layer</param>
        public ContractsExtender([ServiceDependency] UIWorkItem workItem,
            [Dependency(Name = @"Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")]CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(this, workItem))
            {
                // From here on, visibility follows the presentation's SelectedFilingConfiguration,
                // because Visible is only ever changed in this handler.
                CompanyMaskPresentation.PropertyChanged += this.CompanyMaskPresentation_PropertyChanged;
            }
        }

        #region Überwachung
        /// <summary>
        /// Handles the PropertyChanged event of the CompanyMaskPresentation control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every other property name is ignored, so only a change of the filing configuration
            // touches Visible.
            switch (e.PropertyName)
            {
                case @"SelectedFilingConfiguration":
                    // The comparison is an exact, case-sensitive string match; any other
                    // configuration, including null, hides the extender.
                    this.Visible = this.CompanyMaskPresentation.SelectedFilingConfiguration == @"Vertragswesen";
                    break;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Key of Extender did not use standard key mechanise, because derived from interface.
        /// </summary>
        public string Key
        {
            // The same literal is passed as the program part to the base Validate call, so the two
            // must stay equal.
            get { return @"ProgramPart.CompanyContracts"; }
        }

        /// <summary>
        /// Gets the smart part type.
        /// </summary>
        /// <value>
        /// The smart part type.
        /// </value>
        public Type SmartPartType
        {
            // The view type is looked up by its registered name on every read, so this class never
            // references the view type directly.
            get { return TypeCatalog.GetRegisteredType(@"Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ContractsView"); }
        }

        /// <summary>
        /// Gets or sets the mask configuration key.
        /// </summary>
        /// <value>
        /// The mask configuration key.
        /// </value>
        public string MaskConfigurationKey
        {
            // This constant is passed to the base Validate call. The setter throws the assigned
            // value away, so the key cannot be changed from outside.
            get { return @"72D22FEA-B169-464B-ACC3-7FC3CFA04D8F"; }
            set { }
        }

        /// <summary>
        /// Contract number
        /// </summary>
        public string ContractNumber
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    return this.contractNumber;
                }
            }
            set
            {
                using (Tracer.TraceMethod(this, value))
                {
                    // Assigning the value the field already holds raises no PropertyChanged, which
                    // keeps repeated restores from producing redundant notifications.
                    if (this.contractNumber != value)
                    {
                        this.contractNumber = value;
                        this.FirePropertyChanged(@"ContractNumber");
                    }
                }
            }
        }

        /// <summary>
        /// Contract start date
        /// </summary>
        public DateTime? ContractStartDate
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    return this.contractStartDate;
                }
            }
            set
            {
                using (Tracer.TraceMethod(this, value))
                {
                    // The lifted != on nullable dates treats two nulls as equal, and null against
                    // a date as different. Clearing a set date therefore fires exactly one
                    // notification.
                    if (this.contractStartDate != value)
                    {
                        this.contractStartDate = value;
                        this.FirePropertyChanged(@"ContractStartDate");
                    }
                }
            }
        }

        /// <summary>
        /// Contract end date
        /// </summary>
        public DateTime? ContractEndDate
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    return this.contractEndDate;
                }
            }
            set
            {
                using (Tracer.TraceMethod(this, value))
                {
                    if (this.contractEndDate != value)
                    {
                        this.contractEndDate = value;
                        this.FirePropertyChanged("ContractEndDate");
                    }
                }
            }
        }

        /// <summary>
        /// Contract period
        /// </summary>
        public DateTime? ContractPeriod
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    return this.contractPeriod;
                }
            }
            set
            {
                using (Tracer.TraceMethod(this, value))
                {
                    if (this.contractPeriod != value)
                    {
                        this.contractPeriod = value;
                        this.FirePropertyChanged("ContractPeriod");
                    }
                }
            }
        }

        /// <summary>
        /// Contract selected reminder user
        /// </summary>
        public string SelectedReminderUser
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    return this.selectedReminderUser;
                }
            }
            set
            {
                using (Tracer.TraceMethod(this, value))
                {
                    if (this.selectedReminderUser != value)
                    {
                        this.selectedReminderUser = value;
                        this.FirePropertyChanged("SelectedReminderUser");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the contract states.
        /// </summary>
        /// <value>The contract states.</value>
        public IList<IVertragStatus> ContractStates
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    // The status list is read once on first access and cached for the lifetime of
                    // the instance. If the read returns null, the next access reads again.
                    if (this.contractStates == null)
                    {
                        this.contractStates = DmsDataAccess.ReadVertragStatus();
                    }

                    return this.contractStates;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected contract state.
        /// </summary>
        /// <value>The selected contract state.</value>
        public string SelectedContractState
        {
            get
            {
                using (Tracer.TraceMethod(this))
                {
                    return this.selectedContractState;
                }
            }
            set
            {
                using (Tracer.TraceMethod(this, value))
                {
                    if (this.selectedContractState != value)
                    {
                        this.selectedContractState = value;
                        this.FirePropertyChanged("SelectedContractState");
                    }
                }
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether extender is active
        /// </summary>
        public bool IsActive
        {
            // The setter ignores its value, so the extender counts as active exactly while the
            // contract configuration keeps it visible.
            get { return Visible; }
            set { }
        }


        #endregion

        /// <summary>
        /// Übernimmt die Initialisierungslogik. (-> Setzen der Listen und Vorbelegung der Felder).
        /// </summary>
        public void CreateNewIndexData()
        {
            using (Tracer.TraceMethod(this))
            {
                // The fields are cleared through the properties rather than the fields, so the
                // view is notified for every field that held a value.
                this.ContractNumber = null;
                this.ContractStartDate = null;
                this.ContractEndDate = null;
                this.ContractPeriod = null;
                this.SelectedReminderUser = null;

                // Reading ContractStates here triggers the lazy status read if it has not happened
                // yet. The match is on the exact description "aktiv".
                var selectedContractState = this.ContractStates.FirstOrDefault(d => d.Description == "aktiv");
                // When no status is described as "aktiv", the selection becomes an empty string
                // rather than null. GetArchiveData still writes that empty value, because its
                // check is only against null.
                this.SelectedContractState = selectedContractState != null ? selectedContractState.Description : String.Empty;
            }
        }

        /// <summary>
        /// Returns the index mask's stored data.
        /// </summary>
        /// <returns>
        /// The data of the index mask
        /// </returns>
        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(this))
            {
                // GetValueOrDefault turns an unset date into DateTime.MinValue, which is then
                // formatted with the current UI culture. RestoreIndexData drops that placeholder
                // again because it accepts only dates greater than MinValue. Null number, status
                // and user values are stored as null entries.
                return new Dictionary<string, string>
                           {
                               {
                                   @"ContractsView.ContractNumber",
                                   this.ContractNumber
                               },
                               {
                                   @"ContractsView.ContractStartDate",
                                   this.ContractStartDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)
                               },
                               {
                                   @"ContractsView.ContractEndDate",
                                   this.ContractEndDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)
                               },
                               {
                                   @"ContractsView.ContractPeriod", 
                                   this.ContractPeriod.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)
                               },
                               {
                                   @"ContractsView.ContractState",
                                   this.SelectedContractState
                               },
                               {
                                   @"ContractsView.ReminderUser", 
                                   this.SelectedReminderUser
                               }
                           };
            }
        }

        /// <summary>
        /// Implementierung der IHasIndexMask Schnittstelle.
        /// </summary>
        public void PrepareRestoreIndexData()
        {
        }

        /// <summary>
        /// Implementierung der IHasIndexMask Schnittstelle.<br/>
        /// Wird diese Methode ausgeführt, werden die Daten übergeben.
        /// </summary>
        /// <param name="indexData">Property data to be restored</param>
        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(this, indexData))
            {
                // Only keys present in the dictionary are visited and unknown keys are ignored. A
                // field without a usable entry keeps whatever value it had before the call.
                // indexData itself must not be null, because reading Keys on null throws.
                foreach(var key in indexData.Keys)
                {
                    switch (key)
                    {
                        case @"ContractsView.ContractNumber":
                            // An empty or null stored value does not overwrite the current number.
                            // That means restoring cannot clear a field that was set beforehand.
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                this.ContractNumber = indexData[key];
                            }
                            break;
                        case @"ContractsView.ContractStartDate":
                            DateTime startDateValue;
                            // Text that does not parse, or the MinValue placeholder written by
                            // StoreIndexData for an unset date, leaves the start date unchanged.
                            // Example: a cleared start date is stored as the text of MinValue,
                            // parses back to MinValue, fails the greater-than check, and stays
                            // null.
                            if (DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out startDateValue) &&
                                startDateValue > DateTime.MinValue)
                            {
                                this.ContractStartDate = startDateValue;
                            }
                            break;
                        case @"ContractsView.ContractEndDate":
                            // The same rule applies as for the start date: only a parsable date
                            // later than MinValue replaces the current end date.
                            DateTime endDateValue;
                            if (DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out endDateValue) &&
                                endDateValue > DateTime.MinValue)
                            {
                                this.ContractEndDate = endDateValue;
                            }
                            break;
                        case @"ContractsView.ContractPeriod":
                            DateTime periodValue;
                            // The notice date follows the same parse-and-MinValue rule as the
                            // other two dates.
                            if (DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out periodValue) &&
                                periodValue > DateTime.MinValue)
                            {
                                this.ContractPeriod = periodValue;
                            }
                            break;
                        case @"ContractsView.ContractState":
                            // An empty stored status keeps the current selection, for example the
                            // "aktiv" preselection set by CreateNewIndexData.
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                this.SelectedContractState = indexData[key];
                            }
                            break;
                        case @"ContractsView.ReminderUser":
                            // The stored value is the user ID, the same value that GetArchiveData
                            // later looks up in DmsUsers.
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                this.SelectedReminderUser = indexData[key];
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Implementierung der IHasIndexMask Schnittstelle.
        /// </summary>
        public void FinishRestoreIndexData()
        {
        }

        /// <summary>
        /// Returns the mask's archive data.
        /// </summary>
        /// <returns>The archive data of the associated index mask.</returns>
        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod(this))
            {
                // Only values that are set become archive fields, so a document without dates gets
                // no date entries at all.
                var dictionary = new Dictionary<string, string>();

                if (this.ContractNumber != null)
                {
                    dictionary.Add(@"VERTRAGS_NR", this.ContractNumber);
                }

                if (this.ContractStartDate != null)
                {
                    // The custom format "dd.MM.yyyy" writes a two-digit day, a two-digit month and
                    // a four-digit year, separated by literal dots. Unlike StoreIndexData, this
                    // output does not depend on the UI culture.
                    dictionary.Add(@"VERTRAGS_BEGINN", this.ContractStartDate.GetValueOrDefault().ToString(@"dd.MM.yyyy"));
                }

                if (this.ContractEndDate != null)
                {
                    dictionary.Add(@"VERTRAGS_ENDE", this.ContractEndDate.GetValueOrDefault().ToString(@"dd.MM.yyyy"));
                }

                if (this.ContractPeriod != null)
                {
                    dictionary.Add(@"VERTRAGS_FRIST", this.ContractPeriod.GetValueOrDefault().ToString(@"dd.MM.yyyy"));
                }

                // An empty-string status passes this null check and is written as an empty field.
                if (this.SelectedContractState != null)
                {
                    dictionary.Add(@"VERTRAGS_STATUS", this.SelectedContractState);
                }

                // The reminder user is stored as an ID but archived by its long name. If no DMS
                // user has a matching ID, the field is left out entirely.
                var reminderUser = this.CompanyMaskPresentation.DmsUsers.FirstOrDefault(e => e.ID == this.SelectedReminderUser);
                if (reminderUser != null)
                {
                    dictionary.Add(@"VERTRAGS_WV_BEZ", reminderUser.Longname);
                }

                return dictionary;
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        /// <returns>Validation result collection</returns>
        public IValidationResultCollection Validate()
        {
            using (Tracer.TraceMethod(this))
            {
                // The base validation checks the configured fields for this program part and mask
                // key. It consults ConfirmConfigurationValue to decide whether each configured
                // setting applies.
                var result = this.Validate(@"ProgramPart.CompanyContracts", this.MaskConfigurationKey,
                    new ConfirmConfigurationValue(this.ConfirmConfigurationValue), @"Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.ContractsExtender");

                // Only the first active start-date validator is used. ObjectToValidate must be
                // assigned before validation runs so the validator reads this instance's dates.
                var contractStartDateValidator = this.CompanyMaskPresentation.GetActiveExtenders<IContractStartDateValidatorExtender>().FirstOrDefault();
                if (contractStartDateValidator != null)
                {
                    contractStartDateValidator.ObjectToValidate = this;
                    // The panel name ties the validator's results to the start-date control. Its
                    // results are appended to the same collection as the configured checks, ahead
                    // of the end-date results.
                    var resultCollection = ValidationManager.Validate(this,
                        new ValidationParameters("panelContractStartDate", new Collection<IExtender> { contractStartDateValidator }, new ExtenderContext()));
         
                    result.AddRange(resultCollection);
                }

                // The end-date check mirrors the start-date one. If no validator of this kind is
                // active, only the configured and start-date results are returned.
                var contractEndDateValidator = this.CompanyMaskPresentation.GetActiveExtenders<IContractEndDateValidatorExtender>().FirstOrDefault();
                if (contractEndDateValidator != null)
                {
                    contractEndDateValidator.ObjectToValidate = this;
                    var resultCollection = ValidationManager.Validate(this,
                        new ValidationParameters("panelContractEndDate", new Collection<IExtender> { contractEndDateValidator }, new ExtenderContext()));

                    result.AddRange(resultCollection);
                }

                return result;
            }
        }

        /// <summary>
        /// Save page specific indexing.
        /// </summary>
        /// <param name="documentGuid">The document GUID as ressource identifier</param>
        /// <returns>
        /// True if save successfully
        /// </returns>
        public bool Save(Guid documentGuid)
        {
            // Returns success without writing anything here. The values leave this class through
            // the dictionaries returned by StoreIndexData and GetArchiveData.
            return true;
        }

        /// <summary>
        /// Used as the delegate in Validate. Returning the preferred value unchanged lets each
        /// configured setting apply as given.
        /// </summary>
        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            return preferredValue;
        }

        /// <summary>
        /// Accepts every extendee. Whether the extender is shown is decided by the
        /// filing-configuration handler instead.
        /// </summary>
        public bool CanExtend(object extendee, IExtenderContext extenderContext)
        {
            return true;
        }
    }
}
