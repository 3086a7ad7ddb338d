/*
 * Backs the company index mask: it holds the chosen company, business partner and type, dates and
 * users, and turns them into serialized index data and into archive fields for filing. Extenders
 * from the type catalog are attached at construction and take part in every step. They are reset
 * with the mask, add their own items when data is stored, read the same dictionary on restore and
 * add archive fields. Setting the company, or moving the folder to the invoice location, runs the
 * automation extenders; their changes reach the mask by storing and then restoring the index data.
 * RestoreIndexData raises suspendWhileCopyingIndexData so the setters it drives do not start
 * automation again. A recognised electronic invoice can pick the company and partner, fill
 * accounting fields and highlight values in the viewer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Zugferd;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender;
using PeldeRel.Dokumentekorb.Data;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Utility;
using Torderel.Framework.WorkItemModel;
using Torderel.ZUGFeRD.Interface.BusinessObjects;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company
{
    /// <summary>
    /// Presentation der Indexmaske für Unternehmensdokumente.
    /// </summary>
    public class CompanyMaskPresentation : PresentationBase, ICompanyMaskPresentation, IExtendable, INotifyPropertyChanged
    {
        #region Member

        /// <summary>
        /// Service references are resolved from the work item on first use through the matching
        /// private properties and then kept in these fields.
        /// </summary>
        private ICompanyConfigurationManager companyConfigurationManager;
        private IDmsBaDataAccess dmsBaDataAccess;
        private IZugferdManager zugferdManager;
        private ITokenReplacer tokenReplacer;
        private IWorkItemManager workItemManager;
        /// <summary>
        /// Companies and users are read once, on first access of their properties, and never
        /// reloaded afterwards.
        /// </summary>
        private IList<IMandant> companies;
        private BindingList<IBusinessPartnerType> businessPartnerTypes;
        /// <summary>
        /// Partner list shown to the user; RefreshBusinessPartners replaces this instance rather
        /// than refilling it whenever it can build a list.
        /// </summary>
        private BindingList<IDmsBaseField> businessPartners;
        private IList<IBenutzer> dmsUsers;
        /// <summary>
        /// Selections hold keys as strings: the company holds IMandant.Number, the partner holds
        /// IDmsBaseField.ID and the responsible user holds IBenutzer.ID.
        /// </summary>
        private string selectedCompany;
        private bool isCompanySelected;
        private string selectedBusinessPartnerType;
        private string selectedBusinessPartner;
        private string selectedDmsUser;
        /// <summary>
        /// Cached results of token replacement for the invoice area and folder; null means not
        /// resolved yet.
        /// </summary>
        private string invoiceArea;
        private string invoiceFolder;
        /// <summary>
        /// Partner cache keyed by company number and then by partner type ID, filled by
        /// AddBusinessPartnersForCompany at most once per company and never cleared.
        /// </summary>
        private Dictionary<string, IDictionary<string, IList<IDmsBaseField>>> businessPartnerDictionary;
        /// <summary>
        /// Null means no date; StoreIndexData writes a null date as DateTime.MinValue text.
        /// </summary>
        private DateTime? documentInboundDate;
        private DateTime? documentOutboundDate;
        private string selectedFilingConfiguration;

        /// <summary>
        /// Only registered types whose simple Type.Name appears here and which implement
        /// IIndexMaskPresentationExtender become presentation extenders; validator and automation
        /// extenders are not filtered by this list.
        /// </summary>
        private string[] extenderWhiteList =
        {
            "AccountingExtender",
            "ControlProcessExtender",
            "PersonnelExtender",
            "ContractsExtender",
            "ProductsExtender",
            "OrderRecordsExtender",
            "OrderManagementExtender",
            "OrderProcessingExtender",
            "CustomFieldsExtender"
        };

        /// <summary>
        /// Keys of presentation extenders that are currently visible, kept in step by
        /// ExtenderPropertyChanged.
        /// </summary>
        private List<string> visibleExtenders = new List<string>();
        /// <summary>
        /// The reference never changes and the list is only changed in place, so anyone holding
        /// SelectedNoticeUsers always sees the current contents.
        /// </summary>
        private readonly List<string> selectedNoticeUsers = new List<string>();

        #endregion

        #region Ctor

        /// <summary>
        /// Collects extenders from the work item's type catalog and attaches them in three groups.
        /// The property-changed handler is wired first so that later changes of area, folder and
        /// register update the filing plan.
        /// </summary>
        public CompanyMaskPresentation([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workItem))
            {
                PropertyChanged += CompanyMaskPresentation_PropertyChanged;

                var typeCatalog = workItem.Services.Get<ITypeCatalog>();

                Tracer.Information(Namespace.TraceCategory, "Es werden {0} Extender gesucht:", extenderWhiteList.Length);
                foreach (string extenderName in extenderWhiteList)
                {
                    Tracer.Information(Namespace.TraceCategory, "{0}", extenderName);
                }

                // Presentation extenders are sorted ascending by the Priority of their
                // IndexMaskExtenderAttribute; First throws InvalidOperationException for a
                // whitelisted type without that attribute, so every such type needs it.
                IList<Type> indexMaskExtenderTypes = typeCatalog.GetRegisteredTypes()
                    .Where(t => extenderWhiteList.Contains(t.Name) && t.GetInterfaces().Contains(typeof(IIndexMaskPresentationExtender)))
                    .OrderBy(t => t.GetCustomAttributes(typeof(IndexMaskExtenderAttribute), false).Cast<IndexMaskExtenderAttribute>().First().Priority)
                    .ToList();

                // Validator and automation extenders come from the whole catalog in catalog order,
                // without the whitelist.
                IList<Type> validatorExtenderTypes = typeCatalog.GetRegisteredTypes()
                    .Where(t => t.GetInterfaces().Contains(typeof(ICustomIndexDataValidatorExtender)))
                    .ToList();

                IList<Type> automationExtenderTypes = typeCatalog.GetRegisteredTypes()
                    .Where(t => t.GetInterfaces().Contains(typeof(IIndexMaskAutomationExtender)))
                    .ToList();

                // Without any presentation extender the constructor stops here: the presentation
                // is not registered, and validator and automation extenders are not attached
                // either, so DoAutomation later finds no extenders and returns early.
                if (indexMaskExtenderTypes.Count <= 0)
                {
                    return;
                }

                // Registration under both the class and its interface with one locator key happens
                // before AddNew builds any extender, so this instance is already in the work
                // item's items while they are created.
                workItem.Items.RegisterDependency(typeof(CompanyMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation", this);
                workItem.Items.RegisterDependency(typeof(ICompanyMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation", this);

                // OfType<IExtender> silently drops created objects that do not implement
                // IExtender; a whitelisted type that also implements a validator or automation
                // interface is created once for each group it matches.
                foreach (IExtender extender in indexMaskExtenderTypes.Select(indexMaskExtender => workItem.Items.AddNew(indexMaskExtender)).OfType<IExtender>())
                {
                    AddExtender(extender);
                }

                foreach (IExtender extender in validatorExtenderTypes.Select(indexMaskExtender => workItem.Items.AddNew(indexMaskExtender)).OfType<IExtender>())
                {
                    AddExtender(extender);
                }

                foreach (IExtender extender in automationExtenderTypes.Select(automationExtender => workItem.Items.AddNew(automationExtender)).OfType<IExtender>())
                {
                    AddExtender(extender);
                }
            }
        }

        #endregion

        #region Services

        private ICompanyConfigurationManager CompanyConfigurationManager
        {
            get
            {
                return companyConfigurationManager ?? (companyConfigurationManager = workItem.Services.Get<ICompanyConfigurationManager>(true));
            }
        }

        /// <summary>
        /// If Get returns null, the ?? leaves the field null, so the lookup repeats on the next
        /// access; the same holds for ZugferdManager.
        /// </summary>
        private IDmsBaDataAccess DmsBaDataAccess
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IDmsBaDataAccess result = dmsBaDataAccess ?? (dmsBaDataAccess = workItem.Services.Get<IDmsBaDataAccess>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        private IZugferdManager ZugferdManager
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IZugferdManager result = zugferdManager ?? (zugferdManager = workItem.Services.Get<IZugferdManager>());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        private ITokenReplacer TokenReplacer
        {
            get
            {
                return tokenReplacer ?? (tokenReplacer = workItem.Services.Get<ITokenReplacer>(true));
            }
        }

        private IWorkItemManager WorkItemManager
        {
            get
            {
                return workItemManager ?? (workItemManager = workItem.Services.Get<IWorkItemManager>(true));
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Resolves the invoice area token once; a null replacement result is not cached and is
        /// looked up again on the next access.
        /// </summary>
        private string InvoiceArea
        {
            get
            {
                if (invoiceArea == null)
                {
                    invoiceArea = TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceArea}", null);
                }
                return invoiceArea;
            }
        }

        private string InvoiceFolder
        {
            get
            {
                if (invoiceFolder == null)
                {
                    invoiceFolder = TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceFolder}", null);
                }
                return invoiceFolder;
            }
        }

        /// <summary>
        /// Created empty on first access; AddBusinessPartnersForCompany fills it company by
        /// company.
        /// </summary>
        internal Dictionary<string, IDictionary<string, IList<IDmsBaseField>>> BusinessPartnerDictionary
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    if (businessPartnerDictionary == null)
                    {
                        businessPartnerDictionary = new Dictionary<string, IDictionary<string, IList<IDmsBaseField>>>();
                    }
                    Tracer.SetMethodReturnValue(trace, businessPartnerDictionary);
                    return businessPartnerDictionary;
                }
            }
        }

        /// <summary>
        /// Read once from DmsDataAccess; CreateNewIndexData uses the count to preselect a company
        /// when there is exactly one.
        /// </summary>
        public IList<IMandant> Companies
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IList<IMandant> result = companies ?? (companies = DmsDataAccess.ReadAlleMandanten());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Raises the change only on a real change; the SelectedCompany setter keeps it equal to
        /// whether a non-blank company is chosen.
        /// </summary>
        public bool IsCompanySelected
        {
            get
            {
                return isCompanySelected;
            }
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (isCompanySelected != value)
                    {
                        isCompanySelected = value;
                        FirePropertyChanged("IsCompanySelected");
                    }
                }
            }
        }

        public string SelectedCompany
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, selectedCompany);
                    return selectedCompany;
                }
            }
            // Changing the company invalidates everything that depends on it, in this order:
            // partner and type are cleared, the partner list is rebuilt for the new company, the
            // type is derived again, IsCompanySelected follows, and only then is the change
            // announced and automation run.
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (selectedCompany != value)
                    {
                        selectedCompany = value;
                        // The partner is cleared before the type because clearing the partner
                        // already derives the type again through RefreshBusinessPartnerType.
                        SelectedBusinessPartner = null;
                        SelectedBusinessPartnerType = null;
                        // With a blank company RefreshBusinessPartners returns at once and leaves
                        // the previous list in place.
                        RefreshBusinessPartners();
                        RefreshBusinessPartnerType();

                        using (var scope = new TraceScope(Interface.OfficeComponent.WorkflowModule.CreateNewIndexData, "Set IsCompanySelected"))
                        {
                            IsCompanySelected = !string.IsNullOrWhiteSpace(selectedCompany);
                            scope.Done();
                        }

                        using (var scope = new TraceScope(Interface.CompanyComponent.WorkflowModule.CreateNewIndexData, "Fire new Company"))
                        {
                            FirePropertyChanged("SelectedCompany");
                            // Automation is skipped for a null company and while index data is
                            // being restored or copied; RestoreIndexData is itself reached from
                            // DoAutomation, so without this check one run could start another.
                            if (selectedCompany != null && !suspendWhileCopyingIndexData)
                            {
                                DoAutomation(true);
                            }
                            scope.Done();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Built once from DmsDataAccess; its IDs decide which partner lists
        /// AddBusinessPartnersForCompany loads for a company.
        /// </summary>
        public BindingList<IBusinessPartnerType> BusinessPartnerTypes
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    if (businessPartnerTypes == null)
                    {
                        businessPartnerTypes = new BindingList<IBusinessPartnerType>();
                        IList<IBusinessPartnerType> types = DmsDataAccess.ReadBusinessPartnerTypes();
                        foreach (IBusinessPartnerType type in types)
                        {
                            businessPartnerTypes.Add(type);
                        }
                    }
                    Tracer.SetMethodReturnValue(trace, businessPartnerTypes);
                    return businessPartnerTypes;
                }
            }
        }

        public string SelectedBusinessPartnerType
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, selectedBusinessPartnerType);
                    return selectedBusinessPartnerType;
                }
            }
            // A new type narrows the partner list through RefreshBusinessPartners, which in turn
            // clears a selected partner that is not in the narrowed list.
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (selectedBusinessPartnerType != value)
                    {
                        selectedBusinessPartnerType = value;
                        RefreshBusinessPartners();
                        FirePropertyChanged("SelectedBusinessPartnerType");
                    }
                }
            }
        }

        /// <summary>
        /// The first access creates an empty list and calls RefreshBusinessPartners, which may swap
        /// in a new instance through the private setter; the field is read after the refresh, so
        /// that new instance is returned.
        /// </summary>
        public BindingList<IDmsBaseField> BusinessPartners
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    if (businessPartners == null)
                    {
                        businessPartners = new BindingList<IDmsBaseField>();
                        RefreshBusinessPartners();
                    }
                    Tracer.SetMethodReturnValue(trace, businessPartners);
                    return businessPartners;
                }
            }
            private set
            {
                businessPartners = value;
            }
        }

        public string SelectedBusinessPartner
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, selectedBusinessPartner);
                    return selectedBusinessPartner;
                }
            }
            // A new partner sets the type to the partner's Satzart. That setter rebuilds the list,
            // and if the partner is not in it RefreshBusinessPartners sets the partner back to
            // null. The inequality checks in each setter end this chain.
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (selectedBusinessPartner != value)
                    {
                        selectedBusinessPartner = value;
                        RefreshBusinessPartnerType();

                        using (var scope = new TraceScope(Interface.CompanyComponent.WorkflowModule.CreateNewIndexData, "Fire new business partner"))
                        {
                            FirePropertyChanged("SelectedBusinessPartner");
                            scope.Done();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read once; used to match notice user names and to find the responsible user for archive
        /// data.
        /// </summary>
        public IList<IBenutzer> DmsUsers
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    IList<IBenutzer> result = dmsUsers ?? (dmsUsers = DmsDataAccess.ReadBenutzer());
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
        }

        public string SelectedDmsUser
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, selectedDmsUser);
                    return selectedDmsUser;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    if (selectedDmsUser != value)
                    {
                        selectedDmsUser = value;
                        FirePropertyChanged("SelectedDmsUser");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list; callers that change it directly raise no change notification.
        /// </summary>
        public List<string> SelectedNoticeUsers
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, selectedNoticeUsers);
                    return selectedNoticeUsers;
                }
            }
        }

        /// <summary>
        /// Replaces the notice users with the given names, without matching them against DmsUsers,
        /// and notifies bindings of the joined string. A null argument makes AddRange throw after
        /// the list has already been cleared.
        /// </summary>
        public void RefreshSelectedNoticeUsers(IList<string> selectedUsers)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, selectedUsers))
            {
                SelectedNoticeUsers.Clear();
                SelectedNoticeUsers.AddRange(selectedUsers);
                FirePropertyChanged("SelectedNoticeUsersAsString");
            }
        }

        /// <summary>
        /// The getter sorts the names with the default string comparer and joins them with
        /// semicolons; for example ["b", "a"] gives "a;b", and an empty list gives an empty string.
        /// </summary>
        public string SelectedNoticeUsersAsString
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    var builder = new StringBuilder();
                    foreach (string user in SelectedNoticeUsers.OrderBy(name => name))
                    {
                        if (builder.Length > 0)
                        {
                            builder.Append(";");
                        }
                        builder.Append(user);
                    }
                    string result = builder.ToString();
                    Tracer.SetMethodReturnValue(trace, result);
                    return result;
                }
            }
            // Each semicolon-separated entry is trimmed, lowered and used as a prefix. The first
            // user in DmsUsers whose Longname starts with it, ignoring case, and who is not yet
            // selected is added by full Longname. Entries that match nobody are dropped, so
            // "ab;ab" selects two different users whose names start with "ab" when two exist.
            set
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, value))
                {
                    SelectedNoticeUsers.Clear();
                    if (!string.IsNullOrEmpty(value))
                    {
                        string[] names = value.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                        if (names.Length > 0)
                        {
                            foreach (string name in names)
                            {
                                // A whitespace-only entry trims to an empty prefix, which every
                                // long name starts with, so it selects the next user not yet
                                // selected.
                                string longname = name.Trim().ToLower();
                                IBenutzer user = DmsUsers.FirstOrDefault(b => b.Longname != null && b.Longname.ToLower().StartsWith(longname) && !SelectedNoticeUsers.Contains(b.Longname));
                                if (user != null)
                                {
                                    SelectedNoticeUsers.Add(user.Longname);
                                }
                            }
                        }
                    }
                    // Raised without checking for a change, so bound controls read back the
                    // matched full names rather than the typed prefixes.
                    FirePropertyChanged("SelectedNoticeUsersAsString");
                }
            }
        }

        public DateTime? DocumentInboundDate
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, documentInboundDate);
                    return documentInboundDate;
                }
            }
            // Unlike most setters here this one is not traced; it notifies only on a real change,
            // and the nullable comparison treats null to null as no change.
            set
            {
                if (documentInboundDate == value)
                {
                    return;
                }
                documentInboundDate = value;
                FirePropertyChanged("DocumentInboundDate");
            }
        }

        public DateTime? DocumentOutboundDate
        {
            get
            {
                using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, documentOutboundDate);
                    return documentOutboundDate;
                }
            }
            set
            {
                if (documentOutboundDate == value)
                {
                    return;
                }
                documentOutboundDate = value;
                FirePropertyChanged("DocumentOutboundDate");
            }
        }

        /// <summary>
        /// Key of this mask's form configuration; CompanyMaskPresentation_BeforeCopyIndexData
        /// passes the same key for ProgramPart.CompanyArchive.
        /// </summary>
        public override string IndexDataFormConfigurationKey
        {
            get
            {
                return "26AA060A-5AAD-4FEE-B164-00D5A198FCFB";
            }
        }

        public bool IndexDataVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns the live list kept by ExtenderPropertyChanged.
        /// </summary>
        public IList<string> VisibleExtenders
        {
            get
            {
                using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
                {
                    return visibleExtenders;
                }
            }
        }

        /// <summary>
        /// Filled by UpdateFilingPlan from the mapped area, folder and register descriptions.
        /// </summary>
        public string SelectedFilingConfiguration
        {
            get
            {
                return selectedFilingConfiguration;
            }
            set
            {
                if (selectedFilingConfiguration != value)
                {
                    selectedFilingConfiguration = value;
                    FirePropertyChanged("SelectedFilingConfiguration");
                }
            }
        }

        #endregion

        #region Index data

        /// <summary>
        /// Every configured property keeps its preferred value; this mask applies no override.
        /// </summary>
        public override bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            return preferredValue;
        }

        /// <summary>
        /// Builds serialized index data from the base items, then this mask's keys, then the pairs
        /// of every active presentation extender, in that order; RestoreIndexData reads the mask's
        /// keys back.
        /// </summary>
        public override string StoreIndexData()
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                using (var scope = new TraceScope(Interface.CompanyComponent.WorkflowModule.StoreIndexData, "Indexdaten serialisieren"))
                {
                    // The string this call returns is ignored; the items below are appended to
                    // storedIndexData afterwards and the whole set is serialized again.
                    base.StoreIndexData();

                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Company", Value = SelectedCompany });
                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.BusinessPartner", Value = SelectedBusinessPartner });
                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.BusinessPartnerType", Value = SelectedBusinessPartnerType });
                    // A null date is written as DateTime.MinValue in the current UI culture;
                    // RestoreIndexData accepts only dates after MinValue, so an empty date stays
                    // empty after a round trip.
                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.DocumentInboundDate", Value = DocumentInboundDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture) });
                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.DocumentOutboundDate", Value = DocumentOutboundDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture) });
                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ResponsibleUser", Value = SelectedDmsUser });
                    storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.NoticeUsers", Value = SelectedNoticeUsersAsString });

                    // Extender keys are added as given; GetIndexDataAsDictionary later turns these
                    // items into a dictionary, so a key repeated here makes that conversion throw.
                    foreach (KeyValuePair<string, string> item in this.GetActiveExtenders<IIndexMaskPresentationExtender>().SelectMany(presentationExtender => presentationExtender.StoreIndexData()))
                    {
                        storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = item.Key, Value = item.Value });
                    }

                    string result = SerializeIndexData(storedIndexData);
                    Tracer.SetMethodReturnValue(trace, result);
                    scope.Done();
                    return result;
                }
            }
        }

        /// <summary>
        /// Binds a key-value dictionary to the mask and then lets every active presentation
        /// extender read the same dictionary. Unknown keys are ignored, and empty or unparsable
        /// values leave the current value untouched, so a restore overwrites only what was stored.
        /// </summary>
        public void RestoreIndexData(Dictionary<string, string> indexDataAsDictionary)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, indexDataAsDictionary))
            {
                using (var scope = new TraceScope(Interface.CompanyComponent.WorkflowModule.RestoreIndexData, "Indexdaten an die Oberfläche binden"))
                {
                    Tracer.Information(Namespace.TraceCategory, "XML-Indexdaten werden an die Oberfläche gebunden (RestoreIndexData)");
                    // While this flag is set, the SelectedCompany setter and the SelectedOrdner
                    // handler do not start automation; DoAutomation calls this method, so without
                    // the flag each restored value could start it again.
                    suspendWhileCopyingIndexData = true;

                    foreach (KeyValuePair<string, string> kvp in indexDataAsDictionary)
                    {
                        DateTime dateValue;
                        short shortValue;
                        bool boolValue;
                        decimal decimalValue;

                        // Entries are applied in the dictionary's enumeration order, and that
                        // order matters: a company entry handled after a partner entry would clear
                        // the partner again through the SelectedCompany setter.
                        switch (kvp.Key)
                        {
                            case "IndexMask.Company":
                                if (string.IsNullOrEmpty(kvp.Value))
                                {
                                    break;
                                }
                                using (var companyScope = new TraceScope(Interface.CompanyComponent.WorkflowModule.RestoreIndexData, "Unternehmen setzen"))
                                {
                                    // Rebuilds the partner list for the stored company; automation
                                    // does not run because the flag is set.
                                    SelectedCompany = kvp.Value;
                                    companyScope.Done();
                                }
                                break;

                            case "IndexMask.BusinessPartner":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    // Setting the partner already sets its type through
                                    // RefreshBusinessPartnerType, so a following type entry that
                                    // equals the partner's Satzart changes nothing.
                                    SelectedBusinessPartner = kvp.Value;
                                }
                                break;

                            case "IndexMask.BusinessPartnerType":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    SelectedBusinessPartnerType = kvp.Value;
                                }
                                break;

                            case "IndexMask.Area":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    SelectedBereich = kvp.Value;
                                }
                                break;

                            // Setting SelectedOrdner here cannot start automation through
                            // CompanyMaskPresentation_PropertyChanged, because that handler checks
                            // the flag raised above.
                            case "IndexMask.Folder":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    SelectedOrdner = kvp.Value;
                                }
                                break;

                            case "IndexMask.Register":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    SelectedRegister = kvp.Value;
                                }
                                break;

                            case "IndexMask.Topic":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    Topic = kvp.Value;
                                }
                                break;

                            // Zero, negative or non-numeric values are ignored; for example "0"
                            // keeps the current year.
                            case "IndexMask.YearOfAssessment":
                                if (short.TryParse(kvp.Value, out shortValue) && shortValue > 0)
                                {
                                    SelectedYearOfAssessment = shortValue;
                                }
                                break;

                            case "IndexMask.MonthOfAssessment":
                                if (short.TryParse(kvp.Value, out shortValue) && shortValue > 0)
                                {
                                    SelectedMonthOfAssessment = shortValue;
                                }
                                break;

                            // A stored null date arrives as DateTime.MinValue text and is skipped
                            // by the greater-than test.
                            case "IndexMask.DocumentInboundDate":
                                if (DateTime.TryParse(kvp.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                                {
                                    DocumentInboundDate = dateValue;
                                }
                                break;

                            case "IndexMask.DocumentOutboundDate":
                                if (DateTime.TryParse(kvp.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                                {
                                    DocumentOutboundDate = dateValue;
                                }
                                break;

                            case "IndexMask.ReminderDate":
                                if (DateTime.TryParse(kvp.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                                {
                                    ReminderDate = dateValue;
                                }
                                break;

                            case "IndexMask.DocumentState":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    SelectedDocumentStatus = kvp.Value;
                                }
                                break;

                            case "IndexMask.Note":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    Note = kvp.Value;
                                }
                                break;

                            case "IndexMask.ShowNote":
                                if (bool.TryParse(kvp.Value, out boolValue))
                                {
                                    ShowNote = boolValue;
                                }
                                break;

                            case "IndexMask.ResponsibleUser":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    SelectedDmsUser = kvp.Value;
                                }
                                break;

                            // Names are trimmed and appended as stored, not matched against
                            // DmsUsers, and the list is not cleared first; CreateNewIndexData
                            // clears it before restoring, and no change notification is raised
                            // here.
                            case "IndexMask.NoticeUsers":
                                string[] noticeUsers = kvp.Value == null
                                    ? new string[0]
                                    : kvp.Value.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string noticeUser in noticeUsers)
                                {
                                    if (!string.IsNullOrEmpty(noticeUser))
                                    {
                                        SelectedNoticeUsers.Add(noticeUser.Trim());
                                    }
                                }
                                break;

                            case "IndexMask.IsZugferdInvoice":
                                if (bool.TryParse(kvp.Value, out boolValue))
                                {
                                    IsZugferdInvoice = boolValue;
                                }
                                break;

                            case "IndexMask.ZugferdResultType":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    ZugferdResultType = kvp.Value;
                                }
                                break;

                            case "IndexMask.ZugferdResult":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    ZugferdResultText = kvp.Value;
                                }
                                break;

                            case "IndexMask.ZugferdInvoiceNumber":
                                if (!string.IsNullOrEmpty(kvp.Value))
                                {
                                    ZugferdInvoiceNumber = kvp.Value;
                                }
                                break;

                            // Only decimal.MinValue itself is rejected; zero and negative amounts
                            // are restored.
                            case "IndexMask.ZugferdInvoiceAmount":
                                if (decimal.TryParse(kvp.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue) && decimalValue > decimal.MinValue)
                                {
                                    ZugferdInvoiceAmount = decimalValue;
                                }
                                break;

                            case "IndexMask.ZugferdInvoiceDate":
                                if (DateTime.TryParse(kvp.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out dateValue) && dateValue > DateTime.MinValue)
                                {
                                    ZugferdInvoiceDate = dateValue;
                                }
                                break;
                        }
                    }

                    // Extenders receive the complete dictionary, the mask's own keys included,
                    // after the mask's values have been set.
                    foreach (IIndexMaskPresentationExtender extender in this.GetActiveExtenders<IIndexMaskPresentationExtender>())
                    {
                        extender.RestoreIndexData(indexDataAsDictionary);
                    }

                    suspendWhileCopyingIndexData = false;
                    scope.Done();
                }
            }
        }

        /// <summary>
        /// Resets the mask to defaults, optionally restores stored index data, captures the
        /// baseline and previous states, applies a ZUGFeRD result and finally runs automation.
        /// </summary>
        public override void CreateNewIndexData(bool withRestore)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, withRestore))
            {
                using (var scope = new TraceScope(Interface.CompanyComponent.WorkflowModule.CreateNewIndexData, "Neue Indexdaten erstellen"))
                {
                    base.CreateNewIndexData(withRestore);

                    // Every presentation extender is reset, not only the active ones.
                    foreach (IIndexMaskPresentationExtender extender in Extenders.Where(e => e is IIndexMaskPresentationExtender))
                    {
                        extender.CreateNewIndexData();
                    }

                    // With exactly one company it is preselected, which through the setter
                    // rebuilds partners and may run automation; otherwise the company is cleared.
                    if (Companies != null && Companies.Count == 1)
                    {
                        SelectedCompany = Companies[0].Number;
                    }
                    else
                    {
                        SelectedCompany = null;
                    }

                    SelectedBusinessPartner = null;
                    SelectedBusinessPartnerType = null;
                    // Defaults: the inbound date is today without a time, and the assessment year
                    // and month are the current ones; for example month 3 becomes the short value
                    // 3.
                    DocumentInboundDate = DateTime.Now.Date;
                    DocumentOutboundDate = null;
                    SelectedDmsUser = null;
                    // Cleared so that RestoreIndexData, which appends notice users, starts from an
                    // empty list.
                    SelectedNoticeUsers.Clear();
                    Topic = null;
                    SelectedYearOfAssessment = short.Parse(DateTime.Now.Year.ToString(CultureInfo.InvariantCulture));
                    SelectedMonthOfAssessment = short.Parse(DateTime.Now.Month.ToString(CultureInfo.InvariantCulture));

                    if (withRestore && document != null)
                    {
                        // The container's index data, when the document has a container, takes
                        // precedence over the document's own.
                        string serializedIndexData = document.Container != null ? document.Container.IndexData : document.IndexData;
                        Dictionary<string, string> indexDataAsDictionary = GetIndexDataAsDictionary(serializedIndexData);
                        if (indexDataAsDictionary != null)
                        {
                            RestoreIndexData(indexDataAsDictionary);
                        }
                    }

                    // The baseline is taken after the restore and before ZUGFeRD processing, with
                    // its ZUGFeRD items set to null; previousIndexData is stored after processing,
                    // so it already holds values the invoice filled in.
                    baselineIndexData = GetBaselineIndexData();
                    ProcessZUGFeRDResult();
                    previousIndexData = StoreIndexData();

                    // Automation without a forced store and restore cycle runs only for a restored
                    // document that has a company.
                    if (withRestore && document != null && !string.IsNullOrEmpty(SelectedCompany))
                    {
                        DoAutomation(false);
                    }

                    // RestoreIndexData clears the flag, so this branch runs only when the flag was
                    // already set on entry and no restore ran; it makes up for the automation the
                    // SelectedCompany setter skipped.
                    if (suspendWhileCopyingIndexData && !string.IsNullOrEmpty(SelectedCompany))
                    {
                        DoAutomation(true);
                    }

                    scope.Done();
                }
            }
        }

        /// <summary>
        /// Deserializes with DeserializeIndexData and turns the items into key-value pairs; returns
        /// null when nothing or no item list was read. Duplicate keys make ToDictionary throw
        /// ArgumentException.
        /// </summary>
        public Dictionary<string, string> GetIndexDataAsDictionary(string serializedIndexData)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, serializedIndexData))
            {
                using (var scope = new TraceScope(Interface.CompanyComponent.WorkflowModule.CreateNewIndexData, "Indexdaten deserialisieren"))
                {
                    SerializedIndexData indexData = DeserializeIndexData(serializedIndexData);
                    if (indexData == null || indexData.IndexDataItems == null)
                    {
                        return null;
                    }

                    scope.Done();
                    return indexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);
                }
            }
        }

        /// <summary>
        /// Snapshot of the defaulted fields; Nullable.ToString gives an empty string for a null
        /// inbound date, and the ZUGFeRD keys are recorded with null values.
        /// </summary>
        private SerializedIndexData GetBaselineIndexData()
        {
            return new SerializedIndexData
            {
                IndexDataItems =
                {
                    new IndexDataItem { Key = "IndexMask.DocumentInboundDate", Value = DocumentInboundDate.ToString() },
                    new IndexDataItem { Key = "IndexMask.MonthOfAssessment", Value = SelectedMonthOfAssessment.ToString() },
                    new IndexDataItem { Key = "IndexMask.YearOfAssessment", Value = SelectedYearOfAssessment.ToString() },
                    new IndexDataItem { Key = "IndexMask.DocumentState", Value = SelectedDocumentStatus },
                    new IndexDataItem { Key = "IndexMask.IsZugferdInvoice", Value = null },
                    new IndexDataItem { Key = "IndexMask.ZugferdResultType", Value = null },
                    new IndexDataItem { Key = "IndexMask.ZugferdResult", Value = null },
                    new IndexDataItem { Key = "IndexMask.ZugferdInvoiceAmount", Value = null },
                    new IndexDataItem { Key = "IndexMask.ZugferdInvoiceDate", Value = null },
                    new IndexDataItem { Key = "IndexMask.ZugferdInvoiceNumber", Value = null }
                }
            };
        }

        #endregion

        #region Automation

        /// <summary>
        /// Only raises AutomationHighlightingRequested; DoAutomation calls it at the end of each
        /// run that reaches the extenders.
        /// </summary>
        public void DoAutomationHighlighting()
        {
            FireAutomationHighlightingRequested();
        }

        /// <summary>
        /// Runs the active automation extenders once. If forced or if any extender changed
        /// something, it stores and then restores the index data so the changes reach the mask.
        /// Highlighting is requested afterwards.
        /// </summary>
        public void DoAutomation(bool withRestore)
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, workItem))
            {
                // Documents recognised as ZUGFeRD invoices are never automated, and no
                // highlighting is requested for them.
                if (IsZugferdInvoice)
                {
                    return;
                }

                // Chooses the trigger: unless both area and folder equal the configured invoice
                // values, the company step runs. For example, an area equal to InvoiceArea with a
                // different folder gives true and DoAutomationAfterCompanySelected; both equal
                // gives the filing-location step.
                bool afterCompanySelected = SelectedBereich != InvoiceArea || SelectedOrdner != InvoiceFolder;

                IEnumerable<IIndexMaskAutomationExtender> activeExtenders = this.GetActiveExtenders<IIndexMaskAutomationExtender>();
                // Reuses the sequence when it is already a list, so it is enumerated only once.
                IList<IIndexMaskAutomationExtender> automationExtenders = activeExtenders as IList<IIndexMaskAutomationExtender> ?? activeExtenders.ToList();
                if (automationExtenders.Count < 1)
                {
                    return;
                }

                bool changed = false;
                // Every extender runs even after one has reported a change; a single true is
                // enough to force the store and restore below.
                foreach (IIndexMaskAutomationExtender extender in automationExtenders)
                {
                    if (afterCompanySelected)
                    {
                        if (extender.DoAutomationAfterCompanySelected(Document, SelectedCompany))
                        {
                            changed = true;
                        }
                    }
                    else if (extender.DoAutomationAfterFilingLocationSelected(Document, SelectedCompany))
                    {
                        changed = true;
                    }
                }

                // The store and restore cycle pushes values changed by the extenders back through
                // the setters; analyzer data is handed to the extenders before the mask values are
                // restored.
                if (withRestore || changed)
                {
                    string serializedIndexData = StoreIndexData();
                    // Analyzer data, like index data, is taken from the container when the
                    // document has one.
                    string serializedAnalyzerData = document.Container != null ? document.Container.AnalyzerData : document.AnalyzerData;
                    Dictionary<string, string> indexDataAsDictionary = GetIndexDataAsDictionary(serializedIndexData);
                    RestoreAnalyzerData(indexDataAsDictionary, serializedAnalyzerData);
                    SelectedNoticeUsers.Clear();
                    RestoreIndexData(indexDataAsDictionary);
                }

                DoAutomationHighlighting();
            }
        }

        /// <summary>
        /// Gives each active automation extender the index dictionary and the serialized analyzer
        /// data, then announces AnalyzerData; with no active extender nothing is announced.
        /// </summary>
        private void RestoreAnalyzerData(Dictionary<string, string> indexDataAsDictionary, string serializedAnalyzerData)
        {
            IEnumerable<IIndexMaskAutomationExtender> activeExtenders = this.GetActiveExtenders<IIndexMaskAutomationExtender>();
            IList<IIndexMaskAutomationExtender> automationExtenders = activeExtenders as IList<IIndexMaskAutomationExtender> ?? activeExtenders.ToList();
            if (automationExtenders.Count < 1)
            {
                return;
            }

            foreach (IIndexMaskAutomationExtender extender in automationExtenders)
            {
                extender.RestoreAnalyzerData(indexDataAsDictionary, serializedAnalyzerData);
            }

            FirePropertyChanged("AnalyzerData");
        }

        #endregion

        #region Business partner

        /// <summary>
        /// Runs the browse work item that WorkItemManager returns for this presentation's work
        /// item.
        /// </summary>
        public void SelectBusinessPartnerByBrowsing()
        {
            WorkItemManager.GetWorkItem<BrowseBusinessPartnerWorkItem>(workItem).Run();
        }

        /// <summary>
        /// Rebuilds the partner list for the selected company and type, publishes it under two
        /// state keys and drops a selected partner that is no longer listed. With a blank company
        /// nothing happens, not even publishing.
        /// </summary>
        internal void RefreshBusinessPartners()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this, null))
            {
                using (var scope = new TraceScope(Interface.OfficeComponent.WorkflowModule.CreateNewIndexData, "RefreshBusinessPartners"))
                {
                    if (string.IsNullOrWhiteSpace(SelectedCompany))
                    {
                        return;
                    }

                    // Loads the company's partners into the cache on first use only.
                    AddBusinessPartnersForCompany(SelectedCompany);
                    IList<IDmsBaseField> partnerList = BuildBusinessPartnerList(SelectedCompany, SelectedBusinessPartnerType);
                    if (partnerList != null)
                    {
                        // With a type, the BindingList wraps the cached list itself, so changes
                        // made through it reach the cache; without a type it wraps a freshly
                        // merged list.
                        BusinessPartners = new BindingList<IDmsBaseField>(partnerList);
                    }
                    else
                    {
                        // Reached only when the cached list for the selected type is null.
                        BusinessPartners.Clear();
                    }

                    // The work item key and the root work item key both receive the same instance.
                    workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.BusinessPartnerBinding"] = BusinessPartners;

                    // Clearing through the property raises its notification and derives the type
                    // as null, which refreshes the list again without a type.
                    if (!BusinessPartners.Any(r => r.ID == selectedBusinessPartner) && selectedBusinessPartner != null)
                    {
                        SelectedBusinessPartner = null;
                    }

                    workItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.BusinessPartners"] = BusinessPartners;
                    scope.Done();
                }
            }
        }

        /// <summary>
        /// Reads the partners of every non-blank partner type for one company and stores them under
        /// the company number; a company already present is not read again, even if its partners
        /// have changed.
        /// </summary>
        private void AddBusinessPartnersForCompany(string companyNumber)
        {
            using (var scope = new TraceScope(Interface.OfficeComponent.WorkflowModule.CreateNewIndexData, "AddBusinessPartnersForCompany"))
            {
                if (BusinessPartnerDictionary.ContainsKey(companyNumber))
                {
                    return;
                }

                BusinessPartnerDictionary.Add(companyNumber, new Dictionary<string, IList<IDmsBaseField>>());

                IList<string> typeIds = BusinessPartnerTypes.Select(item => item.ID).ToList();
                foreach (string typeId in typeIds)
                {
                    if (!string.IsNullOrWhiteSpace(typeId))
                    {
                        IList<IDmsBaseField> partners = DmsDataAccess.ReadBusinessPartner(companyNumber, typeId);
                        BusinessPartnerDictionary[companyNumber].Add(typeId, partners);
                    }
                }

                scope.Done();
            }
        }

        /// <summary>
        /// With a type, returns the cached list for that type directly; a type ID not loaded for
        /// the company throws KeyNotFoundException. Without a type, merges all type lists in
        /// dictionary order and keeps only the first entry with a blank ID; lists [blank, P1] and
        /// [blank, P2] give [blank, P1, P2].
        /// </summary>
        private IList<IDmsBaseField> BuildBusinessPartnerList(string companyNumber, string businessPartnerType)
        {
            using (var scope = new TraceScope(Interface.OfficeComponent.WorkflowModule.CreateNewIndexData, "BuildBusinessPartnerList"))
            {
                IList<IDmsBaseField> result;
                if (!string.IsNullOrWhiteSpace(businessPartnerType))
                {
                    result = BusinessPartnerDictionary[companyNumber][businessPartnerType];
                }
                else
                {
                    result = new List<IDmsBaseField>();
                    bool emptyEntryAdded = false;
                    foreach (IList<IDmsBaseField> partners in BusinessPartnerDictionary[companyNumber].Values)
                    {
                        foreach (IDmsBaseField partner in partners)
                        {
                            if (!string.IsNullOrWhiteSpace(partner.ID) || !emptyEntryAdded)
                            {
                                result.Add(partner);
                                if (string.IsNullOrWhiteSpace(partner.ID))
                                {
                                    emptyEntryAdded = true;
                                }
                            }
                        }
                    }
                }

                scope.Done();
                return result;
            }
        }

        /// <summary>
        /// Derives the type from the selected partner's Satzart. A partner that is not in the list,
        /// or not an IBusinessPartner, leaves the type unchanged; no partner clears the type.
        /// </summary>
        private void RefreshBusinessPartnerType()
        {
            using (var scope = new TraceScope(Interface.OfficeComponent.WorkflowModule.CreateNewIndexData, "RefreshBusinessPartnerType"))
            {
                if (SelectedBusinessPartner != null)
                {
                    var partner = BusinessPartners.FirstOrDefault(c => c.ID == SelectedBusinessPartner) as IBusinessPartner;
                    if (partner != null)
                    {
                        SelectedBusinessPartnerType = partner.Satzart;
                    }
                }
                else
                {
                    SelectedBusinessPartnerType = null;
                }

                scope.Done();
            }
        }

        /// <summary>
        /// Looks up accounting info from the seller's tax registrations, only when no partner is
        /// chosen yet and the invoice names a seller. Type "VA" supplies the VAT ID and "FC" the
        /// tax number; a later registration of the same type overwrites an earlier one, and with
        /// neither present no lookup is made.
        /// </summary>
        private IOcrAccountingInfo FindBusinessPartner(Invoice invoice, string companyNumber)
        {
            if (SelectedBusinessPartner == null && invoice.Seller != null)
            {
                string taxNumber = string.Empty;
                string vatId = string.Empty;
                foreach (TaxRegistration registration in invoice.Seller.TaxRegistrations)
                {
                    switch (registration.Type)
                    {
                        case "VA":
                            vatId = registration.Value;
                            break;
                        case "FC":
                            taxNumber = registration.Value;
                            break;
                    }
                }

                if (string.IsNullOrWhiteSpace(taxNumber) && string.IsNullOrWhiteSpace(vatId))
                {
                    return null;
                }

                return DmsBaDataAccess.ReadAccountForTaxInformation(taxNumber, vatId, companyNumber);
            }

            return null;
        }

        /// <summary>
        /// Selects the partner whose Number and MandantNr both match and stores its ID; no match
        /// sets the selection to null, and a blank number changes nothing.
        /// </summary>
        private void SelectBusinessPartner(string businessPartnerNr, string companyNr)
        {
            if (string.IsNullOrWhiteSpace(businessPartnerNr))
            {
                return;
            }

            SelectedBusinessPartner = BusinessPartners
                .Where(businessPartner => businessPartner.Number == businessPartnerNr && businessPartner.MandantNr == companyNr)
                .Select(businessPartner => businessPartner.ID)
                .FirstOrDefault();
        }

        #endregion

        #region ZUGFeRD

        /// <summary>
        /// After the base processing, takes the first Invoice among the results and acts only on a
        /// successful one. When DocTrayPlugInComponentManager.IsBuchungsassistentInstalled is true,
        /// the invoice may switch the company and select a partner; the invoice values are then
        /// shown on the mask in either case.
        /// </summary>
        protected override void ProcessZUGFeRDResult()
        {
            base.ProcessZUGFeRDResult();
            if (ZUGFeRDResult == null)
            {
                return;
            }

            Invoice invoice = ZUGFeRDResult.Results.Cast<Result>().OfType<Invoice>().FirstOrDefault();
            if (invoice != null && invoice.ResultType == ResultType.Success)
            {
                IOcrAccountingInfo ocrAccountingInfo = null;
                if (DocTrayPlugInComponentManager.IsBuchungsassistentInstalled)
                {
                    string companyNumber = ZugferdManager.FindCompany(ZUGFeRDResult, SelectedCompany);
                    if (!string.IsNullOrWhiteSpace(companyNumber))
                    {
                        // Switching the company clears and rebuilds the partner data through the
                        // setter, so the partner is looked up and selected only afterwards.
                        SelectedCompany = companyNumber;
                        ocrAccountingInfo = FindBusinessPartner(invoice, companyNumber);
                    }
                    // ocrAccountingInfo is set only when companyNumber is non-blank, so this call
                    // always gets the company that was found.
                    if (ocrAccountingInfo != null)
                    {
                        SelectBusinessPartner(ocrAccountingInfo.Account, companyNumber);
                    }
                }

                ShowInvoiceInfoOnIndexMask(invoice, ocrAccountingInfo);
            }
        }

        /// <summary>
        /// Fills the accounting extender from the invoice. Number, amount and date are written only
        /// if all three are still empty, and impersonal account, cost center and cost unit only if
        /// all three are still empty, so values entered earlier are not overwritten.
        /// </summary>
        private void ShowInvoiceInfoOnIndexMask(Invoice invoice, IOcrAccountingInfo ocrAccountingInfo)
        {
            AccountingExtender accountingExtender = null;
            // If several extenders carry this key the last one wins, and it must be an
            // AccountingExtender or the result is null.
            foreach (IIndexMaskPresentationExtender extender in Extenders.OfType<IIndexMaskPresentationExtender>().Where(extender => extender.Key == "ProgramPart.CompanyAccounting"))
            {
                accountingExtender = extender as AccountingExtender;
            }

            if (accountingExtender != null
                && !accountingExtender.InvoiceAmount.HasValue
                && accountingExtender.InvoiceNumber == null
                && !accountingExtender.InvoiceDate.HasValue)
            {
                Tracer.Information(Namespace.TraceCategory, "ZUGFERD Rechnungsnummer: " + invoice.NumberFormatted);
                // A failure to set the filing location is traced and does not stop the invoice
                // values from being filled.
                try
                {
                    SetInvoiceArpLocation();
                }
                catch (Exception)
                {
                    Tracer.Information(Namespace.TraceCategory, "Bereichsauswahl auf 1-101 war nicht möglich");
                }

                // Only euro amounts are taken; the decimal is converted to double for the
                // extender.
                if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > decimal.MinValue && invoice.AmountFormatted.Currency == "EUR")
                {
                    accountingExtender.InvoiceAmount = (double)invoice.AmountFormatted.Value;
                }

                if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
                {
                    accountingExtender.InvoiceNumber = invoice.NumberFormatted;
                }

                if (invoice.InvoiceDateFormatted > DateTime.MinValue)
                {
                    accountingExtender.InvoiceDate = invoice.InvoiceDateFormatted;
                }
            }

            if (ocrAccountingInfo != null && accountingExtender != null
                && accountingExtender.SelectedImpersonalAccount == null
                && accountingExtender.SelectedCostCenter == null
                && accountingExtender.SelectedCostUnit == null)
            {
                if (!string.IsNullOrWhiteSpace(ocrAccountingInfo.ImpersonalAccount))
                {
                    accountingExtender.SelectedImpersonalAccount = ocrAccountingInfo.ImpersonalAccount;
                }
                if (!string.IsNullOrWhiteSpace(ocrAccountingInfo.CostCenter))
                {
                    accountingExtender.SelectedCostCenter = ocrAccountingInfo.CostCenter;
                }
                if (!string.IsNullOrWhiteSpace(ocrAccountingInfo.CostUnit))
                {
                    accountingExtender.SelectedCostUnit = ocrAccountingInfo.CostUnit;
                }
            }
        }

        /// <summary>
        /// Sets area, folder and register from configuration tokens only when neither an area nor a
        /// folder is chosen yet.
        /// </summary>
        private void SetInvoiceArpLocation()
        {
            if (string.IsNullOrWhiteSpace(SelectedBereich) && string.IsNullOrWhiteSpace(SelectedOrdner))
            {
                SelectedBereich = TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceArea}", null);
                SelectedOrdner = TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceFolder}", null);
                SelectedRegister = TokenReplacer.ReplaceTokens("{Dms.Company.InvoiceRegister}", null);
            }
        }

        /// <summary>
        /// Passes the invoice date, number and euro amount to the viewer as pipe-separated
        /// highlight entries of the form label|0|0|0|0|0|value|High|0; a missing value produces no
        /// entry.
        /// </summary>
        protected override void ShowInvoiceInfoOnViewer(Invoice invoice)
        {
            IList<string> highlightAreas = new List<string>();

            if (invoice.InvoiceDateFormatted > DateTime.MinValue)
            {
                highlightAreas.Add(string.Format("{0}|0|0|0|0|0|{1}|High|0", "Rechnungsdatum", invoice.InvoiceDateFormatted.ToShortDateString()));
            }

            if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
            {
                highlightAreas.Add(string.Format("{0}|0|0|0|0|0|{1}|High|0", "Rechnungsnummer", invoice.NumberFormatted));
            }

            if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > decimal.MinValue && invoice.AmountFormatted.Currency == "EUR")
            {
                // The current culture's currency format is used with an empty symbol and then
                // trimmed, so the text keeps the culture's grouping and decimals; with German
                // formatting 1234.5 becomes "1.234,50".
                var numberFormat = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                numberFormat.CurrencySymbol = "";
                string amount = invoice.AmountFormatted.Value.ToString("C", numberFormat).Trim();
                highlightAreas.Add(string.Format("{0}|0|0|0|0|0|{1}|High|0", "Rechnungsbetrag", amount));
            }

            DocTrayViewerManager.HighlightAreas(highlightAreas);
        }

        #endregion

        #region Filing plan and archive data

        /// <summary>
        /// Looks up the descriptions of the selected area, folder and register and asks
        /// CompanyConfigurationManager for the matching filing configuration; anything not selected
        /// or not found is passed as null.
        /// </summary>
        private void UpdateFilingPlan()
        {
            string areaDescription = null;
            if (SelectedBereich != null)
            {
                IBereich area = Bereich.FirstOrDefault(a => a.ID == SelectedBereich);
                if (area != null)
                {
                    areaDescription = area.Description;
                }
            }

            string folderDescription = null;
            if (SelectedOrdner != null)
            {
                IOrdner folder = Ordner.FirstOrDefault(a => a.ID == SelectedOrdner);
                if (folder != null)
                {
                    folderDescription = folder.Description;
                }
            }

            string registerDescription = null;
            if (SelectedRegister != null)
            {
                IRegister register = Register.FirstOrDefault(a => a.ID == SelectedRegister);
                if (register != null)
                {
                    registerDescription = register.Description;
                }
            }

            SelectedFilingConfiguration = CompanyConfigurationManager.GetFilingPlanMapping(areaDescription, folderDescription, registerDescription);
        }

        /// <summary>
        /// Collects the archive field values for filing: fixed keys from the mask first, then the
        /// pairs of every active presentation extender. Dictionary.Add throws if an extender
        /// repeats a key already present; every exception is traced and rethrown.
        /// </summary>
        public Dictionary<string, string> BuildCompanyArchiveData(Guid? documentGuid)
        {
            using (IMethodTrace trace = Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                try
                {
                    var archiveData = new Dictionary<string, string>();

                    IMandant company = Companies.FirstOrDefault(c => c.Number == SelectedCompany);
                    var businessPartner = BusinessPartners.FirstOrDefault(c => c.ID == SelectedBusinessPartner) as IBusinessPartner;
                    short? yearOfAssessment = SelectedYearOfAssessment;
                    short? monthOfAssessment = SelectedMonthOfAssessment;
                    DateTime? inboundDate = DocumentInboundDate;
                    DateTime? outboundDate = DocumentOutboundDate;
                    IBereich area = Bereich.FirstOrDefault(b => b.ID == SelectedBereich);
                    IOrdner folder = Ordner.FirstOrDefault(o => o.ID == SelectedOrdner);
                    IRegister register = Register.FirstOrDefault(r => r.ID == SelectedRegister);
                    string topic = Topic;
                    string noticeUsers = SelectedNoticeUsersAsString;
                    IDocumentStatus documentStatus = DocumentStatus.FirstOrDefault(ds => ds.ID == SelectedDocumentStatus);
                    IBenutzer responsibleUser = DmsUsers.FirstOrDefault(e => e.ID == SelectedDmsUser);

                    // A null documentGuid becomes an empty string through Nullable.ToString.
                    archiveData.Add("UNIQUE_DOK_ID", documentGuid.ToString());

                    if (company != null)
                    {
                        archiveData.Add("MANDANT_ID", company.ID);
                        archiveData.Add("MANDANT_NR", company.Number);
                        archiveData.Add("MANDANT_BEZ", company.Description);
                    }

                    if (businessPartner != null)
                    {
                        // Number and Description are read through IDmsBaseField, Satzart through
                        // IBusinessPartner.
                        archiveData.Add("DEBKRED_NR", ((IDmsBaseField)businessPartner).Number);
                        archiveData.Add("DEBKRED_BEZ", ((IDmsBaseField)businessPartner).Description);
                        archiveData.Add("DEBKRED_CHECK", businessPartner.Satzart);
                    }

                    if (yearOfAssessment.HasValue)
                    {
                        archiveData.Add("VJ", Convert.ToString(yearOfAssessment));
                    }

                    if (monthOfAssessment.HasValue)
                    {
                        archiveData.Add("VM", Convert.ToString(monthOfAssessment));
                    }

                    // Each date that is set adds a check field "1" plus the date in the current
                    // culture's short format.
                    if (inboundDate.HasValue)
                    {
                        archiveData.Add("PE_CHECK", Convert.ToString(1));
                        archiveData.Add("PE_DATUM", Convert.ToDateTime(DocumentInboundDate).ToShortDateString());
                    }

                    if (outboundDate.HasValue)
                    {
                        archiveData.Add("PA_CHECK", Convert.ToString(1));
                        archiveData.Add("PA_DATUM", Convert.ToDateTime(DocumentOutboundDate).ToShortDateString());
                    }

                    // Area fields are always present, empty when no area matches; folder and
                    // register fields appear only for a match with a non-empty description.
                    archiveData.Add("ARP_BEREICH_ID", area != null ? area.ID : string.Empty);
                    archiveData.Add("ARP_BEREICH_BEZ", area != null ? area.Description_Dms : string.Empty);

                    if (folder != null && !string.IsNullOrEmpty(folder.Description))
                    {
                        archiveData.Add("ARP_ORDNER_ID", folder.ID);
                        archiveData.Add("ARP_ORDNER_BEZ", folder.Description);
                    }

                    if (register != null && !string.IsNullOrEmpty(register.Description))
                    {
                        archiveData.Add("ARP_REGISTER_ID", register.ID);
                        archiveData.Add("ARP_REGISTER_BEZ", register.Description);
                    }

                    // The status is written as its description, empty when no status matches.
                    archiveData.Add("DOKU_STATUS", documentStatus != null ? documentStatus.Description : string.Empty);

                    if (ReminderDate.HasValue)
                    {
                        archiveData.Add("WV_DATUM", Convert.ToDateTime(ReminderDate).ToShortDateString());
                        archiveData.Add("WV_CHECK", "1");
                    }

                    // BETREFF carries a null value when no topic is set.
                    archiveData.Add("BETREFF", topic);
                    archiveData.Add("ERLEDIGUNG_PNR", responsibleUser != null ? Convert.ToString(responsibleUser.Number) : string.Empty);
                    archiveData.Add("ERLEDIGUNG_BEZ", responsibleUser != null ? responsibleUser.Longname : string.Empty);
                    archiveData.Add("KENNTNIS_BEZ", noticeUsers);
                    // Creation date and time are taken at build time, in the current culture's
                    // formats.
                    archiveData.Add("ERSTELL_DATUM", DateTime.Today.ToShortDateString());
                    archiveData.Add("ERSTELL_ZEIT", DateTime.Now.ToLongTimeString());

                    foreach (KeyValuePair<string, string> item in this.GetActiveExtenders<IIndexMaskPresentationExtender>()
                        .Select(presentationExtender => presentationExtender.GetArchiveData())
                        .SelectMany(extenderPropertyList => extenderPropertyList))
                    {
                        archiveData.Add(item.Key, item.Value);
                    }

                    Tracer.SetMethodReturnValue(trace, archiveData);
                    return archiveData;
                }
                catch (Exception ex)
                {
                    Tracer.Error(Namespace.TraceCategory, ex);
                    throw;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// An area or register change maps the filing configuration again. A folder change does
        /// too, and also starts forced automation when area and folder now equal the invoice area
        /// and folder and no restore is running.
        /// </summary>
        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedBereich":
                case "SelectedRegister":
                    UpdateFilingPlan();
                    break;

                case "SelectedOrdner":
                    UpdateFilingPlan();
                    if (SelectedBereich == InvoiceArea && SelectedOrdner == InvoiceFolder && !suspendWhileCopyingIndexData)
                    {
                        DoAutomation(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Tracks visibility of presentation extenders: one that becomes visible is reset and its
        /// key added, one that becomes hidden is removed. The event is always passed on to the
        /// base.
        /// </summary>
        protected override void ExtenderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Visible")
            {
                var extender = sender as IIndexMaskPresentationExtender;
                if (extender != null && extender.Visible)
                {
                    extender.CreateNewIndexData();
                    VisibleExtenders.Add(extender.Key);
                }
                else if (extender != null && !extender.Visible && VisibleExtenders.Contains(extender.Key))
                {
                    VisibleExtenders.Remove(extender.Key);
                }
                FirePropertyChanged("VisibleExtenders");
            }

            base.ExtenderPropertyChanged(sender, e);
        }

        /// <summary>
        /// Before index data is copied to another document, removes from the data the index keys of
        /// all non-sticky controls of the listed program parts, so that only sticky values are
        /// copied.
        /// </summary>
        [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
        public void CompanyMaskPresentation_BeforeCopyIndexData(object sender, DataEventArgs<IDictionary<string, string>> e)
        {
            var doNotCopyFields = new List<string>();
            AddNotStickiesOfProgramPart("ProgramPart.CompanyArchive", "26AA060A-5AAD-4FEE-B164-00D5A198FCFB", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyAccounting", "445F473F-26E8-4BAA-8BE4-77D72B67C7B0", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyHumanResources", "607044F6-C03D-40AA-B31D-A008BB1CFFB7", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyContracts", "72D22FEA-B169-464B-ACC3-7FC3CFA04D8F", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyProducts", "3FB12EB6-A82D-4F05-A7BE-4AEC9E43AE40", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyOrderRecords", "2B0C1659-0547-4CF1-9F09-13E0484FEC53", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyOrderManagement", "6B8AFEDF-E3AF-4E85-B4B5-ABBB63907843", ref doNotCopyFields);
            AddNotStickiesOfProgramPart("ProgramPart.CompanyOrderProcessing", "0A95A4A2-836C-4137-9982-43B6CFF40337", ref doNotCopyFields);

            foreach (string field in doNotCopyFields.Where(field => e.Data.ContainsKey(field)))
            {
                e.Data.Remove(field);
            }
        }

        /// <summary>
        /// Adds the index data keys of each non-sticky control in the program part's mask
        /// configuration; a missing configuration adds nothing.
        /// </summary>
        private void AddNotStickiesOfProgramPart(string programPart, string key, ref List<string> doNotCopyFields)
        {
            IAvailableMaskConfiguration configuration = MaskConfigurationManager.GetConfiguration(programPart, key);
            if (configuration != null && configuration.ControlConfiguration != null)
            {
                ICollection<IMaskControlConfiguration> controls = configuration.ControlConfiguration.Values;
                foreach (IMaskControlConfiguration control in controls.Where(control => !control.Sticky))
                {
                    doNotCopyFields.AddRange(PanelToIndexDataMapper.GetIndexDataItems(control.AssociatedControl));
                }
            }
        }

        [EventPublication("PeldeRel.Dokumentekorb.EventKey.AutomationHighlightingRequested", PublicationScope.Global)]
        public event EventHandler<EventArgs> AutomationHighlightingRequested;

        private void FireAutomationHighlightingRequested()
        {
            using (Tracer.TraceMethod(Level.Verbose, Namespace.TraceCategory, this))
            {
                // The handler is copied to a local first, so an unsubscribe between the null check
                // and the call cannot lead to a call on null.
                EventHandler<EventArgs> handler = AutomationHighlightingRequested;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// New full text for the active document runs forced automation; unlike the company and
        /// folder triggers, this one does not check the suspend flag.
        /// </summary>
        [EventSubscription("PeldeRel.Fred.ClientBase.FredEventKeys.NewFulltextForActiveDocument", ThreadOption.UserInterface)]
        public void NewFulltextForActiveDocument(object sender, EventArgs e)
        {
            DoAutomation(true);
        }

        #endregion
    }
}
