/*
 * Keeps the filing fields of an index mask for the selected tray document and raises change
 * notifications for the form to bind to. SelectDocument drives a document change: active
 * automation extenders are told before and after, and the outgoing document's fields are saved to
 * its container or to the document itself when they differ. On request the fields are also carried
 * over to the next document, and then everything is reset through CreateNewIndexData. Area, folder
 * and register form a chain in which each selection reloads the list below it and drops a child
 * selection that no longer exists. Electronic invoice results are read from the document's stored
 * XML, checked for success, and turned into a warning or information status, viewer highlights and
 * invoice amount, number and date fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Collections;
using Torderel.Framework.Validation;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb;

using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Globals;

using Namespace = Torderel.PeldeRel.DocTrayPlugIn.Presentation.Namespace;
using WorkflowModule = Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent.WorkflowModule;
using OfficeWorkflowModule = Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.CommonComponent;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using PeldeRel.Dokumentekorb.Globals;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals;
using Torderel.Framework.ServiceBus.Runtime.WorkflowModule;
using Torderel.ZUGFeRD.Interface.BusinessObjects;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    /// <summary>
    /// Virtual members are the extension points: StoreIndexData, CreateNewIndexData, UpdateTopic,
    /// RefreshAssignments, AdjustCopiedIndexData and the invoice handlers. The base versions of
    /// UpdateTopic and RefreshAssignments do nothing, so the UpdateTopic call at the end of each
    /// setter only has an effect in an override.
    /// </summary>
    public class PresentationBase
    {
        /// <summary>
        /// Both serializers are built once per instance because constructing an XmlSerializer is
        /// costly. indexDataSerializer is used for writing, for reading and for the change
        /// comparison, so all index data XML must have the SerializedIndexData shape.
        /// </summary>
        private readonly XmlSerializer indexDataSerializer = new XmlSerializer(typeof(SerializedIndexData));
        private readonly XmlSerializer analyzerDataSerializer = new XmlSerializer(typeof(AnalyserData));

        /// <summary>
        /// Backing field of AnalyzerData. DeserializeAnalyserData returns its result instead of
        /// writing here.
        /// </summary>
        protected AnalyserData analyzerData;
        protected readonly WorkItem workItem;
        /// <summary>
        /// Names of properties whose change notification was held back while a suspend flag was
        /// set. FirePropertyChanged adds each name only once, and this class does nothing else with
        /// the list.
        /// </summary>
        protected readonly List<String> queuedPropertyChanges = new List<String>();

        /// <summary>
        /// Registered extenders in insertion order. AddExtender keeps each instance only once and
        /// subscribes to it if it raises PropertyChanged.
        /// </summary>
        private readonly System.Collections.ObjectModel.Collection<IExtender> extenders = new System.Collections.ObjectModel.Collection<IExtender>();

        /// <summary>
        /// The service references below are resolved from workItem.Services on first use by the
        /// matching property and then cached. Read them through the properties, because the fields
        /// stay null until that first use.
        /// </summary>
        private ITypeCatalog typeCatalog;
        private ISddDataAccess sddDataAccess;
        private IDmsDataAccess dmsDataAccess;
        private IEmployeeDataAccess employeeDataAccess;
        private IDocTrayAutomationManager docTrayAutomationManager;
        private IValidationManager validationManager;
        private IMaskConfigurationManager maskConfigurationManager;
        private IBenchmarkTraceService benchmarkTraceService;

        #region Felder

        /// <summary>
        /// While either suspend flag is true, FirePropertyChanged queues names instead of raising
        /// PropertyChanged. SelectDocument sets suspendWhileCopyingIndexData around
        /// CreateNewIndexData, and suspendAssignmentRefresh stops the year setter from calling
        /// RefreshAssignments.
        /// </summary>
        protected bool suspendWhileRefreshingIndexData;
        protected bool suspendAssignmentRefresh;
        protected bool suspendWhileCopyingIndexData;

        protected ITrayDocument document;
        /// <summary>
        /// XML of the index data as it stood after selection. IndexDataChanged compares the current
        /// fields against it, and this class only reads it.
        /// </summary>
        protected string previousIndexData;

        private ISaperionAccessController saperionAccessController;
        private IDocTrayViewerManager docTrayViewerManager;
        private IDocTrayPlugInComponentManager docTrayPlugInComponentManager;
        /// <summary>
        /// Electronic invoice result of the current document, set by SelectDocument from
        /// GetZUGFeRDResult. Null means there is no successful result; it also decides whether
        /// copied data is written and whether DeserializeAnalyserData parses anything.
        /// </summary>
        private OperationResult zugferdResult;

        /// <summary>
        /// Items found here with equal key and value are dropped from the current data before
        /// IndexDataComparer looks for differences, so such fields never count as a change.
        /// </summary>
        protected SerializedIndexData baselineIndexData;
        /// <summary>
        /// Every StoreIndexData call fills this with a fresh item list. SelectDocument reads its
        /// keys for the trace after saving.
        /// </summary>
        protected SerializedIndexData storedIndexData;

        /// <summary>
        /// Index data taken from the outgoing document when carry-over is requested. It holds data
        /// only from one SelectDocument call to the next, because SelectDocument and ClearFields
        /// empty it first.
        /// </summary>
        private string copiedIndexData;

        #region IndexMaskView

        /// <summary>
        /// The lists below are loaded lazily on first access. bereich, topics, documentStatus and
        /// monthOfAssessment are read once and kept, while ordner and register are refilled in
        /// place whenever the parent selection changes.
        /// </summary>
        private IList<IBereich> bereich;
        private BindingList<IOrdner> ordner;
        private String topic;
        private String selectedBereich;
        private String selectedOrdner;
        private BindingList<IRegister> register;
        private String selectedRegister;
        private IList<IMonthOfAssessment> monthOfAssessment;
        private short? selectedMonthOfAssessment;
        private short? selectedYearOfAssessment;
        private DateTime? reminderDate;
        private IList<IDocumentStatus> documentStatus;
        private String selectedDocumentStatus;
        private bool showNote;
        private String note;
        private IList<IBetreff> topics;
        /// <summary>
        /// Set to true by ProcessZUGFeRDResult when a result exists. NoteEnabled returns its
        /// negation.
        /// </summary>
        private bool isZugferdInvoice;
        #endregion

        /// <summary>
        /// Raised by FirePropertyChanged with the property name. Names are held back instead while
        /// a suspend flag is set.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Konstruktor

        /// <summary>
        /// Registers this instance in workItem.Items. Every service and list property later
        /// resolves through the same work item, so a null workItem fails here with a
        /// NullReferenceException.
        /// </summary>
        public PresentationBase(WorkItem workItem)
        {
            this.workItem = workItem;
            this.workItem.Items.Add(this);
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Plain holder for analyser data. The getter only traces the value, and the setter raises
        /// no change notification.
        /// </summary>
        public AnalyserData AnalyzerData
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.analyzerData);

                    return this.analyzerData;
                }
            }

            set
            {
                this.analyzerData = value;
            }
        }

        protected ISddDataAccess SddDataAccess
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    // The first access resolves the service from the work item and the ??
                    // assignment caches it, so later calls return the same instance; the other
                    // service getters follow the same pattern.
                    var result = sddDataAccess ?? (sddDataAccess = this.workItem.Services.Get<ISddDataAccess>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        protected IDmsDataAccess DmsDataAccess
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = dmsDataAccess ?? (dmsDataAccess = this.workItem.Services.Get<IDmsDataAccess>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        protected ISaperionAccessController SaperionAccessController
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = saperionAccessController ?? (saperionAccessController = this.workItem.Services.Get<ISaperionAccessController>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        public IEmployeeDataAccess EmployeeDataAccess
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = employeeDataAccess ?? (employeeDataAccess = this.workItem.Services.Get<IEmployeeDataAccess>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        public IDocTrayAutomationManager DocTrayAutomationManager
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = this.docTrayAutomationManager ?? (docTrayAutomationManager = this.workItem.Services.Get<IDocTrayAutomationManager>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        protected IDocTrayPlugInComponentManager DocTrayPlugInComponentManager
        {
            get
            {
                return this.docTrayPlugInComponentManager ?? (this.docTrayPlugInComponentManager = this.workItem.Services.Get<IDocTrayPlugInComponentManager>(true));
            }
        }

        internal IValidationManager ValidationManager
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = this.validationManager ?? (validationManager = this.workItem.Services.Get<IValidationManager>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        public IMaskConfigurationManager MaskConfigurationManager
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = this.maskConfigurationManager ?? (maskConfigurationManager = this.workItem.Services.Get<IMaskConfigurationManager>());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        protected ITypeCatalog TypeCatalog
        {
            get
            {
                return typeCatalog ?? (typeCatalog = this.workItem.Services.Get<ITypeCatalog>(true));
            }
        }

        protected IBenchmarkTraceService BenchmarkTraceService
        {
            get { return benchmarkTraceService ?? (benchmarkTraceService = this.workItem.Services.Get<IBenchmarkTraceService>(true)); }
        }

        protected IDocTrayViewerManager DocTrayViewerManager
        {
            get
            {
                return this.docTrayViewerManager ?? (this.docTrayViewerManager = this.workItem.Services.Get<IDocTrayViewerManager>(true));
            }
        }

        protected OperationResult ZUGFeRDResult
        {
            get { return this.zugferdResult; }
            set { this.zugferdResult = value; }
        }

        /// <summary>
        /// Assigning the same reference does nothing, while a new reference is stored and traced.
        /// SelectDocument uses this setter for a non-null document but clears the field directly
        /// when no document is selected.
        /// </summary>
        public ITrayDocument Document
        {
            get
            {
                return this.document;
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.document != value)
                    {
                        this.document = value;

                        Tracer.Information(Namespace.TraceCategory, "Das intern verwendete Dokument wurde auf {0} gesetzt.", document.Id);
                    }
                }
            }
        }

        #region IndexMaskView

        /// <summary>
        /// The area list is read from the DMS only once. Every get also puts it into the root work
        /// item state under the ArchiveAreas key, so components sharing the root work item see the
        /// same list.
        /// </summary>
        public IList<IBereich> Bereich
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = this.bereich ?? (this.bereich = this.DmsDataAccess.ReadBereich());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    this.workItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveAreas"] = this.bereich;

                    return result;
                }
            }
        }

        /// <summary>
        /// The setter's order matters. RefreshOrdner runs before the change is announced, so
        /// listeners see a folder list that already matches the new area; the folder and register
        /// selections may be cleared along the way.
        /// </summary>
        public String SelectedBereich
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.selectedBereich);

                    return this.selectedBereich;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.selectedBereich != value)
                    {
                        this.selectedBereich = value;

                        this.RefreshOrdner();
                        this.FirePropertyChanged("SelectedBereich");
                        this.UpdateTopic();
                    }
                }
            }
        }

        /// <summary>
        /// The list is created empty and filled on first access. After that the same BindingList
        /// instance is kept and only its contents change, so bound controls keep their data source.
        /// </summary>
        public BindingList<IOrdner> Ordner
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    if (this.ordner == null)
                    {
                        this.ordner = new BindingList<IOrdner>();
                        this.RefreshOrdner();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, this.ordner);

                    return this.ordner;
                }
            }
        }

        /// <summary>
        /// Changing the folder reloads the register list before the change is announced. This can
        /// clear SelectedRegister if the selected register is not in that folder.
        /// </summary>
        public String SelectedOrdner
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.selectedOrdner);

                    return this.selectedOrdner;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.selectedOrdner != value)
                    {
                        this.selectedOrdner = value;

                        this.RefreshRegister();
                        this.FirePropertyChanged("SelectedOrdner");
                        this.UpdateTopic();
                    }
                }
            }
        }

        /// <summary>
        /// Same lazy pattern as Ordner. RefreshRegister edits this list in place rather than
        /// replacing it.
        /// </summary>
        public BindingList<IRegister> Register
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    if (this.register == null)
                    {
                        this.register = new BindingList<IRegister>();
                        this.RefreshRegister();
                    }

                    Tracer.SetMethodReturnValue(methodTrace, this.register);

                    return this.register;
                }
            }
        }

        public String SelectedRegister
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.selectedRegister);

                    return this.selectedRegister;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.selectedRegister != value)
                    {
                        this.selectedRegister = value;
                        this.FirePropertyChanged("SelectedRegister");
                        this.UpdateTopic();
                    }
                }
            }
        }

        /// <summary>
        /// Merges the registers of the current area and folder into the existing list instead of
        /// replacing it: stale items are removed, new ones are appended, and kept items stay as the
        /// same objects. For example, existing IDs A, B, C and fresh IDs B, C, D leave B and C
        /// untouched, remove A and append D.
        /// </summary>
        private void RefreshRegister()
        {
            using (var methodTrace = Tracer.TraceMethod())
            {
                var newEntries = this.DmsDataAccess.ReadRegister(this.SelectedBereich, this.SelectedOrdner);

                // List change events are muted during the merge and replaced by a single
                // ResetBindings at the end, so bound controls redraw once instead of once per
                // item.
                this.Register.RaiseListChangedEvents = false;

                // Hashtable.Add throws ArgumentException if the data access returns two registers
                // with the same ID.
                var filteredEntryHash = new Hashtable();
                foreach (var newEntry in newEntries)
                {
                    filteredEntryHash.Add(newEntry.ID, newEntry);
                }
                var deleteCandidates = this.Register.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.ID)).ToList();
                foreach (var deleteCandidate in deleteCandidates)
                {
                    this.Register.Remove(deleteCandidate);
                }

                // The hash is rebuilt from the items that survived removal, so the next step adds
                // only entries whose ID is not listed yet.
                filteredEntryHash.Clear();
                foreach (var existingItem in this.Register)
                {
                    filteredEntryHash.Add(existingItem.ID, existingItem);
                }
                bool SearchPredicate(IRegister newEntry) => !filteredEntryHash.ContainsKey(newEntry.ID);
                // This deferred query runs over newEntries, not over Register, so adding to
                // Register while enumerating it is allowed.
                var items = newEntries.Where(SearchPredicate);

                foreach (var item in items)
                {
                    this.Register.Add(item);
                }

                // The register selection is dropped when its ID is gone from the refreshed list,
                // or whenever no folder is selected. Events on the list are still muted at this
                // point, but the SelectedRegister setter still raises its own PropertyChanged.
                if ((!this.register.Any(r => r.ID == this.selectedRegister) && this.selectedRegister != null) || this.SelectedOrdner == null)
                {
                    this.SelectedRegister = null;
                }

                this.Register.RaiseListChangedEvents = true;
                this.Register.ResetBindings();

                // Puts the current register list into the root work item state, replacing any
                // earlier entry under that key.
                this.workItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveRegisters"] = this.Register;
            }
        }

        /// <summary>
        /// Plain value with change notification, saved as IndexMask.Topic. The other setters call
        /// the UpdateTopic hook after each change.
        /// </summary>
        public String Topic
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.topic);

                    return this.topic;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.topic != value)
                    {
                        this.topic = value;
                        this.FirePropertyChanged("Topic");
                    }
                }
            }
        }

        /// <summary>
        /// Computed from IsZugferdInvoice. Because that setter raises no PropertyChanged, this
        /// class never announces a change of NoteEnabled.
        /// </summary>
        public bool NoteEnabled
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = !this.IsZugferdInvoice;
                    Tracer.SetMethodReturnValue(methodTrace, result);
                    return result;
                }
            }
        }

        public IList<IBetreff> Topics
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    // The subject list is read from the DMS once and then cached.
                    var result = this.topics ?? (this.topics = this.DmsDataAccess.ReadBetreff());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        /// <summary>
        /// Definiert das Jahr der Veranlagung.
        /// </summary>
        public short? SelectedYearOfAssessment
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.selectedYearOfAssessment);

                    return this.selectedYearOfAssessment;
                }
            }

            set
            {
                // Two-digit input is widened before the comparison: 0 to 80 get 2000 added and 81
                // to 99 get 1900 added, so 7 becomes 2007 and 95 becomes 1995. Null, negative
                // values and values of 100 or more pass unchanged.
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (value.HasValue && value >= 0 && value <= 80)
                    {
                        value = (short?)(value + 2000);
                    }

                    // The first check has already moved 0 to 80 past 99, so only 81 to 99 reach
                    // this branch.
                    if (value > 80 && value <= 99)
                    {
                        value = (short?)(value + 1900);
                    }

                    // The comparison uses the widened value, so entering 7 when 2007 is already
                    // set raises nothing.
                    if (this.selectedYearOfAssessment == value)
                    {
                        return;
                    }

                    this.selectedYearOfAssessment = value;
                    this.FirePropertyChanged("SelectedYearOfAssessment");

                    // RefreshAssignments is called with false and skipped while
                    // suspendAssignmentRefresh is set; the base implementation does nothing.
                    if (!suspendAssignmentRefresh)
                    {
                        this.RefreshAssignments(false);
                    }

                    this.UpdateTopic();
                }
            }
        }

        public IList<IMonthOfAssessment> MonthOfAssessment
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    // The IPfbDataAccess service is looked up whenever the cache is empty rather
                    // than kept in a field. The month list itself is cached after the first read.
                    var result = this.monthOfAssessment ?? (this.monthOfAssessment = this.workItem.Services.Get<IPfbDataAccess>().ReadMonthOfAssessment());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        public short? SelectedMonthOfAssessment
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.selectedMonthOfAssessment);

                    return this.selectedMonthOfAssessment;
                }
            }

            // The value is stored as given. StoreIndexData later writes a null month as 0.
            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.selectedMonthOfAssessment != value)
                    {
                        this.selectedMonthOfAssessment = value;
                        this.FirePropertyChanged("SelectedMonthOfAssessment");
                        this.UpdateTopic();
                    }
                }
            }
        }

        public DateTime? ReminderDate
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.reminderDate);

                    return this.reminderDate;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    // The early return keeps a repeated assignment from firing PropertyChanged or
                    // UpdateTopic. Null and any date compare as unequal.
                    if (this.reminderDate == value)
                    {
                        return;
                    }

                    this.reminderDate = value;
                    this.FirePropertyChanged("ReminderDate");
                    this.UpdateTopic();
                }
            }
        }

        public IList<IDocumentStatus> DocumentStatus
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    // The status list is read once. CreateNewIndexData searches it for the
                    // description offen to preset SelectedDocumentStatus.
                    var result = this.documentStatus ?? (this.documentStatus = this.DmsDataAccess.ReadDocumentStatus());

                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        /// <summary>
        /// Holds the status ID, not its description. CreateNewIndexData sets it to the ID of the
        /// status described as offen, or to an empty string if there is none.
        /// </summary>
        public String SelectedDocumentStatus
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.selectedDocumentStatus);

                    return this.selectedDocumentStatus;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.selectedDocumentStatus != value)
                    {
                        this.selectedDocumentStatus = value;
                        this.FirePropertyChanged("SelectedDocumentStatus");
                        this.UpdateTopic();
                    }
                }
            }
        }

        public bool ShowNote
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.showNote);

                    return this.showNote;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.showNote != value)
                    {
                        this.showNote = value;
                        this.FirePropertyChanged("ShowNote");
                    }
                }
            }
        }

        /// <summary>
        /// OnNewOcrNoteAvailable appends to this value. CreateNewIndexData resets it to an empty
        /// string rather than null.
        /// </summary>
        public String Note
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.note);

                    return this.note;
                }
            }

            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.note != value)
                    {
                        this.note = value;
                        this.FirePropertyChanged("Note");
                    }
                }
            }
        }

        public bool IsZugferdInvoice
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    Tracer.SetMethodReturnValue(methodTrace, this.isZugferdInvoice);

                    return isZugferdInvoice;
                }
            }

            // Stores the flag without raising PropertyChanged, unlike the other field setters.
            set
            {
                using (var methodTrace = Tracer.TraceMethod(value))
                {
                    if (this.isZugferdInvoice != value)
                    {
                        this.isZugferdInvoice = value;
                    }
                }
            }
        }

        /// <summary>
        /// Result type and text shown with the invoice info. ProcessZUGFeRDResult sets the type to
        /// Information, Warning or null, and the text comes from the InvoiceInfo entry.
        /// </summary>
        protected string ZugferdResultType { get; set; }
        protected string ZugferdResultText { get; set; }

        /// <summary>
        /// Invoice values taken from a successful electronic invoice by SetIndexDataWithZUGFeRDInfo
        /// and saved by StoreIndexData. CreateNewIndexData clears all of them without any change
        /// notification.
        /// </summary>
        public decimal? ZugferdInvoiceAmount { get; set; }
        public string ZugferdInvoiceNumber { get; set; }
        public DateTime? ZugferdInvoiceDate { get; set; }

        /// <summary>
        /// True when a document is set. SelectDocument raises DocumentSelected as its last step, so
        /// bindings pick up both outcomes.
        /// </summary>
        public bool DocumentSelected
        {
            get
            {
                using (var methodTrace = Tracer.TraceMethod())
                {
                    var result = this.document != null;
                    Tracer.SetMethodReturnValue(methodTrace, result);

                    return result;
                }
            }
        }

        #endregion
        #endregion

        #region Ereignisse

        /// <summary>
        /// Either raises PropertyChanged at once or, while a suspend flag is set, records the name
        /// once in queuedPropertyChanges. The handler is copied to a local first, so an unsubscribe
        /// between the null check and the call cannot leave it null.
        /// </summary>
        protected void FirePropertyChanged(String propertyName)
        {
            using (var methodTrace = Tracer.TraceMethod(propertyName))
            {
                if (!this.suspendWhileRefreshingIndexData && !this.suspendWhileCopyingIndexData)
                {
                    using (new TraceScope(WorkflowModule.HandleNewDocument, $"PropertyChanged: {propertyName}"))
                    {
                        var handler = this.PropertyChanged;
                        if (handler == null)
                        {
                            return;
                        }

                        handler(this, new PropertyChangedEventArgs(propertyName));
                    }
                }
                else
                {
                    if (!this.queuedPropertyChanges.Contains(propertyName))
                    {
                        this.queuedPropertyChanges.Add(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// AdjustCopiedIndexData raises this with the carried-over index data as a key/value
        /// dictionary. Subscribers may edit that dictionary in place, and the edited entries become
        /// the data written into the next document.
        /// </summary>
        [EventPublication("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData")]
        public event EventHandler<DataEventArgs<IDictionary<string, string>>> BeforeCopyIndexData;

        /// <summary>
        /// Published with global scope, with the result type as key and the result text as value.
        /// Only FireShowZUGFeRDInfo raises it, and only when an electronic invoice result exists.
        /// </summary>
        [EventPublication("PeldeRel.Dokumentekorb.DocTrayGlobals.EventKeys.ViewerShowInvoiceInfo", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<KeyValuePair<string, string>>> ShowZUGFeRDInfo;

        #endregion
        #region Methoden

        #region Extenders

        public void AddExtender(IExtender extender)
        {
            // An extender that Contains already finds by Equals is ignored, so it is never
            // subscribed twice.
            if (!this.extenders.Contains(extender))
            {
                this.extenders.Add(extender);

                Tracer.Information(Namespace.TraceCategory, "Neuer Extender hinzugefügt: {0}", extender.ToString());

                var notification = extender as INotifyPropertyChanged;
                if (notification != null)
                {
                    notification.PropertyChanged += this.ExtenderPropertyChanged;
                }
            }
        }

        protected virtual void ExtenderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a Visible change from an index mask presentation extender is forwarded, under
            // the extender's Key as property name, so a binding on that key re-evaluates. Other
            // properties and other extender types are ignored.
            if (e.PropertyName == "Visible")
            {
                var extender = sender as IIndexMaskPresentationExtender;
                if (extender != null)
                {
                    this.FirePropertyChanged(extender.Key);
                }
            }
        }

        /// <summary>
        /// Entfernt einen Extender
        /// </summary>
        /// <param name="extender">Extender der entfernt werden soll</param>
        public void RemoveExtender(IExtender extender)
        {
            // Unsubscribes before removing, so a removed extender no longer reaches
            // ExtenderPropertyChanged.
            if (this.extenders.Contains(extender))
            {
                var notification = extender as INotifyPropertyChanged;
                if (notification != null)
                {
                    notification.PropertyChanged -= this.ExtenderPropertyChanged;
                }

                this.extenders.Remove(extender);
            }
        }

        /// <summary>
        /// Entfernt alle Extender
        /// </summary>
        public void RemoveAllExtenders()
        {
            // Iterates over a copy, because RemoveExtender changes the collection and enumerating
            // the collection itself would throw InvalidOperationException.
            foreach (var extender in this.extenders.ToList())
            {
                this.RemoveExtender(extender);
            }
        }

        /// <summary>
        /// Liefert eine Liste aller aktiven Extender des gesuchten Typs
        /// </summary>
        /// <typeparam name="TExtender">Typ der Extender nach denen gesucht werden soll</typeparam>
        /// <returns>List gibt eine Liste der aktiven Extender zurück.</returns>
        public IEnumerable<TExtender> GetActiveExtenders<TExtender>() where TExtender : class, IExtender
        {
            // Deferred query: the type and IsActive filter is applied at enumeration time, so the
            // result shows the extender state when it is read, not when this method is called.
            return this.extenders.Where(extender => extender is TExtender && extender.IsActive).Select(extender => extender as TExtender);
        }

        /// <summary>
        /// Liefert eine Auflistung aller hinterlegter Extender
        /// </summary>
        public ICollection<IExtender> Extenders
        {
            get
            {
                // Returns the live collection. Changes made through it bypass the subscribe and
                // unsubscribe steps of AddExtender and RemoveExtender.
                return this.extenders;
            }
        }

        #endregion

        /// <summary>
        /// Methode zur Installation eines neuen Dokuments.
        /// </summary>
        /// <param name="selectedDocument">Neu selektiertes Dokument</param>
        /// <param name="copyIndexData">Indexdaten kopieren Ja/Nein</param>
        public void SelectDocument(ITrayDocument selectedDocument, bool copyIndexData)
        {
            // Steps in order: notify extenders with the outgoing document, save its fields if they
            // changed, and copy them when carry-over is requested. Then switch to the new
            // document, read its invoice result, write the copy into it when allowed, reset the
            // fields and notify extenders again. Passing null skips saving and carry-over and only
            // resets.
            using (var methodTrace = Tracer.TraceMethod(selectedDocument))
            {
                using (BenchmarkTraceService.TraceScope("PlugIn: Select document"))
                {
                    using (var selectScope = new TraceScope(WorkflowModule.SelectDocument, "Dokumentwechsel durchführen"))
                    {
                        // Cleared first, so a copy taken during an earlier switch is never carried
                        // to this document.
                        this.copiedIndexData = string.Empty;
                        // Runs before this.document changes, so extenders still receive the
                        // outgoing document and its Guid.
                        this.FireOnBeforeNewDocumentSelected();

                        if (selectedDocument != null)
                        {
                            using (var previousDocumentScope = new TraceScope(WorkflowModule.HandlePreviousDocument, "Dokumentwechsel: Vorgängerdokument verarbeiten"))
                            {
                                if (this.document != null)
                                {
                                    Tracer.Information(Namespace.TraceCategory, "***********************************************");
                                    Tracer.Information(Namespace.TraceCategory, "Aktuelles Dokument {0} wird behandelt", this.document.Id);
                                    Tracer.Information(Namespace.TraceCategory, "***********************************************");

                                    // IndexDataChanged calls StoreIndexData, which refills
                                    // storedIndexData as a side effect; the trace loop below reads
                                    // that result.
                                    if (this.IndexDataChanged)
                                    {
                                        Tracer.Information(Namespace.TraceCategory, "Indexdaten haben sich geändert und werden nun am Dokumentenkorb gespeichert.");

                                        // A document in a container keeps its index data on the
                                        // container. The container therefore takes precedence over
                                        // the document's own field here, and also when the data is
                                        // copied and cleared.
                                        if (this.document.Container != null)
                                        {
                                            this.document.Container.IndexData = this.StoreIndexData();
                                        }
                                        else
                                        {
                                            this.document.IndexData = this.StoreIndexData();
                                        }

                                        foreach (IndexDataItem item in this.storedIndexData.IndexDataItems)
                                        {
                                            Tracer.Information(Namespace.TraceCategory, "Indexfeld: {0}", item.Key);
                                        }
                                    }
                                    else
                                    {
                                        Tracer.Information(Namespace.TraceCategory, "Indexdaten haben sich nicht geändert -> Speichern des vorherigen Dokuments nicht erforderlich");
                                    }

                                    //Kopieren der kompletten Indexdaten in die Zwischenablage (wenn zulässig):
                                    //Die Indexdaten werden unabhängig davon kopiert, ob sie geändert wurden oder nicht
                                    //-> ein einmal kopiertes Dokument wird immer geschleppt, bis es einem neuen Dokument gegenüber gestellt wird
                                    if (copyIndexData)
                                    {
                                        // The copy comes from the container when it exists and has
                                        // data, otherwise from the document's own index data. If
                                        // that is empty too, nothing is carried over below.
                                        if (this.document.Container != null && !string.IsNullOrEmpty(this.document.Container.IndexData))
                                        {
                                            this.copiedIndexData = this.document.Container.IndexData;
                                        }
                                        else
                                        {
                                            this.copiedIndexData = this.document.IndexData;
                                        }
                                    }
                                }

                                previousDocumentScope.Done();
                            }

                            using (var newDocumentScope = new TraceScope(WorkflowModule.HandleNewDocument, "Dokumentwechsel: Neues Dokument verarbeiten"))
                            {
                                // Set through the property so the change is traced. From here on,
                                // this.document is the new document.
                                this.Document = selectedDocument;

                                Tracer.Information(Namespace.TraceCategory, "***********************************************");
                                Tracer.Information(Namespace.TraceCategory, "Neu selektiertes Dokument {0} wird behandelt", this.document.Id);
                                Tracer.Information(Namespace.TraceCategory, "***********************************************");

                                // When an electronic invoice result is present, the carried-over
                                // data is not written into the new document.
                                this.ZUGFeRDResult = this.GetZUGFeRDResult(this.document);

                                if (this.ZUGFeRDResult == null)
                                {
                                    // Carried-over data is written only into an empty target: the
                                    // container's data if the new document has a container,
                                    // otherwise the document's own data. Existing index data on
                                    // the new document is never overwritten.
                                    if (copyIndexData && !string.IsNullOrEmpty(this.copiedIndexData))
                                    {
                                        //Zum Schleppen vorgesehene (Indexing-)Daten anpassen:
                                        this.copiedIndexData = this.AdjustCopiedIndexData(this.copiedIndexData, selectedDocument.AnalyzerData);

                                        //Eintragen in das Container-Feld für IndexData (wenn zulässig):
                                        if (this.document.Container != null && string.IsNullOrEmpty(document.Container.IndexData))
                                        {
                                            Tracer.Information(Namespace.TraceCategory, "Felder des vorhergehenden Dokuments werden zum Schleppen vorgesehen.");
                                            this.document.Container.IndexData = this.copiedIndexData;
                                        }
                                        else if (selectedDocument.Container == null && string.IsNullOrEmpty(this.document.IndexData) && this.document != null)
                                        {
                                            Tracer.Information(Namespace.TraceCategory, "Felder des vorhergehenden Dokuments werden zum Schleppen vorgesehen.");
                                            this.document.IndexData = this.copiedIndexData;
                                        }
                                    }
                                }

                                // While copying, PropertyChanged for the fields reset by
                                // CreateNewIndexData is queued instead of raised, so bindings do
                                // not receive each reset. When not copying, every reset is
                                // announced at once.
                                this.suspendWhileCopyingIndexData = copyIndexData;

                                this.CreateNewIndexData(true);

                                this.suspendWhileCopyingIndexData = false;

                                newDocumentScope.Done();
                            }
                        }
                        else
                        {
                            Tracer.Information(Namespace.TraceCategory, "***********************************************");
                            Tracer.Information(Namespace.TraceCategory, "Leeres Dokument wird selektiert");
                            Tracer.Information(Namespace.TraceCategory, "***********************************************");

                            // With no document, the invoice result and the document are cleared
                            // directly, bypassing the Document setter and its trace, and the
                            // fields are reset with withRestore false.
                            this.ZUGFeRDResult = null;
                            this.document = null;
                            this.CreateNewIndexData(false);
                        }

                        // Runs in both branches after the reset, so extenders see either the new
                        // document or Guid.Empty and null.
                        this.FireOnAfterNewDocumentSelected();

                        // Raised after the copying flag has been cleared, so that flag never
                        // queues this notification.
                        this.FirePropertyChanged("DocumentSelected");

                        selectScope.Done();
                    }
                }
            }
        }

        private void FireOnBeforeNewDocumentSelected()
        {
            // Passes Guid.Empty when there is no document or it has no Guid, and returns early
            // when no extender is active. The list is built once, so each extender is called
            // exactly once even if IsActive changes during the loop.
            var indexMaskAutomationExtenders = this.GetActiveExtenders<IIndexMaskAutomationExtender>();

            if (indexMaskAutomationExtenders != null)
            {
                var indexMaskAutomationExtendersList = indexMaskAutomationExtenders as IList<IIndexMaskAutomationExtender> ?? indexMaskAutomationExtenders.ToList();
                if (indexMaskAutomationExtendersList.Count < 1)
                {
                    return;
                }

                foreach (var automationExtender in indexMaskAutomationExtendersList)
                {
                    var id = Guid.Empty;
                    if (this.document != null && this.document.Guid != null)
                    {
                        id = this.document.Guid.Value;
                    }

                    automationExtender.OnBeforeNewDocumentSelected(id, this.document);
                }
            }
        }

        private void FireOnAfterNewDocumentSelected()
        {
            // Same as FireOnBeforeNewDocumentSelected but calls OnAfterNewDocumentSelected; by now
            // this.document is the new document or null.
            var indexMaskAutomationExtenders = this.GetActiveExtenders<IIndexMaskAutomationExtender>();

            if (indexMaskAutomationExtenders != null)
            {
                var indexMaskAutomationExtendersList = indexMaskAutomationExtenders as IList<IIndexMaskAutomationExtender> ?? indexMaskAutomationExtenders.ToList();
                if (indexMaskAutomationExtendersList.Count < 1)
                {
                    return;
                }

                foreach (var automationExtender in indexMaskAutomationExtendersList)
                {
                    var id = Guid.Empty;
                    if (this.document != null && this.document.Guid != null)
                    {
                        id = this.document.Guid.Value;
                    }

                    automationExtender.OnAfterNewDocumentSelected(id, this.document);
                }
            }
        }

        /// <summary>
        /// Anpassung der kopierten Daten für das neue Dokument.
        /// </summary>
        /// <param name="completeIndexData">Indexdaten des vorhergehenden Dokuments.</param>
        /// <param name="analyzerDataOfSelectedDoc">Analysedaten des neuen, selektierten Dokuments.</param>
        /// <returns>Indexdaten (in den zu schleppenden Indexfeldern).</returns>
        protected virtual string AdjustCopiedIndexData(string completeIndexData, string analyzerDataOfSelectedDoc)
        {
            using (var methodTrace = Tracer.TraceMethod())
            {
                // Without a BeforeCopyIndexData subscriber the XML is returned unchanged. With
                // one, the XML is turned into a key/value dictionary, handed to the subscribers
                // and serialized back from whatever they left in it.
                EventHandler<DataEventArgs<IDictionary<string, string>>> h = this.BeforeCopyIndexData;
                if (h != null)
                {
                    SerializedIndexData indexData = DeserializeIndexData(completeIndexData);
                    // ToDictionary throws ArgumentException if the XML holds the same key twice.
                    Dictionary<string, string> completeIndexDataAsDictionary = indexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);

                    h(this, new Torderel.Framework.EventModel.DataEventArgs<IDictionary<string, string>>(completeIndexDataAsDictionary));

                    // Rebuilt from the dictionary, so keys a subscriber removed are dropped and
                    // keys it added are kept.
                    completeIndexData = GetSerializedIndexDataFromDictionary(completeIndexDataAsDictionary);
                }

                return completeIndexData;
            }
        }

        public string GetSerializedIndexDataFromDictionary(Dictionary<string, string> dictionary)
        {
            // Each dictionary entry becomes one IndexDataItem with the same key and value; an
            // entry Area to A1, for example, gives an item with Key Area and Value A1. The order
            // follows the dictionary's enumeration.
            var serializedIndexData = new SerializedIndexData();
            serializedIndexData.IndexDataItems = new List<IndexDataItem>();

            foreach (var entry in dictionary)
            {
                serializedIndexData.IndexDataItems.Add(new IndexDataItem { Key = entry.Key, Value = entry.Value });
            }

            return this.SerializeIndexData(serializedIndexData);
        }

        /// <summary>
        /// Behandlung des Löschens einer Indexmaske.
        /// </summary>
        public void ClearFields()
        {
            // Wipes the stored index data of the current document (container first, as in
            // SelectDocument), drops any carried-over copy and resets the fields. This method sets
            // no suspend flag, so each reset is announced unless a flag is already set.
            using (var methodTrace = Tracer.TraceMethod())
            {
                if (this.document != null)
                {
                    if (document.Container != null)
                    {
                        this.document.Container.IndexData = null;
                    }
                    else
                    {
                        this.document.IndexData = null;
                    }
                }

                this.copiedIndexData = string.Empty;

                this.CreateNewIndexData(false);
            }
        }

        /// <summary>
        /// Prüfung auf veränderte Indexdaten
        /// </summary>
        /// <returns>Gibt true zurück, wenn sich im Vergleich mit den ursprünglichen Indexdaten des Dokuments die Indexdaten geändert haben.</returns>
        public bool IndexDataChanged
        {
            get
            {
                // Every read serializes the current fields anew, compares them with
                // previousIndexData, and refreshes storedIndexData as a side effect.
                Tracer.Information(Namespace.TraceCategory, "Vergleich der aktuellen Indexdaten mit den ursprünglichen Indexdaten (direkt nach Selektion)");
                return this.IndexDataComparer(this.StoreIndexData(), this.previousIndexData);
            }
        }

        private bool IndexDataComparer(string newIndexData, string oldIndexData)
        {
            // Returns true when at least one current field differs from the old XML. Both sides
            // empty means unchanged, and exactly one empty side means changed. Otherwise both
            // sides are parsed, baseline items are ignored, and each remaining item is looked up
            // in the old data by key and compared by Equals.
            using (var methodTrace = Tracer.TraceMethod())
            {
                if (string.IsNullOrEmpty(newIndexData) && string.IsNullOrEmpty(oldIndexData))
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(newIndexData) && string.IsNullOrEmpty(oldIndexData))
                {
                    return true;
                }

                if (string.IsNullOrEmpty(newIndexData) && !string.IsNullOrEmpty(oldIndexData))
                {
                    return true;
                }

                var modifiedFields = new List<string>();

                // XmlSerializer throws InvalidOperationException on malformed XML. Unlike
                // DeserializeIndexData, this path does not catch it.
                var newIndexObject = (SerializedIndexData)this.indexDataSerializer.Deserialize(new StringReader(newIndexData));
                var oldIndexObject = (SerializedIndexData)this.indexDataSerializer.Deserialize(new StringReader(oldIndexData));

                // Remove drops the first item equal to the baseline one, so a field whose key and
                // value both match the baseline is not compared. The same key with a different
                // value stays in.
                foreach (var field in this.baselineIndexData.IndexDataItems)
                {
                    if (newIndexObject.IndexDataItems.Contains(field))
                        newIndexObject.IndexDataItems.Remove(field);
                }

                // Only keys in the new data are checked, so a key that exists only in the old data
                // does not count as a change. For example, new Area=A2 against old Area=A1 adds
                // Area to the list, and the result is true.
                foreach (IndexDataItem indexDataItem in newIndexObject.IndexDataItems)
                {
                    var oldIndexDataItem = oldIndexObject.IndexDataItems.FirstOrDefault(i => i.Key == indexDataItem.Key);

                    //Wenn das Feld nicht gefunden wurde oder Key/Value nicht gleich sind
                    if (!indexDataItem.Equals(oldIndexDataItem))
                    {
                        modifiedFields.Add(indexDataItem.Key);
                    }
                }

                if (modifiedFields.Count > 0)
                {
                    return true;
                }

                return false;
            }
        }

        private void RefreshOrdner()
        {
            // Same in-place merge as RefreshRegister, driven by the selected area. It then drops a
            // folder selection that is no longer listed, or any folder selection when no area is
            // set, and finally refreshes the registers.
            using (var methodTrace = Tracer.TraceMethod())
            {
                var newEntries = this.DmsDataAccess.ReadOrdner(this.selectedBereich);

                this.Ordner.RaiseListChangedEvents = false;

                var filteredEntryHash = new Hashtable();
                foreach (var newEntry in newEntries)
                {
                    filteredEntryHash.Add(newEntry.ID, newEntry);
                }
                var deleteCandidates = this.Ordner.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.ID)).ToList();
                foreach (var deleteCandidate in deleteCandidates)
                {
                    this.Ordner.Remove(deleteCandidate);
                }

                filteredEntryHash.Clear();
                foreach (var existingItem in this.Ordner)
                {
                    filteredEntryHash.Add(existingItem.ID, existingItem);
                }
                bool SearchPredicate(IOrdner newEntry) => !filteredEntryHash.ContainsKey(newEntry.ID);
                var items = newEntries.Where(SearchPredicate);

                foreach (var item in items)
                {
                    this.Ordner.Add(item);
                }

                // Clearing SelectedOrdner runs its setter, which already refreshes the registers
                // once. The RefreshRegister call at the end covers the case where the folder
                // selection stays.
                if ((this.ordner.All(o => o.ID != this.selectedOrdner) && this.selectedOrdner != null) || this.selectedBereich == null)
                {
                    this.SelectedOrdner = null;
                }

                this.Ordner.RaiseListChangedEvents = true;
                this.Ordner.ResetBindings();

                // Shared through the root work item state under the ArchiveFolders key, like the
                // areas and the registers.
                this.workItem.RootWorkItem.State["Torderel.PeldeRel.Workflow.ArchiveFolders"] = this.Ordner;

                this.RefreshRegister();
            }
        }

        public virtual string StoreIndexData()
        {
            // Rebuilds storedIndexData from the current field values as IndexMask key/value items.
            // Every call replaces the previous list.
            using (var methodTrace = Tracer.TraceMethod())
            {
                Tracer.Information(Namespace.TraceCategory, "Indexdaten werden in XML überführt (StoreIndexData)");

                this.storedIndexData = new SerializedIndexData { IndexDataItems = new List<IndexDataItem>() };

                // Numbers and flags use the invariant culture, so the stored text does not depend
                // on the user's locale. A null year or month is written as 0.
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.YearOfAssessment", Value = this.SelectedYearOfAssessment.GetValueOrDefault().ToString(System.Globalization.CultureInfo.InvariantCulture) });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.MonthOfAssessment", Value = this.SelectedMonthOfAssessment.GetValueOrDefault().ToString(System.Globalization.CultureInfo.InvariantCulture) });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Area", Value = this.SelectedBereich });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Folder", Value = this.SelectedOrdner });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Register", Value = this.SelectedRegister });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Topic", Value = this.Topic });

                // Dates use the current UI culture instead, and a null date is written as
                // DateTime.MinValue in that format. The same empty field can therefore give
                // different text under different UI cultures.
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ReminderDate", Value = this.ReminderDate.GetValueOrDefault().ToString(System.Globalization.CultureInfo.CurrentUICulture) });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.DocumentState", Value = this.SelectedDocumentStatus });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ShowNote", Value = this.ShowNote.ToString(System.Globalization.CultureInfo.InvariantCulture) });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Note", Value = this.Note.ToString(System.Globalization.CultureInfo.InvariantCulture) });

                var result = this.IsZugferdInvoice;
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.IsZugferdInvoice", Value = this.IsZugferdInvoice.ToString() });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdResultType", Value = this.ZugferdResultType });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdResult", Value = this.ZugferdResultText });

                // The amount item is added only when an amount is set, so its presence, not a
                // default value, marks a known amount.
                if (ZugferdInvoiceAmount != null)
                {
                    this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdInvoiceAmount", Value = this.ZugferdInvoiceAmount.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) });
                }

                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdInvoiceNumber", Value = this.ZugferdInvoiceNumber });
                this.storedIndexData.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdInvoiceDate", Value = this.ZugferdInvoiceDate.GetValueOrDefault().ToString(System.Globalization.CultureInfo.CurrentUICulture) });

                return this.SerializeIndexData(this.storedIndexData);
            }
        }

        /// <summary>
        /// Setzen einer neuen Basis der Indexdaten ohne explizite Feldeingaben.
        /// </summary>
        public virtual void CreateNewIndexData(bool withRestore)
        {
            // Resets every field to its empty state through the public setters, so each setter
            // runs its own logic. Clearing the area refreshes folders and registers, clearing the
            // year may call RefreshAssignments, and each change fires or queues PropertyChanged.
            using (var methodTrace = Tracer.TraceMethod())
            {
                using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "Leere Basis-Indexdaten erstellen"))
                {
                    Tracer.Information(Namespace.TraceCategory, "Leere Indexdaten werden erzeugt (CreateNewIndexData)");

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "SelectedYearOfAssessment null"))
                    {
                        this.SelectedYearOfAssessment = null;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "SelectedMonthOfAssessment null"))
                    {
                        this.SelectedMonthOfAssessment = null;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "SelectedBereich null"))
                    {
                        this.SelectedBereich = null;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "SelectedOrdner null"))
                    {
                        this.SelectedOrdner = null;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "SelectedRegister null"))
                    {
                        this.SelectedRegister = null;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "ShowNote null"))
                    {
                        // ShowNote is reset to true, not false, and Note to an empty string, not
                        // null.
                        this.ShowNote = true;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "Note null"))
                    {
                        this.Note = String.Empty;
                    }

                    using (new TraceScope(OfficeWorkflowModule.CreateNewIndexData, "ReminderDate null"))
                    {
                        this.ReminderDate = null;
                    }

                    // The invoice values are cleared through fields and auto-properties that raise
                    // no change notification.
                    this.ZugferdResultType = null;
                    this.ZugferdResultText = null;

                    this.ZugferdInvoiceAmount = null;
                    this.ZugferdInvoiceDate = null;
                    this.ZugferdInvoiceNumber = null;

                    this.IsZugferdInvoice = false;

                    // The default status is matched by the exact description offen. If no status
                    // has that description, the selection becomes an empty string, not null.
                    var status = DocumentStatus.FirstOrDefault(d => d.Description == "offen");
                    this.SelectedDocumentStatus = status != null ? status.ID : String.Empty;
                }
            }
        }

        /// <summary>
        /// Called by the field setters after every change; the base version does nothing.
        /// </summary>
        protected virtual void UpdateTopic() { }

        /// <summary>
        /// Called by the year setter with false; the base version does nothing with the hash
        /// argument.
        /// </summary>
        protected virtual void RefreshAssignments(bool hash = true) { }

        public SerializedIndexData DeserializeIndexData(string serializedIndexData)
        {
            // Returns null for null or empty input and for XML that fails to parse. The parse
            // error is traced, not thrown.
            try
            {
                if (!String.IsNullOrEmpty(serializedIndexData))
                {
                    return (SerializedIndexData)this.indexDataSerializer.Deserialize(new StringReader(serializedIndexData));
                }
            }
            catch (Exception ex)
            {
                Tracer.ErrorException(Namespace.TraceCategory, ex);
            }

            return null;
        }

        public string SerializeIndexData(SerializedIndexData indexData)
        {
            // Writes indexData as XML through the shared serializer and returns the text that
            // DeserializeIndexData and IndexDataComparer read back.
            var stringWriter = new StringWriter();
            this.indexDataSerializer.Serialize(stringWriter, indexData);
            return stringWriter.ToString();
        }

        protected AnalyserData DeserializeAnalyserData(string serializedAnalyserData)
        {
            // Returns null for empty input, while an electronic invoice result is present, for the
            // two status markers waitforanalysis and analysiserroroccurred, and when parsing
            // fails. Only in the remaining cases is the text parsed as AnalyserData.
            AnalyserData analyserData = null;

            if (String.IsNullOrEmpty(serializedAnalyserData))
            {
                return null;
            }

            try
            {
                if (this.ZUGFeRDResult == null && serializedAnalyserData != "waitforanalysis" && serializedAnalyserData != "analysiserroroccurred")
                {
                    using (var deserializeScope = new TraceScope(OfficeWorkflowModule.DeserializeAnalyserData, "Analysedaten deserialisieren"))
                    {
                        analyserData = (AnalyserData)this.analyzerDataSerializer.Deserialize(new StringReader(serializedAnalyserData));
                        deserializeScope.Done();
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.ErrorException(Namespace.TraceCategory, ex);

                analyserData = null;
            }

            return analyserData;
        }

        public OperationResult GetZUGFeRDResult(ITrayDocument currentDocument)
        {
            // Accepts a result only for a document whose Application is .pdf, compared
            // case-insensitively so .PDF matches too, and whose request has finished. The stored
            // XML is parsed and kept only if its first InvoiceInfo entry has ResultType Success. A
            // missing InvoiceInfo, a failed one, or any exception while parsing or querying yields
            // null.
            using (var zugferdScope = new TraceScope(WorkflowModule.HandleZUGFeRD, "Dokumentwechsel: ZUGFeRD-Aufruf für neues Dokument"))
            {
                OperationResult zugferdResult = null;

                if (currentDocument != null && string.Compare(currentDocument.Application, ".pdf", StringComparison.InvariantCultureIgnoreCase) == 0 && currentDocument.ZugferdStatus == ZugferdStatus.RequestFinished)
                {
                    try
                    {
                        var result = DeserializeFromXmlString<OperationResult>(currentDocument.ZugferdResult);

                        // Results holds mixed result types. Cast followed by the is filter picks
                        // the first InvoiceInfo, and Cast throws InvalidCastException for an entry
                        // that is not a Result, which the catch turns into null.
                        var invoiceInfo = result.Results
                            .Cast<Result>()
                            .Where(obj => obj is InvoiceInfo)
                            .Select(obj => obj as InvoiceInfo)
                            .FirstOrDefault();

                        // Only the InvoiceInfo status decides acceptance here;
                        // ProcessZUGFeRDResult checks the Invoice entry later.
                        if (invoiceInfo != null && invoiceInfo.ResultType == ResultType.Success)
                        {
                            zugferdResult = result;
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.ErrorException(Namespace.TraceCategory, ex);
                        zugferdResult = null;
                    }
                }

                zugferdScope.Done();
                return zugferdResult;
            }
        }

        protected virtual void ProcessZUGFeRDResult()
        {
            // With a result, the document is marked as an invoice and the info text is taken; a
            // successful Invoice entry then yields the status type, the viewer highlights and the
            // invoice fields. Without a result, the invoice state is cleared and the viewer
            // returns to OCR. FireShowZUGFeRDInfo runs last in both cases.
            if (this.ZUGFeRDResult != null)
            {
                this.IsZugferdInvoice = true;
                string returnType = null;

                var invoiceInfo = this.ZUGFeRDResult.Results
                    .Cast<Result>()
                    .Where(obj => obj is InvoiceInfo)
                    .Select(obj => obj as InvoiceInfo)
                    .FirstOrDefault();

                if (invoiceInfo != null)
                {
                    this.ZugferdResultText = invoiceInfo.InfoText;
                }

                var invoice = this.ZUGFeRDResult.Results
                    .Cast<Result>()
                    .Where(obj => obj is Invoice)
                    .Select(obj => obj as Invoice)
                    .FirstOrDefault();

                if (invoice != null && invoice.ResultType == ResultType.Success)
                {
                    // The call order sets the final type: the legal check gives Information or
                    // Warning, then a test invoice forces Warning. A passed check on a normal
                    // invoice gives Information, while a passed check on a test invoice gives
                    // Warning.
                    DoZUGFeRDLegalCheck(this.ZUGFeRDResult, ref returnType);

                    DoTestInvoiceCheck(invoice, ref returnType);

                    ShowInvoiceInfoOnViewer(invoice);

                    SetIndexDataWithZUGFeRDInfo(invoice);
                }
                else
                {
                    // A result without a successful Invoice entry still counts as an invoice, but
                    // with Warning and without highlights or invoice fields.
                    returnType = "Warning";
                }

                this.ZugferdResultType = returnType;
            }
            else
            {
                this.IsZugferdInvoice = false;
                this.ZugferdResultText = null;
                this.ZugferdResultType = null;
                this.DocTrayViewerManager.SetTabHeader("OCR");

                // Under automation only the status bar is hidden; otherwise the panels are hidden.
                if (DocTrayAutomationManager.IsAutomationEnabled)
                {
                    this.DocTrayViewerManager.HideStatusBar();
                }
                else
                {
                    this.DocTrayViewerManager.HidePanels();
                }
            }

            this.FireShowZUGFeRDInfo();
        }

        public string GetNoteByZUGFeRDInformation(OperationResult result)
        {
            // Builds a note from a successful Invoice entry, such as BelegDatum "dd.MM.yyyy"
            // BetragBrutto "1234,5" BelegNr "…". Parts without a value are left out, and Trim
            // removes the leading space a later part brings when an earlier one is missing. A null
            // result or a missing or failed Invoice gives an empty string.
            if (result != null)
            {
                var invoice = result.Results
                    .Cast<Result>()
                    .Where(obj => obj is Invoice)
                    .Select(obj => obj as Invoice)
                    .FirstOrDefault();

                if (invoice != null && invoice.ResultType == ResultType.Success)
                {
                    var note = string.Empty;

                    // DateTime.MinValue means no date. In the dd.MM.yyyy pattern the dots are
                    // literal characters, so the separators do not follow the culture.
                    if (invoice.InvoiceDateFormatted > DateTime.MinValue)
                    {
                        note += $"BelegDatum \"{invoice.InvoiceDateFormatted.ToString("dd.MM.yyyy")}\"";
                    }

                    // The amount is used only when it is greater than -1 and in EUR; other
                    // currencies are skipped entirely.
                    if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > -1 && invoice.AmountFormatted.Currency == "EUR")
                    {
                        // Invariant formatting followed by replacing the point gives a decimal
                        // comma without grouping, so 1234.5 becomes 1234,5.
                        var amount = invoice.AmountFormatted.Value.ToString(System.Globalization.CultureInfo.InvariantCulture).Replace('.', ',');
                        note += $" BetragBrutto \"{amount}\"";
                    }

                    if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
                    {
                        // Only the last 12 characters of the number are kept, as in
                        // SetIndexDataWithZUGFeRDInfo.
                        var invoiceNumber = GetValidInvoiceNumber(invoice.NumberFormatted);
                        note += $" BelegNr \"{invoiceNumber}\"";
                    }

                    return note.Trim();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Plain virtual property that this class does not read.
        /// </summary>
        public virtual string IndexDataFormConfigurationKey { get; set; }

        public virtual bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            // The base returns preferredValue unchanged, whatever controlName and
            // configuredProperty are.
            return preferredValue;
        }

        private T DeserializeFromXmlString<T>(string xmlString)
        {
            // DataContractSerializer needs the known-type list to create the InvoiceInfo, Invoice,
            // LegalCheckResult and Company entries inside Results. A derived type not on the list
            // fails to deserialize with a SerializationException.
            var knownTypes = new List<Type>() { typeof(InvoiceInfo), typeof(Invoice), typeof(LegalCheckResult), typeof(Torderel.ZUGFeRD.Interface.BusinessObjects.Company) };

            var serializer = new DataContractSerializer(typeof(T), knownTypes);
            using (var stringReader = new StringReader(xmlString))
            {
                using (var xmlReader = System.Xml.XmlReader.Create(stringReader))
                {
                    return (T)serializer.ReadObject(xmlReader);
                }
            }
        }

        private void DoZUGFeRDLegalCheck(OperationResult result, ref string returnType)
        {
            // Gives Information only when the first LegalCheckResult succeeded and its check
            // passed. A missing, failed or not-passed check gives Warning. returnType is
            // overwritten in every case.
            var legalCheckResult = result.Results
                .Cast<Result>()
                .Where(obj => obj is LegalCheckResult)
                .Select(obj => obj as LegalCheckResult)
                .FirstOrDefault();

            if (legalCheckResult != null && legalCheckResult.ResultType == ResultType.Success)
            {
                returnType = legalCheckResult.CheckPassed ? "Information" : "Warning";
            }
            else
            {
                returnType = "Warning";
            }
        }

        private void DoTestInvoiceCheck(Invoice invoice, ref string returnType)
        {
            // Can only change the type to Warning, never back, so it must run after
            // DoZUGFeRDLegalCheck.
            if (invoice != null && invoice.IsTestInvoice)
            {
                returnType = "Warning";
            }
        }

        protected virtual void ShowInvoiceInfoOnViewer(Invoice invoice)
        {
            // Builds one pipe-separated entry for each available invoice value (date, number and
            // gross amount), with the viewer key first and the display text in the seventh field.
            // All entries go to HighlightAreas in one call, and the list is empty when no value is
            // available.
            IList<string> citiAreaCoordinatesAndStyles = new List<string>();

            if (invoice.InvoiceDateFormatted > DateTime.MinValue)
            {
                // ToShortDateString follows the current culture, unlike the fixed pattern used in
                // the note.
                citiAreaCoordinatesAndStyles.Add(string.Format("{0}|0|0|0|0|0|{1}|High|0", Presentation.Namespace.ViewerInvoiceDate, invoice.InvoiceDateFormatted.ToShortDateString()));
            }

            if (!string.IsNullOrWhiteSpace(invoice.NumberFormatted))
            {
                citiAreaCoordinatesAndStyles.Add(string.Format("{0}|0|0|0|0|0|{1}|High|0", Presentation.Namespace.ViewerInvoiceNumber, invoice.NumberFormatted));
            }

            if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > -1 && invoice.AmountFormatted.Currency == "EUR")
            {
                // The current number format is cloned because the culture's own NumberFormatInfo
                // may be read-only. With the symbol emptied, the C format still gives grouped
                // currency digits, and Trim removes the space the symbol leaves; under a German
                // culture, 1234.5 becomes 1.234,50.
                var numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                numberFormatInfo = (System.Globalization.NumberFormatInfo)numberFormatInfo.Clone();
                numberFormatInfo.CurrencySymbol = "";
                var amount = invoice.AmountFormatted.Value.ToString("C", numberFormatInfo).Trim();
                citiAreaCoordinatesAndStyles.Add(string.Format("{0}|0|0|0|0|0|{1}|High|0", Presentation.Namespace.ViewerInvoiceGrossTotal, amount));
            }

            DocTrayViewerManager.HighlightAreas(citiAreaCoordinatesAndStyles);
        }

        private void SetIndexDataWithZUGFeRDInfo(Invoice invoice)
        {
            // Amount and date are copied only when they pass the same checks as in the note. The
            // number is always set, possibly to null, and cut to its last 12 characters.
            if (invoice != null)
            {
                if (invoice.AmountFormatted != null && invoice.AmountFormatted.Value > -1 && invoice.AmountFormatted.Currency == "EUR")
                {
                    this.ZugferdInvoiceAmount = invoice.AmountFormatted.Value;
                }

                if (invoice.InvoiceDateFormatted > DateTime.MinValue)
                {
                    this.ZugferdInvoiceDate = invoice.InvoiceDateFormatted;
                }

                this.ZugferdInvoiceNumber = GetValidInvoiceNumber(invoice.NumberFormatted);
            }
        }

        private string GetValidInvoiceNumber(string invoiceNumber)
        {
            // Keeps the trailing 12 characters of a longer number and returns shorter or null
            // input as is; a 16-character ABCDEFGHIJKLMNOP becomes EFGHIJKLMNOP.
            var result = invoiceNumber;

            if (invoiceNumber != null && invoiceNumber.Length > 12)
            {
                result = invoiceNumber.Substring(invoiceNumber.Length - 12, 12);
            }

            return result;
        }

        private void FireShowZUGFeRDInfo()
        {
            // Does nothing without a result. Otherwise it raises ShowZUGFeRDInfo with type and
            // text and switches the viewer tab header away from the OCR header set when no result
            // exists.
            if (this.ZUGFeRDResult != null)
            {
                var handler = this.ShowZUGFeRDInfo;
                if (handler != null)
                {
                    handler(this, new DataEventArgs<KeyValuePair<string, string>>(new KeyValuePair<string, string>(this.ZugferdResultType, this.ZugferdResultText)));
                }

                this.DocTrayViewerManager.SetTabHeader("ZUGFeRD");
            }
        }

        /// <summary>
        /// Appends recognised text on a new line: an empty note becomes the text itself, and a note
        /// A with text B becomes A, CRLF, B. The Note setter then fires or queues PropertyChanged.
        /// </summary>
        [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.NewOcrNoteAvailable")]
        public void OnNewOcrNoteAvailable(object sender, DataEventArgs<String> e)
        {
            Tracer.Information(Namespace.TraceCategory, "Viewer selektion wurde OCR erkannt und wird nun an die Notiz angefügt");
            this.Note = string.IsNullOrEmpty(this.Note) ? string.Format("{0}", e.Data) : string.Format("{0}\r\n{1}", this.Note, e.Data);
        }
    }

    #endregion
}
