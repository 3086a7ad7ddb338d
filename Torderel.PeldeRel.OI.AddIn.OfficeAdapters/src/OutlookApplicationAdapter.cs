/*
 * Connects the Outlook application to the DMS office integration. It turns the open inspector item
 * or the explorer selection into document adapters and hands them to OiEntryPoint for archiving,
 * add-to-document, query and close handling. Selection parsing keeps mail and report items and
 * counts mails that carry a non-empty DOCID user property as EMA mails; those are skipped and
 * reported to the user instead of archived. Sent mails pass through CheckForDmsOutlookItem and,
 * depending on the mode last set by SetCurrentSendMode, are archived as new documents. Every COM
 * reference obtained here is passed to Nar in a finally block, and adapter lists built from a
 * selection are disposed and cleared after each command.
 */
#pragma warning disable CS0108

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.AppComponents.Interfaces.AppLogic;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
  [DmsService(typeof (IOfficeApplicationAdapter), Argument = "Outlook")]
  public class OutlookApplicationAdapter : ApplicationAdapterBase, IOfficeOutlookSendModeSupporter, IOfficeBulkModeSupport
  {
    /// <summary>
    /// Cache for SupportedFileTypes; it stays null until the getter first runs and is then reused.
    /// </summary>
    private IReadOnlyDictionary<string, int> _supportedFileTypes = null;
    /// <summary>
    /// Null means no send mode has been set yet; the SendMode getter replaces that with Undefined
    /// on the first read.
    /// </summary>
    private OutlookSendMode? _sendMode = new OutlookSendMode?();
    /// <summary>
    /// True only while OpenDocument is displaying a stored message; a finally block resets it even
    /// when Display throws.
    /// </summary>
    internal bool IsOpeningDmsMail { get; set; }

    /// <summary>
    /// The stored mode is read by OnSentMailsItemAdd for every sent item and stays in effect until
    /// the next call.
    /// </summary>
    public void SetCurrentSendMode(OutlookSendMode sendMode) => this.SendMode = sendMode;

    /// <summary>
    /// Archives every usable item of the explorer selection in one call. Non-system exceptions are
    /// recorded and end the command quietly, and the finally block releases the adapters even when
    /// archiving fails.
    /// </summary>
    public void ArchiveSelectedDocuments()
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.ArchiveSelectedDocuments, null, null, this))
      {
        IReadOnlyList<IOfficeDocumentAdapter> selectedItems = null;
        try
        {
          // Shows its own messages to the user and returns null when nothing usable is selected,
          // for example when every selected mail is an EMA mail.
          selectedItems = this.CheckArchiveSelectedPrerequisites();
          if (selectedItems != null && selectedItems.Count > 0)
          {
            OiEntryPoint.ArchiveSelectedDocuments(this, selectedItems, null);
            scope.RecordInformation("Archiving DONE");
          }
          else
            scope.RecordInformation("NO selected items!");
        }
        catch (Exception ex)
        {
          // System exceptions propagate; all others are only recorded, so the caller sees no
          // failure.
          if (DmsExceptionHelper.IsSystemException(ex))
            throw;
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.ArchiveSelectedDocuments, null, ex);
        }
        finally
        {
          // Runs on success and failure alike; selectedItems is still null if the prerequisite
          // check threw, which the cleanup accepts as a no-op.
          this.CleanUpDocumentAdaptersList(selectedItems);
        }
      }
    }
    /// <summary>
    /// Attaches exactly one mail to an existing DMS document, always the first adapter of the
    /// parsed selection.
    /// </summary>
    public void AddSelectedDocumentsToDocument()
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.AddSelectedDocumentsToDocument, "add to doc from Outlook-explorer", null, this))
      {
        IReadOnlyList<IOfficeDocumentAdapter> selectedItems = null;
        try
        {
          selectedItems = this.CheckArchiveSelectedPrerequisites();
          if (selectedItems != null && selectedItems.Count > 0)
          {
            // With three usable mails selected, the warning names the subject of selectedItems[0],
            // and only that adapter goes to AddToDocument; the other two are released unused in
            // the finally block.
            if (selectedItems.Count > 1)
              this.ShowWarningMessage("Achtung!\n\nSie haben mehrere E-Mails markiert.\nEs wird nur die als Erstes markierte E-Mail mit dem Betreff '" + selectedItems[0].Name + "' an das DMS Dokument angehängt.\nWenn Sie weitere E-Mails anhängen möchten, markieren Sie diese einzeln.", AdapterBase.OiTitle);
            OiEntryPoint.AddToDocument(selectedItems.First<IOfficeDocumentAdapter>());
            scope.RecordInformation("Add-to-doc DONE");
          }
          else
            scope.RecordInformation("NO selected items!");
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
            throw;
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.AddSelectedDocumentsToDocument, null, ex);
        }
        finally
        {
          this.CleanUpDocumentAdaptersList(selectedItems);
        }
      }
    }

    /// <summary>
    /// Passes the mails added to the sent-mail folder to OnSentMailsItemAdd and Outlook's quitting
    /// to OnApplicationQuit.
    /// </summary>
    public override void SubscribeOfficeIntegrationEvents()
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.SubscribeOfficeIntegrationEvents, "Outlook-AppEvents", null, this))
      {
        if (this.OutlookApplication != null)
        {
          this.SentMailItems = this.OutlookApplication.GetNamespace("MAPI").GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderSentMail).Items;
          this.SentMailItems.ItemAdd += this.OnSentMailsItemAdd;
          this.OutlookApplication.Quit += this.OnApplicationQuit;
          scope.RecordInformation("Outlook events SUBSCRIBED");
        }
        else
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.SubscribeOfficeIntegrationEvents, null, "ERROR: OutlookApplication == null!");
      }
    }

    public override void UnsubscribeOfficeIntegrationEvents()
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.UnsubscribeOfficeIntegrationEvents, "Outlook-AppEvents", null, this))
      {
        if (this.SentMailItems != null)
        {
          this.SentMailItems.ItemAdd -= this.OnSentMailsItemAdd;
          this.Nar(this.SentMailItems);
          this.SentMailItems = null;
        }
        if (this.OutlookApplication != null)
          this.OutlookApplication.Quit -= this.OnApplicationQuit;
        scope.RecordInformation("Outlook events UNSUBSCRIBED");
      }
    }

    public override object NativeApplication
    {
      get => this.OutlookApplication;
      // Any value that is not an Outlook Application sets the property to null, after which
      // GetActiveDocument and GetCurrentItemFromSelection throw and CheckArchivePrerequisites
      // returns false.
      set => this.OutlookApplication = value as Microsoft.Office.Interop.Outlook.Application;
    }

    /// <summary>
    /// Null when no Outlook application is set.
    /// </summary>
    public override string ApplicationName => this.OutlookApplication?.Name;

    public override OiApplication Application => OiApplication.Outlook;

    /// <summary>
    /// Always ".MSG", the same key as the single entry of SupportedFileTypes.
    /// </summary>
    public override string GetDefaultSaveExtension()
    {
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.GetDefaultSaveExtension, null, null, this))
      {
        string defaultSaveExtension = ".MSG";
        scope.SetScopeReturnValue(defaultSaveExtension);
        return defaultSaveExtension;
      }
    }

    /// <summary>
    /// Mail has no macro-enabled save format, so callers get null.
    /// </summary>
    public override string GetMacroSaveExtension() => null;

    /// <summary>
    /// Event toggling has no effect here; enableEvents is used only as the recorded argument.
    /// </summary>
    public override void ToggleEvents(bool enableEvents)
    {
      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.ToggleEvents, enableEvents.ToString(), null, this))
        recorderScope.RecordInformation("NOT supported in Microsoft Outlook!");
    }

    /// <summary>
    /// An empty name throws before the recording scope opens; the check itself runs in
    /// CheckIsFileSupported, and its result is also recorded as text.
    /// </summary>
    public override bool IsFileSupported(string fullFileName)
    {
      if (string.IsNullOrEmpty(fullFileName))
        throw new ArgumentNullException(nameof (fullFileName), "NO full-filename given!");
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.IsFileSupported, fullFileName, null, this))
      {
        bool rc = this.CheckIsFileSupported(fullFileName, scope);
        scope.SetScopeReturnValue(string.Format("Supported in {0} = {1}", this.ApplicationName, rc));
        return rc;
      }
    }

    /// <summary>
    /// Three checks run in order before the recording scope opens: empty name, missing file and
    /// unsupported type each throw to the caller. Inside the scope, non-system failures from MAPI
    /// or Display are recorded and shown to the user.
    /// </summary>
    public override void OpenDocument(string fullFileName)
    {
      if (string.IsNullOrEmpty(fullFileName))
        throw new ArgumentNullException(nameof (fullFileName), "NO fullFileName given!");
      if (!File.Exists(fullFileName))
        throw new FileNotFoundException("Die angegebene Datei '" + fullFileName + "' existiert nicht.");
      if (!this.IsFileSupported(fullFileName))
        throw new ArgumentException("Der Dateityp '" + Path.GetExtension(fullFileName) + "' der angegebenen Datei '" + fullFileName + "' wird in der aktuellen Office-Anwendung '" + this.ApplicationName + "' nicht unterstützt.", nameof (fullFileName));
      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.OpenDocument, fullFileName, null, this))
      {
        Microsoft.Office.Interop.Outlook.NameSpace nameSpace = null;
        object item = null;
        try
        {
          // OpenSharedItem of the MAPI namespace loads the message file from disk as an item
          // without importing it into a folder.
          nameSpace = this.OutlookApplication.GetNamespace("MAPI");
          item = nameSpace?.OpenSharedItem(fullFileName);
          if (item != null)
          {
            try
            {
              this.IsOpeningDmsMail = true;
              // Late binding lets Display run on whatever item type OpenSharedItem returns; false
              // shows the window non-modally, so the flag is reset right after it appears.
              ((dynamic) item).Display(false);
            }
            finally
            {
              this.IsOpeningDmsMail = false;
            }
          }
          // Recorded even when no item was opened, in which case "<null>" is logged.
          recorderScope.RecordInformation(string.Format("item '{0}' opened!", item?.ToString() ?? "<null>"));
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
            throw;
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.OpenDocument, null, ex);
          this.ShowErrorMessage("Beim Öffnen der Datei '" + fullFileName + "' ist ein Fehler aufgetreten.\n\nException: " + ex.GetType().Name + "\n" + ex.Message, AdapterBase.OiTitle);
        }
        finally
        {
          // Both references are passed to Nar whether opening succeeded or not.
          this.Nar(nameSpace);
          this.Nar(item);
        }
      }
    }

    /// <summary>
    /// Runs the DMS query with the "MSG" type only when the inherited prerequisite check passes;
    /// otherwise only a warning is recorded.
    /// </summary>
    public override void QueryDocument()
    {
      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.QueryDocument, null, null, this))
      {
        if (this.CheckQueryPrerequisites())
        {
          OiEntryPoint.QueryDocument(this, "MSG");
          recorderScope.RecordInformation("Outlook - SUCCEEDED!");
        }
        else
          recorderScope.RecordInformation("WARNING: Outlook - prerequisites NOT met!");
      }
    }

    protected override IReadOnlyDictionary<string, int> SupportedFileTypes
    {
      get
      {
        // Built once on first access; the dictionary holds only the ".MSG" key, mapped to 1.
        if (this._supportedFileTypes == null)
        {
          Dictionary<string, int> dictionary = new Dictionary<string, int>();
          dictionary[".MSG"] = 1;
          this._supportedFileTypes = dictionary;
        }
        return this._supportedFileTypes;
      }
    }

    /// <summary>
    /// Wraps any native object without checking its type and gives the new adapter a back-reference
    /// to this application adapter.
    /// </summary>
    protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
    {
      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.DebugReason, OutlookAdaptersModule.CreateSpecificDocumentAdapter, this.OutlookApplication.Name, null, this))
        return new OutlookDocumentAdapter()
        {
          ApplicationAdapter = this,
          NativeDocument = nativeDocument
        };
    }

    /// <summary>
    /// Prefers the item shown in an open inspector window and falls back to the first item of the
    /// explorer selection. Throws MemberAccessException without an application and returns null
    /// when there is neither a window nor a selection.
    /// </summary>
    protected override IOfficeDocumentAdapter GetActiveDocument()
    {
      IOfficeDocumentAdapter officeDocumentAdapter = null;
      if (this.OutlookApplication == null)
        throw new MemberAccessException("NO Outlook-application given!");
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.DebugReason, OutlookAdaptersModule.GetActiveDocument, this.OutlookApplication.Name, null, this))
      {
        Microsoft.Office.Interop.Outlook.Inspector activeInspector = null;
        try
        {
          activeInspector = this.OutlookApplication.ActiveInspector();
          if (activeInspector != null)
          {
            // Dynamic because the current item may be any Outlook item type; Subject is resolved
            // at run time.
            dynamic currentItem = activeInspector.CurrentItem;
            scope.RecordInformation(string.Format("currentItem = '{0}'", currentItem != null ? (object) currentItem.Subject : "<null>"));
            if (currentItem != null)
              officeDocumentAdapter = this.CreateDocumentAdapter((object) currentItem);
          }
          else
          {
            scope.RecordInformation("NO active-inspector! -> no 'document-window' open");
            // Explorer and selection are released inside that call, but the returned item is not;
            // it is handed to the adapter.
            object selectionItem = this.GetCurrentItemFromSelection();
            if (selectionItem != null)
              officeDocumentAdapter = this.CreateDocumentAdapter(selectionItem);
            else
              scope.RecordInformation("ERROR: no document -> NO window AND NO selection");
          }
        }
        finally
        {
          // Only the inspector is released here; the current item stays referenced by the adapter.
          this.Nar(activeInspector);
        }
        scope.SetScopeReturnValue(officeDocumentAdapter != null ? "OK" : "<null>");
      }
      return officeDocumentAdapter;
    }

    /// <summary>
    /// Only the OpenDocument use case gets extra data, a single RequestedOiUseCase entry set to
    /// TriggerReload; every other use case returns null.
    /// </summary>
    protected override IReadOnlyDictionary<string, string> GetAdditionalUseCaseInfos(
      OiUseCase useCase)
    {
      IReadOnlyDictionary<string, string> infos = null;
      if (useCase == OiUseCase.OpenDocument)
      {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary["RequestedOiUseCase"] = OiUseCase.TriggerReload.ToString();
        infos = dictionary;
      }
      return infos;
    }

    /// <summary>
    /// Checks only that an Outlook application is set; addToDocument is used just for recording.
    /// Throwing and catching the null case sends it through the same recording and error dialog
    /// path as any other failure, and the method then returns false.
    /// </summary>
    protected override bool CheckArchivePrerequisites(bool addToDocument)
    {
      bool rc = false;
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.CheckArchivePrerequisites, string.Format("add-to-doc use-case = {0}", addToDocument), null, this))
      {
        try
        {
          if (this.OutlookApplication != null)
            rc = true;
          else
            throw new MemberAccessException("Outlook-application is <null>!");
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
            throw;
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.CheckArchivePrerequisites, null, ex);
          this.ShowErrorMessage("Es ist ein technischer Fehler aufgetreten.\n\n" + ex.Message + "\n\nBitte speichern Sie Ihre Änderungen temporär, beenden Sie dann die Anwendung Microsoft Outlook und wiederholen Sie den Vorgang.", AdapterBase.OiTitle);
        }
        scope.SetScopeReturnValue(rc);
      }
      return rc;
    }

    private Microsoft.Office.Interop.Outlook.Application OutlookApplication { get; set; }

    private Microsoft.Office.Interop.Outlook.Items SentMailItems { get; set; }

    /// <summary>
    /// Never fails for an unset mode: the first read stores and returns Undefined.
    /// </summary>
    private OutlookSendMode SendMode
    {
      get
      {
        if (!this._sendMode.HasValue)
          this._sendMode = new OutlookSendMode?(OutlookSendMode.Undefined);
        return this._sendMode.Value;
      }
      set => this._sendMode = new OutlookSendMode?(value);
    }

    /// <summary>
    /// An item is valid only if it is a MailItem whose MessageClass starts with "IPM.Note".
    /// "IPM.Note.SMIME" is therefore accepted, while report items or an empty message class give
    /// false.
    /// </summary>
    private bool IsItemValid(object item)
    {
      bool isValid = false;
      if (item == null)
        throw new ArgumentNullException(nameof (item), "NO Outlook-item given!");
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.IsItemValid, null, null, this))
      {
        if (item is Microsoft.Office.Interop.Outlook.MailItem mailItem)
        {
          string messageClass = mailItem.MessageClass;
          scope.RecordInformation("messageClass = '" + messageClass + "'");
          if (!string.IsNullOrEmpty(messageClass))
            isValid = messageClass.StartsWith("IPM.Note");
          else
            scope.RecordInformation("messageClass is <null>!");
        }
        else
          scope.RecordInformation("given 'item' is NOT a mail-item!");
        scope.SetScopeReturnValue(isValid);
      }
      return isValid;
    }

    /// <summary>
    /// Items that OutlookHelper recognises as DMS items are saved first and then passed to
    /// DocumentBeforeClose with true. Non-system failures are recorded and swallowed, so
    /// OnSentMailsItemAdd still goes on to the validity check.
    /// </summary>
    private void CheckForDmsOutlookItem(object item)
    {
      if (item == null)
        throw new ArgumentNullException(nameof (item), "NO Outlook-item given!");
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.CheckForDmsOutlookItem, null, null, this))
      {
        try
        {
          if (OutlookHelper.IsDmsOutlookItem(item))
          {
            ((dynamic) item).Save();
            scope.RecordInformation("Save DONE!");
            IOfficeDocumentAdapter document = this.CreateDocumentAdapter(item);
            OiEntryPoint.DocumentBeforeClose(document, true);
            scope.RecordInformation("business finished...");
          }
          else
            scope.RecordInformation("Outlook-item is NO DMS-item!");
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
            throw;
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.CheckForDmsOutlookItem, null, ex);
        }
      }
    }

    /// <summary>
    /// Only AddToDocument and ArchiveAndAddToDocument archive the sent item as a new document;
    /// every other mode, including Undefined, just records why nothing happened. The adapter comes
    /// from CreateSpecificDocumentAdapter directly, not from CreateDocumentAdapter as elsewhere in
    /// this class.
    /// </summary>
    private void ProcessSendModeConfiguration(object item, OutlookSendMode sendMode)
    {
      if (item == null)
        throw new ArgumentNullException(nameof (item), "NO Outlook-item given!");
      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.ProcessSendModeConfiguration, sendMode.ToString(), null, this))
      {
        if (sendMode == OutlookSendMode.AddToDocument || sendMode == OutlookSendMode.ArchiveAndAddToDocument)
        {
          IOfficeDocumentAdapter document = this.CreateSpecificDocumentAdapter(item);
          OiEntryPoint.ArchiveNewDocument(document);
          recorderScope.RecordInformation("archiving DONE!");
        }
        else
          recorderScope.RecordInformation(string.Format("NO archiving due to send-mode '{0}'", sendMode));
      }
    }

    /// <summary>
    /// Returns adapters for the usable selected items, or null when there are none or a non-system
    /// exception occurred, after showing an error dialog. If two EMA mails are selected and nothing
    /// else, emaItems is 2, only the EMA message is shown and null is returned.
    /// </summary>
    private IReadOnlyList<IOfficeDocumentAdapter> CheckArchiveSelectedPrerequisites()
    {
      IList<IOfficeDocumentAdapter> nativeSelectedItems = null;
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.CheckArchiveSelectedPrerequisites, null, null, this))
      {
        Microsoft.Office.Interop.Outlook.Explorer explorer = null;
        Microsoft.Office.Interop.Outlook.Selection selection = null;
        try
        {
          int emaItems = 0;
          explorer = this.OutlookApplication?.ActiveExplorer();
          selection = explorer?.Selection;
          if (selection != null && selection.Count > 0)
            nativeSelectedItems = this.ParseSelection(selection, out emaItems);
          else
            scope.RecordInformation("NO Outlook-items selected!");
          // The EMA message comes first; the no-selection message is skipped whenever EMA mails
          // were found, so the user is not told that nothing was selected.
          this.DisplayEmaMessage(emaItems);
          if (emaItems == 0)
            this.DisplayNoSelectionMessage(nativeSelectedItems);
        }
        catch (Exception ex)
        {
          if (DmsExceptionHelper.IsSystemException(ex))
            throw;
          DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.CheckArchiveSelectedPrerequisites, null, ex);
          this.ShowErrorMessage("Beim Ermitteln der Voraussetzungen für die Archivierung mehrerer Outlook-Elemente ist ein Fehler aufgetreten.\n\nException: " + ex.GetType().Name + "\n" + ex.Message, AdapterBase.OiTitle);
        }
        finally
        {
          // Released in reverse order of acquisition; the selected items themselves stay
          // referenced by their adapters.
          this.Nar(selection);
          this.Nar(explorer);
        }
        scope.SetScopeReturnValue("items to archive = " + (nativeSelectedItems != null ? string.Format("OK ({0})", nativeSelectedItems.Count) : "<null>"));
      }
      // The cast succeeds because ParseSelection builds a List, which also implements
      // IReadOnlyList.
      return nativeSelectedItems as IReadOnlyList<IOfficeDocumentAdapter>;
    }

    private void DisplayNoSelectionMessage(IList<IOfficeDocumentAdapter> selectedItems)
    {
      if (selectedItems == null || !selectedItems.Any<IOfficeDocumentAdapter>())
        this.ShowInformationMessage("Es sind keine Outlook-Elemente zur Archivierung ausgewählt.", AdapterBase.OiTitle);
    }

    /// <summary>
    /// Zero or negative counts show nothing, 1 shows the singular text, and larger counts insert
    /// the number, e.g. "(3)".
    /// </summary>
    private void DisplayEmaMessage(int emaItemCount)
    {
      if (emaItemCount <= 0)
        return;
      if (emaItemCount == 1)
        this.ShowInformationMessage("Dieses Mail wurde bereits durch die TORDEREL E-Mail-Archivierung in PELDEREL archiviert.\nEine erneute Ablage über die PELDEREL Office-Integration ist technisch nur möglich, wenn die Mail geöffnet ist.", AdapterBase.OiTitle);
      else
        this.ShowInformationMessage(string.Format("Einige Mails ({0}) der aktuellen Auswahl wurden bereits durch die ", emaItemCount) + "TORDEREL E-Mail-Archivierung in PELDEREL archiviert.\nEine erneute Ablage über die PELDEREL Office-Integration ist technisch nur möglich, wenn die jeweilige Mail geöffnet ist.", AdapterBase.OiTitle);
    }

    /// <summary>
    /// Walks the Outlook collection with 1-based indices from 1 to Count. EMA mails are counted and
    /// released, other mails and report items are wrapped, and all else is only recorded. With an
    /// EMA mail, a normal mail and a calendar entry selected, emaItems ends as 1 and the list holds
    /// one adapter.
    /// </summary>
    private IList<IOfficeDocumentAdapter> ParseSelection(
      Microsoft.Office.Interop.Outlook.Selection selection,
      out int emaItems)
    {
      // Created only when the first adapter is added, so the result is null rather than an empty
      // list when nothing qualifies.
      IList<IOfficeDocumentAdapter> documentAdapterList = null;
      if (selection == null)
        throw new ArgumentNullException(nameof (selection), "NO selection given!");
      // Set before the scope opens, so callers get 0 even if recording fails.
      emaItems = 0;
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.ParseSelection, "selection-count = " + selection.Count.ToString(), null, this))
      {
        if (selection.Count > 0)
        {
          for (int index = 1; index <= selection.Count; ++index)
          {
            // The report-item cast is tried only when this mail cast fails.
            Microsoft.Office.Interop.Outlook.MailItem mailItem = selection[index] as Microsoft.Office.Interop.Outlook.MailItem;
            Microsoft.Office.Interop.Outlook.ReportItem reportItem = null;
            if (mailItem == null)
              reportItem = selection[index] as Microsoft.Office.Interop.Outlook.ReportItem;
            if (mailItem != null)
            {
              if (this.IsEmaMail(mailItem))
              {
                scope.RecordInformation("IS EMA-mail = " + mailItem.Subject);
                // EMA mails get no adapter, so they are released here; wrapped items are released
                // later by CleanUpDocumentAdaptersList.
                this.Nar(mailItem);
                ++emaItems;
              }
              else
                (documentAdapterList ?? (documentAdapterList = new List<IOfficeDocumentAdapter>())).Add(this.CreateDocumentAdapter(mailItem));
            }
            else if (reportItem != null)
              (documentAdapterList ?? (documentAdapterList = new List<IOfficeDocumentAdapter>())).Add(this.CreateDocumentAdapter(reportItem));
            else
              scope.RecordInformation(string.Format("selected-item at pos {0} is NOT a mail-item", index));
          }
        }
        else
          scope.RecordInformation("selection does NOT contain items!");
        scope.SetScopeReturnValue(documentAdapterList != null ? string.Format("OK ({0})", documentAdapterList.Count) : "<null>");
      }
      return documentAdapterList;
    }

    /// <summary>
    /// A mail counts as an EMA mail when a user property named "DOCID" exists and its value, read
    /// as a string, is non-empty. A missing property makes Find return null, so the result is
    /// false.
    /// </summary>
    private bool IsEmaMail(Microsoft.Office.Interop.Outlook.MailItem selectedMail)
    {
      if (selectedMail == null)
        throw new ArgumentNullException(nameof (selectedMail), "NO selected mail given!");
      bool isEmaMail;
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.IsEmaMail, selectedMail.Subject, null, this))
      {
        Microsoft.Office.Interop.Outlook.UserProperties userProperties = null;
        Microsoft.Office.Interop.Outlook.UserProperty userProperty = null;
        try
        {
          userProperties = selectedMail.UserProperties;
          userProperty = userProperties?.Find("DOCID", Type.Missing);
          isEmaMail = !string.IsNullOrEmpty((string) userProperty?.Value);
        }
        finally
        {
          // Released in reverse order of acquisition, even if Find throws.
          this.Nar(userProperty);
          this.Nar(userProperties);
        }
        scope.SetScopeReturnValue(string.Format("EMA-Mail = {0}", isEmaMail));
      }
      return isEmaMail;
    }

    /// <summary>
    /// Does nothing for null or empty lists. Otherwise each native item is passed to Nar and its
    /// adapter disposed; the adapter must implement IDisposable for the cast to work. The list is
    /// then cleared if it is mutable, so its adapters cannot be reused.
    /// </summary>
    private void CleanUpDocumentAdaptersList(IReadOnlyList<IOfficeDocumentAdapter> selectedItems)
    {
      if (selectedItems == null || selectedItems.Count <= 0)
        return;
      foreach (IOfficeDocumentAdapter selectedItem in (IEnumerable<IOfficeDocumentAdapter>) selectedItems)
      {
        this.Nar(selectedItem.NativeDocument);
        selectedItem.Dispose();
      }
      (selectedItems as IList<IOfficeDocumentAdapter>)?.Clear();
    }

    /// <summary>
    /// Returns the first selected item at index 1, or null when nothing is selected. The caller
    /// holds the returned reference, while explorer and selection are released here.
    /// </summary>
    public object GetCurrentItemFromSelection()
    {
      object currentItem = null;
      if (this.OutlookApplication == null)
        throw new MemberAccessException("NO Outlook-application given!");
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.GetCurrentItemFromSelection, null, null, this))
      {
        Microsoft.Office.Interop.Outlook.Explorer explorer = null;
        Microsoft.Office.Interop.Outlook.Selection selection = null;
        try
        {
          explorer = this.OutlookApplication.ActiveExplorer();
          selection = explorer?.Selection;
          if (selection != null && selection.Count > 0)
            currentItem = selection[1];
          else
            scope.RecordInformation("WARNING: NO selection (or count = 0)");
        }
        finally
        {
          this.Nar(selection);
          this.Nar(explorer);
        }
        scope.SetScopeReturnValue(currentItem != null ? "OK" : "<null>");
      }
      return currentItem;
    }

    /// <summary>
    /// Handles an item added to the sent mails: first the DMS-item check, which may save it and
    /// report its close, then the validity check, then archiving according to the current send
    /// mode.
    /// </summary>
    private void OnSentMailsItemAdd(object item)
    {
      using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.OnSentMailsItemAdd, null, null, this))
      {
        if (item != null)
        {
          this.CheckForDmsOutlookItem(item);
          if (this.IsItemValid(item))
            this.ProcessSendModeConfiguration(item, this.SendMode);
          else
            recorderScope.RecordInformation("WARNING: item is NOT valid!");
        }
        else
          recorderScope.RecordInformation("WARNING: item is <null>!");
      }
    }

    /// <summary>
    /// On quit, events are unsubscribed before the adapter disposes itself. The outer try also
    /// catches failures from opening the recording scope, and in both handlers system exceptions
    /// propagate.
    /// </summary>
    private void OnApplicationQuit()
    {
      try
      {
        using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.ProductUseReason, OutlookAdaptersModule.OnSentMailsItemAdd, null, null, this))
        {
          try
          {
            recorderScope.RecordInformation("Outlook-Event: OnApplicationQuit");
            this.UnsubscribeOfficeIntegrationEvents();
            recorderScope.RecordInformation("Outlook - events unsubscribed!");
            this.Dispose();
            recorderScope.RecordInformation("Outlook - application-adapter disposed and reset!");
          }
          catch (Exception ex)
          {
            if (DmsExceptionHelper.IsSystemException(ex))
              throw;
            DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.OnSentMailsItemAdd, null, ex);
          }
        }
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
          throw;
        DmsRecorder.RecordError(Reasons.ProductUseReason, OutlookAdaptersModule.OnSentMailsItemAdd, null, ex);
      }
    }
  }
}
