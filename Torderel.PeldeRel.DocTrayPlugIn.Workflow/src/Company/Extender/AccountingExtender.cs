/*
 * Backs the accounting panel of the company index mask and keeps its values in step with the mask
 * presentation, which it observes from the constructor onward. The panel shows only for one filing
 * configuration. A company change reloads the impersonal account, cost center and cost unit lists
 * and clears their selections, and a business partner change re-derives FibuAccount. Values move
 * out through StoreIndexData and back in through RestoreIndexData as string dictionaries.
 * GetArchiveData turns them into archive fields plus a BEMERKUNG note. Edits to invoice number,
 * amount or date trigger HighlightMember, which asks the active automation extenders for viewer
 * geometries and maps their page indexes onto the shown document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    /// <summary>
    /// Handles the Accounting Extender on the Company page
    /// </summary>
    [IndexMaskExtender(typeof(AccountingExtender), 2)]
    public sealed partial class AccountingExtender : ExtenderBase, IAccountingExtender
    {
        #region Private data members

        /// <summary>
        /// Backing fields for the bound properties; the invoice fields also drive viewer
        /// highlighting through their setters.
        /// </summary>
        private string invoiceNumber;
        private double? invoiceAmount;
        private DateTime? invoiceDate;
        private DateTime? dateOfPaymentAsDate;
        private string dateOfPaymentAsString;
        /// <summary>
        /// storeDateOfPaymentAsDate and storeDateOfPaymentAsString form an opposite pair only
        /// through the StoreDateOfPaymentAsDate setter; both start false until that setter runs the
        /// first time.
        /// </summary>
        private bool storeDateOfPaymentAsDate;
        private bool storeDateOfPaymentAsString;
        private BindingList<IDmsBaseField> costCenters;
        private string selectedCostCenter;
        private string selectedCostUnit;
        private BindingList<IDmsBaseField> costUnits;
        private BindingList<IDmsBaseField> impersonalAccounts;
        private string selectedImpersonalAccount;
        private string fibuAccount;
        /// <summary>
        /// Created lazily by ImpersonalAccountDictionary and handed, together with
        /// ImpersonalAccounts, to the lookup table manager on every impersonal account refresh.
        /// </summary>
        private IDictionary<string, IList<IDmsBaseField>> impersonalAccountDictionary;
        /// <summary>
        /// Backs both Visible and IsActive, so the panel counts as active exactly while it is
        /// shown.
        /// </summary>
        private bool visible;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the AccountingExtender class
        /// </summary>
        /// <param name="workItem">The UIWorkItem instance</param>
        /// <param name="companyMaskPresentation">The CompanyMaskPresentation</param>
        public AccountingExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = @"Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(workItem))
            {
                // From here on, the panel's visibility, lookup lists and FibuAccount follow the
                // changes of the mask presentation.
                CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the impersonal account dictionary
        /// </summary>
        private IDictionary<string, IList<IDmsBaseField>> ImpersonalAccountDictionary
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // The dictionary is created on first access, so callers always get the same
                    // non-null instance.
                    if (impersonalAccountDictionary == null)
                    {
                        impersonalAccountDictionary = new Dictionary<string, IList<IDmsBaseField>>();
                    }

                    Tracer.SetMethodReturnValue(impersonalAccountDictionary);
                    return impersonalAccountDictionary;
                }
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the CompanyMaskPresentation
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The PropertyChangedEventArgs</param>
        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Property names that are not listed are ignored.
            switch (e.PropertyName)
            {
                // Visibility depends only on the configuration name equalling "Rechnungswesen".
                // The case returns at once, so a configuration change never reloads lists or
                // touches FibuAccount.
                case "SelectedFilingConfiguration":
                    Visible = CompanyMaskPresentation.SelectedFilingConfiguration == "Rechnungswesen";
                    return;

                // Each refresh below clears its own selection after reloading, so no account, cost
                // center or cost unit chosen for the previous company survives the switch.
                case "SelectedCompany":
                    RefreshImpersonalAccounts();
                    RefreshCostCenters();
                    RefreshCostUnits();
                    RefreshFibuAccount();
                    break;

                // A partner change updates only FibuAccount; the lookup lists depend on the
                // company alone.
                case "SelectedBusinessPartner":
                    RefreshFibuAccount();
                    break;
            }
        }

        #endregion

        #region Public methods and properties

        /// <summary>
        /// Gets or sets whether the extender is visible or not
        /// </summary>
        public override bool Visible
        {
            get { return visible; }

            set
            {
                // Setting the same value again raises no notification and leaves the highlighting
                // as it is.
                if (value != visible)
                {
                    visible = value;
                    FirePropertyChanged("Visible");

                    // Hiding the panel clears any highlights it drew. Showing it again does not
                    // redraw them until a value changes or automation requests highlighting.
                    if (value == false)
                    {
                        DocTrayViewerManager.ResetHighlighting();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the invoice number
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(invoiceNumber);
                    return invoiceNumber;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (invoiceNumber != value)
                    {
                        invoiceNumber = value;
                        FirePropertyChanged("InvoiceNumber");
                        // Every real change of invoice number, amount or date redraws the
                        // highlights, so the viewer follows the typed values. The two
                        // date-of-payment setters do not highlight.
                        HighlightMember();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the invoice amount
        /// </summary>
        public double? InvoiceAmount
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(invoiceAmount);
                    return invoiceAmount;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (invoiceAmount != value)
                    {
                        invoiceAmount = value;
                        FirePropertyChanged("InvoiceAmount");
                        HighlightMember();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the invoice date
        /// </summary>
        public DateTime? InvoiceDate
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(invoiceDate);
                    return invoiceDate;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (invoiceDate != value)
                    {
                        invoiceDate = value;
                        FirePropertyChanged("InvoiceDate");
                        HighlightMember();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the date of payment as a DateTime value
        /// </summary>
        public DateTime? DateOfPaymentAsDate
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(dateOfPaymentAsDate);
                    return dateOfPaymentAsDate;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (dateOfPaymentAsDate != value)
                    {
                        dateOfPaymentAsDate = value;
                        FirePropertyChanged("DateOfPaymentAsDate");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the date of payment as a string value
        /// </summary>
        public string DateOfPaymentAsString
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(dateOfPaymentAsString);
                    return dateOfPaymentAsString;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (dateOfPaymentAsString != value)
                    {
                        dateOfPaymentAsString = value;
                        FirePropertyChanged("DateOfPaymentAsString");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the date of payment should be stored as DateTime value or string value
        /// </summary>
        public bool StoreDateOfPaymentAsDate
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(storeDateOfPaymentAsDate);
                    return storeDateOfPaymentAsDate;
                }
            }

            // This setter raises both notifications even when the value is unchanged.
            // CreateNewIndexData assigns the property to itself to make use of that.
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    storeDateOfPaymentAsDate = value;
                    // The opposite flag is written through its own setter, which only stores the
                    // value; this setter raises that flag's notification itself afterwards.
                    StoreDateOfPaymentAsString = !value;

                    FirePropertyChanged("StoreDateOfPaymentAsDate");
                    FirePropertyChanged("StoreDateOfPaymentAsString");
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the date of payment should be stored as string value or DateTime value
        /// </summary>
        public bool StoreDateOfPaymentAsString
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(storeDateOfPaymentAsString);
                    return storeDateOfPaymentAsString;
                }
            }

            // Setting this flag alone neither updates StoreDateOfPaymentAsDate nor raises a
            // notification, so changes meant to reach bindings should go through
            // StoreDateOfPaymentAsDate.
            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (storeDateOfPaymentAsString != value)
                    {
                        storeDateOfPaymentAsString = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the impersonal accounts
        /// </summary>
        public BindingList<IDmsBaseField> ImpersonalAccounts
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // fill impersonal accounts
                    if (impersonalAccounts == null)
                    {
                        // The list is assigned before the refresh. RefreshImpersonalAccounts reads
                        // ImpersonalAccounts again, and that read then returns this instance
                        // instead of entering this branch a second time.
                        impersonalAccounts = new BindingList<IDmsBaseField>();
                        RefreshImpersonalAccounts();
                    }

                    Tracer.SetMethodReturnValue(impersonalAccounts);
                    return impersonalAccounts;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected impersonal account
        /// </summary>
        public string SelectedImpersonalAccount
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(selectedImpersonalAccount);
                    return selectedImpersonalAccount;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (selectedImpersonalAccount != value)
                    {
                        selectedImpersonalAccount = value;
                        FirePropertyChanged("SelectedImpersonalAccount");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the cost centers
        /// </summary>
        public BindingList<IDmsBaseField> CostCenters
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // fill cost centers
                    if (costCenters == null)
                    {
                        // Assigned before the refresh for the same reason: RefreshCostCenters
                        // reads CostCenters back through this getter.
                        costCenters = new BindingList<IDmsBaseField>();
                        RefreshCostCenters();
                    }

                    Tracer.SetMethodReturnValue(costCenters);
                    return costCenters;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected cost center
        /// </summary>
        public string SelectedCostCenter
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(selectedCostCenter);
                    return selectedCostCenter;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (selectedCostCenter != value)
                    {
                        selectedCostCenter = value;
                        FirePropertyChanged("SelectedCostCenter");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the cost units
        /// </summary>
        public BindingList<IDmsBaseField> CostUnits
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    // fill cost units
                    if (costUnits == null)
                    {
                        // Assigned before RefreshCostUnits, which reads CostUnits back through
                        // this getter.
                        costUnits = new BindingList<IDmsBaseField>();
                        RefreshCostUnits();
                    }

                    Tracer.SetMethodReturnValue(costUnits);
                    return costUnits;
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected cost unit
        /// </summary>
        public string SelectedCostUnit
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(selectedCostUnit);
                    return selectedCostUnit;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (selectedCostUnit != value)
                    {
                        selectedCostUnit = value;
                        FirePropertyChanged("SelectedCostUnit");
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the fiscal account
        /// </summary>
        public string FibuAccount
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(fibuAccount);
                    return fibuAccount;
                }
            }

            set
            {
                using (Tracer.TraceMethod(value))
                {
                    if (fibuAccount != value)
                    {
                        fibuAccount = value;
                        FirePropertyChanged("FibuAccount");
                    }
                }
            }
        }

        #region IExtender Member

        public string Key
        {
            // The same key names this panel in Validate.
            get { return "ProgramPart.CompanyAccounting"; }
        }

        public Type SmartPartType
        {
            // The view type is looked up by its full name in the type catalog, not referenced
            // directly.
            get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.AccountingView"); }
        }

        #endregion

        #region IAccountingExtender Member

        public string MaskConfigurationKey
        {
            // A fixed key; the setter ignores any assigned value.
            get { return "445F473F-26E8-4BAA-8BE4-77D72B67C7B0"; }
            set { }
        }

        public void CreateNewIndexData()
        {
            using (Tracer.TraceMethod())
            {
                // Reset member properties
                InvoiceNumber = null;
                // Each setter raises PropertyChanged only on a real change, and the three invoice
                // setters also redraw highlights.
                InvoiceAmount = null;
                InvoiceDate = null;
                DateOfPaymentAsString = null;
                DateOfPaymentAsDate = null;
                SelectedImpersonalAccount = null;
                SelectedCostCenter = null;
                SelectedCostUnit = null;
                FibuAccount = null;

                // Clearing and then refreshing leaves FibuAccount at the VariantNumber of the
                // currently selected business partner, or null when there is none.
                RefreshFibuAccount();

                // Fire property changed for the RadioButtons
                StoreDateOfPaymentAsDate = StoreDateOfPaymentAsDate;
            }
        }

        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod())
            {
                // Null values behave as follows. InvoiceAmount.ToString() yields an empty string
                // when there is no value. InvoiceDate becomes an empty string or dd.MM.yyyy.
                // DateOfPaymentAsDate uses GetValueOrDefault, so a missing date is stored as
                // DateTime.MinValue text, which RestoreIndexData later refuses. The amount uses
                // the current culture both ways, the invoice date is read back in its fixed
                // format, and the payment date is written and read with the UI culture.
                return new Dictionary<string, string>
                {
                    { "AccountingView.InvoiceNumber", InvoiceNumber },
                    { "AccountingView.InvoiceAmount", InvoiceAmount.ToString() },
                    { "AccountingView.InvoiceDate", (InvoiceDate != null) ? InvoiceDate.GetValueOrDefault().ToString("dd.MM.yyyy", CultureInfo.InvariantCulture) : string.Empty },
                    { "AccountingView.DateOfPaymentAsString", DateOfPaymentAsString },
                    { "AccountingView.DateOfPaymentAsDate", DateOfPaymentAsDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture) },
                    { "AccountingView.StoreDateOfPaymentAsDate", StoreDateOfPaymentAsDate.ToString() },
                    { "AccountingView.CostCenter", SelectedCostCenter },
                    { "AccountingView.CostUnit", SelectedCostUnit },
                    { "AccountingView.ImpersonalAccount", SelectedImpersonalAccount },
                    { "AccountingView.FibuAccount", FibuAccount },
                };
            }
        }

        /// <summary>
        /// No preparation is needed; RestoreIndexData writes the properties directly.
        /// </summary>
        public void PrepareRestoreIndexData()
        {
            // do nothing
        }

        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(indexData))
            {
                // Unknown keys are skipped. For most keys an empty or unparseable value leaves the
                // current property untouched, so restoring only overwrites what the dictionary
                // actually carries.
                foreach (string key in indexData.Keys)
                {
                    // Fill import values
                    switch (key)
                    {
                        case "AccountingView.InvoiceNumber":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }

                            InvoiceNumber = indexData[key];
                            break;

                        case "AccountingView.InvoiceAmount":
                            double invoiceValue;
                            // Unlike the other keys, the amount is cleared when it cannot be
                            // parsed or is not positive. For example, "0", "-3" and "" all set
                            // InvoiceAmount to null.
                            if (double.TryParse(indexData[key], out invoiceValue) && (invoiceValue > 0))
                            {
                                InvoiceAmount = invoiceValue;
                            }
                            else
                            {
                                InvoiceAmount = null;
                            }

                            break;

                        case "AccountingView.InvoiceDate":
                            DateTime invoiceDateValue;
                            // An empty stored date fails TryParse and leaves InvoiceDate as it
                            // was.
                            if ((DateTime.TryParseExact(indexData[key], "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out invoiceDateValue) || DateTime.TryParse(indexData[key], out invoiceDateValue)) && (invoiceDateValue > DateTime.MinValue))
                            {
                                InvoiceDate = invoiceDateValue;
                            }

                            break;

                        case "AccountingView.DateOfPaymentAsString":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }

                            DateOfPaymentAsString = indexData[key];
                            break;

                        case "AccountingView.DateOfPaymentAsDate":
                            DateTime paymentAsDateValue;
                            // The MinValue text written by StoreIndexData for a missing payment
                            // date parses but fails the greater-than check, so it is not restored
                            // as a date.
                            if (DateTime.TryParse(indexData[key], CultureInfo.CurrentUICulture, DateTimeStyles.None, out paymentAsDateValue) && (paymentAsDateValue > DateTime.MinValue))
                            {
                                DateOfPaymentAsDate = paymentAsDateValue;
                            }

                            break;

                        // The flag goes through its setter, which also sets the string flag to the
                        // opposite value and notifies both. Where this key falls in the loop does
                        // not matter, because the setter leaves the date values alone.
                        case "AccountingView.StoreDateOfPaymentAsDate":
                            bool useDateTimeValue;
                            if (!bool.TryParse(indexData[key], out useDateTimeValue))
                            {
                                break;
                            }

                            StoreDateOfPaymentAsDate = useDateTimeValue;
                            break;

                        // Account, cost center and cost unit values are taken as they are, without
                        // checking that they appear in the loaded lists.
                        case "AccountingView.ImpersonalAccount":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }

                            SelectedImpersonalAccount = indexData[key];
                            break;

                        case "AccountingView.CostCenter":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }

                            SelectedCostCenter = indexData[key];
                            break;

                        case "AccountingView.CostUnit":
                            if (string.IsNullOrEmpty(indexData[key]))
                            {
                                break;
                            }

                            SelectedCostUnit = indexData[key];
                            break;

                        // A stored FibuAccount replaces the one derived from the business partner.
                        case "AccountingView.FibuAccount":
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                FibuAccount = indexData[key];
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Nothing needs finishing after a restore.
        /// </summary>
        public void FinishRestoreIndexData()
        {
            // do nothing
        }

        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod())
            {
                // Fields are left out only when null. Empty strings are still written, and they
                // then also appear in the note built below.
                var archiveData = new Dictionary<string, string>();
                if (this.InvoiceNumber != null)
                {
                    archiveData.Add("RE_NR", this.InvoiceNumber);
                }

                if (this.InvoiceAmount != null)
                {
                    // Always two decimals with a German decimal comma and no group separators,
                    // whatever the user culture. For example, 1234.5 becomes "1234,50".
                    archiveData.Add("RE_UMSATZ", this.InvoiceAmount.Value.ToString("F2", CultureInfo.CreateSpecificCulture("de-DE")));
                }

                if (this.InvoiceDate != null)
                {
                    // This date uses the current culture's short date format, unlike the fixed
                    // dd.MM.yyyy used for the payment date.
                    archiveData.Add("RE_DATUM", Convert.ToDateTime(this.InvoiceDate).ToShortDateString());
                }

                // Exactly one source fills RE_ZAHLUNGSZIEL, chosen by the storage flag. The other
                // payment value is ignored even when it is set.
                if (this.StoreDateOfPaymentAsDate)
                {
                    if (this.DateOfPaymentAsDate != null)
                    {
                        archiveData.Add("RE_ZAHLUNGSZIEL", this.DateOfPaymentAsDate.GetValueOrDefault().ToString("dd.MM.yyyy"));
                    }
                }
                else
                {
                    if (this.DateOfPaymentAsString != null)
                    {
                        archiveData.Add("RE_ZAHLUNGSZIEL", this.DateOfPaymentAsString);
                    }
                }

                if (this.SelectedImpersonalAccount != null)
                {
                    archiveData.Add("SACHKONTO_NR", this.SelectedImpersonalAccount);
                }

                if (this.SelectedCostCenter != null)
                {
                    archiveData.Add("KOST1_NR", this.SelectedCostCenter);
                }

                if (this.SelectedCostUnit != null)
                {
                    archiveData.Add("KOST2_NR", this.SelectedCostUnit);
                }

                if (this.FibuAccount != null)
                {
                    archiveData.Add("DEBKRED_ABW_NR", this.FibuAccount);
                }

                // The note is built from the fields collected above, so it has to come after all
                // of them are added.
                var invoiceInfo = this.GetInvoiceInfo(archiveData);
                if (!string.IsNullOrEmpty(invoiceInfo))
                {
                    archiveData.Add("BEMERKUNG", invoiceInfo);
                }

                return archiveData;
            }
        }

        public IValidationResultCollection Validate()
        {
            // The base validation runs first with this panel's key, the mask configuration key and
            // ConfirmConfigurationValue. The semantic checks below only add results to it.
            using (Tracer.TraceMethod())
            {
                // call base.Validate() to ensure that base validation will be processed even if derived validation (locally) returns no validation results
                var validationResultCollection = Validate("ProgramPart.CompanyAccounting", MaskConfigurationKey, ConfirmConfigurationValue, GetType().FullName);

                // Validate future date semantics
                var futureDateValidatorExtender = CompanyMaskPresentation.GetActiveExtenders<IFutureDateNotValidExtender>().FirstOrDefault() as IFutureDateNotValidExtender;
                // Only the first active validator of each kind is used. Its ObjectToValidate is
                // set just before the call, because the validator reads the value from there.
                if (futureDateValidatorExtender != null)
                {
                    futureDateValidatorExtender.ObjectToValidate = InvoiceDate;
                    var futureDateValidationResult = ValidationManager.Validate(this, new ValidationParameters("panelInvoiceDateSemantic", new Collection<IExtender> { futureDateValidatorExtender }, new ExtenderContext()));
                    validationResultCollection.AddRange(futureDateValidationResult);
                }

                // Validate InvoiceNumber semantics
                var invoiceNumberValidationExtender = CompanyMaskPresentation.GetActiveExtenders<IInvoiceNumberValidatorExtender>().FirstOrDefault() as IInvoiceNumberValidatorExtender;
                // The invoice number check follows the same pattern, reported under the
                // panelInvoiceNumber name.
                if (invoiceNumberValidationExtender != null)
                {
                    invoiceNumberValidationExtender.ObjectToValidate = InvoiceNumber;
                    var companyMaskPresenterValidationResult = ValidationManager.Validate(this, new ValidationParameters("panelInvoiceNumber", new Collection<IExtender> { invoiceNumberValidationExtender }, new ExtenderContext()));
                    validationResultCollection.AddRange(companyMaskPresenterValidationResult);
                }

                return validationResultCollection;
            }
        }

        public bool Save(Guid documentGuid)
        {
            // Reports success without saving anything; the values leave this class through
            // GetArchiveData.
            return true;
        }

        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            // Every configured property keeps the value that is passed in as preferred.
            return preferredValue;
        }

        public bool CanExtend(object extendee, IExtenderContext extenderContext)
        {
            return true;
        }

        /// <summary>
        /// Activity mirrors visibility; assignments are ignored.
        /// </summary>
        public bool IsActive
        {
            get { return Visible; }
            set { /* do nothing */ }
        }

        #endregion

        /// <summary>
        /// Refreshes the Impersonal Accounts with the information stored in database
        /// </summary>
        private void RefreshImpersonalAccounts()
        {
            using (Tracer.TraceMethod())
            {
                // Reloads the lookup entries for the selected company into ImpersonalAccounts,
                // using the shared dictionary, then clears the selection. The company-change
                // handler depends on that clearing.
                CompanyLookUpTableManager.RefreshLookUpTable("AccountingView.ImpersonalAccount", CompanyMaskPresentation.SelectedCompany, ImpersonalAccountDictionary, ImpersonalAccounts);
                SelectedImpersonalAccount = null;
            }
        }

        /// <summary>
        /// Refreshes the Cost Centers with the information stored in database
        /// </summary>
        private void RefreshCostCenters()
        {
            using (Tracer.TraceMethod())
            {
                // Cost centers are read with the "Kost1" selector and cost units with "Kost2",
                // each for the selected company.
                IList<IDmsBaseField> dmsBaseFieldList = DmsDataAccess.ReadKost(CompanyMaskPresentation.SelectedCompany, "Kost1");
                CompanyLookUpTableManager.RefreshMultiSelectField(CostCenters, dmsBaseFieldList);
                SelectedCostCenter = null;
            }
        }

        /// <summary>
        /// Refreshes the Cost Unit with the information stored in database
        /// </summary>
        private void RefreshCostUnits()
        {
            using (Tracer.TraceMethod())
            {
                IList<IDmsBaseField> dmsBaseFieldList = DmsDataAccess.ReadKost(this.CompanyMaskPresentation.SelectedCompany, "Kost2");
                CompanyLookUpTableManager.RefreshMultiSelectField(this.CostUnits, dmsBaseFieldList);
                this.SelectedCostUnit = null;
            }
        }

        /// <summary>
        /// Refreshes the Fibu account with the information stored in database
        /// </summary>
        private void RefreshFibuAccount()
        {
            using (Tracer.TraceMethod())
            {
                // The partner is matched by ID with the selected business partner. If none
                // matches, or the match is not an IBusinessPartner, FibuAccount becomes null.
                var businessPartner = CompanyMaskPresentation.BusinessPartners.FirstOrDefault(x => x.ID == CompanyMaskPresentation.SelectedBusinessPartner) as IBusinessPartner;
                FibuAccount = (businessPartner != null) ? businessPartner.VariantNumber : null;
            }
        }

        /// <summary>
        /// Gets the invoice info out of the propery list
        /// </summary>
        /// <param name="propertyList">The propery list</param>
        /// <returns>The invoice info</returns>
        public string GetInvoiceInfo(IDictionary<string, string> propertyList)
        {
            using (Tracer.TraceMethod())
            {
                // Each part has the form name "value" followed by a space, in a fixed order. For
                // example, if only RE_NR is present with 4711 and the settings resolve to the keys
                // passed in, the result starts with BelegNr "4711".
                var invoiceInfo = string.Empty;

                invoiceInfo += AddInvoiceInfoField(propertyList, "BelegNr", "RE_NR");
                invoiceInfo += AddInvoiceInfoField(propertyList, "BetragBrutto", "RE_UMSATZ");
                invoiceInfo += AddInvoiceInfoField(propertyList, "BelegDatum", "RE_DATUM");
                invoiceInfo += AddInvoiceInfoField(propertyList, "Belegfeld2", "RE_ZAHLUNGSZIEL");
                invoiceInfo += AddInvoiceInfoField(propertyList, "Konto", "SACHKONTO_NR");
                invoiceInfo += AddInvoiceInfoField(propertyList, "GegenKonto", "DEBKRED_ABW_NR");
                invoiceInfo += AddInvoiceInfoField(propertyList, "Kost1", "KOST1_NR");
                invoiceInfo += AddInvoiceInfoField(propertyList, "Kost2", "KOST2_NR");

                // If the BuText setting is "BETREFF", the mask topic is used. Otherwise the
                // setting names a key in the property list, and nothing is added when that key is
                // missing.
                var topicField = CompanyConfigurationManager.GetAccountSetting("BuText", "BETREFF");

                if (topicField == "BETREFF")
                {
                    invoiceInfo += string.Format(@"BuText ""{0}"" ", this.CompanyMaskPresentation.Topic);
                }
                else if (propertyList.ContainsKey(topicField))
                {
                    invoiceInfo += string.Format(@"BuText ""{0}"" ", propertyList[topicField]);
                }

                // Trim drops the trailing space left by the last part. When no part matched, the
                // result is empty and GetArchiveData adds no note.
                return invoiceInfo.Trim();
            }
        }

        /// <summary>
        /// Adds an invoice info field with its configured db field to the given invoice info
        /// </summary>
        /// <param name="propertyList">The propery list</param>
        /// <param name="invoiceField">The invoice field name</param>
        /// <param name="dbField">The db field name</param>
        /// <returns>The edited invoice info string</returns>
        private string AddInvoiceInfoField(IDictionary<string, string> propertyList, string invoiceField, string dbField)
        {
            // The archive key to read is taken from the account settings for this invoice field,
            // so the lookup below may use a different key than the one passed in.
            dbField = CompanyConfigurationManager.GetAccountSetting(invoiceField, dbField);

            if (propertyList.ContainsKey(dbField))
            {
                // The name goes into the format text and the value fills {0} inside the quotes.
                return string.Format(invoiceField + @" ""{0}"" ", propertyList[dbField]);
            }

            return string.Empty;
        }

        /// <summary>
        /// Event handler called when highlighting is requested
        /// </summary>
        /// <param name="sender">The sender reference</param>
        /// <param name="e">Event arguements</param>
        [EventSubscription("PeldeRel.Dokumentekorb.EventKey.AutomationHighlightingRequested", ThreadOption.UserInterface)]
        public void OnAutomationHighlightingRequested(object sender, EventArgs e)
        {
            // Runs on the UI thread, as the subscription requests, because the viewer is updated
            // from here.
            HighlightMember();
        }

        /// <summary>
        /// Highlights the selected member
        /// </summary>
        private void HighlightMember()
        {
            // Documents without an analysed document, and ZUGFeRD invoices, are never highlighted
            // from here.
            if (CompanyMaskPresentation.Document == null || CompanyMaskPresentation.IsZugferdInvoice)
            {
                return;
            }

            // For a document in a container, the analyzer data and its page indexes belong to the
            // whole container, which is why page indexes are remapped below.
            string analyzerData = CompanyMaskPresentation.Document.Container != null
                 ? CompanyMaskPresentation.Document.Container.AnalyzerData
                 : CompanyMaskPresentation.Document.AnalyzerData;

            if (!string.IsNullOrEmpty(analyzerData))
            {
                // Get current page
                Range currentPage = this.GetCurrentPage(CompanyMaskPresentation.Document);

                // The page range of the shown document within its container, in container-wide
                // zero-based indexes.
                var automationExtenderCollection = CompanyMaskPresentation.GetActiveExtenders<IIndexMaskAutomationExtender>();
                var indexMaskAutomationExtenderCollection = automationExtenderCollection as IList<IIndexMaskAutomationExtender> ?? automationExtenderCollection.ToList();
                // With no automation extender, the method returns without resetting the existing
                // highlights.
                if (indexMaskAutomationExtenderCollection.Count < 1)
                {
                    return;
                }

                // The current values, in the same dictionary form used for saving, tell the
                // extenders what to look for in the analyzer data.
                IDictionary<string, string> indexData = StoreIndexData();
                
                // Get highlighting geometries for current active extender
                var geometries = new List<string>();

                foreach (var indexMaskAutomationExtender in indexMaskAutomationExtenderCollection)
                {
                    geometries.AddRange(indexMaskAutomationExtender.GetHighligtingGeometriesByKey(analyzerData, indexData, string.Empty));
                }

                // Adjust page ids on geometrie strings
                for (int i = 0; i < geometries.Count; i++)
                {
                    // Each geometry string is split on '|'. Part 1 is a container-wide page index
                    // and part 6 is tooltip text. Parts 0 to 8 are read, so each string needs at
                    // least nine parts. A string whose part 1 is not a number is passed on
                    // unchanged.
                    string[] geo = geometries[i].Split(new[] { '|' });

                    int geoPageId;
                    bool isValid = int.TryParse(geo[1], out geoPageId);

                    if (isValid)
                    {
                        // Validation: if the results are in the current range or not
                        if (!currentPage.IsInRange(geoPageId))
                        {
                            string toolTipText = geo[6] + string.Format("\n(Seite {0})", geoPageId + 1);
                            // A hit on another page keeps its identity and tooltip but gets page 0
                            // and zeros for parts 2 to 5. The tooltip gains the one-based page, so
                            // index 6 shows as "(Seite 7)".
                            var invisibleGeometry = geo[0] + "|0|0|0|0|0|" + toolTipText + "|" + geo[7] + "|" + geo[8];

                            geometries[i] = invisibleGeometry;
                        }
                        else
                        {
                            // Container indexes are shifted to document-local ones. For example,
                            // with the document spanning container pages 4 to 8, a hit on page 6
                            // moves to page 2.
                            int correctedPage = geoPageId - currentPage.Start;
                            var newValue = geo[0] + "|" + correctedPage + "|" + geo[2] + "|" + geo[3] + "|" + geo[4] + "|" + geo[5] + "|" + geo[6] + "|" + geo[7] + "|" + geo[8];

                            geometries[i] = newValue;
                        }
                    }
                }

                // If the geometry list is valid, start highlighting
                if (geometries.Count > 0)
                {
                    // Anything left in the list, including zeroed hits from other pages, is handed
                    // to the viewer. Only an empty list resets the highlights.
                    DocTrayViewerManager.HighlightAreas(geometries);
                }
                else
                {
                    DocTrayViewerManager.ResetHighlighting();
                }
            }
        }

        /// <summary>
        /// Adds up page counts in container order until it reaches this document. For example, with
        /// counts 3, 0 and 5 and the target third, the ranges are 0–2, 3–3 and 4–8, so 4–8 is
        /// returned.
        /// </summary>
        private Range GetCurrentPage(ITrayDocument document)
        {
            // Get current page
            int last = 0;
            // A fresh Range is 0 to 0, which is what the early return for a missing document
            // collection gives.
            Range currentPage = new Range();

            // If the document is not within a bundle / document container, we're back at the first page
            if (document.Container == null)
            {
                // A document outside a container is 0 to PageCount - 1; a three-page document
                // gives 0 to 2.
                currentPage.End = document.PageCount - 1; // compensate for non-zero-based-indexing
                return currentPage;
            }

            ITrayDocumentCollection documentCollection = document.Container.Documents;
            if (documentCollection == null) 
            {
                return currentPage;
            }

            // Add all the documents except the current to get the right start index
            for (int i = 0; i < documentCollection.Count; i++)
            {
                // The start is the running total before this document is added.
                currentPage.Start = last;

                if (documentCollection[i].PageCount > 0)
                {
                    last += documentCollection[i].PageCount;
                }
                else 
                {
                    // A document reporting zero pages still takes up one index, so later documents
                    // shift by one.
                    last++; // sometimes the PageCount is 0, which would result in an exception
                }

                // The end is the last index covered so far, inclusive.
                currentPage.End = last - 1; // compensate for non-zero-based-indexing

                // Set page col for taregt document
                if (documentCollection[i].Id == document.Id)
                {
                    // Documents are matched by Id, not by reference.
                    return currentPage;
                }
            }

            // If the document is not in the collection, the range of the last document that was
            // counted is returned.
            return currentPage;
        }

        /// <summary>
        /// Class whose instances can tell whether a number is within their range.
        /// </summary>
        private class Range
        {
            /// <summary>
            /// Start of the range (inclusive).
            /// </summary>
            public int Start { get; set; }

            /// <summary>
            /// End of the range (inclusive).
            /// </summary>
            public int End { get; set; }

            /// <summary>
            /// Returns whether the given number is in range.
            /// </summary>
            public bool IsInRange(int number)
            {
                // Both bounds are inclusive, so a one-page range 3 to 3 contains 3.
                return Start <= number && number <= End;
            }
        }
        #endregion
    }
}
