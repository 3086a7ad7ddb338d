/*
 * Gives every document adapter shared behaviour: derived adapters supply the native document, its
 * property collection and the save primitives, and this base wraps them in argument checks and
 * diagnostic scopes. A save flows from GuardSaveAction or a GuardSaveAsAction overload into
 * PerformGuardedSaveAction. That method repeats PerformBasicSaveAction until it succeeds or the
 * summed retry delay exceeds the configured maximum, then, for modified non-PowerPoint documents,
 * checks that the file was written since the save began. Property values go to document variables
 * or custom document properties, and only links marked modified are updated. Services and retry
 * timings are fetched lazily and cached per instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using Microsoft.Office.Core;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
  {
  /// <summary>
  /// base-class of all doc-adapter-implementations
  /// </summary>
  public abstract class DocumentAdapterBase : AdapterBase, IOfficeDocumentAdapter
    {
    /// <summary>
    /// 
    /// </summary>
    public abstract event EventHandler Disposed;

    /// <summary>
    /// 
    /// </summary>
    public abstract IOfficeApplicationAdapter ApplicationAdapter
      {
      // SetCaption and PerformGuardedSaveAction both read Application from this adapter, so it
      // must be set before a caption is set or a guarded save runs.
      get; set;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract object NativeDocument
      {
      // SetCaption reaches this object through dynamic binding and reads its Windows collection,
      // so a null value makes SetCaption do nothing.
      get; set;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract string FullPath
      {
      get;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract string Name
      {
      get;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract string FullFileName
      {
      // After a guarded save of a modified document, CompareTargetFileTimeStamp checks the file at
      // this path, and it throws FileNotFoundException if no file exists there.
      get;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract bool Modified
      {
      // PerformGuardedSaveAction reads this once, before any save attempt, to decide whether the
      // timestamp check runs; the value after saving is not consulted.
      get; set;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract bool ReadOnly
      {
      get;
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract bool HasMacros
      {
      get;
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="fieldName"></param>
    /// <param name="fieldProcessed"></param>
    /// <returns></returns>
    public virtual string GetField(string fieldName,
                                   out bool fieldProcessed)
      {
      // The base behaviour marks every field as handled and yields an empty string, so callers get
      // an empty, handled value for any field name unless a derived adapter overrides this.
      fieldProcessed = true;
      return string.Empty;
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="displayName"></param>
    /// <param name="address"></param>
    /// <param name="tooTipText"></param>
    public virtual void CreateDocumentLink(string displayName,
                                           string address,
                                           string tooTipText)
      {
      // Only the two names are validated; the tooltip may be null or empty, and the base method
      // creates nothing after these checks.
      if (string.IsNullOrEmpty(displayName))
        throw new ArgumentNullException("displayName", "NO display-name given!");
      if (string.IsNullOrEmpty(address))
        throw new ArgumentNullException("address", "NO address given!");
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="predicate"></param>
    /// <returns></returns>
    public virtual IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate) => null;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="documentLinks"></param>
    public virtual void UpdateDocumentLinks(IReadOnlyCollection<IOfficeDocumentLinkAdapter> documentLinks)
      {
      // A null collection is rejected, but an empty one is accepted and only opens and closes the
      // diagnostic scope.
      if (documentLinks == null)
        throw new ArgumentNullException("documentLinks", "NO document-links given!");
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.UpdateDocumentLinks,
                                                 string.Format("doc-links count = {0}", documentLinks.Count),
                                                 null,
                                                 this))
        {
        // update modified links only
        foreach (var documentLink in documentLinks)
          {
          // Links whose Modified flag is false are skipped without a trace; only modified ones are
          // recorded and passed to DoUpdateOfModifiedLink, which in this base class only checks
          // for null.
          if (documentLink.Modified)
            {
            scope.RecordInformation("updating MODIFIED link '" + documentLink.DisplayName + "'...");
            DoUpdateOfModifiedLink(documentLink);
            }
          }
        }
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="saveFullName"></param>
    /// <param name="beAwareOfMacros"></param>
    public abstract void SaveAs(string saveFullName,
                                bool beAwareOfMacros = false);

    /// <summary>
    /// 
    /// </summary>
    /// <param name="caption"></param>
    public virtual void SetCaption(string caption)
      {
      try
        {
        // PowerPoint and Outlook documents are excluded, as is a missing native document, so for
        // them the caption call has no effect.
        if (this.ApplicationAdapter.Application != OiApplication.PowerPoint &&
            this.ApplicationAdapter.Application != OiApplication.Outlook &&
            NativeDocument != null)
          {
          dynamic windows = null;
          try
            {
            // Windows is resolved at run time; a document type without such a member raises a
            // binding exception that the outer catch drops unless IsSystemException flags it.
            windows = (( dynamic )NativeDocument).Windows;
            if (windows != null && windows.Count > 0)
              foreach (dynamic window in windows)
                {
                // Every window of the document gets the same caption, and each window object is
                // passed to Nar right after its caption is set.
                window.Caption = caption;
                Nar(window);
                }
            }
          finally
            {
            // Runs even when iterating or setting a caption throws, so the Windows collection
            // always reaches Nar, including when it is still null.
            Nar(windows);
            }
          }
        }
      catch (Exception ex)
        {
        // Exceptions that IsSystemException flags propagate; all others are dropped, so a failed
        // caption never reaches the caller.
        if (ex.IsSystemException())
          throw;
        // must NOT be an error !!!
        }
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract void Save();

    /// <summary>
    /// 
    /// </summary>
    public abstract void Close();

    /// <summary>
    /// determines the extension for save operation
    /// </summary>
    /// <returns>Extension for save operation</returns>
    public abstract string GetDocumentSaveExtension();

    /// <summary>
    /// 
    /// </summary>
    /// <param name="propertyName"></param>
    /// <param name="propertyProcessed"></param>
    public abstract string GetProperty(string propertyName,
                                       out bool propertyProcessed);

    /// <summary>
    /// 
    /// </summary>
    /// <param name="officeProperties"></param>
    /// <param name="useDocumentVariables"></param>
    public virtual void SetDocumentProperties(IReadOnlyDictionary<string, OiDocumentProperty> officeProperties,
                                              bool useDocumentVariables)
      {
      // Each value of the dictionary is processed in enumeration order; the dictionary keys
      // themselves are not used.
      if (officeProperties == null)
        throw new ArgumentNullException("officeProperties", "NO Office-properties given!");
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.SetDocumentProperties,
                                                 string.Format("count = {0} | useDocVar = {1}",
                                                               officeProperties.Count, useDocumentVariables),
                                                 null,
                                                 this))
        {
        foreach (var dmsProperty in officeProperties.Values)
          {
          scope.RecordInformation("processing doc-prop " + dmsProperty.DmsPropertyName);
          // The flag applies to the whole batch: when set, every entry goes to
          // AddOrUpdateDocumentVariable, which does nothing here unless overridden; otherwise each
          // entry goes to the custom properties read from DocumentProperties on every iteration.
          if (useDocumentVariables)
            AddOrUpdateDocumentVariable(dmsProperty);
          else
            AddOrUpdateCustomDocumentProperty(dmsProperty, this.DocumentProperties);
          // Recorded even when the entry was skipped for an empty Office name or when adding it
          // failed, because AddOrUpdateCustomDocumentProperty records its own errors instead of
          // throwing.
          scope.RecordInformation("doc-prop HANDLED = " + dmsProperty.OfficePropertyName);
          }
        }
      }

    /// <summary>
    /// 
    /// </summary>
    public virtual void UpdateDocumentPropertyFields()
      {
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="enableEvents"></param>
    public abstract void ToggleEvents(bool enableEvents);

    /// <summary>
    /// 
    /// </summary>
    public virtual void Delete()
      {
      }

    /// <summary>
    /// 
    /// </summary>
    public abstract void Dispose();

    /// <summary>
    /// 
    /// </summary>
    public virtual void DeleteNativeMetadata()
      {
      }

    #region protected members

    /// <summary>
    /// 
    /// </summary>
    protected bool NativeDocumentMetadataProvided
      {
      // Set only by ProvideNativeDocumentMetadata from the boolean that
      // BsOfficeAdapter.ProvideNativeDocumentMetadata returns; false until that runs.
      get; set;
      }

    /// <summary>
    /// 
    /// </summary>
    protected bool NativeDocumentMetadataDeleted
      {
      // Set only by DeleteNativeDocumentMetadata from the boolean that
      // BsOfficeAdapter.DeleteNativeDocumentMetadata returns; false until that runs.
      get; set;
      }

    /// <summary>
    /// 
    /// </summary>
    protected IOiSettingsService SettingsService => this._oiSettingsService ?? (this._oiSettingsService = DmsServiceProvider.GetService<IOiSettingsService>());

    /// <summary>
    /// 
    /// </summary>
    protected IDmsTypeConverter TypeConverter => this._typeConverter ?? (this._typeConverter = DmsServiceProvider.GetService<IDmsTypeConverter>());

    /// <summary>
    /// 
    /// </summary>
    protected abstract DocumentProperties DocumentProperties
      {
      // SetDocumentProperties reads this getter afresh for every entry and passes the result into
      // AddOrUpdateCustomDocumentProperty, whose finally block hands it to Nar.
      get;
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="dmsDocumentProperty"></param>
    protected virtual void AddOrUpdateDocumentVariable(OiDocumentProperty dmsDocumentProperty)
      {
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="saveAction"></param>
    protected void GuardSaveAction(Action saveAction)
      {
      // The plain save passes only saveAction and no target name, so the failure message after a
      // timestamp check names FullFileName.
      if (saveAction == null)
        throw new ArgumentNullException("saveAction", "NO save-action given!");
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, OpCodes.BaseAdaptersModule.GuardSaveAction, null, null, this))
        {
        // The success message is recorded whenever PerformGuardedSaveAction returns; it throws
        // when every attempt failed or the timestamp check failed.
        PerformGuardedSaveAction(saveAction, null, null, null, false, false);
        scope.RecordInformation("save-action PERFORMED!");
        }
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="saveAsAction"></param>
    /// <param name="saveFullName"></param>
    /// <param name="beAwareOfMacros"></param>
    protected void GuardSaveAsAction(Action<string, bool> saveAsAction,
                                     string saveFullName,
                                     bool beAwareOfMacros)
      {
      if (saveAsAction == null)
        throw new ArgumentNullException("saveAsAction", "NO save-as-action given!");
      // An empty target is rejected before any scope opens, so no attempt runs with a missing
      // save-as path.
      if (string.IsNullOrEmpty(saveFullName))
        throw new ArgumentNullException("saveFullName", "NO target-filename for save-as given!");
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.GuardSaveAsAction,
                                                 string.Format("target for save-as: {0} | (WITHOUT locale)", saveFullName),
                                                 null,
                                                 this))
        {
        // Only the two-argument action is non-null here, which makes PerformBasicSaveAction take
        // its second branch and call it with the target name and macro flag.
        PerformGuardedSaveAction(null, saveAsAction, null, saveFullName, beAwareOfMacros, false);
        scope.RecordInformation("save-as-action for '" + saveFullName + "' PERFORMED!");
        }
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="saveAsAction"></param>
    /// <param name="saveFullName"></param>
    /// <param name="beAwareOfMacros"></param>
    /// <param name="local"></param>
    protected void GuardSaveAsAction(Action<string, bool, bool> saveAsAction,
                                     string saveFullName,
                                     bool beAwareOfMacros,
                                     bool local)
      {
      if (saveAsAction == null)
        throw new ArgumentNullException("saveAsAction", "NO save-as-action given!");
      if (string.IsNullOrEmpty(saveFullName))
        throw new ArgumentNullException("saveFullName", "NO target-filename for save-as given!");
      // Same checks as the two-argument overload; the extra local flag is traced and forwarded
      // untouched as the third argument of the action.
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.GuardSaveAsAction,
                                                 string.Format("target for save-as: {0} | local = {1}", saveFullName, local),
                                                 null,
                                                 this))
        {
        // Only the three-argument action is supplied, so PerformBasicSaveAction reaches its last
        // branch.
        PerformGuardedSaveAction(null, null, saveAsAction, saveFullName, beAwareOfMacros, local);
        scope.RecordInformation("save-as-action for '" + saveFullName + "' PERFORMED!");
        }
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="application"></param>
    /// <param name="applicationType"></param>
    protected void ProvideNativeDocumentMetadata(dynamic application, int applicationType)
      {
      // applicationType accepts only 0 or 1; any other value throws before the application is
      // touched.
      if (application == null)
        throw new ArgumentNullException("application", "NO application given!");
      if (applicationType != 0 && applicationType != 1)
        throw new ArgumentOutOfRangeException("applicationType",
                                              string.Format("INVALID applicationId {0}",
                                                           applicationType));
      // application.Name is bound at run time and used only as the trace text of the scope.
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Diagnostics, OpCodes.BaseAdaptersModule.ProvideNativeDocumentMetadata, text: application.Name, traceCategory: null, instance: this))
        {
        // The flag keeps the boolean returned by BsOfficeAdapter.ProvideNativeDocumentMetadata,
        // which receives this adapter as its third argument.
        this.NativeDocumentMetadataProvided = BsOfficeAdapter.ProvideNativeDocumentMetadata(application, applicationType, this);
        scope.SetScopeReturnValue(string.Format("metadata provided = {0}", this.NativeDocumentMetadataProvided));
        // Runs after the flag is set, whatever its value, so the metadata request goes out even
        // when providing returned false.
        TrackDocumentMetadata(scope);
        }
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="documentMetadata"></param>
    protected virtual void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
      {
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="scope"></param>
    /// <param name="dateTimeValue"></param>
    /// <param name="index">0: date, 1: time</param>
    /// <returns></returns>
    protected string GetDateTimePart(IRecorderScope scope, string dateTimeValue, int index)
      {
      // Starts as null, which is what a null or empty input returns; malformed input returns an
      // empty string instead, so callers can tell the two cases apart.
      string result = null;
      if (scope == null)
        throw new ArgumentNullException("scope", "NO trace-scope given!");
      // Index 0 selects the text before the single space and index 1 the text after it.
      if (index != 0 && index != 1)
        throw new ArgumentOutOfRangeException("index",
                                              string.Format("INVALID date-time-index given - {0}",
                                                            index));

      if (!string.IsNullOrEmpty(dateTimeValue))
        {
        scope.RecordInformation("original property-value = " + dateTimeValue);
        // Splits on every space: for input 'A B', index 0 yields 'A' and index 1 yields 'B', while
        // 'A B C' or 'A  B' with two spaces gives three parts and so an empty result.
        var parts = dateTimeValue.Split(' ');
        if (parts.Length == 2)
          result = parts[index];
        else
          {
          scope.RecordInformation("INVALID number of parts -> MUST be 2 for DateTime!");
          result = string.Empty;
          }
        }
      else
        scope.RecordInformation("NO input-value given!");
      return result;
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="documentLink"></param>
    protected virtual void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
      {
      // The base implementation ends after this check, so without an override a modified link is
      // traced but left unchanged.
      if (documentLink == null)
        throw new ArgumentNullException("documentLink", "NO document-link given!");
      }

    #endregion

    #region private methods/properties

    /// <summary>  
    ///   Sleep between both tries (actual save-action and delayed save-action).
    /// </summary>  
    private int SaveDelayBeforeRetry
      {
      get
        {
        // Zero marks the cached value as not yet loaded; a configured zero falls back to the 250
        // ms default, so the settings service is read at most once per adapter.
        if (this._saveDelayBeforeRetry == 0)
          {
          this._saveDelayBeforeRetry = this.SettingsService.OiSettings.UseCaseParameter.SaveDelayBeforeRetry;
          if (this._saveDelayBeforeRetry == 0)
            this._saveDelayBeforeRetry = DocumentAdapterBase.DefaultSaveDelayBeforeRetry;
          }
        return this._saveDelayBeforeRetry;
        }
      }

    /// <summary>  
    ///   Maximal delay-time before giving up save operation. Must NOT trigger a system-error.
    /// </summary>  
    private int MaxSaveDelayDuration
      {
      get
        {
        // Same lazy pattern: a configured zero falls back to 2000 ms, the cap that
        // PerformGuardedSaveAction compares the summed retry delay against.
        if (this._maxSaveDelayDuration == 0)
          {
          this._maxSaveDelayDuration = this.SettingsService.OiSettings.UseCaseParameter.MaxSaveDelayDuration;
          if (this._maxSaveDelayDuration == 0)
            this._maxSaveDelayDuration = DocumentAdapterBase.DefaultMaxSaveDelayDuration;
          }
        return this._maxSaveDelayDuration;
        }
      }

    private void DelayExecutionBeforeRetry()
      {
      // Blocks the calling thread for the cached delay; PerformBasicSaveAction then adds the same
      // value to cumulatedDelay, so the sum counts sleep time, not time spent inside failed save
      // calls.
      Thread.Sleep(this.SaveDelayBeforeRetry);
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="fullFileName"></param>
    /// <returns></returns>
    private bool CompareTargetFileTimeStamp(string fullFileName,
                                            DateTime startTimeStamp)
      {
      bool result;
      // Both checks throw rather than return false, so a missing file surfaces from the guarded
      // save as this exception instead of the timestamp error.
      if (string.IsNullOrEmpty(fullFileName))
        throw new ArgumentNullException("fullFileName", "NO full-filename given!");
      if (!File.Exists(fullFileName))
        throw new FileNotFoundException("document '" + fullFileName + "' does NOT exist!");
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.CompareTargetFileTimeStamp,
                                                 fullFileName,
                                                 null,
                                                 this))
        {
        var fileInfo = new FileInfo(fullFileName);
        scope.RecordInformation(string.Format("file-dates: accessed = {0} | written: {1}", fileInfo.LastAccessTime, fileInfo.LastWriteTime));
        // Success means the last write time, in local time like the DateTime.Now start stamp, is
        // at or after the moment the save sequence began; an equal time counts as saved.
        result = (fileInfo.LastWriteTime >= startTimeStamp);
        scope.SetScopeReturnValue(string.Format("didSucceed = {0}", result));
        }
      return result;
      }

    /// <summary>  
    ///   Performs the save-action and retries it after a delay if it fails, until the maximal delay is reached. For modified documents
    ///   the file's timestamp is checked afterwards to feedback success to DMS.
    /// </summary>  
    /// <param name="saveAction">Provides the native save-action as a Action-object.</param>
    /// <param name="targetFileName">File will be saved under this filename (optional for "save-as").</param>  
    /// <param name="saveAsAction"></param>
    /// <param name="beAwareOfMacros"></param>
    private void PerformGuardedSaveAction(Action saveAction,
                                          Action<string, bool> saveAsAction,
                                          Action<string, bool, bool> saveAsActionCulture,
                                          string targetFileName,
                                          bool beAwareOfMacros,
                                          bool local)
      {
      // At least one action must be given; each caller in this class passes exactly one.
      if (saveAction == null && saveAsAction == null && saveAsActionCulture == null)
        throw new ArgumentException("NO save-action specified!");
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.PerformGuardedSaveAction,
                                                 "targetFileName = " + targetFileName,
                                                 null,
                                                 this))
        {
        bool didSucceed;
        // Taken before the first attempt, so every retry sleep lies between this stamp and the
        // final write.
        var startTimeStamp = DateTime.Now;
        int cumulatedDelay = 0;
        // Decided once, from the Modified flag as it stands before saving; PowerPoint documents
        // and unmodified documents skip the timestamp check.
        bool checkFileTimeStamp = this.Modified                                                   // .. ONLY modified documents
                                  && this.ApplicationAdapter.Application != OiApplication.PowerPoint; // .. NO checking for PowerPoint

        scope.RecordInformation(string.Format("checkFileTimeStamp = {0}", checkFileTimeStamp));
        // With the defaults of 250 and 2000, each failed attempt adds 250: after eight failures
        // cumulatedDelay is 2000, still within the cap, so a ninth attempt runs; if it fails the
        // sum reaches 2250 and the loop ends, giving at most nine attempts.
        do
          {
          didSucceed = this.PerformBasicSaveAction(saveAction, saveAsAction, saveAsActionCulture, targetFileName, beAwareOfMacros, local, ref cumulatedDelay);
          scope.RecordInformation(string.Format("didSucceed = {0} | cumulatedDelay = {1}", didSucceed, cumulatedDelay));
          } while (!didSucceed && cumulatedDelay <= this.MaxSaveDelayDuration);

        if (!didSucceed && !checkFileTimeStamp)
          {
          var exceptionSaveFailed = new DmsDataAccessException("Das Dokument '" + (string.IsNullOrEmpty(targetFileName) ? this.FullFileName : targetFileName) + "' konnte nicht erfolgreich gespeichert werden.");
          exceptionSaveFailed.IsRootCause = true;
          throw exceptionSaveFailed;
          }

        // Its result replaces didSucceed, so for these documents only the file's write time
        // decides whether the error below is thrown.
        if (checkFileTimeStamp)
          {
          didSucceed = CompareTargetFileTimeStamp(this.FullFileName, startTimeStamp);
          if (!didSucceed)
            {
            // REMARK: Dient dem Erkennen das vom User ausgelösten Fehlerfall im RealTimeTracing
            var exceptionAccessFailed = new DmsDataAccessException("Das Dokument '" + (string.IsNullOrEmpty(targetFileName) ? this.FullFileName : targetFileName) + "' konnte nicht erfolgreich gespeichert werden.\n" +
                                                                   string.Format("Der Zeitstempel der Datei wurde nicht entsprechend verändert (muss 'größer' sein als {0}).", startTimeStamp));
            // The message names the target when one was given, otherwise FullFileName, and
            // includes the start stamp the write time had to reach.
            exceptionAccessFailed.IsRootCause = true;
            throw exceptionAccessFailed;
            }
          }
        }
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="saveAction"></param>
    /// <param name="saveAsAction"></param>
    /// <param name="targetFileName"></param>
    /// <param name="beAwareOfMacros"></param>
    /// <param name="cumulatedDelay"></param>
    /// <returns></returns>
    private bool PerformBasicSaveAction(Action saveAction,
                                        Action<string, bool> saveAsAction,
                                        Action<string, bool, bool> saveAsActionCulture,
                                        string targetFileName,
                                        bool beAwareOfMacros,
                                        bool local,
                                        ref int cumulatedDelay)
      {
      // Stays false unless the chosen action returns without throwing.
      bool didSucceed = false;
      using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics,
                                                 OpCodes.BaseAdaptersModule.PerformBasicSaveAction,
                                                 "saveAction = " + (saveAction != null ? "OK" : "<null>") +
                                                 " | saveAsAction = " + (saveAsAction != null ? "OK" : "<null>") +
                                                 " | saveAsActionCulture = " + (saveAsActionCulture != null ? "OK" : "<null>") +
                                                 " | targetFileName = " + targetFileName,
                                                 null,
                                                 this))
        {
        try
          {
          // Records which branch ran, 1 for Save, 2 for the two-argument save-as and 3 for the
          // three-argument variant; it is used only in the trace.
          int actionType;
          // REMARK: Check if it is save or save-as ACTION
          if (saveAction != null)
            {
            // invokes native method SAVE
            saveAction();
            scope.RecordInformation("native Save called!");
            actionType = 1;
            }
          else if (saveAsAction != null)
            {
            // invokes native method SAVE-AS
            saveAsAction(targetFileName, beAwareOfMacros);
            scope.RecordInformation("native SaveAs called!");
            actionType = 2;
            }
          else
            {
            // invokes native method SAVE-AS culture
            if (saveAsActionCulture != null)
              saveAsActionCulture(targetFileName, beAwareOfMacros, local);
            scope.RecordInformation("native SaveAs called!");
            actionType = 3;
            }

          didSucceed = true;
          scope.RecordInformation(string.Format("save-action DONE ({0})", actionType));
          }
        catch (Exception ex)
          {
          // Exceptions that IsSystemException flags escape the retry loop at once; any other
          // exception is logged and counted as a failed attempt.
          if (ex.IsSystemException())
            throw;
          scope.RecordInformation("Exception is handled! '" + ex.GetType().FullName + "'");
          scope.RecordInformation(ex.Message);

          // DELAY since action can NOT have been succeeded
          DelayExecutionBeforeRetry();
          // Adds the configured delay rather than measured time, and this sum is what
          // PerformGuardedSaveAction compares with MaxSaveDelayDuration.
          cumulatedDelay = cumulatedDelay + this.SaveDelayBeforeRetry;
          }
        scope.SetScopeReturnValue(string.Format("didSucceed = {0}", didSucceed));
        }
      return didSucceed;
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="scope"></param>
    private void TrackDocumentMetadata(IRecorderScope scope)
      {
      // The visualizer is resolved on every call; without one the request is skipped and only
      // noted in the trace, and only if a scope was given.
      var metadataVisualizer = DmsServiceProvider.GetService<IOiDocumentMetadataVisualizer>();
      if (metadataVisualizer != null)
        {
        // DeliverDocumentMetadata is handed over as the callback; in this base class it does
        // nothing, so only an overriding adapter acts on the delivered metadata.
        metadataVisualizer.RequestDocumentMetadata(this.DeliverDocumentMetadata);
        if (scope != null)
          scope.RecordInformation("document-metadata REQUESTED!");
        }
      else if (scope != null)
        scope.RecordInformation("document-metadata-visualizer is <null>!");
      }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="dmsDocumentProperty"></param>
    /// <param name="documentProperties"></param>
    private void AddOrUpdateCustomDocumentProperty(OiDocumentProperty dmsDocumentProperty, DocumentProperties documentProperties)
      {
      // A null entry, an empty Office property name or a null collection makes the method return
      // without any trace or change.
      if (!string.IsNullOrEmpty(dmsDocumentProperty?.OfficePropertyName) && documentProperties != null)
        {
        DocumentProperty customProperty = null;
        try
          {
          try
            {
            // Any non-system failure of this lookup or of the value assignment leads to the Add
            // call below, which creates a string property with this name and value.
            customProperty = documentProperties[dmsDocumentProperty.OfficePropertyName];
            customProperty.Value = dmsDocumentProperty.PropertyValue;
            DmsRecorder.RecordInformation(Reasons.Diagnostics, OpCodes.BaseAdaptersModule.AddOrUpdateCustomDocumentProperty,
                                          null,
                                          "custom doc-prop " + dmsDocumentProperty.OfficePropertyName + " UPDATED!");
            }
          catch (Exception ex)
            {
            if (ex.IsSystemException())
              throw;
            // The false argument keeps the property unlinked from content and Type.Missing leaves
            // the link source unset; if Add also throws, the outer catch records the error instead
            // of rethrowing.
            customProperty = documentProperties.Add(dmsDocumentProperty.OfficePropertyName, false,
                                                    MsoDocProperties.msoPropertyTypeString,
                                                    dmsDocumentProperty.PropertyValue,
                                                    Type.Missing);
            DmsRecorder.RecordInformation(Reasons.Diagnostics, OpCodes.BaseAdaptersModule.AddOrUpdateCustomDocumentProperty,
                                          null,
                                          "custom-doc-prop " + dmsDocumentProperty.OfficePropertyName + " ADDED!");
            }
          }
        catch (Exception ex)
          {
          if (ex.IsSystemException())
            throw;
          DmsRecorder.RecordError(Reasons.Diagnostics, OpCodes.BaseAdaptersModule.AddOrUpdateCustomDocumentProperty, null, ex);
          }
        finally
          {
          // Both objects reach Nar on every path, including when customProperty is still null.
          Nar(customProperty);
          Nar(documentProperties);
          }
        }
      }

    /// <summary>  
    ///   Default-delay for save-retry.
    /// </summary>  
    private const int DefaultSaveDelayBeforeRetry = 250;

    /// <summary>  
    ///   Default-delay for maximal save-in-use-delay.
    /// </summary>  
    private const int DefaultMaxSaveDelayDuration = 2000;

    /// <summary>
    /// Cached by SettingsService on first access and null until then.
    /// </summary>
    private IOiSettingsService _oiSettingsService;

    /// <summary>
    /// Zero in either timing field means not yet loaded; the two timing properties fill them on
    /// first read.
    /// </summary>
    private int _saveDelayBeforeRetry;
    private int _maxSaveDelayDuration;
    /// <summary>
    /// Cached by TypeConverter on first access and null until then.
    /// </summary>
    private IDmsTypeConverter _typeConverter;

    /// <summary>
    /// 
    /// </summary>
    /// <param name="application"></param>
    /// <param name="applicationType"></param>
    protected void DeleteNativeDocumentMetadata(dynamic application, int applicationType)
      {
      // Same argument rules as ProvideNativeDocumentMetadata: an application is required and
      // applicationType must be 0 or 1.
      if (application == null)
        throw new ArgumentNullException("application", "NO application given!");
      if (applicationType != 0 && applicationType != 1)
        throw new ArgumentOutOfRangeException("applicationType",
                                              string.Format("INVALID applicationId {0}",
                                                           applicationType));
      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Diagnostics, OpCodes.BaseAdaptersModule.DeleteNativeDocumentMetadata, text: application.Name, traceCategory: null, instance: this))
        {
        // Stores the returned boolean in NativeDocumentMetadataDeleted; unlike the providing path,
        // no metadata request follows.
        this.NativeDocumentMetadataDeleted = BsOfficeAdapter.DeleteNativeDocumentMetadata(application, applicationType, this);
        scope.SetScopeReturnValue(string.Format("metadata deleted = {0}", this.NativeDocumentMetadataDeleted));
        }
      }

    #endregion
    }
  }
