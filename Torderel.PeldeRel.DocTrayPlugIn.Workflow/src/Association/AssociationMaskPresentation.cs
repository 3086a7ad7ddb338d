/*
 * Backs an index mask for assigning a tray document to a client and filling in index values: it
 * exposes bindable selected values plus lookup lists that are read once from DMS data access and
 * then cached. CreateNewIndexData resets every field while change notifications are suspended,
 * optionally restores from the stored index data and analyzer data of the document or its
 * container, then fires the queued notifications and snapshots the result. StoreIndexData flattens
 * the current selections, plus the key/value pairs of each active extender, into index data items
 * and serializes them. RestoreIndexData reads such items back by key and falls back to the first
 * analyzer alternative for client and document date. Extenders are found in the type catalog by
 * the constructor and take part in storing, restoring and resetting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Dataelements;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.Extenders;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Association
{
  #region Presentation class
  /// <summary>
  /// Every selection setter raises its change notification only when the new value differs from the
  /// current one, so binding the same value again is silent. All getters and setters are wrapped in
  /// method traces that record the argument or return value.
  /// </summary>
  public sealed class AssociationMaskPresentation : PresentationBase, IAssociationMaskPresentation
  {
    #region Members

    /// <summary>
    /// Service references are fetched from the work item on first access and then kept for the
    /// lifetime of the instance.
    /// </summary>
    private IInstalledEnvironmentManager installedEnvironmentManager;
    private IDataelementManager dataelementManager;
    /// <summary>
    /// Lookup lists start as null and are filled by the first call to their getter. Nothing in this
    /// class resets them, so later changes in the DMS are not seen by an existing instance.
    /// </summary>
    private IList<IZugriffsliste> accessControlLists;
    private IList<IMandant> clients;
    /// <summary>
    /// Selections are held as plain strings. These are the values StoreIndexData writes and
    /// RestoreIndexData sets back under the same keys.
    /// </summary>
    private string selectedClient;
    private string selectedClientNumber;
    private string selectedClientName;
    /// <summary>
    /// Null means no date is chosen. StoreIndexData writes null as DateTime.MinValue, and
    /// RestoreIndexData treats a value that is not later than DateTime.MinValue as unset.
    /// </summary>
    private DateTime? documentDate;
    private string selectedDmsAuthor;
    /// <summary>
    /// Authors and users are two separate lists, each read by its own ReadBenutzer call, so the two
    /// lists are distinct objects.
    /// </summary>
    private IList<IBenutzer> dmsAuthors;
    private IList<IBenutzer> dmsUsers;
    private string selectedDmsUser;
    private IList<IAktenzeichen> referenceNumberList;
    private string selectedReferenceNumber;
    private string selectedOccasion;
    private IList<IEreignis> occasionList;
    private IList<ILehrgang> coursesOfLectureList;
    private string selectedCourseOfLecture;
    private IList<IPerson> personList;
    private string selectedPerson;
    private IList<IPrioritaet> priorityList;
    private string selectedPriority;
    private IList<IFundstelle> placesOfFindingList;
    private string selectedPlaceOfFinding;

    /// <summary>
    /// Only registered types whose simple Type.Name appears here are loaded as mask extenders. A
    /// type that implements the interface but is not listed is ignored.
    /// </summary>
    private readonly string[] extenderWhiteList = { "InboundOutboundDataExtender" };

    #endregion

    #region Constructors

    /// <summary>
    /// Resets the mask first and then adds extenders. Because CreateNewIndexData runs before any
    /// extender exists, its extender loops find nothing on this first call, and passing false skips
    /// restoring.
    /// </summary>
    public AssociationMaskPresentation([ServiceDependency] WorkItem workItem)
      : base(workItem)
    {
      using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, workItem))
      {
        // withRestore is false, so no document data is read here. The call only sets the empty
        // state and takes the first previousIndexData and baseline snapshots.
        CreateNewIndexData(false);

        ITypeCatalog typeCatalog = workItem.Services.Get<ITypeCatalog>();
        // Selects whitelisted types that implement IIndexMaskPresentationExtender and sorts them
        // by IndexMaskExtenderAttribute.Priority in ascending order. First() throws if a matching
        // type has no such attribute, so every whitelisted extender must carry one.
        var registeredExtenders = typeCatalog.GetRegisteredTypes().Where(
                                                     t => extenderWhiteList.Contains(t.Name) &&
                                                          t.GetInterfaces().Contains(typeof(IIndexMaskPresentationExtender)))
                                         .OrderBy(t => ((IndexMaskExtenderAttribute)t.GetCustomAttributes(typeof(IndexMaskExtenderAttribute), false).Cast<IndexMaskExtenderAttribute>().First()).Priority)
                                         .ToList();
        // Validator extenders are not filtered by the whitelist: any registered type that
        // implements ICustomIndexDataValidatorExtender qualifies.
        var ruleExtenders = typeCatalog.GetRegisteredTypes().Where(t => t.GetInterfaces().Contains(typeof(ICustomIndexDataValidatorExtender))).ToList();
        // The early return also skips the validator extenders. If no whitelisted mask extender is
        // registered, no extender of either kind is added.
        if (registeredExtenders.Count <= 0)
          return;

        // Registers this instance under a locator key while the extenders are built, so that
        // construction through the work item can resolve this presentation as a dependency.
        DependencyResolutionLocatorKey type = workItem.Items.RegisterDependency(typeof(AssociationMaskPresentation), "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.AssociatioMaskPresentation", this);
        try
        {
          AddExtenders(registeredExtenders);
          AddExtenders(ruleExtenders);
        }
        finally
        {
          // The registration is removed in finally, so it exists only while the extenders are
          // being built, even if one of their constructors throws.
          workItem.Items.UnregisterDependency(type);
        }
      }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Builds each listed type through the work item and passes on the ones that implement
    /// IExtender. A null or empty list does nothing.
    /// </summary>
    private void AddExtenders(IList<Type> extendersToAdd)
    {
      if ((extendersToAdd != null) && (extendersToAdd.Count > 0))
      {
        // AddNew adds every built object to workItem.Items, including one that is not an
        // IExtender. OfType then keeps only the IExtender instances for AddExtender.
        foreach (IExtender instance in extendersToAdd.Select(indexMaskExtender => workItem.Items.AddNew(indexMaskExtender)).OfType<IExtender>())
          AddExtender(instance);
      }
    }
    #endregion

    #region IAssociationMaskPresentation Members

    #region Service access

    /// <summary>
    /// The service is looked up once and cached. If the lookup returns null, the getter tries again
    /// on the next access because the ?? check sees null again.
    /// </summary>
    public IInstalledEnvironmentManager InstalledEnvironmentManager
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IInstalledEnvironmentManager installedEnvironmentManager = this.installedEnvironmentManager ?? (this.installedEnvironmentManager = workItem.Services.Get<IInstalledEnvironmentManager>());
          Tracer.SetMethodReturnValue(methodTracer, installedEnvironmentManager);
          return installedEnvironmentManager;
        }
      }
    }

    public IDataelementManager DataelementManager
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IDataelementManager dataelementManager = this.dataelementManager ?? (this.dataelementManager = workItem.Services.Get<IDataelementManager>());
          Tracer.SetMethodReturnValue(methodTracer, dataelementManager);
          return dataelementManager;
        }
      }
    }

    #endregion

    #region Bound properties

    /// <summary>
    /// Clients is the lookup list behind client selection. Only the selected client number is
    /// stored with the index data.
    /// </summary>
    public IList<IMandant> Clients
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IMandant> aMandanten = clients ?? (clients = DmsDataAccess.ReadAlleMandanten());
          Tracer.SetMethodReturnValue(methodTracer, aMandanten);

          return aMandanten;
        }
      }
    }

    /// <summary>
    /// DMS users serve as the responsible-user list and as the search base when
    /// SelectedNoticeUsersAsString parses typed names.
    /// </summary>
    public IList<IBenutzer> DmsUsers
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IBenutzer> aDmsBearbeiter = dmsUsers ?? (dmsUsers = DmsDataAccess.ReadBenutzer());
          Tracer.SetMethodReturnValue(methodTracer, aDmsBearbeiter);

          return aDmsBearbeiter;
        }
      }
    }

    /// <summary>
    /// Holds the responsible user. It is stored and restored under the key
    /// IndexMask.ResponsibleUser.
    /// </summary>
    public string SelectedDmsUser
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedDmsUser);

          return selectedDmsUser;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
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
    /// This list backs SelectedDmsAuthor. It is loaded independently of DmsUsers even though it
    /// uses the same read.
    /// </summary>
    public IList<IBenutzer> DmsAuthors
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IBenutzer> aDmsBearbeiter = dmsAuthors ?? (dmsAuthors = DmsDataAccess.ReadBenutzer());
          Tracer.SetMethodReturnValue(methodTracer, aDmsBearbeiter);

          return aDmsBearbeiter;
        }
      }
    }

    /// <summary>
    /// Holds the author. It is stored and restored under the key IndexMask.Author.
    /// </summary>
    public string SelectedDmsAuthor
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedDmsAuthor);

          return selectedDmsAuthor;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedDmsAuthor != value)
          {
            selectedDmsAuthor = value;
            FirePropertyChanged("SelectedDmsAuthor");
          }
        }
      }
    }

    /// <summary>
    /// Returns the live backing list, not a copy. Callers that change it directly raise no
    /// notification, which is why RefreshSelectedNoticeUsers exists.
    /// </summary>
    public List<string> SelectedNoticeUsers
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedNoticeUsers);

          return selectedNoticeUsers;
        }
      }
    }

    /// <summary>
    /// Created once and never replaced. The list is cleared and refilled in place, so references
    /// handed out earlier stay valid.
    /// </summary>
    private List<string> selectedNoticeUsers = new List<string>();

    /// <summary>
    /// Replaces the notified users with the given names exactly as passed, without checking them
    /// against DmsUsers. A null argument makes AddRange throw after the list has already been
    /// cleared.
    /// </summary>
    public void RefreshSelectedNoticeUsers(IList<string> selectedUsers)
    {
      using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, selectedUsers))
      {
        SelectedNoticeUsers.Clear();
        SelectedNoticeUsers.AddRange(selectedUsers);
        // Only the string form is announced, because the view binds to SelectedNoticeUsersAsString
        // rather than to the list.
        FirePropertyChanged("SelectedNoticeUsersAsString");
      }
    }

    /// <summary>
    /// Builds a "; "-separated string sorted with the default string comparer. For example,
    /// ["Weber", "Adam"] gives "Adam; Weber", and an empty list gives an empty string.
    /// </summary>
    public string SelectedNoticeUsersAsString
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          var result = new StringBuilder();

          foreach (string user in SelectedNoticeUsers.OrderBy(e => e))
          {
            if (result.Length > 0)
              result.Append("; ");

            result.Append(user);
          }
          string aReturn = result.ToString();

          Tracer.SetMethodReturnValue(methodTracer, aReturn);

          return aReturn;
        }
      }
      // Parses typed text into DMS user long names. Each fragment between semicolons is matched as
      // a case-insensitive prefix, and fragments that match no user are dropped silently.
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          SelectedNoticeUsers.Clear();

          if (!string.IsNullOrEmpty(value))
          {
            // RemoveEmptyEntries drops empty parts such as the trailing one in "ad;". A part made
            // only of spaces survives the split and trims to an empty string. An empty string is a
            // prefix of every name, so it then picks the first user not yet selected.
            string[] splitArray = value.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
            if (splitArray.Length > 0)
            {
              foreach (string splitValue in splitArray)
              {
                string longname = splitValue.Trim().ToLower();
                // Takes the first user in DmsUsers order whose long name starts with the fragment
                // and is not already chosen. For example, with users "Adam Ott" and "Adam Reh",
                // the text "adam; adam" selects "Adam Ott" first and then "Adam Reh".
                IBenutzer user = DmsUsers.FirstOrDefault(b => b.Longname != null && b.Longname.ToLower().StartsWith(longname) && !SelectedNoticeUsers.Contains(b.Longname));
                if (user != null)
                  SelectedNoticeUsers.Add(user.Longname);
              }
            }
          }
          // Fires even when the text is null or empty. In that case the list was just cleared and
          // the view must show the empty string.
          FirePropertyChanged("SelectedNoticeUsersAsString");
        }
      }
    }

    #endregion

    #region Index data

    /// <summary>
    /// A fixed key written as IndexMask.FormConfiguration in stored and baseline data.
    /// RestoreIndexData assigns any non-empty stored value back to this property.
    /// </summary>
    public override string IndexDataFormConfigurationKey
    {
      get { return "2253C8D1-5D34-4D60-8B7D-E2E1FEB7F358"; }
    }

    /// <summary>
    /// Always true. The index mask is never hidden by this presentation.
    /// </summary>
    public bool IndexDataVisible
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, true);

          return true;
        }
      }
    }

    /// <summary>
    /// Serializes the current mask state. CreateNewIndexData also uses it to take the
    /// previousIndexData snapshot, and RestoreIndexData uses it to build a starting point when only
    /// analyzer data exists.
    /// </summary>
    public override string StoreIndexData()
    {
      using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
      {
        // The base call runs before the mask's own items are appended to storedIndexData.
        base.StoreIndexData();

        // FormConfiguration
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.FormConfiguration",
          Value = IndexDataFormConfigurationKey
        });

        // Client
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.Client",
          Value = SelectedClientNumber,
        });

        // ResponsibleUser
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.ResponsibleUser",
          Value = SelectedDmsUser
        });

        // NoticeEmployees
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.NoticeUsers",
          Value = SelectedNoticeUsersAsString
        });

        // ReferenceNumber
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.ReferenceNumber",
          Value = SelectedReferenceNumber
        });

        // Occasion
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.Occasion",
          Value = SelectedOccasion
        });

        // CourseOfLecture
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.CourseOfLecture",
          Value = SelectedCourseOfLecture
        });

        // Person
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.Person",
          Value = SelectedPerson
        });

        // PlaceOfFinding
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.PlaceOfFinding",
          Value = SelectedPlaceOfFinding
        });

        // Author
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.Author",
          Value = SelectedDmsAuthor
        });

        // Priority
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.Priority",
          Value = SelectedPriority
        });

        // IndexMaskExtenders
        var indexMaskPresentationExtenders = GetActiveExtenders<IIndexMaskPresentationExtender>();
        // Each active mask extender returns its own key/value pairs. They are appended in extender
        // order, after the fixed mask keys and before the document date.
        foreach (KeyValuePair<string, string> indexmask in
          indexMaskPresentationExtenders.SelectMany(presentationExtender => presentationExtender.StoreIndexData()))
        {
          // Extender keys are not checked against the fixed keys. A repeated key later makes the
          // ToDictionary call in RestoreIndexData throw.
          storedIndexData.IndexDataItems.Add(new IndexDataItem
          {
            Key = indexmask.Key,
            Value = indexmask.Value
          });
        }

        // DocumentDate
        storedIndexData.IndexDataItems.Add(new IndexDataItem
        {
          Key = "IndexMask.DocumentDate",
          Value = DocumentDate.GetValueOrDefault().ToString(CultureInfo.CurrentUICulture)
        });

        // The document date item comes last. A null date becomes DateTime.MinValue formatted with
        // CurrentUICulture, and restore treats that value as unset.
        string fReturn = SerializeIndexData(storedIndexData);
        Tracer.SetMethodReturnValue(methodTracer, fReturn);

        return fReturn;
      }
    }

    /// <summary>
    /// Applies stored index values to the mask, with analyzer suggestions as a fallback. Only
    /// serializedIndexData is passed to the method trace.
    /// </summary>
    public void RestoreIndexData(string serializedIndexData, string serializedAnalyzerData)
    {
      using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, serializedIndexData))
      {
        Tracer.Information(Namespace.TraceCategory, "XML-Indexdaten werden an die Oberfläche gebunden (RestoreIndexData)");
        // May yield null. The analyzer branch below can replace null with the current state, and
        // otherwise the method returns early.
        SerializedIndexData indexData = DeserializeIndexData(serializedIndexData);

        // Die Analyzer daten müssen zwischen gespeichert werden da die Paketdaten um endeutigkeiten aufzulösen
        // noch eigemal die Indexdaten gebraucht werden.
        analyzerData = null;
        try
        {
          // Analyzer data is used only when it is non-empty and is neither of the two status
          // markers "waitforanalysis" and "analysiserroroccurred".
          if (!string.IsNullOrEmpty(serializedAnalyzerData) & (serializedAnalyzerData != "waitforanalysis") & (serializedAnalyzerData != "analysiserroroccurred"))
          {
            analyzerData = DeserializeAnalyserData(serializedAnalyzerData);
            // With analyzer data but no stored index data, the current mask state is serialized
            // and read back. The switch below then sees every mask key, with empty values, and the
            // client and date cases can fall back to analyzer suggestions.
            if (indexData == null)
              indexData = DeserializeIndexData(StoreIndexData());
          }
        }
        catch (Exception)
        {
          // Any failure while reading analyzer data or building the fallback discards analyzer
          // data. Restoring then continues with whatever indexData holds.
          analyzerData = null;
        }
        
        // Nothing to apply: the fields keep the values set before this call.
        if (indexData == null || indexData.IndexDataItems == null)
          return;

        // The full key/value map is what extenders receive. ToDictionary throws an
        // ArgumentException if the same key appears twice in the stored items.
        var indexableProperties = indexData.IndexDataItems.ToDictionary(indexDataItem => indexDataItem.Key,
                                      indexDataItem => indexDataItem.Value);

        // Items are applied in stored order. Keys that no case names are ignored here but still
        // reach the extenders through the dictionary.
        foreach (IndexDataItem indexDataItem in indexData.IndexDataItems)
        {
          switch (indexDataItem.Key)
          {
            // An empty value leaves the current form configuration key unchanged.
            case "IndexMask.FormConfiguration":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;
              
              IndexDataFormConfigurationKey = indexDataItem.Value;
              break;

            #region Client

            // A stored client number always wins. The analyzer is consulted only when the stored
            // value is null or empty.
            case "IndexMask.Client":

              if (!string.IsNullOrEmpty(indexDataItem.Value))
              {
                // Suspension is lifted just for this assignment and set again afterwards, so the
                // remaining items are applied in the suspended state.
                suspendWhileRefreshingIndexData = false;
                SelectedClientNumber = indexDataItem.Value;
                suspendWhileRefreshingIndexData = true;
              }
              else if ((analyzerData != null) && (analyzerData.Item != null))
              {
                // Only the first alternative of the IndexMask.Client analyzer item is used, and
                // only if its value is non-empty.
                AnalyserDataItem analyserDataItem = analyzerData.Item.FirstOrDefault(d => d.key == "IndexMask.Client");
                if ((analyserDataItem != null) && (analyserDataItem.Alternative != null) && (analyserDataItem.Alternative.Count > 0) && !string.IsNullOrEmpty(analyserDataItem.Alternative[0].value))
                {
                  // Calls FinishRestoreIndexData on every mask extender before the suggested
                  // client number is set.
                  ChangeTargetObjectStatesOfPfbPresentations(true);

                  SelectedClientNumber = analyserDataItem.Alternative[0].value;

                  suspendWhileRefreshingIndexData = true;
                }

              }

              break;

            #endregion

            #region Area

            // Area, folder, register, topic, document state and note set the inherited properties
            // of the same meaning. Each case skips null or empty values, so an empty stored value
            // never overwrites what the reset put there.
            case "IndexMask.Area":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedBereich = indexDataItem.Value;
              break;

            #endregion

            #region Folder

            case "IndexMask.Folder":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedOrdner = indexDataItem.Value;
              break;

            #endregion

            #region Register

            case "IndexMask.Register":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedRegister = indexDataItem.Value;
              break;

            #endregion

            #region Topic

            case "IndexMask.Topic":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              Topic = indexDataItem.Value;
              break;

            #endregion

            #region DocumentState

            case "IndexMask.DocumentState":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedDocumentStatus = indexDataItem.Value;
              break;

            #endregion

            #region DocumentDate
            // A stored date counts only if it parses with the current UI culture and is later than
            // DateTime.MinValue. A MinValue written for "no date" therefore falls through to the
            // analyzer suggestion.
            case "IndexMask.DocumentDate":
              DateTime documentDateValue;
              if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out documentDateValue) && documentDateValue > DateTime.MinValue)
              {
                DocumentDate = documentDateValue;
                break;
              }

              // The first analyzer alternative is used only if it parses to a date later than
              // DateTime.MinValue. Otherwise the date stays as it was.
              if ((analyzerData != null) && (analyzerData.Item != null))
              {
                AnalyserDataItem analyserDataItem =
                  analyzerData.Item.FirstOrDefault(d => d.key == "IndexMask.DocumentDate");
                if ((analyserDataItem != null) && (analyserDataItem.Alternative != null) &&
                    (analyserDataItem.Alternative.Count > 0))
                {
                  if (DateTime.TryParse(analyserDataItem.Alternative[0].value, out documentDateValue))
                  {
                    if (documentDateValue > DateTime.MinValue)
                    {
                      // As with the client, suspension is lifted just for this assignment and then
                      // set again.
                      suspendWhileRefreshingIndexData = false;
                      DocumentDate = documentDateValue;
                      suspendWhileRefreshingIndexData = true;
                    }
                  }
                  break;
                }
              }
              break;
            #endregion

            #region ReminderDate

            // Applied only when the value parses with the current UI culture and is later than
            // DateTime.MinValue. Anything else leaves ReminderDate untouched.
            case "IndexMask.ReminderDate":

              DateTime reminderDateValue;
              if (DateTime.TryParse(indexDataItem.Value, CultureInfo.CurrentUICulture, DateTimeStyles.None, out reminderDateValue))
                if (reminderDateValue > DateTime.MinValue)
                  ReminderDate = reminderDateValue;

              break;

            #endregion

            #region NoticeEmployees
            // This key holds a comma-separated list. The names are appended as given to the
            // existing list, without clearing it, checking them against DMS users or raising a
            // notification.
            case "IndexMask.NoticeEmployees":

              var users = indexDataItem.Value == null ? new string[0] : indexDataItem.Value.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries);
              foreach (var user in users)
              {
                if (!string.IsNullOrEmpty(user))
                  SelectedNoticeUsers.Add(user);
              }

              break;

            #endregion

            #region Note

            case "IndexMask.Note":
              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;
              
              Note = indexDataItem.Value;
              break;

            #endregion

            #region ShowNote

            // bool.TryParse accepts "True" or "False" in any letter case, with surrounding white
            // space. Any other value leaves ShowNote as it is.
            case "IndexMask.ShowNote":
              
              bool showNote;
              if (!bool.TryParse(indexDataItem.Value, out showNote))
                break;
              
              ShowNote = showNote;
              break;

            #endregion

            #region ReferenceNumber

            // Reference number, course, person, place of finding, priority and occasion are
            // restored only when non-empty, so a missing value keeps the null set by the reset.
            case "IndexMask.ReferenceNumber":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedReferenceNumber = indexDataItem.Value;
              break;

            #endregion

            #region CourseOfLecture

            case "IndexMask.CourseOfLecture":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedCourseOfLecture = indexDataItem.Value;
              break;

            #endregion

            #region Person

            case "IndexMask.Person":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedPerson = indexDataItem.Value;
              break;

            #endregion

            #region PlaceOfFinding

            case "IndexMask.PlaceOfFinding":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedPlaceOfFinding = indexDataItem.Value;
              break;

            #endregion

            #region Priority

            case "IndexMask.Priority":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedPriority = indexDataItem.Value;
              break;

            #endregion

            #region Occasion

            case "IndexMask.Occasion":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedOccasion = indexDataItem.Value;
              break;

            #endregion

            #region DmsAuthor

            // Author and responsible user are set as stored strings, without checking them against
            // the DmsAuthors or DmsUsers lists.
            case "IndexMask.Author":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedDmsAuthor = indexDataItem.Value;

              break;

            #endregion

            #region DmsUser

            case "IndexMask.ResponsibleUser":

              if (string.IsNullOrEmpty(indexDataItem.Value))
                break;

              SelectedDmsUser = indexDataItem.Value;
              break;

            #endregion
            #region NoticeUsers
            // Goes through the string setter, so each "; "-separated name is matched again by
            // prefix against current DMS users, and names that no longer match are dropped.
            case "IndexMask.NoticeUsers":

              if (!string.IsNullOrEmpty(indexDataItem.Value))
              {
                SelectedNoticeUsersAsString = indexDataItem.Value;
              }

              break;

            #endregion
          }

          // Each active mask extender gets the complete key/value map and reads its own keys from
          // it.
          foreach (IIndexMaskPresentationExtender indexMaskPresentationExtender in GetActiveExtenders<IIndexMaskPresentationExtender>())
          {
            indexMaskPresentationExtender.RestoreIndexData(indexableProperties);
          }
        }
      }
    }

    #endregion

    /// <summary>
    /// Switches every mask extender between the two restore phases: true calls
    /// FinishRestoreIndexData, and false calls PrepareRestoreIndexData. It works on all extenders,
    /// not only active ones.
    /// </summary>
    private void ChangeTargetObjectStatesOfPfbPresentations(bool activate)
    {
      foreach (
        IIndexMaskPresentationExtender extender in
          this.Extenders.Where(e => e is IIndexMaskPresentationExtender))
      {
        if (activate)
          extender.FinishRestoreIndexData();
        else
          extender.PrepareRestoreIndexData();
      }
    }

    /// <summary>
    /// The baseline holds only the form configuration key, so it records which form produced the
    /// data but no field values.
    /// </summary>
    private SerializedIndexData GetBaselineIndexData()
    {
      var baseLine = new SerializedIndexData();
      baseLine.IndexDataItems.Add(new IndexDataItem()
      {
        Key = "IndexMask.FormConfiguration",
        Value = IndexDataFormConfigurationKey
      });
      return baseLine;
    }
    /// <summary>
    /// Resets every selection and optionally reloads from the current document. Notifications are
    /// held back during the reset and fired together at the end, and the resulting state becomes
    /// the comparison snapshot.
    /// </summary>
    public override void CreateNewIndexData(bool withRestore)
    {
      using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, withRestore))
      {
        // Set before the base call and every assignment, so the changes made during the reset and
        // restore are handled as one refresh. The finally block always clears it.
        suspendWhileRefreshingIndexData = true;
        base.CreateNewIndexData(withRestore);

        Topic = null;

        // Each mask extender clears its own fields in the same pass.
        foreach (IIndexMaskPresentationExtender indexMaskPresentationExtender in Extenders.Where(e => e is IIndexMaskPresentationExtender))
          indexMaskPresentationExtender.CreateNewIndexData();

        // The rules engine may be null. Every use below checks for null first.
        IRulesEngine rulesEngine = workItem.Services.Get<IRulesEngine>();
        try
        {
          SelectedClientNumber = null;
          SelectedDmsUser = null;
          SelectedNoticeUsers.Clear();
          // Clears the list once more and fires its change, so the view's text is emptied even if
          // the list was already empty.
          SelectedNoticeUsersAsString = String.Empty;
          SelectedCourseOfLecture = null;
          SelectedOccasion = null;
          SelectedPerson = null;
          SelectedPlaceOfFinding = null;
          SelectedDmsAuthor = null;
          SelectedPriority = null;
          SelectedReferenceNumber = null;
          DocumentDate = null;

          // Enable regel engine only for unset document. Other documents will be refreshed by re-binding the regel engine to the surface. But while unset documents can have no indexdata, we try enabling them.
          if ((rulesEngine != null) && (document != null))
          {
            // No container and empty IndexData: enabled while restoring. Container whose IndexData
            // is empty: enabled. Container that has IndexData, or a document without a container
            // but with its own IndexData: disabled.
            if ((document.Container == null) && (string.IsNullOrEmpty(document.IndexData)))
              rulesEngine.IsEnabled = true;
            else
            {
              if ((document.Container != null) && string.IsNullOrEmpty(document.Container.IndexData))
                rulesEngine.IsEnabled = true;
              else
                rulesEngine.IsEnabled = false;
            }
          }
          // Restoring happens only when asked for and when a document is present. Otherwise the
          // mask stays empty.
          if (withRestore && (document != null))
          {
            string analyzerData = string.Empty;
            string indexData;
            // For a container, the index data belongs to the container and the analyzer data is
            // taken from its first document only. Without a container, both come from the document
            // itself.
            if(document.Container != null)
            {
              indexData = document.Container.IndexData;
              if (document.Container.Documents != null && document.Container.Documents.Count > 0)
              { 
                analyzerData = document.Container.Documents[0].AnalyzerData;
              }
            }
            else
            {
              indexData = document.IndexData;
              analyzerData = document.AnalyzerData;
            }
            // Runs with notifications still suspended, except for the client and date assignments
            // that lift suspension briefly.
            RestoreIndexData(indexData, analyzerData);
          }
        }
        finally
        {
          // Clears suspension first, so that the queued names fired next are handled as normal
          // change notifications. The queue is then emptied so it cannot fire twice.
          suspendWhileRefreshingIndexData = false;
          foreach (string propertyName in queuedPropertyChanges)
            FirePropertyChanged(propertyName);

          queuedPropertyChanges.Clear();

          // The engine is switched on again in every case here, so disabling it above lasts only
          // for the restore.
          if (rulesEngine != null)
            rulesEngine.IsEnabled = true;

          // previousIndexData captures the state after the reset and restore, including extender
          // items. The baseline keeps only the form configuration key.
          previousIndexData = StoreIndexData();
          baselineIndexData = GetBaselineIndexData();
        }
      }
    }

    #region Mandant

    /// <summary>
    /// This selection is not part of StoreIndexData or RestoreIndexData. Only SelectedClientNumber
    /// is persisted.
    /// </summary>
    public string SelectedClient
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedClient);

          return selectedClient;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedClient != value)
          {
            selectedClient = value;
            FirePropertyChanged("SelectedClient");
          }
        }
      }
    }

    /// <summary>
    /// Persisted as IndexMask.Client. RestoreIndexData sets it from stored data or from the first
    /// analyzer alternative.
    /// </summary>
    public string SelectedClientNumber
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedClientNumber);

          return selectedClientNumber;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedClientNumber != value)
          {
            selectedClientNumber = value;
            FirePropertyChanged("SelectedClientNumber");
          }
        }
      }
    }

    public string SelectedReferenceNumber
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedReferenceNumber);

          return selectedReferenceNumber;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedReferenceNumber != value)
          {
            selectedReferenceNumber = value;
            FirePropertyChanged("SelectedReferenceNumber");
          }
        }
      }
    }

    public string SelectedOccasion
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedOccasion);

          return selectedOccasion;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedOccasion != value)
          {
            selectedOccasion = value;
            FirePropertyChanged("SelectedOccasion");
          }
        }
      }
    }

    public string SelectedCourseOfLecture
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedCourseOfLecture);

          return selectedCourseOfLecture;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedCourseOfLecture != value)
          {
            selectedCourseOfLecture = value;
            FirePropertyChanged("SelectedCourseOfLecture");
          }
        }
      }
    }

    public string SelectedPerson
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedPerson);

          return selectedPerson;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedPerson != value)
          {
            selectedPerson = value;
            FirePropertyChanged("SelectedPerson");
          }
        }
      }
    }

    public string SelectedPriority
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedPriority);

          return selectedPriority;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedPriority != value)
          {
            selectedPriority = value;
            FirePropertyChanged("SelectedPriority");
          }
        }
      }
    }

    public string SelectedPlaceOfFinding
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedPlaceOfFinding);

          return selectedPlaceOfFinding;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedPlaceOfFinding != value)
          {
            selectedPlaceOfFinding = value;
            FirePropertyChanged("SelectedPlaceOfFinding");
          }
        }
      }
    }

    /// <summary>
    /// The only client property whose change also recomputes the topic.
    /// </summary>
    public string SelectedClientName
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, selectedClientName);

          return selectedClientName;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          if (selectedClientName != value)
          {
            selectedClientName = value;
            FirePropertyChanged("SelectedClientName");

            // Runs only when the name actually changed, after the name's own notification.
            UpdateTopic();
          }
        }
      }
    }

    #endregion

    #region Akte

    /// <summary>
    /// The reference-number list is read from active reference numbers only.
    /// </summary>
    public IList<IAktenzeichen> ReferenceNumbers
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IAktenzeichen> aAaktenzeichen = referenceNumberList ?? (referenceNumberList = DmsDataAccess.ReadActiveReferenceNumbers());
          Tracer.SetMethodReturnValue(methodTracer, aAaktenzeichen);

          return aAaktenzeichen;
        }
      }
    }

    #endregion

    #region Anlass

    public IList<IEreignis> Occasions
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IEreignis> occasions = occasionList ?? (occasionList = DmsDataAccess.ReadAllOccasions());
          Tracer.SetMethodReturnValue(methodTracer, occasions);

          return occasions;
        }
      }
    }

    #endregion

    #region Lehrgang

    public IList<ILehrgang> CoursesOfLecture
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<ILehrgang> coursesOfLectures = coursesOfLectureList ?? (coursesOfLectureList = DmsDataAccess.ReadAllActiveCoursesOfLecture());
          Tracer.SetMethodReturnValue(methodTracer, coursesOfLectures);

          return coursesOfLectures;
        }
      }
    }

    #endregion

    #region Person

    public IList<IPerson> Persons
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IPerson> persons = personList ?? (personList = DmsDataAccess.ReadAllActivePersons());
          Tracer.SetMethodReturnValue(methodTracer, persons);

          return persons;
        }
      }
    }

    #endregion

    #region Prioritaet

    public IList<IPrioritaet> Priorities
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IPrioritaet> priorities = priorityList ?? (priorityList = DmsDataAccess.ReadAllPriorities());
          Tracer.SetMethodReturnValue(methodTracer, priorities);

          return priorities;
        }
      }
    }

    #endregion

    #region Fundstelle

    public IList<IFundstelle> PlacesOfFinding
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IFundstelle> placesOfFinding = placesOfFindingList ?? (placesOfFindingList = DmsDataAccess.ReadAllPlacesOfFinding());
          Tracer.SetMethodReturnValue(methodTracer, placesOfFinding);

          return placesOfFinding;
        }
      }
    }

    #endregion

    #region Zugriffsliste

    /// <summary>
    /// Loaded once through ReadZugriffsliste and cached. Nothing in this class reads it apart from
    /// this getter.
    /// </summary>
    public IList<IZugriffsliste> AccessControlLists
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          IList<IZugriffsliste> aLists = accessControlLists ?? (accessControlLists = DmsDataAccess.ReadZugriffsliste());
          Tracer.SetMethodReturnValue(methodTracer, aLists);

          return aLists;
        }
      }
    }

    #endregion

    #region TopicRelevant

    /// <summary>
    /// Persisted as IndexMask.DocumentDate. Changing it recomputes the topic.
    /// </summary>
    public DateTime? DocumentDate
    {
      get
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this))
        {
          Tracer.SetMethodReturnValue(methodTracer, documentDate);

          return documentDate;
        }
      }
      set
      {
        using (IMethodTrace methodTracer = Tracer.TraceMethod(Level.Trace, Namespace.TraceCategory, this, value))
        {
          // Nullable comparison: null equals null, and two dates are equal only if their ticks
          // match. Setting the same value therefore neither notifies nor recomputes the topic.
          if (documentDate == value)
            return;

          documentDate = value;
          FirePropertyChanged("DocumentDate");

          UpdateTopic();
        }
      }
    }

    #endregion

    /// <summary>
    /// Ignores key and configuredProperty and always accepts the preferred value.
    /// </summary>
    public override bool ConfirmConfigurationValue(string key, ConfiguredProperty configuredProperty,
                                                   bool preferredValue)
    {
      return preferredValue;
    }

    #endregion

  }
  #endregion
}
