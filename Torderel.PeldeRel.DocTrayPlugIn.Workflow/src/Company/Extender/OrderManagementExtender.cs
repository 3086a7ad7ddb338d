/*
 * Supplies the company indexing form with two lists for the currently selected company, operations
 * and projects, and one chosen number from each. Both lists are filled lazily on first read and
 * reloaded together whenever the shared company presentation reports a new SelectedCompany. A
 * choice that its reloaded list no longer contains is cleared. The host drives the index data
 * cycle: CreateNewIndexData resets both choices, StoreIndexData and RestoreIndexData move them
 * through a key/value dictionary, and GetArchiveData passes on the operation number as VORGANG_NR
 * and the chosen project's ID as PROJEKT_GUID. The part is visible and active only when the
 * configured order management system equals "AW".
 */
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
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
    [IndexMaskExtender(typeof(OrderManagementExtender), 4)]
    public sealed class OrderManagementExtender : ExtenderBase, IOrderManagementExtender
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderManagementExtender"/> class.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        /// <param name="companyMaskPresentation">The company mask presentation.</param>
        public OrderManagementExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workItem))
            {
                // Each SelectedCompany change then reloads Operations and Projects, in that order,
                // and may clear either selection.
                CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
            }
        }
        #endregion

        #region public properties

        /// <summary>
        /// Stays null until Operations is first read; the getter then creates and fills it.
        /// </summary>
        private BindingList<IDmsBaseField> operations;

        public BindingList<IDmsBaseField> Operations
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    if (this.operations == null)
                    {
                        // The new list is stored before refreshing because RefreshOperations reads
                        // Operations again; if the field were still null, that read would re-enter
                        // this branch without end.
                        this.operations = new BindingList<IDmsBaseField>();
                        RefreshOperations();
                    }

                    trace.SetMethodReturnValue(this.operations);
                    return this.operations;
                }
            }

            set
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    // This is a reference comparison, so assigning the same list instance raises
                    // no notification.
                    if (this.operations != value)
                    {
                        this.operations = value;
                        FirePropertyChanged("Operations");
                    }
                }
            }
        }

        /// <summary>
        /// Number of the chosen operation, or null when nothing is chosen; GetArchiveData writes it
        /// unchanged as VORGANG_NR.
        /// </summary>
        private string selectedOperation;

        public string SelectedOperation
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    trace.SetMethodReturnValue(this.selectedOperation);
                    return this.selectedOperation;
                }
            }

            set
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    // This is an ordinal string comparison, so assigning an unchanged value stays
                    // silent.
                    if (this.selectedOperation != value)
                    {
                        this.selectedOperation = value;
                        FirePropertyChanged("SelectedOperation");
                    }
                }
            }
        }

        /// <summary>
        /// Stays null until Projects is first read; a call to GetArchiveData with a chosen project
        /// can also trigger that first load.
        /// </summary>
        private BindingList<IDmsBaseField> projects;

        public BindingList<IDmsBaseField> Projects
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    if (this.projects == null)
                    {
                        // The order is the same as for Operations: RefreshProjects reads Projects,
                        // so the field must be set first.
                        this.projects = new BindingList<IDmsBaseField>();
                        RefreshProjects();
                    }

                    trace.SetMethodReturnValue(this.projects);
                    return this.projects;
                }
            }

            set
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (this.projects != value)
                    {
                        this.projects = value;
                        FirePropertyChanged("Projects");
                    }
                }
            }
        }

        /// <summary>
        /// Number of the chosen project, or null. Unlike the operation, this number is not
        /// archived; GetArchiveData archives the ID of the matching entry in Projects instead.
        /// </summary>
        private string selectedProject;

        public string SelectedProject
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    trace.SetMethodReturnValue(this.selectedProject);
                    return this.selectedProject;
                }
            }

            set
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (this.selectedProject != value)
                    {
                        this.selectedProject = value;
                        FirePropertyChanged("SelectedProject");
                    }
                }
            }
        }

        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Both lists follow the company; other property changes of the presentation are
                // ignored.
                case "SelectedCompany":
                    this.RefreshOperations();
                    this.RefreshProjects();
                    break;
            }
        }

        #endregion

        #region IExtender

        public string Key
        {
            get
            {
                return "ProgramPart.CompanyOrderManagement";
            }
        }

        public Type SmartPartType
        {
            get
            {
                return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.OrderManagementView");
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
                return "6B8AFEDF-E3AF-4E85-B4B5-ABBB63907843";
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
                // Both choices are reset through their properties so bound views are notified; the
                // loaded lists are kept.
                SelectedOperation = null;
                SelectedProject = null;
            }
        }

        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // Both keys are always written, with null values when nothing is chosen;
                // RestoreIndexData skips such values.
                return new Dictionary<string, string>
                {
                    { "OrderManagementView.Operation", SelectedOperation },
                    { "OrderManagementView.Project", SelectedProject }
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
                // Each key is handled on its own: a missing or empty entry leaves that choice as
                // it is, and unknown keys are ignored. Example: Operation "V-1" with an empty
                // Project sets SelectedOperation to "V-1" and keeps SelectedProject. Restored
                // values are not checked against the lists.
                foreach (string key in indexData.Keys)
                {
                    switch (key)
                    {
                        case "OrderManagementView.Operation":
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                this.SelectedOperation = indexData[key];
                            }
                            break;

                        case "OrderManagementView.Project":
                            if (!string.IsNullOrEmpty(indexData[key]))
                            {
                                this.SelectedProject = indexData[key];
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

                // Only null is filtered here, so an empty number would still be written as
                // VORGANG_NR.
                if (this.SelectedOperation != null)
                {
                    dict.Add("VORGANG_NR", this.SelectedOperation);
                }

                if (this.SelectedProject != null)
                {
                    // Turns the chosen number into the ID of the first entry with that Number.
                    // Example: SelectedProject "P7" with an entry whose Number is "P7" and ID is
                    // "x" writes PROJEKT_GUID "x"; if no entry has Number "P7", PROJEKT_GUID is
                    // left out.
                    IDmsBaseField project = this.Projects.FirstOrDefault(p => p.Number == this.SelectedProject);
                    if (project != null)
                    {
                        dict.Add("PROJEKT_GUID", project.ID);
                    }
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
            // Nothing is written here; the choices leave this part only through StoreIndexData and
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
                    visible = CompanyConfigurationManager.ActiveOrderManagementSystem == "AW";
                    FirePropertyChanged("Visible");
                }
                return this.visible.GetValueOrDefault();
            }
            set
            {
            }
        }


        private void RefreshProjects()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Reads the projects for the company selected in the shared presentation and
                // passes them, with the bound Projects list, to RefreshMultiSelectField; the list
                // instance is not replaced here.
                IList<IDmsBaseField> dmsBaseFields = DmsDataAccess.ReadProjekt(this.CompanyMaskPresentation.SelectedCompany);
                CompanyLookUpTableManager.RefreshMultiSelectField(this.Projects, dmsBaseFields);

                // A project choice that no new entry carries as Number is cleared. On an empty
                // list All is true, so any non-null choice is cleared. After this step, the lookup
                // in GetArchiveData only misses for values set later, such as by RestoreIndexData.
                if (this.Projects.All(r => r.Number != SelectedProject)
                    && SelectedProject != null)
                {
                    SelectedProject = null;
                }
            }
        }

        private void RefreshOperations()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                // Follows the same pattern as RefreshProjects: it reads the operations for the
                // selected company and merges them into the bound list.
                IList<IDmsBaseField> dmsBaseFields = DmsDataAccess.ReadVorgang(this.CompanyMaskPresentation.SelectedCompany);
                CompanyLookUpTableManager.RefreshMultiSelectField(this.Operations, dmsBaseFields);

                // Example: SelectedOperation "V-1" against new Numbers "V-2" and "V-3" becomes
                // null, and the property raises PropertyChanged for the view.
                if (this.Operations.All(r => r.Number != SelectedOperation)
                    && SelectedOperation != null)
                {
                    SelectedOperation = null;
                }
            }
        }

        #endregion
    }
}
