/*
 * Supplies the company indexing form with a list of order files for the currently selected company
 * and one chosen order file number. The list is filled lazily on first read and reloaded whenever
 * the shared company presentation reports a new SelectedCompany. A choice that the reloaded list
 * no longer contains is cleared. The host drives the index data cycle: CreateNewIndexData resets
 * the choice, StoreIndexData and RestoreIndexData move it through a key/value dictionary, and
 * GetArchiveData passes it on as the AUFTRAG_NR field. The part is visible and active only when
 * the configured order management system equals "AB".
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;


namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    /// <summary>
    /// Registered with the index mask as an extender of its own type; it shares the
    /// CompanyMaskPresentation with the form and reads the selected company from it.
    /// </summary>
    [IndexMaskExtender(typeof(OrderProcessingExtender), 5)]
    public sealed class OrderProcessingExtender : ExtenderBase, IOrderProcessingExtender
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderProcessingExtender"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="companyMaskPresentation">The company mask presentation.</param>
        public OrderProcessingExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workItem))
            {
                // Subscribing here ties the list to the company choice: each SelectedCompany
                // change reloads OrderFiles and may clear SelectedOrderFile.
                CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
            }
        }

        #endregion

        #region public properties

        /// <summary>
        /// Stays null until OrderFiles is first read; the getter then creates and fills it.
        /// </summary>
        private BindingList<IDmsBaseField> orderFiles;

        public BindingList<IDmsBaseField> OrderFiles
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    if (this.orderFiles == null)
                    {
                        // The new list is stored before refreshing because RefreshOrderFiles reads
                        // OrderFiles again; if the field were still null, that read would re-enter
                        // this branch without end.
                        this.orderFiles = new BindingList<IDmsBaseField>();
                        RefreshOrderFiles();
                    }

                    trace.SetMethodReturnValue(this.orderFiles);
                    return this.orderFiles;
                }
            }

            set
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    // This is a reference comparison, so assigning the same list instance raises
                    // no notification.
                    if (this.orderFiles != value)
                    {
                        this.orderFiles = value;
                        FirePropertyChanged("OrderFiles");
                    }
                }
            }
        }

        /// <summary>
        /// Holds the Number of the chosen entry in OrderFiles, or null when nothing is chosen;
        /// RestoreIndexData may set a value that is not in the list.
        /// </summary>
        private string selectedOrderFile;

        public string SelectedOrderFile
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    trace.SetMethodReturnValue(this.selectedOrderFile);
                    return this.selectedOrderFile;
                }
            }

            set
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    // This is an ordinal string comparison, so assigning an unchanged value stays
                    // silent.
                    if (this.selectedOrderFile != value)
                    {
                        this.selectedOrderFile = value;
                        FirePropertyChanged("SelectedOrderFile");
                    }
                }
            }
        }
        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedCompany":
                    this.RefreshOrderFiles();
                    break;
            }
        }

        #endregion

        #region IExtender

        public string Key
        {
            get
            {
                return "ProgramPart.CompanyOrderProcessing";
            }
        }

        public Type SmartPartType
        {
            get
            {
                return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderProcessingView");
            }
        }

        #endregion

        #region IIndexMaskPresentationExtender

        public string MaskConfigurationKey
        {
            get
            {
                // Fixed key that Validate passes along with Key to find this part's mask
                // configuration.
                return "0A95A4A2-836C-4137-9982-43B6CFF40337";
            }

            set
            {
            }
        }

        public bool SetValueByRule(string property, object value)
        {
            throw new NotSupportedException();
        }

        public void CreateNewIndexData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // The choice is reset through the property so bound views are notified; OrderFiles
                // stays loaded for the current company.
                this.SelectedOrderFile = null;
            }
        }

        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // The value may be null; RestoreIndexData skips null or empty values, so such an
                // entry restores nothing.
                return new Dictionary<string, string>
                {
                    { "OrderProcessingView.OrderFile", SelectedOrderFile }
                };
            }
        }

        public void PrepareRestoreIndexData()
        {
        }

        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, indexData))
            {
                // Unknown keys are ignored, and a missing or empty entry leaves the current
                // selection as it is. Example: {"OrderProcessingView.OrderFile": "4711"} sets
                // SelectedOrderFile to "4711" without checking OrderFiles.
                foreach (string key in indexData.Keys)
                {
                    switch (key)
                    {
                        case "OrderProcessingView.OrderFile":
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                this.SelectedOrderFile = indexData[key];
                            }
                            break;
                    }
                }
            }
        }

        public void FinishRestoreIndexData()
        {
        }

        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                var dict = new Dictionary<string, string>();

                // Only null is filtered here, so an empty string would still be written as
                // AUFTRAG_NR.
                if (this.SelectedOrderFile != null)
                {
                    dict.Add("AUFTRAG_NR", this.SelectedOrderFile.ToString());
                }

                return dict;
            }
        }

        public IValidationResultCollection Validate()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // Delegates to the base validation with this part's keys;
                // ConfirmConfigurationValue is the callback and leaves each configured value
                // unchanged. The view id comes from ContractsExtender.
                IValidationResultCollection resultCollection = this.Validate(this.Key, MaskConfigurationKey, this.ConfirmConfigurationValue, ContractsExtender.SmartPartViewId);

                return resultCollection;
            }
        }

        public bool Save(Guid documentGuid)
        {
            // Nothing is written here; the choice leaves this part only through StoreIndexData and
            // GetArchiveData.
            return true;
        }

        public void DetermineConfigurationAndVisibility()
        {
            throw new NotSupportedException();
        }

        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            return preferredValue;
        }

        public bool ConfirmMessageDisplay(IMessageObject messageObject)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region IExtenderBase

        public bool CanExtend(object extendee, IExtenderContext extenderContext)
        {
            return true;
        }

        public bool IsActive
        {
            get
            {
                // Activity follows the same cached decision as visibility.
                return Visible;
            }
            set
            {
            }
        }

        /// <summary>
        /// Caches the visibility decision; null means it has not been computed yet.
        /// </summary>
        private bool? visible;

        public override bool Visible
        {
            get
            {
                if (!this.visible.HasValue)
                {
                    // This is read once, on first access, so a later change of
                    // ActiveOrderManagementSystem is not picked up by this instance.
                    visible = CompanyConfigurationManager.ActiveOrderManagementSystem == "AB";
                    FirePropertyChanged("Visible");
                }
                return this.visible.GetValueOrDefault();
            }
            set
            {
            }
        }

        private void RefreshOrderFiles()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Reads the entries for the company selected in the shared presentation and passes
                // them, with the bound OrderFiles list, to RefreshMultiSelectField; the list
                // instance is not replaced here.
                IList<IDmsBaseField> dmsBaseFields = DmsDataAccess.ReadAuftragsakte(this.CompanyMaskPresentation.SelectedCompany);
                CompanyLookUpTableManager.RefreshMultiSelectField(this.OrderFiles, dmsBaseFields);

                // A choice that no new entry carries as Number is cleared. Example: "4711" against
                // new Numbers "4712" and "4713" becomes null. On an empty list All is true, so any
                // non-null choice is cleared.
                if (this.OrderFiles.All(r => r.Number != SelectedOrderFile) 
                    && SelectedOrderFile != null)
                {
                    SelectedOrderFile = null;                    
                }
            }
        }

        #endregion
    }
}
