/*
 * Manages the indexing form's state for one document or container. The state covers the target
 * type (tax client, law file or record), the chosen client, law file, assignment, staff, topic
 * rule and dates, each a property that raises change notifications. CreateNewIndexData resets
 * everything to defaults and can call RestoreIndexData, which binds the saved key/value items and
 * then hands over to RestoreAnalyzerData to fill fields that are still empty. At the end,
 * CreateNewIndexData takes a baseline and a previousIndexData snapshot through StoreIndexData.
 * Setters chain into one another: a new client refreshes assignments, workers, topic and client
 * validation, while suspendWhileRefreshingIndexData holds some reactions back during bulk resets.
 * Whitelisted extenders built in the constructor add their own stored items and restore steps,
 * validators check client and document type against the analyzer data, and results travel through
 * published events and keys in the work item's State.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Interface;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public;
using Torderel.Framework;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Dataelements;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceBus.Crosscut;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;
using Torderel.Framework.WorkItemModel;
using Torderel.ZUGFeRD.Interface.BusinessObjects;
using Torderel.Framework.Diagnostics;
using WorkflowModule = Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent.WorkflowModule;

#endregion

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.IndexMask
{
  public class IndexMaskPresentation : PresentationBase, IIndexMaskPresentation
  {
    /// <summary>
    /// The service references below are fetched from the work item's service collection on first
    /// access and then kept. A null result is not cached, so the lookup runs again on the next
    /// access.
    /// </summary>
    private IPhantasyDataAccess phantasyDataAccess;

    public IPhantasyDataAccess PhantasyDataAccess
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          return this.phantasyDataAccess ?? (this.phantasyDataAccess = this.workItem.Services.Get<IPhantasyDataAccess>());
        }
      }
    }
    private IAssignmentDataAccess assignmentDataAccess;

    public IAssignmentDataAccess AssignmentDataAccess
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          return this.assignmentDataAccess ?? (this.assignmentDataAccess = this.workItem.Services.Get<IAssignmentDataAccess>());
        }
      }
    }
    private IInstalledEnvironmentManager installedEnvironmentManager;

    public IInstalledEnvironmentManager InstalledEnvironmentManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          return this.installedEnvironmentManager ?? (this.installedEnvironmentManager = this.workItem.Services.Get<IInstalledEnvironmentManager>());
        }
      }
    }

        /// <summary>
        /// Gates both RefreshAssignments and ConfirmConfigurationValue. In an environment that is
        /// neither IsEOComfort nor IsEOComfortPro, the assignment list stays empty and the
        /// assignment panel is refused.
        /// </summary>
        public bool AssignmentsVisible
        {
            get
            {
                using ( Tracer.TraceMethod( Level.NSA ) )
                {
                    bool isVisible = InstalledEnvironmentManager.GetInstalledEnvironment().IsEOComfort || InstalledEnvironmentManager.GetInstalledEnvironment().IsEOComfortPro;
                    Tracer.SetMethodReturnValue(Level.NSA, isVisible);
                    return isVisible;
                }
            }
        }

    /// <summary>
    /// Second gate for RefreshAssignments, false until set. ConfirmConfigurationValue copies the
    /// preferred value into it when the assignment panel is ExternallyUpdated. While it is false,
    /// no assignments are loaded even in a Comfort environment.
    /// </summary>
    public bool AssignmentsVisibleConfiguredByUser { get; set; }

    #region Fields

    IPeaManager peaManager;

    private IPeaManager PeaManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          return this.peaManager ?? (this.peaManager = this.workItem.Services.Get<IPeaManager>());
        }
      }
    }

    IEmployeeManager employeeManager;

    private IEmployeeManager EmployeeManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          return this.employeeManager ?? (this.employeeManager = this.workItem.Services.Get<IEmployeeManager>());
        }
      }
    }

    private IDataelementManager dataelementManager;

    public IDataelementManager DataelementManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          return this.dataelementManager ?? (this.dataelementManager = this.workItem.Services.Get<IDataelementManager>());
        }
      }
    }

    private IBetreffKniggeManager betreffKniggeManager;

    public IBetreffKniggeManager BetreffKniggeManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var returnValue = this.betreffKniggeManager ?? (this.betreffKniggeManager = this.workItem.Services.Get<IBetreffKniggeManager>());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    private IRulesEngine rulesEngine;

    /// <summary>
    /// Unlike the other services it is requested with the true argument. CreateNewIndexData and
    /// RestoreAnalyzerData switch its IsEnabled flag around the restore and rule steps.
    /// </summary>
    private IRulesEngine RulesEngine
    {
      get
      {
        return this.rulesEngine ?? (this.rulesEngine = this.workItem.Services.Get<IRulesEngine>(true));
      }
    }

    /// <summary>
    /// Numbers of the employees to notify. The list instance never changes; it is cleared and
    /// refilled in place. RestoreIndexData only appends to it, and CreateNewIndexData clears it
    /// before calling restore.
    /// </summary>
    readonly List<uint> selectedNoticeEmployees = new List<uint>();
    /// <summary>
    /// Only types with one of these exact names enter the constructor's priority-ordered pass.
    /// IsInboundCommunicationExtenderActive and IsOutboundCommunicationExtenderActive look for two
    /// of these names among the attached extenders.
    /// </summary>
    private readonly string[] extenderWhiteList = {
                                                    "OutboundCommunicationPresentationExtender",
                                                    "InboundCommunicationPresentationExtender",
                                                    "PeriodCalculationPresentationExtender"
                                                  };

    IComfortAssignmentFilter comfortAssignmentFilter;

    IComfortAssignmentFilter ComfortAssignmentFilter
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          IComfortAssignmentFilter returnValue = this.comfortAssignmentFilter ?? (this.comfortAssignmentFilter = this.workItem.Services.Get<IComfortAssignmentFilter>());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    /// <summary>
    /// Result state of the last Vgs call for the current client. StoreIndexData writes it only
    /// while a client is selected.
    /// </summary>
    private VgsStates vgsCalled;

    VgsStates VgsCalled
    {
      get
      {
        return this.vgsCalled;
      }
      set
      {
        // Setting the same value returns early, so DoClientValidation runs only on a real change.
        if (this.vgsCalled == value)
        {
          return;
        }
        // DapNotStarted never replaces the two editor states. After the client editor has reported
        // back, a later failed Dap check leaves both the state and the hints untouched.
        if ( value == VgsStates.DapNotStarted )
        {
          if (this.vgsCalled == VgsStates.ChangeTaxClientEditHost || this.vgsCalled == VgsStates.NewTaxClientEditHost)
          {
            return;
          }
        }
          this.vgsCalled = value;
        // Every accepted change reruns client validation. In the two editor states that validation
        // only removes the client data hints.
        this.DoClientValidation();
      }
    } // end VgsCalled

    private bool? workersVisible;

    /// <summary>
    /// Read from the panelWorker entry of the mask configuration for the current form key. Only a
    /// found entry is cached. If the configuration or entry is missing, the value stays null,
    /// RefreshWorkers treats it as hidden, and the lookup runs again next time. A cached value is
    /// not reset when IndexDataFormConfigurationKey changes.
    /// </summary>
    private bool? WorkersVisible
    {
      get
      {
        if (!this.workersVisible.HasValue)
        {
          var currentMaskConfiguration = MaskConfigurationManager.GetConfiguration("DocumentBasketArchiveData", this.IndexDataFormConfigurationKey);

          if ((currentMaskConfiguration != null) && (currentMaskConfiguration.ControlConfiguration != null))
          {
            var collection = currentMaskConfiguration.ControlConfiguration.Values;
            var maskControlConfiguration = collection.FirstOrDefault(m => m.AssociatedControl == "panelWorker");

            if (maskControlConfiguration != null)
            {
              this.workersVisible = maskControlConfiguration.Visible;
            }
          }
        }

        return this.workersVisible;
      }
    }

    /// <summary>
    /// Null means no document date. StoreIndexData writes null as the text of DateTime.MinValue,
    /// and restore skips that text.
    /// </summary>
    private DateTime? documentDate;

    #endregion Fields

    #region Constructors

    public IndexMaskPresentation([ServiceDependency] WorkItem workItem)
      : base(workItem)
    {
      using (Tracer.TraceMethod(Level.NSA, workItem))
      {
        // Runs before this constructor adds any extender, so none of them takes part in this first
        // reset.
        CreateNewIndexData(false);

        var typeCatalog = workItem.Services.Get<ITypeCatalog>();

        var registeredTypes = typeCatalog.GetRegisteredTypes();

        // A type qualifies only when its name is in extenderWhiteList and it implements
        // IIndexMaskPresentationExtender.
        Func<Type, bool> isWhitelistedExtender = delegate(Type t)
        {
          return extenderWhiteList.Contains(t.Name) && t.GetInterfaces().Contains(typeof (IIndexMaskPresentationExtender));
        };

        // Ordered by the Priority of IndexMaskExtenderAttribute, lowest first. First() throws when
        // a qualifying type lacks the attribute, so every whitelisted type must carry it.
        var orderedExtenders =
          registeredTypes
            .Where(isWhitelistedExtender)
            .OrderBy(
            t =>
            t.GetCustomAttributes(typeof (IndexMaskExtenderAttribute), false)
             .Cast<IndexMaskExtenderAttribute>()
             .First()
             .Priority)
            .ToList();

        // Validator extenders come from every registered type implementing
        // ICustomIndexDataValidatorExtender, with no whitelist and no ordering.
        var validatorExtenderTypes =
          from t in typeCatalog.GetRegisteredTypes()
          where t.GetInterfaces().Contains(typeof (ICustomIndexDataValidatorExtender))
          select t;

        var indexMaskExtenders = validatorExtenderTypes.ToList();

        // With no whitelisted presentation extender the constructor ends here, and the validators
        // found above are not added either. Client and topic rule validation then find no
        // validator and leave State unchanged.
        if (orderedExtenders.Count <= 0)
        {
          return;
        }

        // This instance is registered under IIndexMaskPresentation and the locator key only while
        // AddNew creates the extenders. The finally block removes the registration even when
        // creating an extender throws.
        var dependencyItem = 
            workItem.Items.RegisterDependency(typeof(IIndexMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.IndexMaskPresentation", this);

        try
        {
          // Presentation extenders are added in priority order, the validators after them.
          this.AddExtenders(orderedExtenders);
          this.AddExtenders(indexMaskExtenders);
        }
        finally
        {
          workItem.Items.UnregisterDependency(dependencyItem);
        }
      }
    }

    /// <summary>
    /// Each type is created with AddNew in the work item's Items. Only instances that are IExtender
    /// and return true from CanExtend(this, null) are added. Instances failing either test are
    /// still created but never attached. Null or empty input does nothing.
    /// </summary>
    private void AddExtenders(IList<Type> extendersToAdd)
    {
      if ((extendersToAdd != null) && (extendersToAdd.Count > 0))
      {
        foreach (
          var extender in extendersToAdd.Select(indexMaskExtender => this.workItem.Items.AddNew(indexMaskExtender)).OfType<IExtender>().Where(indexMaskExtender => indexMaskExtender.CanExtend(this, null)))
        {
          this.AddExtender(extender);
        }
      }
    }

    /// <summary>
    /// Finds the client whose number equals SelectedClientNumber and lets the employee manager move
    /// that client's responsible employees to the top of Employees. Without a matching client the
    /// order stays as it is and no change is raised.
    /// </summary>
    private void SortResponsibleEmployees()
    {
      var client = this.Clients.FirstOrDefault(x => x.Number == this.SelectedClientNumber);

      if (client != null)
      {
        var id = client.ID;
        this.EmployeeManager.SortResponsibleEmployeesToTop(id, this.Employees);
        this.FirePropertyChanged("Employees");
      }
    }

    #endregion

    #region Presentation Properties

    private LazyLoadCollection<IBrowseClient> clients;

    /// <summary>
    /// Created on first access. A full load starts asynchronously and the collection is returned at
    /// once. The SelectedClientNumber setter accepts only numbers found here.
    /// </summary>
    public IList<IBrowseClient> Clients
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          if (this.clients == null)
          {
            this.clients = new SddLazyLoadCollection<IBrowseClient>(this.SddDataAccess);
            this.clients.LoadFullListAsync();
          }

          Tracer.SetMethodReturnValue(Level.NSA, this.clients);
          return this.clients;
        }
      }
    }

    private bool referenceFile;

    public bool ReferenceFile
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, referenceFile);
          return this.referenceFile;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.referenceFile != value)
          {
            this.referenceFile = value;
            this.FirePropertyChanged("ReferenceFile");
          }
        }
      }
    }

    private bool createTaskLinks;

    public bool CreateTaskLinks
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.createTaskLinks);
          return this.createTaskLinks;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.createTaskLinks != value)
          {
            this.createTaskLinks = value;
            this.FirePropertyChanged("CreateTaskLinks");
          }
        }
      }
    }

    BindingList<IBrowseEmployee> employees;

    /// <summary>
    /// All employees are read once on first access. SortResponsibleEmployees reorders this same
    /// instance in place.
    /// </summary>
    public BindingList<IBrowseEmployee> Employees
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var returnValue = this.employees ?? (this.employees = this.EmployeeDataAccess.ReadAllEmployees());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    uint? selectedEmployee;

    public uint? SelectedEmployee
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, selectedEmployee);
          return this.selectedEmployee;
        }
      }
      // A real change is announced and then the topic is recomputed through UpdateTopic.
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.selectedEmployee != value)
          {
            this.selectedEmployee = value;

            this.FirePropertyChanged("SelectedEmployee");

            UpdateTopic();
          }
        }
      }
    }

    public List<uint> SelectedNoticeEmployees
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, selectedNoticeEmployees);
          return this.selectedNoticeEmployees;
        }
      }
    }

    /// <summary>
    /// Replaces the notice list with the given numbers unchecked, so no employee lookup and no
    /// duplicate removal take place, then announces only the string form. A null argument makes
    /// AddRange throw after the list has already been cleared.
    /// </summary>
    public void RefreshSelectedNoticeEmployees(IList<uint> selectedEmployees)
    {
      using (Tracer.TraceMethod(Level.NSA, selectedEmployees))
      {
        this.SelectedNoticeEmployees.Clear();
        this.SelectedNoticeEmployees.AddRange(selectedEmployees);
        this.FirePropertyChanged("SelectedNoticeEmployeesAsString");
      }
    }

    /// <summary>
    /// The numbers are sorted ascending and joined with ", ". For example {12, 3} gives "3, 12",
    /// and an empty list gives an empty string. StoreIndexData saves this text.
    /// </summary>
    public string SelectedNoticeEmployeesAsString
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var sb = new StringBuilder();

          foreach (var employee in this.SelectedNoticeEmployees.OrderBy(e => e))
          {
            if (sb.Length > 0)
            {
              sb.Append(", ");
            }

            sb.Append(employee);
          }

          string returnValue = sb.ToString();
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
      // Rebuilds the list from comma-separated text. Null or empty text leaves the list empty but
      // still raises the change.
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          this.SelectedNoticeEmployees.Clear();

          if (!string.IsNullOrEmpty(value))
          {
            var employees = value.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);

            if (employees.Length > 0)
            {
              foreach (var employee in employees)
              {
                uint employeeNumber;
                // uint.TryParse accepts the blank after each comma, so getter output such as "3,
                // 12" parses back to 3 and 12. A number is kept only if FindEmployee returns an
                // employee for it and it is not yet in the list.
                if (uint.TryParse(employee, out employeeNumber))
                {
                  var foundEmployee = this.EmployeeDataAccess.FindEmployee(employeeNumber);
                  if ((foundEmployee != null) && (!this.SelectedNoticeEmployees.Contains(employeeNumber)))
                  {
                    this.SelectedNoticeEmployees.Add(employeeNumber);
                  }
                }
                else
                {
                  // Any other token is trimmed and searched as text. It is kept only when exactly
                  // one employee matches, so unknown or ambiguous names are dropped without
                  // notice. The match's Number is stored, or 0 if that is null.
                  var foundEmployee = this.EmployeeDataAccess.FindEmployee(employee.Trim());

                  if ((foundEmployee.Count == 1) && (!this.SelectedNoticeEmployees.Contains(foundEmployee.First().Number.GetValueOrDefault())))
                  {
                    this.SelectedNoticeEmployees.Add(foundEmployee.First().Number.GetValueOrDefault());
                  }
                }
              }
            }
          }

          this.FirePropertyChanged("SelectedNoticeEmployeesAsString");
        }
      }
    }

    public bool ShowNoteVisible
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          // False only for RECORD. The SelectedIndexDataType setter raises the change for it.
          var visible = this.SelectedIndexDataType != "RECORD";

          Tracer.SetMethodReturnValue(Level.NSA, visible);
          return visible;
        }
      }
    }

    private string indexDataFormConfigurationKey;

    public override string IndexDataFormConfigurationKey
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.indexDataFormConfigurationKey);
          return this.indexDataFormConfigurationKey;
        }
      }
      // A new key recomputes baselineIndexData, because the baseline holds the key as its
      // FormConfiguration item. DetermineConfigurationAndVisibility sets the key whenever the data
      // type changes.
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.indexDataFormConfigurationKey != value)
          {
            this.indexDataFormConfigurationKey = value;
            this.FirePropertyChanged("IndexDataVisible");
            this.FirePropertyChanged("IndexDataFormConfigurationKey");
            this.baselineIndexData = GetBaselineIndexData();
          }
        }
      }
    }

    /// <summary>
    /// Always true. Its change notification is still raised together with each key change.
    /// </summary>
    public bool IndexDataVisible
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, true);
          return true;
        }
      }
    }

    string selectedIndexDataType;

    public string SelectedIndexDataType
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedIndexDataType);
          return this.selectedIndexDataType;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          // The order of steps matters. The type is stored and announced first, then the target of
          // the other type is cleared, and only after that are the form key and the assignments
          // recomputed, because RefreshAssignments reads the type together with SelectedLawfile or
          // SelectedClientNumber.
          if (this.selectedIndexDataType != value)
          {
            this.selectedIndexDataType = value;

            this.FirePropertyChanged("SelectedIndexDataType");
            this.BetreffKniggeManager.SetFields(this);

            // LAWFILE clears the client; every other type clears the law file. Clearing the client
            // only takes effect if Clients lists a client without a number, because the
            // SelectedClientNumber setter ignores values it cannot find.
            if (value == "LAWFILE")
            {
              this.SelectedClientNumber = null;
            }
            else
            {
              this.SelectedLawfile = null;
            }

            // RECORD resets the topic to empty and the mail action to None. The MailAction setter
            // always accepts None.
            if (this.selectedIndexDataType == "RECORD")
            {
              this.Topic = string.Empty;
              this.MailAction = MailType.None;
            }

            this.DetermineConfigurationAndVisibility();

            this.RefreshAssignments();

            this.FirePropertyChanged("ShowNoteVisible");
            this.FirePropertyChanged("ShowClientDataDifference");
          }
        }
      }
    }

    /// <summary>
    /// Maps each of the three data types to a fixed form configuration key. An unknown or null type
    /// keeps the current key. Every attached IIndexMaskPresentationExtender is then asked to
    /// recompute its own configuration, whether the key changed or not.
    /// </summary>
    private void DetermineConfigurationAndVisibility()
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        switch (this.SelectedIndexDataType)
        {
          case "TAXCLIENT":
            // Mandantenarchiv Konfiguration
            this.IndexDataFormConfigurationKey = "1A265069-780F-4188-AF17-4CE94E55F24D";
            break;
          case "LAWFILE":
            // Rechtsaktenarchiv Konfiguration
            this.IndexDataFormConfigurationKey = "AA8FB99E-A10C-4E3E-919C-84707893D2BA";
            break;
          case "RECORD":
            this.IndexDataFormConfigurationKey = "47E48599-644A-4518-AE8A-1D7A999B9FC5";
            break;
        }

        foreach (var extender in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
        {
          ((IIndexMaskPresentationExtender)extender).DetermineConfigurationAndVisibility();
        }
      }
    }

    /// <summary>
    /// After the base call, appends this form's values to storedIndexData and serializes the
    /// result. Missing numbers are written as "0", which restore skips with its greater-than-zero
    /// checks. Booleans and the mail action are written as invariant text, so restore's TryParse
    /// reads them back.
    /// </summary>
    public override string StoreIndexData()
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        using (var storeScope = new TraceScope(WorkflowModule.StoreIndexData, "Indexdaten serialisieren"))
        {
          base.StoreIndexData();

          // The Vgs state is kept only while a client is selected. Without this item, restore
          // leaves VgsCalled at NotCalled.
          if ((this.SelectedClientNumber.HasValue))
          {
            this.storedIndexData.IndexDataItems.Add(
              new IndexDataItem
                {
                  Key = "IndexMask.VgsCalled",
                  Value = this.VgsCalled.ToString()
                });
          }

          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.DataType",
                Value = this.SelectedIndexDataType
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.FormConfiguration",
                Value = this.IndexDataFormConfigurationKey
              });
          // Example: with no client the text is "0", and client 10023 gives "10023" in invariant
          // digits. The responsible employee below follows the same rule.
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.Client",
                Value = this.SelectedClientNumber.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.Responsible",
                Value = this.SelectedEmployee.GetValueOrDefault().ToString(CultureInfo.InvariantCulture)
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.NoticeEmployees",
                Value = this.SelectedNoticeEmployeesAsString
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.Lawfile",
                Value = this.SelectedLawfile
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.Assignment",
                Value = this.SelectedAssignment
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.RecordState",
                Value = this.SelectedBelegStatus
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.AccessControlList",
                Value = this.SelectedAccessControlList
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.ReferenceFile",
                Value = this.ReferenceFile.ToString(CultureInfo.InvariantCulture)
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
            {
              Key = "IndexMask.CreateTaskLinks",
              Value = this.CreateTaskLinks.ToString(CultureInfo.InvariantCulture)
            });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.Worker",
                Value = this.SelectedWorker
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.MailAction",
                Value = this.MailAction.ToString()
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.YearOfAssessmentList",
                Value = this.SelectedYearOfAssessmentList
              });

          // Extender items are written between YearOfAssessmentList and TopicRules, in the same
          // flat list. An extender key must not repeat any other key, because restore's
          // ToDictionary throws on duplicates.
          foreach (var item in this.GetActiveExtenders<IIndexMaskPresentationExtender>().SelectMany(
            presentationExtender => presentationExtender.StoreIndexData()))
          {
            this.storedIndexData.IndexDataItems.Add(new IndexDataItem {Key = item.Key, Value = item.Value});
          }

          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.TopicRules",
                Value = this.SelectedTopicRule
              });
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.TopicExtension",
                Value = this.TopicExtension
              });
          // A null date is written as DateTime.MinValue formatted in the current UI culture.
          // Restore rejects that value through its MinValue check.
          this.storedIndexData.IndexDataItems.Add(
            new IndexDataItem
              {
                Key = "IndexMask.DocumentDate",
                Value = this.DocumentDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)
              });

          var returnValue = this.SerializeIndexData(this.storedIndexData);
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          storeScope.Done();
          return returnValue;
        }
      }
    }

    /// <summary>
    /// Binds the saved items to the form in their stored order, then fills remaining gaps from the
    /// analyzer data. Fields are not reset first; CreateNewIndexData resets them before it calls
    /// this method.
    /// </summary>
    public void RestoreIndexData(string serializedIndexData, string serializedAnalyzerData)
    {
      using (Tracer.TraceMethod(Level.NSA, serializedIndexData))
      {
        using (var restoreScope = new TraceScope(WorkflowModule.RestoreIndexData, "Indexdaten deserialisieren"))
        {
          Tracer.Information(Namespace.TraceCategory, "XML-Indexdaten werden an die Oberfläche gebunden (RestoreIndexData)");

          // When deserialization yields null, or an item list that is null, no item is bound, the
          // extenders are neither prepared nor finished, and only the analyzer step runs.
          var deserializedIndexData = this.DeserializeIndexData(serializedIndexData);

          // The analyzer field is cleared before VgsCalled is reset. If the reset changes the
          // state, the validation run by the VgsCalled setter finds no analyzer data and only
          // removes the client hints. RestoreAnalyzerData sets analyzer data again at the end.
          this.analyzerData = null;

          this.VgsCalled = VgsStates.NotCalled;

          if ((deserializedIndexData != null) && (deserializedIndexData.IndexDataItems != null))
          {
            // Extenders stay in their prepare state for the whole loop and are switched to
            // finished once the loop has ended.
            this.ChangeTargetObjectStatesOfPfbPresentations(false);

            // This dictionary is handed to the extenders in the MailAction case. ToDictionary
            // throws on a repeated key, so the stored items must have unique keys.
            var indexableProperties = deserializedIndexData.IndexDataItems.ToDictionary(
              indexDataItem => indexDataItem.Key, indexDataItem => indexDataItem.Value);

            using (var setScope = new TraceScope(WorkflowModule.SetIndexData, "Indexdaten an der Oberfläche setzen"))
            {
              foreach (var indexDataItem in deserializedIndexData.IndexDataItems)
              {
                // Inside this switch, continue moves on to the next item exactly like break, since
                // nothing follows the switch in the loop body. Keys not listed are ignored.
                switch (indexDataItem.Key)
                {
                  case "IndexMask.DataType":
                    this.SelectedIndexDataType = indexDataItem.Value;
                    break;

                  case "IndexMask.FormConfiguration":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.IndexDataFormConfigurationKey = indexDataItem.Value;
                    break;

                  case "IndexMask.Lawfile":
                    // For this one assignment, the extenders are switched to finished and
                    // suspendWhileRefreshingIndexData is lowered. Both are put back afterwards.
                    this.ChangeTargetObjectStatesOfPfbPresentations(true);

                    var suspended = this.suspendWhileRefreshingIndexData;
                    this.suspendWhileRefreshingIndexData = false;

                    this.SelectedLawfile = indexDataItem.Value;

                    if (this.InstalledEnvironmentManager.GetInstalledEnvironment().IsPhantasyPro)
                    {
                      this.lawfiles.LoadSingleValue(this);
                    }

                    this.ChangeTargetObjectStatesOfPfbPresentations(false);

                    this.suspendWhileRefreshingIndexData = suspended;

                    break;

                  // The number must parse and be greater than zero. The "0" that StoreIndexData
                  // writes for no client leaves the client unset. A valid number is set inside the
                  // same finished, unsuspended window as the law file.
                  case "IndexMask.Client":

                    var clientNumber = 0UL;

                    if (ulong.TryParse(indexDataItem.Value, out clientNumber) && clientNumber > 0)
                    {
                      this.ChangeTargetObjectStatesOfPfbPresentations(true);

                      var wasSuspended = this.suspendWhileRefreshingIndexData;
                      this.suspendWhileRefreshingIndexData = false;

                      this.SelectedClientNumber = clientNumber;

                      this.clients.LoadSingleValue(this);

                      this.ChangeTargetObjectStatesOfPfbPresentations(false);

                      this.suspendWhileRefreshingIndexData = wasSuspended;
                    }

                    break;

                  case "IndexMask.Assignment":

                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedAssignment = indexDataItem.Value;

                    break;

                  case "IndexMask.YearOfAssessment":

                    short yearOfAssessment = 0;
                    // Year and month must parse as a short and be positive; anything else is
                    // skipped.
                    var hasValidYearOfAssessment = short.TryParse(indexDataItem.Value, out yearOfAssessment);

                    if (!hasValidYearOfAssessment || (yearOfAssessment <= 0))
                    {
                      continue;
                    }

                    this.SelectedYearOfAssessment = yearOfAssessment;
                    break;

                  case "IndexMask.YearOfAssessmentList":

                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedYearOfAssessmentList = indexDataItem.Value;
                    break;

                  case "IndexMask.MonthOfAssessment":

                    short monthOfAssessment = 0;
                    var hasValidMonthOfAssessment = short.TryParse(indexDataItem.Value, out monthOfAssessment);

                    if (!hasValidMonthOfAssessment || (monthOfAssessment <= 0))
                    {
                      continue;
                    }

                    this.SelectedMonthOfAssessment = monthOfAssessment;
                    break;

                  case "IndexMask.Area":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedBereich = indexDataItem.Value;
                    break;

                  case "IndexMask.Folder":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedOrdner = indexDataItem.Value;
                    break;

                  case "IndexMask.Register":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedRegister = indexDataItem.Value;
                    break;

                  case "IndexMask.Topic":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.Topic = indexDataItem.Value;
                    break;

                  case "IndexMask.TopicRules":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedTopicRule = indexDataItem.Value;
                    break;
              
                  case "IndexMask.TopicExtension":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.TopicExtension = indexDataItem.Value;
                    break;

                  case "IndexMask.DocumentState":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedDocumentStatus = indexDataItem.Value;
                    break;

                  case "IndexMask.DocumentDate":

                    // The document date is parsed in the current UI culture, as it is written. A value
                    // that fails to parse, or equals DateTime.MinValue as written for a missing date,
                    // is skipped.
                    var documentDateValue = new DateTime();

                    if (!DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out documentDateValue) || (documentDateValue <= DateTime.MinValue))
                    {
                      continue;
                    }

                    this.DocumentDate = documentDateValue;
                    break;

                  case "IndexMask.ReminderDate":

                    var reminderDateValue = new DateTime();

                    if (!DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out reminderDateValue) || (reminderDateValue <= DateTime.MinValue))
                    {
                      continue;
                    }

                    this.ReminderDate = reminderDateValue;
                    break;

                  case "IndexMask.RecordState":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedBelegStatus = indexDataItem.Value;
                    break;

                  case "IndexMask.Responsible":

                    // The responsible employee must be a positive number. A "0" written for no
                    // selection is skipped.
                    var responsible = 0U;

                    if (!uint.TryParse(indexDataItem.Value, out responsible) || (responsible <= 0))
                    {
                      continue;
                    }

                    this.SelectedEmployee = responsible;

                    break;

                  case "IndexMask.NoticeEmployees":
                    // Notice numbers are appended without the employee lookup the string setter
                    // does. Zero and non-numeric entries are dropped, and a number listed twice in
                    // the text is added twice.
                    string[] notices = indexDataItem.Value == null ? new string[0] : indexDataItem.Value.Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var notice in notices)
                    {
                      var noticeEmployee = 0U;

                      if (uint.TryParse(notice, out noticeEmployee) && noticeEmployee > 0)
                      {
                        this.SelectedNoticeEmployees.Add(noticeEmployee);
                      }
                    }
                    break;

                  case "IndexMask.Note":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.Note = indexDataItem.Value;
                    break;

                  case "IndexMask.ReferenceFile":

                    // bool.TryParse accepts "True" and "False" in any letter case, matching the
                    // ToString output written by StoreIndexData.
                    var referenceFile = false;

                    if ( !bool.TryParse( indexDataItem.Value, out referenceFile ) )
                    {
                      continue;
                    }

                      this.ReferenceFile = referenceFile;
                    break;

                  case "IndexMask.CreateTaskLinks":

                    var createTaskLinks = false;

                    if ( !bool.TryParse( indexDataItem.Value, out createTaskLinks ) )
                    {
                      continue;
                    }

                    this.CreateTaskLinks = createTaskLinks;
                    break;

                  case "IndexMask.ShowNote":

                    var showNote = false;

                    if (!bool.TryParse(indexDataItem.Value, out showNote))
                    {
                      continue;
                    }

                    this.ShowNote = showNote;
                    break;

                  case "IndexMask.Worker":

                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedWorker = indexDataItem.Value;

                    break;

                  case "IndexMask.AccessControlList":

                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }

                    this.SelectedAccessControlList = indexDataItem.Value;

                    break;

                  case "IndexMask.MailAction":

                    // Extender state is restored only here, when the MailAction item is reached,
                    // so data without that item restores no extender values. Mail action text that
                    // does not parse keeps the current value, but the extender restore still runs.
                    var mailAction = MailType.None;

                    if (Enum.TryParse(indexDataItem.Value, out mailAction))
                    {
                      this.MailAction = mailAction;
                    }

                    IList<IIndexMaskPresentationExtender> fullfilledExtenders = new List<IIndexMaskPresentationExtender>();

                    // Passes repeat while an active extender is missing from fullfilledExtenders,
                    // and the active set is read again after each pass. Each pass calls
                    // PrepareRestoreIndexData and RestoreIndexData on every active extender,
                    // including those handled in an earlier pass.
                    var restARE = true;

                    while (restARE)
                    {
                      foreach (var indexMaskPresentationExtender in this.GetActiveExtenders<IIndexMaskPresentationExtender>())
                      {
                        indexMaskPresentationExtender.PrepareRestoreIndexData();
                        indexMaskPresentationExtender.RestoreIndexData(indexableProperties);
                        fullfilledExtenders.Add(indexMaskPresentationExtender);
                      }

                      restARE = this.GetActiveExtenders<IIndexMaskPresentationExtender>().Any(p => !fullfilledExtenders.Contains(p));
                    }

                    break;

                  case "IndexMask.VgsCalled":

                    // The parsed state goes through the VgsCalled setter, so a change reruns
                    // client validation. Analyzer data is still null here, so that run only
                    // removes hints.
                    var result = VgsStates.NotCalled;

                    if (!Enum.TryParse(indexDataItem.Value, out result))
                    {
                      continue;
                    }
                    this.VgsCalled = result;
                    break;
                  case "IndexMask.IsZugferdInvoice":
                    var isZugferdInvoice = false;
                    if (!bool.TryParse(indexDataItem.Value, out isZugferdInvoice))
                    {
                      continue;
                    }

                    this.IsZugferdInvoice = isZugferdInvoice;
                    break;

                  case "IndexMask.ZugferdResultType":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }
                    this.ZugferdResultType = indexDataItem.Value;
                    break;

                  case "IndexMask.ZugferdResult":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }
                    this.ZugferdResultText = indexDataItem.Value;
                    break;

                  case "IndexMask.ZugferdInvoiceNumber":
                    if (string.IsNullOrEmpty(indexDataItem.Value))
                    {
                      continue;
                    }
                    this.ZugferdInvoiceNumber = indexDataItem.Value;
                    break;

                  case "IndexMask.ZugferdInvoiceAmount":
                    var zugferdInvoiceAmount = 0M;
                    // The amount is parsed in the invariant culture it is stored in. The minimum
                    // check excludes only decimal.MinValue itself.
                    if (!decimal.TryParse(indexDataItem.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out zugferdInvoiceAmount) || zugferdInvoiceAmount <= decimal.MinValue)
                    {
                      continue;
                    }

                    this.ZugferdInvoiceAmount = zugferdInvoiceAmount;
                    break;

                  case "IndexMask.ZugferdInvoiceDate":

                    var zugferdInvoiceDate = new DateTime();

                    if (!DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out zugferdInvoiceDate) || (zugferdInvoiceDate <= DateTime.MinValue))
                    {
                      continue;
                    }

                    this.ZugferdInvoiceDate = zugferdInvoiceDate;
                    break;
                }
              }

              setScope.Done();
            }

            // Extenders leave the prepare state only after all items are bound, and only when
            // items were present.
            this.ChangeTargetObjectStatesOfPfbPresentations(true);
          }

          // Runs even when no saved index data could be bound.
          this.RestoreAnalyzerData(serializedAnalyzerData);

          restoreScope.Done();
        }
      }
    }

    /// <summary>
    /// Fills only fields that are still empty from analyzer suggestions, using the first
    /// alternative of each item. The client is the exception: there the first alternative marked
    /// preassign is used. Suspension is lowered for the loop so the setters react as in normal
    /// editing.
    /// </summary>
    public void RestoreAnalyzerData(string serializedAnalyzerData)
    {
      using ( var analyserScope = new TraceScope( WorkflowModule.ShowAnalyserData, "Analysedaten an der Oberfläche setzen" ) )
      {
        // Goes through the AnalyzerData property rather than the field RestoreIndexData cleared.
        // With no data or no items, only the client sort order is reset.
        this.AnalyzerData = DeserializeAnalyserData( serializedAnalyzerData );

        if ((this.AnalyzerData == null) || (this.AnalyzerData.Item == null))
        {
          this.FilterClients(null);
            
          return;
        }

        var preassignedClient = false;

        // temporär deaktivieren
        var suspended = this.suspendWhileRefreshingIndexData;
        this.suspendWhileRefreshingIndexData = false;

        foreach (var dataItem in this.AnalyzerData.Item)
        {
          // Items without alternatives are skipped, which also protects the Alternative[0] reads
          // in the cases below.
          if ((dataItem.Alternative == null) || (dataItem.Alternative.Count == 0))
          {
            continue;
          }

          switch (dataItem.key)
          {
            case "IndexMask.Client":

              // Both client hints are removed first, so only this run's outcome is shown.
              FireRemoveMessagesInQualityWindow("DKO10049");
              FireRemoveMessagesInQualityWindow("DKO10050");

              // A client is proposed only when none is set and the type is not LAWFILE. Only the
              // first alternative with preassign set and a positive number is tried, even if the
              // setter ignores it: alternatives 1001 (not preassign) and 1002 (preassign) try
              // 1002. If no client ends up selected, DKO10049 is shown.
              if ((SelectedClientNumber == null || SelectedClientNumber <= 0) && (this.SelectedIndexDataType != "LAWFILE"))
              {
                foreach (var alternative in dataItem.Alternative)
                {
                  ulong result;
                  if (alternative.preassign && ulong.TryParse(alternative.value, out result) && result > 0)
                  {
                    SelectedClientNumber = result;
                    this.clients.LoadSingleValue(this);

                    if (alternative.preassignBecauseOfDocumentType)
                    {
                      FireShowMessageObjectInQualityWindow("DKO10050");
                    }

                    break;
                  }
                }

                if (SelectedClientNumber == null || SelectedClientNumber <= 0)
                {
                  FireShowMessageObjectInQualityWindow("DKO10049");
                }
              }

              // The client sort order follows the analyzer list even when a client was already set
              // or the type is LAWFILE. preassignedClient only records that this sorting took
              // place.
              FilterClients(dataItem);

              preassignedClient = true;

              // Validation runs once the client is settled and compares it with the first
              // alternative.
              DoClientValidation();
              break;

            case "IndexMask.Assignment":

              // Here and in the text cases below, the first alternative is taken only while the
              // form field is empty. continue moves straight on to the next analyzer item.
              if (!string.IsNullOrEmpty(this.SelectedAssignment))
              {
                continue;
              }

              if (!string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedAssignment = dataItem.Alternative[0].value;
              }

              break;

            case "IndexMask.YearOfAssessment":

              if (((this.SelectedYearOfAssessment == null) || (this.SelectedYearOfAssessment <= 0)))
              {
                short yearOfAssessment = 0;
                var hasValidYearOfAssessment = short.TryParse(dataItem.Alternative[0].value, out yearOfAssessment);

                if (hasValidYearOfAssessment && (yearOfAssessment > 0))
                {
                  // The year is set with suspendAssignmentRefresh raised for just this assignment;
                  // the month below is set without it.
                  this.suspendAssignmentRefresh = true;
                  this.SelectedYearOfAssessment = yearOfAssessment;
                  this.suspendAssignmentRefresh = false;
                }
              }

              break;

            case "IndexMask.YearOfAssessmentList":

              if (!string.IsNullOrEmpty(this.SelectedYearOfAssessmentList))
              {
                continue;
              }

              if (!string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedYearOfAssessmentList = dataItem.Alternative[0].value;
              }

              break;

            case "IndexMask.MonthOfAssessment":

              if (((this.SelectedMonthOfAssessment == null) || (this.SelectedMonthOfAssessment <= 0)))
              {
                short monthOfAssessment = 0;
                var hasValidMonthOfAssessment = short.TryParse(dataItem.Alternative[0].value, out monthOfAssessment);

                if (hasValidMonthOfAssessment && (monthOfAssessment > 0))
                {
                  this.SelectedMonthOfAssessment = monthOfAssessment;
                }
              }

              break;

            case "IndexMask.Area":
              if (string.IsNullOrEmpty(this.SelectedBereich) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedBereich = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.Folder":
              if (string.IsNullOrEmpty(this.SelectedOrdner) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedOrdner = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.Register":
              if (string.IsNullOrEmpty(this.SelectedRegister) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedRegister = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.Topic":
              if (string.IsNullOrEmpty(this.Topic) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.Topic = dataItem.Alternative[0].value;
              }
              break;
      
            case "IndexMask.TopicRules":
              // The topic rule item's alternatives are not read here; DoTopicRuleValidation gets
              // the rule from the document type validator. The rules engine is disabled
              // afterwards. When this runs from CreateNewIndexData, that method runs its
              // IndexDataCreated rules next and re-enables the engine in its finally block.
              this.DoTopicRuleValidation();                        
              RulesEngine.IsEnabled = false;
              break;

            case "IndexMask.TopicExtension":
              if (string.IsNullOrEmpty(this.TopicExtension) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.TopicExtension = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.DocumentState":
              if (string.IsNullOrEmpty(this.SelectedDocumentStatus) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedDocumentStatus = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.DocumentDate":

              var documentDateValue = new DateTime();

              if (!this.DocumentDate.HasValue && DateTime.TryParse(dataItem.Alternative[0].value, out documentDateValue) && (documentDateValue > DateTime.MinValue))
              {
                this.DocumentDate = documentDateValue;
              }

              break;

            case "IndexMask.ReminderDate":

              var reminderDateValue = new DateTime();

              if (!this.ReminderDate.HasValue && DateTime.TryParse(dataItem.Alternative[0].value, out reminderDateValue) && (reminderDateValue > DateTime.MinValue))
              {
                this.ReminderDate = reminderDateValue;
              }

              break;

            case "IndexMask.RecordState":
              if (string.IsNullOrEmpty(this.SelectedBelegStatus) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedBelegStatus = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.Responsible":

              // A responsible employee is taken only when none is set and the first alternative is
              // a positive number. Otherwise continue moves on to the next item.
              if (!this.SelectedEmployee.HasValue || (this.SelectedEmployee <= 0))
              {
                var responsible = 0U;

                if (!uint.TryParse(dataItem.Alternative[0].value, out responsible) || responsible <= 0)
                {
                  continue;
                }

                this.SelectedEmployee = responsible;
              }

              break;

            case "IndexMask.Note":
              if (string.IsNullOrEmpty(this.Note) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.Note = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.Worker":
              if (string.IsNullOrEmpty(this.SelectedWorker) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedWorker = dataItem.Alternative[0].value;
              }
              break;

            case "IndexMask.AccessControlList":
              if (string.IsNullOrEmpty(this.SelectedAccessControlList) && !string.IsNullOrEmpty(dataItem.Alternative[0].value))
              {
                this.SelectedAccessControlList = dataItem.Alternative[0].value;
              }
              break;
          }
        }

        // Without a client item the sort order is reset, so the order from an earlier analyzer run
        // does not remain.
        if (!preassignedClient)
        {
          this.FilterClients(null);
        }

        // While the document has no saved index data, the current state, suggestions included, is
        // captured as previousIndexData through StoreIndexData.
        if (this.CheckForEmptyIndexData())
        {
          this.previousIndexData = StoreIndexData();
        }

        this.suspendWhileRefreshingIndexData = suspended;

        analyserScope.Done();
      } // end using WorkflowModule.ShowAnalyserData

    } // end RestoreAnalyzerData

    /// <summary>
    /// True when there is no document, or when the index data that applies is blank. A container's
    /// IndexData takes precedence, so a contained document counts as empty when the container's
    /// data is blank, even if the document has its own.
    /// </summary>
    private bool CheckForEmptyIndexData()
    {
      if (this.Document == null)
      {
        return true;
      }

      if (this.Document.Container != null)
      {
        if (string.IsNullOrWhiteSpace(this.Document.Container.IndexData))
        {
          return true;
        }
      }
      else if (string.IsNullOrWhiteSpace(this.Document.IndexData))
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Sets SortOrder on every client: 0 for a client without a number, the 1-based position of the
    /// first matching alternative, or 100 when there is no match or no item. Example: alternatives
    /// "4711" and "815" give client 4711 order 1, client 815 order 2 and all others 100. Numbers
    /// are compared as text, so "0815" never matches client 815.
    /// </summary>
    private void FilterClients(AnalyserDataItem item)
    {
      using ( var filterScope = new TraceScope( WorkflowModule.FilterClients, "Mandanten sortieren" ) )
      {
      // sort SddClients by the order proposed in analyzerdata
      foreach (var client in this.Clients)
      {
        if (client.Number == null)
        {
          // Mandant ohne Nummer anzeigen
          client.SortOrder = 0;
        }
        else
        {
          int sortOrder = 100;
          // ungefundene Mandanten auf alle Fälle auch am Ende
          if ((item != null) && (item.Alternative != null) && (item.Alternative.Count > 0))
          {

            foreach (var alternative1 in item.Alternative)
            {
              if (client.Number.ToString() == alternative1.value)
              {
                sortOrder = item.Alternative.IndexOf(alternative1) + 1;
                break;
              }
            }
          }

          client.SortOrder = sortOrder;
        }
      }

      filterScope.Done();
      } // end using WorkflowModule.FilterClients
    } // end FilterClients

    /// <summary>
    /// Validates only when the selected client equals the analyzer's first client alternative.
    /// Otherwise it removes the client data hints and resets their State keys: in the two editor
    /// states, without analyzer data or a client item, or for a different client. Example: first
    /// alternative "1001" with client 1001 validates; client 1002, or a non-numeric alternative,
    /// removes the hints.
    /// </summary>
    private void DoClientValidation()
    {
      if ( this.VgsCalled == VgsStates.NewTaxClientEditHost || this.VgsCalled == VgsStates.ChangeTaxClientEditHost || this.analyzerData == null
        || this.analyzerData.Item == null )
      {
        this.RemoveClientDataCareHints();

        return;
      }

      var clientAlternative =
        this.analyzerData.Item.FirstOrDefault(d => d.key == "IndexMask.Client");

      if ((clientAlternative == null) || (clientAlternative.Alternative == null) || (clientAlternative.Alternative.Count < 1))
      {
        this.RemoveClientDataCareHints();

        return;
      }

      ulong analyzedClientNumber;
      if (!ulong.TryParse(clientAlternative.Alternative[0].value, out analyzedClientNumber) || (analyzedClientNumber != SelectedClientNumber))
      {
        this.RemoveClientDataCareHints();

        return;
      }

      // validate if client data care
      var validator = this.GetActiveExtenders<IClientValidatorExtender>().FirstOrDefault();

      if (validator != null)
      {
        ((ICustomIndexDataValidatorExtender) validator).ObjectToValidate = this.analyzerData;
        // Validation starten
        var validationResults =
          this.ValidationManager.Validate(
            this,
            new ValidationParameters("panelClient", new Collection<IExtender> {validator}, new ExtenderContext()));

        // The results go into State under the shared ValidationResults key before the quality
        // window is told to show them.
        this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = validationResults;
        FireShowValidationResultsInQualityWindow();

        // Ergebnis behandeln
        if ((validationResults != null) && (validationResults.Count > 0))
        {
          // ShowClientDataDifference is overwritten for each result, so the last result decides.
          // It is true when its ValidationItem converts to the selected client number and false
          // otherwise; an empty or null result list also gives false.
          foreach (IValidationResult validationResult in validationResults)
          {
            if (Convert.ToUInt64(validationResult.ValidationItem) == this.selectedClientNumber)
            {
              this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] = true;
            }
            else
            {
              this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] = false;
            }
          }
        }
        else
        {
          this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] = false;
        }
      }
    } // end DoClientValidation

    /// <summary>
    /// Always removes the document type hints first. Returns when there is no analyzer data or a
    /// topic rule is already chosen. Otherwise it asks the first active document type validator
    /// about the analysed document type.
    /// </summary>
    private void DoTopicRuleValidation()
    {
      this.RemoveDocumentTypeHints();

      if ((this.AnalyzerData == null) || (string.IsNullOrEmpty(this.SelectedTopicRule)==false))
        return;

      var validator = this.GetActiveExtenders<IDocumentTypeValidatorExtender>().FirstOrDefault();

      if (validator != null)
      {
        ((ICustomIndexDataValidatorExtender)validator).ObjectToValidate = this.AnalyzerData;
        // The backing field is cleared directly, bypassing the setter's notifications, topic
        // update and assignment refresh.
        this.selectedTopicRule = string.Empty;
        // Validation starten und Ergebnis behandeln
        var validationResults =
          this.ValidationManager.Validate(
            this,
            new ValidationParameters("panelTopicRulesDocumentType", new Collection<IExtender> {validator}, new ExtenderContext()));

        this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = validationResults;
        FireShowValidationResultsInQualityWindow();

        // With at least one result, the analysed document type name and the
        // ShowMissingDocTypeMapping flag are put into State, and the field is set to null, again
        // without notifications.
        if ((validationResults != null) && (validationResults.Count >= 1))
        {
          this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMappingDocumentTypeName"] = validator.AnalysedDocumentTypeName;
          this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping"] = true;
          selectedTopicRule = null;
        }
        else
        {
          // Without results, the analysed rule is applied through the setter with all its
          // reactions. When that rule is blank, the field keeps the empty string set above.
          if (!string.IsNullOrWhiteSpace(validator.AnalysedTopicRule))
          {
            this.SelectedTopicRule = validator.AnalysedTopicRule;
          }
          this.RemoveDocumentTypeHints();
        }
      }
    }

    /// <summary>
    /// true calls FinishRestoreIndexData and false calls PrepareRestoreIndexData on every attached
    /// presentation extender. RestoreIndexData wraps its item loop in these calls and briefly
    /// finishes the extenders around client and law file selection.
    /// </summary>
    private void ChangeTargetObjectStatesOfPfbPresentations(bool activate)
    {
      foreach (var indexMaskPresentationExtender in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
      {
        if (activate)
          ((IIndexMaskPresentationExtender)indexMaskPresentationExtender).FinishRestoreIndexData();
        else
          ((IIndexMaskPresentationExtender)indexMaskPresentationExtender).PrepareRestoreIndexData();
      }
    }

    /// <summary>
    /// Builds the values an untouched form has for the current type and key, stored as
    /// baselineIndexData. Statuses are found by description: "offen" for documents and "zu buchen"
    /// for records, and the item is left out when no status matches. Area is "1" for TAXCLIENT and
    /// "33" for LAWFILE. The e-invoice items default to "false" or null.
    /// </summary>
    private SerializedIndexData GetBaselineIndexData()
    {
      var result = new SerializedIndexData();

      var currentDocumentStatus = this.DocumentStatus.FirstOrDefault(d => d.Description == "offen");
      var currentBelegStatus = this.BelegStatus.FirstOrDefault(d => d.Description == "zu buchen");

      result.IndexDataItems.Add(new IndexDataItem {Key = "IndexMask.DataType", Value = this.SelectedIndexDataType});
      result.IndexDataItems.Add(new IndexDataItem {Key = "IndexMask.FormConfiguration", Value = this.IndexDataFormConfigurationKey});

      result.IndexDataItems.Add(new IndexDataItem {Key = "IndexMask.ReferenceFile", Value = Convert.ToString(this.ReferenceFile)});

      if (this.SelectedIndexDataType == "TAXCLIENT")
      {
        result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Area", Value = "1" });
      }

      if (this.SelectedIndexDataType == "LAWFILE")
      {
        result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.Area", Value = "33" });
      }

      if (this.SelectedIndexDataType == "RECORD")
      {
        if (currentBelegStatus != null)
        {
          result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.RecordState", Value = Convert.ToString(currentBelegStatus.ID) });
        }
      }

      if ((this.SelectedIndexDataType == "TAXCLIENT") || (this.SelectedIndexDataType == "LAWFILE"))
      {
        if ( currentDocumentStatus != null )
        {
          result.IndexDataItems.Add( new IndexDataItem {Key = "IndexMask.DocumentState", Value = Convert.ToString( currentDocumentStatus.ID )} );
        }
      }

      result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.IsZugferdInvoice", Value = "false" });
      result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdResultType", Value = null });
      result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdResult", Value = null });
      result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdInvoiceAmount", Value = null });
      result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdInvoiceDate", Value = null });
      result.IndexDataItems.Add(new IndexDataItem { Key = "IndexMask.ZugferdInvoiceNumber", Value = null });

      return result;
    }

    /// <summary>
    /// Resets the form while suspended, restores saved and analyzer data on request, and runs the
    /// creation rules. The finally block always runs, even when a step throws: it lifts suspension,
    /// replays queued notifications, and takes the baseline and previous snapshots.
    /// </summary>
    public override void CreateNewIndexData(bool withRestore)
    {
      using (Tracer.TraceMethod(Level.NSA, withRestore))
      {
        using (var createScope = new TraceScope(WorkflowModule.CreateNewIndexData, "Indexdaten erstellen"))
        {
          // Stays raised for the whole reset; setters that check it hold back their reactions
          // until the finally block.
          this.suspendWhileRefreshingIndexData = true;

          base.CreateNewIndexData(withRestore);

          this.AnalyzerData = null;

          using (var extendersScope = new TraceScope(WorkflowModule.CreateNewIndexDataOfExtenders, "Indexdaten der Extender erstellen"))
          {
            // Each attached presentation extender resets its own data inside a trace scope and a
            // benchmark scope named after its Key.
            foreach (var extender in this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
            {
              using (
                var extenderScope = new TraceScope(
                  WorkflowModule.CreateNewIndexDataOfExtenders,
                  string.Format("Indexdaten von {0} erstellen", ((IIndexMaskPresentationExtender) extender).Key)))
              {
                using (BenchmarkTraceService.TraceScope(
                  string.Format("Indexdaten von {0} erstellen", ((IIndexMaskPresentationExtender) extender).Key)))
                {
                  ((IIndexMaskPresentationExtender) extender).CreateNewIndexData();
                }

                extenderScope.Done();
              }
            }

            extendersScope.Done();
          }
          
          try
          {
            // Standardwerte setzen
            if (this.SelectedIndexDataType == null)
            {
              this.SelectedIndexDataType = "TAXCLIENT";
            }
            this.SelectedClientNumber = null;
            this.SelectedAssignment = null;
            this.SelectedLawfile = null;
            this.SelectedEmployee = null;
            this.SelectedNoticeEmployees.Clear();

            // Suspension is lowered only while the topic rule is cleared, so its setter still
            // updates the topic rule fields. It is then raised again for the remaining resets.
            this.suspendWhileRefreshingIndexData = false;

            this.SelectedTopicRule = null;

            this.suspendWhileRefreshingIndexData = true;

            this.Topic = null;
            this.TopicExtension = string.Empty;
            this.SelectedYearOfAssessmentList = string.Empty;
            this.DocumentDate = null;
            this.SelectedAccessControlList = null;
            this.SelectedWorker = null;
            this.CreateTaskLinks = false;

            // The record status defaults to the status described as "zu buchen", or empty text
            // when there is none.
            var currentBelegStatus = this.BelegStatus.FirstOrDefault(d => d.Description == "zu buchen");

            this.SelectedBelegStatus = currentBelegStatus != null ? currentBelegStatus.ID : string.Empty;
            this.MailAction = MailType.None;

            // Regel-Engine nur aktivieren, wenn noch keine Indexdaten vorliegen
            if ((this.RulesEngine != null) && (this.Document != null))
            {
              if ( (this.Document.Container == null && string.IsNullOrEmpty( this.Document.IndexData ))
                   || (this.Document.Container != null && string.IsNullOrEmpty( this.Document.Container.IndexData )) )
              {
                this.RulesEngine.IsEnabled = true;
              }
              else
              {
                this.RulesEngine.IsEnabled = false;
              }
            }

            // A container supplies its own index data and the analyzer data of its first document;
            // a single document supplies both of its own.
            if ((withRestore) && (document != null))
            {
              var completeIndexData = string.Empty;
              var analyserDataOfFirstDoc = string.Empty;

              if (this.document.Container != null)
              {
                completeIndexData = this.document.Container.IndexData;

                if ((this.document.Container.Documents != null) && (this.document.Container.Documents.Count > 0))
                {
                  analyserDataOfFirstDoc = this.document.Container.Documents[0].AnalyzerData;
                }
              }
              else
              {
                completeIndexData = this.document.IndexData;
                analyserDataOfFirstDoc = this.document.AnalyzerData;
              }
              
              this.RestoreIndexData(completeIndexData, analyserDataOfFirstDoc);
            }

            // IndexDataCreated rules run after the restore, so they see both restored and
            // suggested values.
            if (this.RulesEngine != null)
            {
              this.RulesEngine.ExecuteRules(this, RuleTrigger.IndexDataCreated);
            }

            // Run again so the form key and the extenders match any data type the restore has set.
            this.DetermineConfigurationAndVisibility();
          }
          finally
          {
            // The queue collected while suspended is replayed as notifications and then emptied.
            this.suspendWhileRefreshingIndexData = false;

            using (var propertiesScope = new TraceScope(WorkflowModule.CreateNewIndexDataProperties, "Indexdaten erstellen - Properties aktualisieren"))
            {
              
              foreach (var queuedProperty in this.queuedPropertyChanges)
              {
                this.FirePropertyChanged(queuedProperty);
              }

              this.queuedPropertyChanges.Clear();

              propertiesScope.Done();
            }

            // The engine ends up enabled whatever was decided above.
            if (this.RulesEngine != null)
            {
              this.RulesEngine.IsEnabled = true;
            }

            // The baseline is taken before ProcessZUGFeRDResult applies e-invoice values, and
            // previousIndexData after it.
            this.baselineIndexData = GetBaselineIndexData();
            this.ProcessZUGFeRDResult();
            this.previousIndexData = StoreIndexData();
          }

          createScope.Done();
        }
      }
    }

    private System.Guid selectedClient;

    public System.Guid SelectedClient
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedClient);
          return this.selectedClient;
        }
      }
      // A change recomputes the topic and reloads the workers. It neither validates nor refreshes
      // assignments, and RefreshWorkers looks up the client by SelectedClientNumber, not by this
      // Guid.
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.selectedClient != value)
          {
            this.selectedClient = value;
            this.FirePropertyChanged("SelectedClient");

            this.UpdateTopic();

            this.RefreshWorkers();
          }
        }
      }
    }

    private ulong? selectedClientNumber;

    public ulong? SelectedClientNumber
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedClientNumber);
          return this.selectedClientNumber;
        }
      }
      // A value is accepted only if Clients contains a client with that number; otherwise the call
      // is ignored without notice. Example: with clients 1001 and 1002 listed, setting 1003 keeps
      // the old value. Setting null works only when a client without a number is listed.
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          var hasValidClient = this.Clients.FirstOrDefault(c => c.Number == value) != null;

          if (this.selectedClientNumber != value)
          {
            if (hasValidClient)
            {
              this.selectedClientNumber = value;

              using (new TraceScope(WorkflowModule.SetSelectedTopicRule, "SelectedClientNumber - FirePropertyChanged"))
              {
                this.FirePropertyChanged("SelectedClientNumber");
              }

              // For TAXCLIENT the assignments are rebuilt in full and any law file is cleared.
              if (this.SelectedIndexDataType == "TAXCLIENT")
              {
                this.RefreshAssignments(false);
                this.SelectedLawfile = null;
              }

              // Topic, workers, responsible-employee order and client validation then follow the
              // new client, and finally the client editor's events are detached.
              this.UpdateTopic();
              this.RefreshWorkers();
              this.SortResponsibleEmployees();

              this.DoClientValidation();

              this.SddEditManager.DetachEvents();
            }
          }
        }
      }
    } // end SelectedClientNumber

    private string selectedClientName;

    public string SelectedClientName
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedClientName);
          return this.selectedClientName;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.selectedClientName != value)
          {
            this.selectedClientName = value;
            this.FirePropertyChanged("SelectedClientName");
            UpdateTopic();
          }
        }
      }
    }

    private LazyLoadCollection<IBrowseLawfile> lawfiles;

    /// <summary>
    /// Created on first access without preloading, unlike Clients. RestoreIndexData loads single
    /// entries into the backing field.
    /// </summary>
    public IList<IBrowseLawfile> Lawfiles
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          if (this.lawfiles == null)
          {
            this.lawfiles = new LawfileLazyLoadCollection<IBrowseLawfile>(this.PhantasyDataAccess);
          }

          Tracer.SetMethodReturnValue(Level.NSA, this.lawfiles);
          return this.lawfiles;
        }
      }
    }

    private string selectedLawfile;

    public string SelectedLawfile
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedLawfile);
          return this.selectedLawfile;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          // For LAWFILE the assignments are reloaded for the new law file before the change is
          // announced, and the topic is recomputed afterwards.
          if (this.selectedLawfile != value)
          {
            this.selectedLawfile = value;

            if (this.SelectedIndexDataType == "LAWFILE")
            {
              this.RefreshAssignments();
            }

            this.FirePropertyChanged("SelectedLawfile");
            UpdateTopic();
          }
        }
      }
    }

    private string selectedTopicRule;

    public string SelectedTopicRule
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedTopicRule);
          return this.selectedTopicRule;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          using (var topicRuleScope = new TraceScope(WorkflowModule.SetSelectedTopicRule, "SetSelectedTopicRule"))
          {
            {
              // On a change, the rule and both topic enablement properties are announced. Unless
              // suspended, the topic rule fields (other types) or the topic (RECORD) are updated.
              // Assignments are always rebuilt in full, since the assignment suggestion receives
              // the topic rule.
              if (this.selectedTopicRule != value)
              {
                this.selectedTopicRule = value;
                this.FirePropertyChanged("SelectedTopicRule");
                this.FirePropertyChanged("TopicEnabled");
                this.FirePropertyChanged("TopicDisabled");

                if (this.selectedIndexDataType != "RECORD")
                {
                  if (!suspendWhileRefreshingIndexData)
                    this.BetreffKniggeManager.SetFields(this);
                }
                else
                {
                  if (!suspendWhileRefreshingIndexData)
                    UpdateTopic();
                }

                this.RefreshAssignments(false);
              }
            }

            // Document type hints are removed on every assignment, even one that changes nothing.
            this.RemoveDocumentTypeHints();

            topicRuleScope.Done();
          }
        }
      }
    } // end SelectedTopicRule

    private string selectedYearOfAssessmentList;

    public string SelectedYearOfAssessmentList
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedYearOfAssessmentList);
          return this.selectedYearOfAssessmentList;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          //Auto-Ergänzen der Zweistellen-Jahreslistenangabe.....
          if (this.selectedYearOfAssessmentList != value)
          {
            this.selectedYearOfAssessmentList = this.AutoCompleteYearsOfAssessment(value);
            this.FirePropertyChanged("SelectedYearOfAssessmentList");
            this.UpdateTopic();
          }
        }
      }
    }

    /// <summary>
    /// Splits on ';' and expands two-digit years: 0 to 80 become 2000 to 2080, and 81 to 99 become
    /// 1981 to 1999. Other numbers pass unchanged, and non-numeric non-empty entries are copied as
    /// they are. Each entry gets a trailing ';' and empty entries are dropped. Example:
    /// "5;95;2019;x" gives "2005;1995;2019;x;", which maps to itself.
    /// </summary>
    private string AutoCompleteYearsOfAssessment(string yearsOfAssessmentList)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        var selectedYearsList = string.Empty;

        if (!string.IsNullOrEmpty(yearsOfAssessmentList))
        {
          var years = yearsOfAssessmentList.Split(';');

          if (years.Any())
          {
            var sb = new StringBuilder();

            foreach (var year in years)
            {
              var i = 0;
              var gotYear = int.TryParse(year, out i);
              
              if (gotYear)
              {
                if ((i >= 0) && (i <= 80))
                {
                  i += 2000;
                }
                
                // After the first branch i is at least 2000, so this range cannot match the same
                // entry again.
                if ((i > 80) && (i <= 99))
                {
                  i += 1900;
                }

                sb.Append(Convert.ToString(i));
                sb.Append(Convert.ToString(";"));
              }
              else if (!string.IsNullOrEmpty(year))
              {
                sb.Append(year);
                sb.Append(";");
              }
            }

            selectedYearsList = sb.ToString();
          }
        }

        Tracer.SetMethodReturnValue(Level.NSA, selectedYearsList);
        return selectedYearsList;
      }
    }

    public bool TopicEnabled
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var topicEnabled = IsTopicEnabledSetting();
          Tracer.SetMethodReturnValue(Level.NSA, topicEnabled);
          return topicEnabled;
        }
      }
    }

    public bool TopicDisabled
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var topicDisabled = !this.TopicEnabled;
          Tracer.SetMethodReturnValue(Level.NSA, topicDisabled);
          return topicDisabled;
        }
      }
    }

    public bool TopicExtensionEnabled
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {

          // True only with a topic rule chosen and data type TAXCLIENT or LAWFILE.
          var result = (!string.IsNullOrEmpty(this.SelectedTopicRule) &&
                  (string.Equals(
                    selectedIndexDataType,
                    "TAXCLIENT")
                   || string.Equals(
                     selectedIndexDataType,
                     "LAWFILE")));

          Tracer.SetMethodReturnValue(Level.NSA, result);
          
          return result;
        }
      }
    }

    private IList<IBetreffKnigge> topicRules;

    public IList<IBetreffKnigge> TopicRules
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          // Read once and cached. ConfirmConfigurationValue refuses the topic rules panel while
          // this list is empty.
          var returnValue = this.topicRules ?? (this.topicRules = this.DmsDataAccess.ReadBetreffKnigge());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    private IList<IZugriffsliste> accessControlLists;

    public IList<IZugriffsliste> AccessControlLists
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var returnValue = this.accessControlLists ?? (this.accessControlLists = this.DmsDataAccess.ReadZugriffsliste());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    private BindingList<IWorker> workerList;

    /// <summary>
    /// Created empty on first access and then filled by RefreshWorkers. It stays empty without a
    /// client or while the worker panel is hidden.
    /// </summary>
    public BindingList<IWorker> Workers
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          if (this.workerList == null)
          {
            this.workerList = new BindingList<IWorker>();
            RefreshWorkers();
          }

          Tracer.SetMethodReturnValue(Level.NSA, this.workerList);
          return this.workerList;
        }
      }
    }

    /// <summary>
    /// Reconciles Workers with the selected client's workers by SysRowId: missing entries are
    /// removed, new ones are appended, and kept entries stay as they are, in place. Example:
    /// current A, B and fresh B, C give B, C. List events are off during the merge, and one binding
    /// reset follows.
    /// </summary>
    private void RefreshWorkers()
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        if (this.SelectedClientNumber == null || !this.WorkersVisible.GetValueOrDefault())
        {
          return;
        }

        var client = this.Clients.FirstOrDefault(c => c.Number == this.SelectedClientNumber);

        // A client not in the list, or one with an empty ID, leaves the worker list unchanged.
        if ((client == null) || (client.ID == Guid.Empty))
        {
          return;
        }

        var workerList = this.DmsDataAccess.ReadWorker(Convert.ToString(client.ID));
        
        this.Workers.RaiseListChangedEvents = false;

        var filteredEntryHash = new Hashtable();
        
        foreach (var worker in workerList)
        {
          // Hashtable.Add throws on a repeated SysRowId, so the worker data must have unique row
          // IDs.
          filteredEntryHash.Add(worker.SysRowId, worker);
        }

        List<IWorker> failQueue;

        failQueue = this.Workers.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.SysRowId)).ToList();

        foreach (var item in failQueue)
        {
          this.Workers.Remove(item);
        }

        filteredEntryHash.Clear();

        foreach (var worker in this.Workers)
        {
          filteredEntryHash.Add(worker.SysRowId, worker);
        }

        Func<IWorker, bool> addInListing = delegate(IWorker newEntry) { return !filteredEntryHash.ContainsKey(newEntry.SysRowId); };

        foreach (var item in workerList.Where(addInListing))
        {
          this.Workers.Add(item);
        }

        // A selected worker that is no longer listed is cleared through the setter, which also
        // recomputes the topic.
        if (!this.Workers.Any(r => r.SysRowId == selectedWorker) && selectedWorker != null)
        {
          this.SelectedWorker = null;
        }

        this.Workers.RaiseListChangedEvents = true;
        this.Workers.ResetBindings();
      }
    }

    private IList<IBelegStatus> belegStatus;

    public IList<IBelegStatus> BelegStatus
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          // Read once and cached; CreateNewIndexData and the baseline look up the default record
          // status here.
          var returnValue = this.belegStatus ?? (this.belegStatus = this.DmsDataAccess.ReadBelegStatus());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    private string selectedAccessControlList;

    public string SelectedAccessControlList
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedAccessControlList);
          return this.selectedAccessControlList;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.selectedAccessControlList != value)
          {
            this.selectedAccessControlList = value;
            this.FirePropertyChanged("SelectedAccessControlList");
          }
        }
      }
    }
    
    private string selectedWorker;

    public string SelectedWorker
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedWorker);
          return this.selectedWorker;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.selectedWorker != value)
          {
            this.selectedWorker = value;
            this.FirePropertyChanged("SelectedWorker");
            UpdateTopic();
          }
        }
      }
    }

    private string selectedBelegStatus;

    public string SelectedBelegStatus
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedBelegStatus);
          return this.selectedBelegStatus;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.selectedBelegStatus != value)
          {
            this.selectedBelegStatus = value;
            this.FirePropertyChanged("SelectedBelegStatus");
          }
        }
      }
    }

    private string selectedAssignment;

    public string SelectedAssignment
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.selectedAssignment);
          return this.selectedAssignment;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          // "0" counts as no assignment and is stored as an empty string, so a stored or suggested
          // "0" is not a selection.
          if (value == "0")
          {
            value = string.Empty;
          }

          if (this.selectedAssignment != value)
          {
            this.selectedAssignment = value;
            this.FirePropertyChanged("SelectedAssignment");
            UpdateTopic();
          }
        }
      }
    }

    BindingList<IComfortAssignment> assignments;

    /// <summary>
    /// Created empty on first access and filled by RefreshAssignments, which leaves it empty while
    /// either visibility gate is closed.
    /// </summary>
    public BindingList<IComfortAssignment> Assignments
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          if (this.assignments == null)
          {
            this.assignments = new BindingList<IComfortAssignment>();
            this.RefreshAssignments();
          }

          Tracer.SetMethodReturnValue(Level.NSA, this.assignments);
          return this.assignments;
        }
      }
    }

    /// <summary>
    /// Loads the assignment listing for the current target and puts it into Assignments. With hash
    /// true the listing is merged, keeping existing instances and order as RefreshWorkers does.
    /// With hash false the list is cleared and refilled. A selection whose entry is gone is
    /// cleared, and a suggestion is applied afterwards only if nothing is selected.
    /// </summary>
    protected override void RefreshAssignments(bool hash = true)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        if (!this.AssignmentsVisible)
        {
          return;
        }

        if (!this.AssignmentsVisibleConfiguredByUser)
        {
          return;
        }

        using (var refreshScope = new TraceScope(WorkflowModule.RefreshAssignments, "RefreshAssignments"))
        {
          // LAWFILE reads by the law file's Guid, or Guid.Empty when SelectedLawfile is not a
          // Guid. Every other type reads by the client number as text, "0" when no client is
          // selected.
          var assignmentListing =
            this.SelectedIndexDataType == "LAWFILE"
              ? this.PhantasyDataAccess.GetComfortAssignmentsForLawfile(
                global::Torderel.PeldeRel.DocTrayPlugIn.Common.Utilities.IsGuid(SelectedLawfile) ? new Guid(SelectedLawfile) : Guid.Empty)
              : this.AssignmentDataAccess.GetComfortAssignmentsForClient(
                this.SelectedClientNumber.GetValueOrDefault().ToString(CultureInfo.InvariantCulture), null);

          this.Assignments.RaiseListChangedEvents = false;

          if ((this.Clients != null) && (this.Clients.Count > 0))
          {
            var selectedClient = this.Clients.FirstOrDefault(c => c.Number == this.SelectedClientNumber);

            // For a central client, the assignments of every company belonging to it are appended
            // to the listing.
            if ((selectedClient != null) && selectedClient.IsCentralClient)
            {
              var companies = this.SddDataAccess.ReadCompanyForClient(Convert.ToString(selectedClient.ID));

              var comfortAssignments = new List<IComfortAssignment>();

              foreach (var company in companies)
              {
                comfortAssignments.AddRange(
                  this.AssignmentDataAccess.GetCompanyAssignments(Convert.ToString(company.Number)));
              }

              foreach (var comfortAssignment in comfortAssignments)
              {
                assignmentListing.Add(comfortAssignment);
              }
            }
          }

          IComfortAssignment suggestedAssignment = null;

          // A suggestion is computed only when a filter service exists and automation is enabled.
          // The filter receives the listing, the year of assessment and the topic rule.
          if (this.ComfortAssignmentFilter != null && DocTrayAutomationManager.IsAutomationEnabled)
          {
            suggestedAssignment = this.ComfortAssignmentFilter.FilterComfortAssignment(assignmentListing, this.SelectedYearOfAssessment, this.SelectedTopicRule);
          }

          if (hash)
          {
            var filteredEntryHash = new Hashtable();

            foreach (var assignment in assignmentListing)
            {
              // Hashtable.Add throws on a repeated YearOfAssignmentAndNumber, so the combined
              // listing, company assignments included, must have unique keys.
              filteredEntryHash.Add(assignment.YearOfAssignmentAndNumber, assignment);
            }

            var toRemove = this.Assignments.Where(existingItem => !filteredEntryHash.ContainsKey(existingItem.YearOfAssignmentAndNumber)).ToList();

            foreach(var item in toRemove)
            {
              this.Assignments.Remove(item);
            }
           
            filteredEntryHash.Clear();

            foreach (var assignment in this.Assignments)
            {
              filteredEntryHash.Add(assignment.YearOfAssignmentAndNumber, assignment);
            }

            Func<IComfortAssignment, bool> newEntryPred = delegate(IComfortAssignment newEntry)
            {
              return !filteredEntryHash.ContainsKey(newEntry.YearOfAssignmentAndNumber);
            };

            foreach (var item in assignmentListing.Where(newEntryPred))
            {
              this.Assignments.Add(item);
            }
          } 
          else
          {
            this.Assignments.Clear();
            foreach (var comfortAssignment in assignmentListing)
            {
              this.Assignments.Add(comfortAssignment);
            }
          }

          // Checks the backing field. A selection missing from the loaded entries is cleared
          // through the setter, which also recomputes the topic.
          if (!this.Assignments.Any(o => o.YearOfAssignmentAndNumber == this.selectedAssignment)
              && this.selectedAssignment != null)
          {
            this.SelectedAssignment = null;
          }

          this.Assignments.RaiseListChangedEvents = true;
          this.Assignments.ResetBindings();

          // The suggestion is applied after the binding reset and only when nothing is selected,
          // so a restored or chosen assignment is not replaced.
          if (suggestedAssignment != null && string.IsNullOrEmpty(this.SelectedAssignment))
          {
            this.SelectedAssignment = suggestedAssignment.YearOfAssignmentAndNumber;
          }

          refreshScope.Done();
        }
      }
    }

    public DateTime? DocumentDate
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.documentDate);
          return this.documentDate;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          // Equal values, null included, return early; a changed date recomputes the topic.
          if (documentDate == value)
          {
            return;
          }

          this.documentDate = value;

          this.FirePropertyChanged("DocumentDate");
          UpdateTopic();
        }
      }
    }

    private string topicExtension;

    public string TopicExtension
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.topicExtension);
          return this.topicExtension;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          if (this.topicExtension != value)
          {
            this.topicExtension = value;
            this.FirePropertyChanged("TopicExtension");
            UpdateTopic();
          }
        }
      }
    }

    private MailType mailAction;

    public MailType MailAction
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          Tracer.SetMethodReturnValue(Level.NSA, this.mailAction);
          return this.mailAction;
        }
      }
      set
      {
        using (Tracer.TraceMethod(Level.NSA, value))
        {
          // Inbound is accepted only while the inbound communication extender is active, Outbound
          // only while the outbound one is, and None always. A refused value is dropped without
          // notice, and an accepted one redetermines the form configuration.
          if (this.mailAction != value)
          {
            if ( ((value==MailType.Inbound) && (this.IsInboundCommunicationExtenderActive))
              || ((value==MailType.Outbound) && (this.IsOutboundCommunicationExtenderActive))
              || (value==MailType.None))
            {
              this.mailAction = value;
              this.FirePropertyChanged("MailAction");

              this.DetermineConfigurationAndVisibility();
            }
          }

            // The topic rule manager's extender fields are set on every call, even when nothing
            // changed or the value was refused.
            BetreffKniggeManager.SetExtenderFields(this);
        }
      }
    }

    public bool IsOutboundCommunicationExtenderActive
    {
      get
      {
        // Active means an attached extender with exactly this type name that can still extend this
        // presentation.
        var hasOutboundCommunicationExtender =
          Extenders.Any(e => e.GetType().Name == "OutboundCommunicationPresentationExtender" && e.CanExtend(this, null));

        return hasOutboundCommunicationExtender;
      }
    }

    public bool IsInboundCommunicationExtenderActive
    {
      get
      {
        var hasInboundCommunicationExtender =
          Extenders.Any(e => e.GetType().Name == "InboundCommunicationPresentationExtender" && e.CanExtend(this, null));

        return hasInboundCommunicationExtender;
      }
    }

    public void FireShowValidationResultsInQualityWindow()
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        // Copying the delegate to a local keeps the null check and the call on the same handler;
        // the other Fire methods do the same.
        var handler = this.ShowValidationResultsInQualityWindow;

        if (handler != null)
        {
          handler(this, EventArgs.Empty);
        }
      }
    }

    private void FireShowMessageObjectInQualityWindow(string messageId)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        var handler = this.ShowMessageObjectInQualityWindow;

        if (handler != null)
        {
          handler(this, new DataEventArgs<string>(messageId));
        }
      }
    }

    /// <summary>
    /// Recomputes the topic through the topic rule manager for every type but RECORD. For RECORD it
    /// does nothing.
    /// </summary>
    protected override void UpdateTopic()
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        if (selectedIndexDataType != "RECORD")
        {
          this.BetreffKniggeManager.UpdateRules(this);
        }
      }
    }

    /// <summary>
    /// For external, externally updated or default values, a panel is refused in three cases. The
    /// topic rules panel needs topic rules, the assignment panel needs a Comfort environment, and
    /// the inbound/outbound panel needs at least one extender. Any other key or case returns
    /// preferredValue unchanged.
    /// </summary>
    public override bool ConfirmConfigurationValue(string key, ConfiguredProperty configuredProperty, bool preferredValue)
    {
      if (key == "panelTopicRules")
        if (((configuredProperty == ConfiguredProperty.ExternalValue) || (configuredProperty == ConfiguredProperty.ExternallyUpdated) || (configuredProperty == ConfiguredProperty.DefaultValue)) && (this.TopicRules.Count <= 0))
          return false;

      if (key == "panelAssignment")
      {
        if (((configuredProperty == ConfiguredProperty.ExternalValue) || (configuredProperty == ConfiguredProperty.ExternallyUpdated) || (configuredProperty == ConfiguredProperty.DefaultValue)) && !this.AssignmentsVisible)
        {
          return false;
        }

        // An external update of the assignment panel also becomes the user setting that gates
        // RefreshAssignments. This line is reached only while AssignmentsVisible is true.
        if (configuredProperty == ConfiguredProperty.ExternallyUpdated)
        {
          this.AssignmentsVisibleConfiguredByUser = preferredValue;
        }
      }

      if (key == "panelInboundOutboundOptions")
        if (((configuredProperty == ConfiguredProperty.ExternalValue) || (configuredProperty == ConfiguredProperty.ExternallyUpdated) || (configuredProperty == ConfiguredProperty.DefaultValue)) && this.Extenders.Count == 0)
          return false;

      return preferredValue;
    }

    #region IMessageDisplayFilter Methoden
    /// <summary>
    /// Only identifications starting with "DK" pass; every message key used in this class starts
    /// that way.
    /// </summary>
    public bool ConfirmMessageDisplay(IMessageObject messageObject)
    {
      //QualityWindow bei DMS-Master enthält bisher auch die Archiv-Nachrichten. Anzeigen nur für DKO sind hier beabsichtigt.
      return messageObject.Identification.StartsWith("DK");
    }
    #endregion
    /// <summary>
    /// Returns the base-adjusted index data only when the selected document has no analyzer data;
    /// with analyzer data it returns null.
    /// </summary>
    protected override string AdjustCopiedIndexData(string completeIndexData, string analyzerDataOfSelectedDoc)
    {
      completeIndexData = base.AdjustCopiedIndexData(completeIndexData, analyzerDataOfSelectedDoc);

      if (string.IsNullOrEmpty(analyzerDataOfSelectedDoc))
      {
        return completeIndexData;
      }

      return null;
    }

    /// <summary>
    /// The DisableBetreff option is read from the mask control settings with "TRUE" as its default
    /// and compared without regard to case. With a topic rule chosen and a type other than RECORD,
    /// the topic is enabled only when the option is not TRUE. In every other case, and without an
    /// access controller, it is enabled.
    /// </summary>
    private bool IsTopicEnabledSetting()
    {
      var attributeValue = true;
      var disableTopicSelection = false;

      if (this.SaperionAccessController != null)
      {
        var optionTopicEnabled = this.SaperionAccessController.ReadString("TORDEREL MaskControlSetting", "DisableBetreff", "TRUE");
        if (!string.IsNullOrEmpty(optionTopicEnabled) && optionTopicEnabled.ToUpper().Equals("TRUE"))
        {
          disableTopicSelection = true;
        }
      }

      if (!string.IsNullOrEmpty(this.SelectedTopicRule) && (this.SelectedIndexDataType != "RECORD"))
      {
        attributeValue = !disableTopicSelection;
      }
      else
      {
        attributeValue = true;
      }

      return attributeValue;
    }
    #endregion Presentation Properties

    #region Methods

    private IVgsManager vgsManager;

    public IVgsManager VgsManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          // Fetched on first access like the other services; all Vgs calls below go through it.
          var returnValue = this.vgsManager ?? (this.vgsManager = this.workItem.Services.Get<IVgsManager>());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    public void ChangeTaxClientLater(Guid mandantGuid, bool showToolTip)
    {
      // Passes three things to the Vgs manager: the client Guid, the document Guid (Guid.Empty if
      // none) and the analyzer geometry for the selected client, joined with ';'. No selected
      // client turns the number into empty text. The result is then handled by CheckVgsResult.
      var result = VgsManager.ChangeTaxClientLater(mandantGuid, this.Document.Guid ?? Guid.Empty, string.Join(";", this.PeaManager.GetGeometryInformationByKey(this.AnalyzerData, "IndexMask.Client", this.SelectedClientNumber.ToString())));

      CheckVgsResult(result, showToolTip);
    }

    /// <summary>
    /// Same as ChangeTaxClientLater but through ChangeTaxClient, and only once CheckDapStarted has
    /// succeeded.
    /// </summary>
    public void ChangeTaxClientImmediatelly(Guid mandantGuid, bool showToolTip)
    {
      if ( !this.CheckDapStarted( showToolTip ) )
      {
        return;
      }

      var result = VgsManager.ChangeTaxClient(mandantGuid, this.Document.Guid ?? Guid.Empty, string.Join(";", this.PeaManager.GetGeometryInformationByKey(this.AnalyzerData, "IndexMask.Client", this.SelectedClientNumber.ToString())));

      CheckVgsResult(result, showToolTip);
    }

    /// <summary>
    /// VgsCalled is derived from the result, which reruns client validation, and earlier Vgs
    /// messages are cleared. DKO10024 stops here without being shown. Any other key is shown and,
    /// with showToolTip, also put into State for the dialog window.
    /// </summary>
    private void CheckVgsResult(int result, bool showToolTip)
    {
      VgsCalled = VgsManager.VgsSuccessfullyCalled(result);
      var vgsMessageKey = VgsManager.GetResultMessageKey(result);

      RemoveAllVgsMessagesInQualityWindow();

      if (vgsMessageKey == "DKO10024")
      {
        return;
      }

      ShowVgsResultInQualityWindow(vgsMessageKey);

      if (showToolTip)
      {
        // ITaxClientWindow.ToolTipText wird bei jedem Mandantenwechsel geändert; im dialogtragenden Fenster wird soll
        // daher die Tooltip-BC auf den jeweiligen ID-Schlüssel gesetzt werden.
        this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage"] = vgsMessageKey;
      }
    }

    /// <summary>
    /// When Dap is not started, the state becomes DapNotStarted unless an editor state holds.
    /// DKO10026 goes into State when showToolTip is set and is shown in the quality window, and the
    /// method returns false.
    /// </summary>
    private bool CheckDapStarted(bool showToolTip)
    {
      if ( !this.VgsManager.DapStarted() )
      {
        this.VgsCalled = VgsStates.DapNotStarted;

        if ( showToolTip )
        {
          //ITaxClientWindow.ToolTipText wird bei jedem Mandantenwechsel geändert; im dialogtragenden Fenster wird soll
          //daher die Tooltip-BC auf den jeweiligen ID-Schlüssel gesetzt werden.
          this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.VgsMessage"] = "DKO10026";
        }

        this.ShowVgsResultInQualityWindow( "DKO10026" );

        return false;
      }

      return true;
    }

    /// <summary>
    /// Removing before showing means a repeated key appears only once.
    /// </summary>
    private void ShowVgsResultInQualityWindow(string messageKey)
    {
      FireRemoveMessagesInQualityWindow(messageKey);
      FireShowMessageObjectInQualityWindow(messageKey);
    }

    private void RemoveAllVgsMessagesInQualityWindow()
    {
      FireRemoveMessagesInQualityWindow("DKO10023");
      FireRemoveMessagesInQualityWindow("DKO10024");
      FireRemoveMessagesInQualityWindow("DKO10025");
      FireRemoveMessagesInQualityWindow("DKO10026");
    }

    /// <summary>
    /// Clears every Vgs message and two client hints and resets both client validation State keys.
    /// DoClientValidation calls it in every case where it does not validate.
    /// </summary>
    private void RemoveClientDataCareHints()
    {
      this.RemoveAllVgsMessagesInQualityWindow();

      FireRemoveMessagesInQualityWindow("DKO10038");
      FireRemoveMessagesInQualityWindow("DKO10037");

      this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
      this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowClientDataDifference"] = false;
    }

    /// <summary>
    /// Uses the same ValidationResults key as client validation, so this also drops client
    /// validation results from State.
    /// </summary>
    private void RemoveDocumentTypeHints()
    {
      FireRemoveMessagesInQualityWindow("DKO10046");

      this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ValidationResults"] = null;
      this.workItem.State["PeldeRel.Dokumentekorb.Presentation.StateKey.ShowMissingDocTypeMapping"] = false;
    }

    /// <summary>
    /// Published with global scope, unlike the two quality window events below.
    /// </summary>
    [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.RemoveMessagesInQualityWindow", PublicationScope.Global)]
    public event EventHandler<DataEventArgs<string>> RemoveMessagesInQualityWindow;

    private void FireRemoveMessagesInQualityWindow(string messageId)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        var handler = this.RemoveMessagesInQualityWindow;

        if (handler != null)
        {
          handler(this, new DataEventArgs<string>(messageId));
        }
      }
    }

    [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowValidationResultsInQualityWindow")]
    public event EventHandler<EventArgs> ShowValidationResultsInQualityWindow;

    [EventPublication("topics://PeldeRel.DocTrayPlugIn.Presentation.ShowMessageObjectQualityWindow")]
    public event EventHandler<DataEventArgs<string>> ShowMessageObjectInQualityWindow;

    private ISddEditManager sddEditManager;

    private ISddEditManager SddEditManager
    {
      get
      {
        using (Tracer.TraceMethod(Level.NSA))
        {
          var returnValue = this.sddEditManager ?? (this.sddEditManager = this.workItem.Services.Get<ISddEditManager>());
          Tracer.SetMethodReturnValue(Level.NSA, returnValue);
          return returnValue;
        }
      }
    }

    /// <summary>
    /// Only opens the client editor; the result arrives through OnSddEditorClientCreated.
    /// </summary>
    public void CreateNewTaxClientEditHost()
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        this.SddEditManager.ShowSddEditorCreateClient();
      }
    }

    /// <summary>
    /// Only opens the client editor for that client; the result arrives through
    /// OnSddEditorClientUpdated.
    /// </summary>
    public void ChangeTaxClientEditHost(Guid mandantGuid)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        this.SddEditManager.ShowSddEditorChangeClient(mandantGuid);
      }
    }

    /// <summary>
    /// Callback for EventTopicNames.SddEditorClientCreated topic event.
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">New tax client identification (Guid).</param>
    [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.SddEditorClientCreated")]
    public void OnSddEditorClientCreated(object sender, DataEventArgs<Guid> e)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        this.RemoveAllVgsMessagesInQualityWindow();

        // An editor state makes DoClientValidation remove hints and stops a later DapNotStarted
        // from replacing the state.
        this.VgsCalled = VgsStates.NewTaxClientEditHost;

        // A client found by Guid is republished; an unknown Guid publishes nothing.
        var taxClient = this.SddDataAccess.Find(e.Data);

        if (taxClient != null)
        {
          FireNewTaxClientCreated(taxClient);
        }
      }
    }

    /// <summary>
    /// Callback for EventTopicNames.SddEditorClientUpdated topic event
    /// </summary>
    /// <param name="sender">Sender of the event.</param>
    /// <param name="e">Updated tax client identification (Guid)</param>
    [EventSubscription("topics://PeldeRel.DocTrayPlugIn.Business.SddEditorClientUpdated")]
    public void OnSddEditorClientUpdated(object sender, DataEventArgs<Guid> e)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        this.RemoveAllVgsMessagesInQualityWindow();

        // Sets the change-client editor state, with the same effect on validation and Dap checks
        // as client creation.
        this.VgsCalled = VgsStates.ChangeTaxClientEditHost;

        var taxClient = this.SddDataAccess.Find(e.Data);

        if (taxClient != null)
        {
          FireTaxClientChanged(taxClient);
        }
      }
    }

    [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.NewTaxClientCreated")]
    public event EventHandler<DataEventArgs<ITaxClient>> NewTaxClientCreated;

    private void FireNewTaxClientCreated(ITaxClient taxClient)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        var handler = this.NewTaxClientCreated;

        if (handler != null)
        {
          handler(this, new DataEventArgs<ITaxClient>(taxClient));
        }
      }
    }

    [EventPublication("topics://PeldeRel.DocTrayPlugIn.Business.TaxClientChanged")]
    public event EventHandler<DataEventArgs<ITaxClient>> TaxClientChanged;

    private void FireTaxClientChanged(ITaxClient taxClient)
    {
      using (Tracer.TraceMethod(Level.NSA))
      {
        var handler = TaxClientChanged;

        if (handler != null)
        {
          handler(this, new DataEventArgs<ITaxClient>(taxClient));
        }
      }
    }

    protected override void ProcessZUGFeRDResult()
    {
      base.ProcessZUGFeRDResult();

      // Client, document date and note are filled from the e-invoice result only while no client
      // is chosen, and the note is then hidden. DKO10040 is shown whenever a result exists, and
      // IsZugferdInvoice is announced in every case.
      if (this.ZUGFeRDResult != null)
      {
        if (this.SelectedClientNumber == null)
        {
          this.SetClientNumberByZUGFeRDInformation();
          SetDocumentDateByZUGFeRDInformation();
          this.Note = GetNoteByZUGFeRDInformation(this.ZUGFeRDResult);
          this.ShowNote = false;
        }

        this.FireShowMessageObjectInQualityWindow("DKO10040");
      }

      this.FirePropertyChanged("IsZugferdInvoice");
    }

    private void SetClientNumberByZUGFeRDInformation()
    {
      if (this.SelectedClientNumber == null && this.ZUGFeRDResult != null)
      {
        // Takes the first Company among the results and sets its number through the
        // SelectedClientNumber setter, which ignores numbers not found in Clients.
        var company = this.ZUGFeRDResult.Results.Cast<Result>().Where(obj => obj is Torderel.ZUGFeRD.Interface.BusinessObjects.Company).Select(obj => obj as Torderel.ZUGFeRD.Interface.BusinessObjects.Company).FirstOrDefault();

        if (company != null)
        {
          this.SelectedClientNumber = company.Number;
        }
      }
    }

    private void SetDocumentDateByZUGFeRDInformation()
    {
      // The invoice date is used only while the form has no document date.
      if (this.DocumentDate == null && this.ZugferdInvoiceDate != null)
      {
        this.DocumentDate = this.ZugferdInvoiceDate.Value;
      }
    }

    [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
    public void IndexMaskPresentation_BeforeCopyIndexData(object sender, DataEventArgs<IDictionary<string, string>> e)
    {
      // A flag that is missing, does not parse or is false leaves the data as it is. For an
      // e-invoice, Note and DocumentDate are removed from the dictionary in place; these are the
      // two fields ProcessZUGFeRDResult fills from the invoice.
      if (!e.Data.ContainsKey("IndexMask.IsZugferdInvoice"))
      {
        return;
      }

      var isZuferdInvoice = false;
      if (bool.TryParse(e.Data["IndexMask.IsZugferdInvoice"], out isZuferdInvoice))
      {
        if (!isZuferdInvoice)
        {
          return;
        }

        if (e.Data.ContainsKey("IndexMask.Note"))
        {
          e.Data.Remove("IndexMask.Note");
        }

        if (e.Data.ContainsKey("IndexMask.DocumentDate"))
        {
          e.Data.Remove("IndexMask.DocumentDate");
        }
      }
    }

    #endregion Methods
  }
}
