/*
 * Gives input-form extenders lazy, cached access to shared services, a change-notifying Visible
 * flag, and a mandatory-field check. Each service accessor resolves its service from the work
 * item's service collection on first use and keeps it in a private field, so every later call
 * returns the same instance. The Visible setter raises PropertyChanged only when the value
 * actually changes. Validate asks the mask configuration manager which controls are mandatory for
 * a mask part and configuration key, then gathers the results of validating each of them into one
 * collection.
 */
using System.ComponentModel;
using System.Linq;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    /// <summary>
    /// Extends a work place to enrich it with functionalities.
    /// </summary>
    public class ExtenderBase
    {
        #region Field

        /// <summary>Item of the work task.</summary>
        protected readonly UIWorkItem workItem;

        /// <summary>Provides access to the type catalog.</summary>
        private ITypeCatalog typeCatalog;

        /// <summary>Provides access to the validation manager.</summary>
        private IValidationManager validationManager;

        /// <summary>Provides access to the saperion services.</summary>
        private ISaperionAccessController saperionAccessController;

        /// <summary>Provides access to the mask configuration manager service.</summary>
        private IMaskConfigurationManager maskConfigurationManager;

        /// <summary>Provides access to the company configuration manager service.</summary>
        private ICompanyConfigurationManager companyConfigurationManager;

        /// <summary>Provides access to the employee data access service.</summary>
        private IEmployeeDataAccess employeeDataAccess;

        /// <summary>True, if the extender is visible.</summary>
        private bool visible;

        /// <summary>Provides access to the dms data access service.</summary>
        private IDmsDataAccess dmsDataAccess;

        /// <summary>Provides access to the DocTray automation manager service.</summary>
        private IDocTrayAutomationManager docTrayAutomationManager;

        /// <summary>Provides access to the DocTray viewer manager service.</summary>
        private IDocTrayViewerManager docTrayViewerManager;

        /// <summary>Provides access to the pea manager service.</summary>
        private IPeaManager peaManager;

        /// <summary>Provides access to the company look up table service.</summary>
        private ICompanyLookUpTableManager companyLookUpTableManager;

        #endregion

        #region Accessor

        /// <summary>Gets the TypeCatalog</summary>
        protected ITypeCatalog TypeCatalog
        {
            get
            {
                // The ?? assignment stores the first lookup result, so the service collection is
                // searched once; if the lookup returns null the field stays null and the next read
                // searches again. This lookup passes true to Get, unlike the traced accessors
                // below.
                return this.typeCatalog ?? (this.typeCatalog = this.workItem.Services.Get<ITypeCatalog>(true));
            }
        }

        /// <summary>Gets the validation manager service.</summary>
        protected IValidationManager ValidationManager
        {
            get
            {
                // Opens a verbose trace scope that the using block disposes after the return value
                // has been recorded.
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    // Resolves and caches in one expression: a cached instance is returned as is,
                    // otherwise the fetched one is stored and returned.
                    IValidationManager returnValue = this.validationManager ?? (this.validationManager = this.workItem.Services.Get<IValidationManager>());
                    // Records the service that was handed out, so the trace shows whether a null
                    // came back.
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>Gets the dms data access service.</summary>
        protected IDmsDataAccess DmsDataAccess
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IDmsDataAccess returnValue = this.dmsDataAccess ?? (this.dmsDataAccess = this.workItem.Services.Get<IDmsDataAccess>());
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>Gets the company look up table service.</summary>
        protected ICompanyLookUpTableManager CompanyLookUpTableManager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    ICompanyLookUpTableManager returnValue = this.companyLookUpTableManager ?? (this.companyLookUpTableManager = this.workItem.Services.Get<ICompanyLookUpTableManager>());
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>Gets the saperion service.</summary>
        internal ISaperionAccessController SaperionAccessController
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    ISaperionAccessController returnValue = this.saperionAccessController ?? (this.saperionAccessController = this.workItem.Services.Get<ISaperionAccessController>());
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>Gets the employee data access service</summary>
        protected IEmployeeDataAccess EmployeeDataAccess
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IEmployeeDataAccess returnValue = this.employeeDataAccess ?? (this.employeeDataAccess = this.workItem.Services.Get<IEmployeeDataAccess>());
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Untraced, like TypeCatalog, and passes true to Get; it has no summary, and nothing in
        /// this class reads it.
        /// </summary>
        protected ICompanyConfigurationManager CompanyConfigurationManager
        {
            get
            {
                return this.companyConfigurationManager ?? (this.companyConfigurationManager = this.workItem.Services.Get<ICompanyConfigurationManager>(true));
            }
        }

        /// <summary>Gets the mask configuration manager service.</summary>
        internal IMaskConfigurationManager MaskConfigurationManager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IMaskConfigurationManager returnValue = this.maskConfigurationManager ?? (this.maskConfigurationManager = this.workItem.Services.Get<IMaskConfigurationManager>());
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>Gets the DocTray automation manager service.</summary>
        protected IDocTrayAutomationManager DocTrayAutomationManager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IDocTrayAutomationManager returnValue = this.docTrayAutomationManager ?? (this.docTrayAutomationManager = this.workItem.Services.Get<IDocTrayAutomationManager>());
                    Tracer.SetMethodReturnValue(trace, returnValue);
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Untraced lazy accessor with the same caching rule as the ones above, also passing true
        /// to Get.
        /// </summary>
        protected IDocTrayViewerManager DocTrayViewerManager
        {
            get
            {
                return this.docTrayViewerManager ?? (this.docTrayViewerManager = this.workItem.Services.Get<IDocTrayViewerManager>(true));
            }
        }

        /// <summary>Gets the pea manager service.</summary>
        protected IPeaManager PeaManager
        {
            get
            {
                // Cached after the first non-null lookup, like the other services.
                return this.peaManager ?? (this.peaManager = this.workItem.Services.Get<IPeaManager>(true));
            }
        }

        /// <summary>Gets or sets the company mask presentation.</summary>
        protected CompanyMaskPresentation CompanyMaskPresentation { get; set; }

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ExtenderBase" /> class.</summary>
        /// <param name="workItem">The UI work item.</param>
        /// <param name="companyMaskPresentation">The company mask presentation.</param>
        public ExtenderBase(UIWorkItem workItem, CompanyMaskPresentation companyMaskPresentation)
        {
            // The constructor does no null check; a null work item surfaces only later, as a
            // NullReferenceException on the first service access.
            this.workItem = workItem;
            this.CompanyMaskPresentation = companyMaskPresentation;
        }

        #endregion

        #region IExtender Content

        /// <summary>The property changed event handler.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Fires the property changed.</summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void FirePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a listener that unsubscribes between the
            // null check and the call cannot leave a null delegate to be invoked.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // Listeners run synchronously on the caller's thread, before FirePropertyChanged
                // returns.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>Gets or sets a value indicating whether the extender changes the visibility of its view.</summary>
        public virtual bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                // Writing the current value again is ignored, so setting true twice in a row
                // raises exactly one Visible notification.
                if (value != this.visible)
                {
                    // The field is updated before the event fires, so a handler that reads Visible
                    // already sees the new value.
                    this.visible = value;
                    this.FirePropertyChanged("Visible");
                }
            }
        }

        #endregion

        #region Validation Service

        /// <summary>
        /// Validates all necessary preconditions.
        /// </summary>
        /// <param name="maskPart">The mask part.</param>
        /// <param name="configurationKey">The configuration key.</param>
        /// <param name="confirmConfigurationValue">The confirm configuration value.</param>
        /// <param name="validationRuleset">The validation ruleset.</param>
        /// <returns>The validation results.</returns>
        protected IValidationResultCollection Validate(string maskPart, string configurationKey, ConfirmConfigurationValue confirmConfigurationValue, string validationRuleset)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // A fresh collection is made on every call, so results from earlier validations
                // never leak into this one.
                IValidationResultCollection validationResults = this.ValidationManager.CreateNewValidationResultCollection();
                // When no configuration exists for the mask part and key, the whole check is
                // skipped and the empty collection from above is returned.
                var configuration = this.MaskConfigurationManager.GetConfiguration(maskPart, configurationKey);
                if (configuration != null)
                {
                    // The confirm value is passed through to pick which controls count as
                    // mandatory for the current confirmation state.
                    var mandatoryList = this.MaskConfigurationManager.GetMandatoryControls(configuration, confirmConfigurationValue);
                    foreach (var mandatoryItem in mandatoryList)
                    {
                        this.ValidationManager.Validate(this, new ValidationParameters(mandatoryItem));
                    }

                    // Keeps only mandatory items that have a ruleset under the given validation
                    // ruleset, validates each one, and flattens the per-item result collections
                    // into one list. For example, with mandatory items A, B and C and rulesets
                    // only for A and C, B is left out; if A yields two results and C none, the
                    // collection ends with two entries.
                    validationResults.AddRange(
                        mandatoryList.Where(mandatoryItem => this.ValidationManager.ValidationInformation[validationRuleset].Rulesets.ContainsKey(mandatoryItem))
                                     .Select(mandatoryItem => this.ValidationManager.Validate(this, new ValidationParameters(mandatoryItem)))
                                     .SelectMany(mandatoryValidationResults => mandatoryValidationResults, (mandatoryValidationResults, result) => result)
                                     .ToList());
                }

                // An empty collection means either that there was no configuration or that no
                // filtered mandatory control produced a result; the caller cannot tell these two
                // cases apart.
                return validationResults;
            }
        }

        #endregion

        public void DetermineConfigurationAndVisibility()
        {
            throw new System.NotSupportedException();
        }

        public bool ConfirmMessageDisplay(Torderel.Framework.Messages.IMessageObject messageObject)
        {
            throw new System.NotSupportedException();
        }
    }
}
