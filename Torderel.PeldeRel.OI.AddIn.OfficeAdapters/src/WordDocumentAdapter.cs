/*
 * Wraps one open Word document for the document-management add-in, so that callers can save,
 * close, read properties and fields, manage hyperlinks and refresh property fields without
 * touching the Word object model. Property reads first try a lazily built table that maps
 * upper-cased names to a built-in property id and a getter, then fall back to document variables;
 * field reads try merge fields, form fields and bookmarks in that order. Most operations open a
 * recorder scope, rethrow system exceptions, and either record and rethrow or record and swallow
 * the rest. Word objects obtained along the way are handed to Nar in finally blocks. The document
 * is set through NativeDocument and cleared by Close or Dispose, after which most members return
 * null or false, or throw.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
  [DmsService(typeof(IOfficeDocumentAdapter), Argument = "Microsoft Word")]
  public partial class WordDocumentAdapter : DocumentAdapterBase
  {
    /// <summary>
    /// Backing field of PropertyStrategies; it stays null until the first property lookup builds
    /// the table, which is then reused for the adapter's lifetime.
    /// </summary>
    private IReadOnlyDictionary<string, Tuple<int, Func<object, string>>> _propertyStrategies;

    /// <summary>
    /// Raised at most once, from the first Dispose() call; later calls do not raise it again.
    /// </summary>
    public override event EventHandler Disposed;

    public override IOfficeApplicationAdapter ApplicationAdapter { get; set; }

    public override object NativeDocument
    {
      get { return WordDocument; }
      // The as cast makes any object that is not a Word Document leave WordDocument null instead
      // of throwing.
      set { WordDocument = value as Document; }
    }

    /// <summary>
    /// Word reports an empty Path for a document that has never been written to disk; SaveAs relies
    /// on this emptiness to tell such logical documents apart. Null only when no document is
    /// attached.
    /// </summary>
    public override string FullPath
    {
      get
      {
        string fullPath = null;

        if (WordDocument != null)
        {
          fullPath = WordDocument.Path;
        }

        return fullPath;
      }
    }

    public override string Name
    {
      get
      {
        string name = null;

        if (WordDocument != null)
        {
          name = WordDocument.Name;
        }

        return name;
      }
    }

    /// <summary>
    /// Each read runs the ~WRL check below, which can clear undo histories, so reading this
    /// property has side effects on the open documents.
    /// </summary>
    public override string FullFileName
    {
      get
      {
        string fullFileName = null;

        if (WordDocument != null)
        {
          fullFileName = WordDocument.FullName;
          fullFileName = this.GuardTemporaryWrlClipboardFile(fullFileName);
        }

        return fullFileName;
      }
    }

    /// <summary>
    /// Inverts Word's Saved flag: Saved true gives Modified false. Setting Modified to true marks
    /// the document as unsaved, and setting it to false marks it as saved without writing anything.
    /// </summary>
    public override bool Modified
    {
      get
      {
        var modified = false;

        if (WordDocument != null)
        {
          modified = !WordDocument.Saved;
        }

        return modified;
      }
      set
      {
        WordDocument.Saved = !value;
      }
    }

    public override bool ReadOnly
    {
      get { return WordDocument.ReadOnly; }
    }

    public override bool HasMacros
    {
      get { return WordDocument.HasVBProject; }
    }

    /// <summary>
    /// Rejects an empty target name and a missing document before opening the scope, so these two
    /// failures are never recorded.
    /// </summary>
    public override void SaveAs(string saveFullName, [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "dispose is called implicit")] bool beAwareOfMacros = false)
    {
      if (string.IsNullOrEmpty(saveFullName))
      {
        throw new ArgumentNullException("saveFullName", "NO save-fullname");
      }

      if (WordDocument == null)
      {
        throw new System.MemberAccessException("NO native Word-document!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordSaveAs, saveFullName, target: this))
      {
        try
        {
          // Runs before any save, so whatever GuardFileDoesAlreadyExist decides for the target
          // path happens before Word is asked to write.
          this.GuardFileDoesAlreadyExist(saveFullName, true);

          // An empty FullPath means the document has no file yet. Both branches run the same
          // guarded save; they differ only in the information recorded.
          if (string.IsNullOrEmpty(this.FullPath))
          {
            scope.RecordInformation("Logical document!");

            // The guard obtained from NativeSaveAsGuardian is held only for the duration of the
            // native SaveAs and disposed right after it.
            using (var saveAsGuard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
            {
              this.GuardSaveAsAction(this.NativeSaveAs, saveFullName, beAwareOfMacros);
              scope.RecordInformation("SaveAs DONE (-> log. doc)");
            }
          }
          else
          {
            scope.RecordInformation("NO Logical document!");

            using (var saveAsGuard = NativeSaveAsGuardian.GetNativeSaveAsGuard())
            {
              this.GuardSaveAsAction(this.NativeSaveAs, saveFullName, beAwareOfMacros);
              scope.RecordInformation("SaveAs DONE (NO log. doc)");
            }
          }
        }
        catch (Exception exception)
        {
          // System exceptions pass through without an error record; every other failure is
          // recorded and then rethrown, so the caller always sees a failed save.
          if (exception.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordSaveAs);
          throw;
        }
      }
    }

    public override void Save()
    {
      if (WordDocument == null)
      {
        throw new System.MemberAccessException("NO native Word-document!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordSave, WordDocument.FullName, target: this))
      {
        try
        {
          // Same guard as in SaveAs, but on the current file name and with false instead of true.
          this.GuardFileDoesAlreadyExist(WordDocument.FullName, false);

          this.GuardSaveAction(this.NativeSave);
          // Records Word's Saved flag after the save, which shows whether Word considers the
          // document clean now.
          scope.RecordInformation(string.Format("SAVE done -> {0}", WordDocument.Saved));
        }
        catch (Exception exception)
        {
          if (exception.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordSave);
          throw;
        }
      }
    }

    public override void Close()
    {
      if (WordDocument == null)
      {
        throw new System.MemberAccessException("NO native Word-document!");
      }

      using (DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordClose, WordDocument.Name, target: this))
      {
        try
        {
          // The Application is captured first because WordDocument is nulled after closing, while
          // TryToQuitApplication still needs it to look at the remaining documents.
          var application = WordDocument.Application;

          // wdSaveChanges makes Word save pending changes while closing, without asking the user.
          WordDocument.Close(WdSaveOptions.wdSaveChanges);
          Nar(WordDocument);

          WordDocument = null;

          // TryToQuitApplication is async void, so Close returns before its delay has passed and
          // never sees whether Word was quit.
          this.TryToQuitApplication(application);
        }
        catch (Exception exception)
        {
          if (exception.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordClose);
          throw;
        }
      }
    }

    public override string GetDocumentSaveExtension()
    {
      // Always returns null.
      return null;
    }

    /// <summary>
    /// Two sources are tried in turn. Example: "title" is upper-cased to "TITLE", found in the
    /// table and read from the built-in Title property; a name such as "Kunde" is not in the table
    /// and is looked up among the document variables. propertyProcessed stays false only when
    /// neither source handled the name.
    /// </summary>
    public override string GetProperty(string propertyName, out bool propertyProcessed)
    {
      if (string.IsNullOrEmpty(propertyName))
      {
        throw new ArgumentNullException("propertyName", "NO valid property-name given!");
      }

      string result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetProperty, propertyName, target: this))
      {
        result = this.GetWellKnownDocumentPropertyValue(propertyName, out propertyProcessed);
        scope.RecordInformation(string.Format("well-known processed = {0}", propertyProcessed));

        if (propertyProcessed == false)
        {
          result = this.GetDocumentPropertyValueFromVariables(propertyName, out propertyProcessed);
          scope.RecordInformation(string.Format("variables-col processed = {0}", propertyProcessed));
        }

        scope.SetScopeReturnValue(string.Format("property processed = {0} | value = {1}", propertyProcessed, result));
      }

      return result;
    }

    public override string GetField(string fieldName, out bool fieldProcessed)
    {
      string result = null;

      if (string.IsNullOrEmpty(fieldName))
      {
        throw new ArgumentNullException("fieldName", "NO field-name given!");
      }

      // Set before the loop, so an input made only of separators, such as ";;", returns null with
      // fieldProcessed false.
      fieldProcessed = false;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetField, "field-name = " + fieldName, target: this))
      {
        var protectionType = WdProtectionType.wdNoProtection;
        var savedState = false;
        var reProtectionPerformed = false;

        try
        {
          // Saved flag and protection type are captured before unprotecting, so the finally block
          // can restore both and the read leaves the document in its prior state.
          savedState = WordDocument.Saved;

          protectionType = WordDocument.ProtectionType;
          
          if (protectionType != WdProtectionType.wdNoProtection)
          {
            try
            {
              // Type.Missing passes no password. A non-system failure is ignored and
              // reProtectionPerformed stays false, so the finally block will not protect the
              // document again.
              WordDocument.Unprotect(Type.Missing);
              reProtectionPerformed = true;
            }
            catch (Exception exception)
            {
              if (exception.IsSystemException())
              {
                throw;
              }
            }
          }
          
          // Example: "Kunde; [Nr] ;" becomes "Kunde", "[Nr]" and an empty entry; empty entries are
          // skipped in the loop.
          var fieldNames = fieldName.Split(new[] { ';' }).Select(part => part.Trim()).ToArray();

          scope.RecordInformation(string.Format("NUMBER of field-names = {0}", fieldNames.Length));

          // Each non-empty name overwrites result and fieldProcessed until one is found; the
          // first name found ends the loop, so its value is returned.
          foreach (var currentFieldName in fieldNames)
          {
            scope.RecordInformation("PROCESSING field = " + currentFieldName);

            if (string.IsNullOrEmpty(currentFieldName))
            {
              continue;
            }
            
            result = this.GetFieldValueFromFields(currentFieldName, out fieldProcessed);

            scope.RecordInformation(string.Format("by 'Fields' : value = {0} | processed = {1}", result, fieldProcessed));

            if (fieldProcessed == false)
            {
              result = this.GetFieldValueFromFormFields(currentFieldName, out fieldProcessed);
              scope.RecordInformation(string.Format("by 'FormFields' : value = {0} | processed = {1}", result, fieldProcessed));
            }

            if (fieldProcessed == false)
            {
              result = this.GetFieldValueFromBookmarks(currentFieldName, out fieldProcessed);
              scope.RecordInformation(string.Format("by 'Bookmarks' : value = {0} | processed = {1}", result, fieldProcessed));
            }

            if (fieldProcessed)
            {
              break;
            }
          }
        }
        finally
        {
          if (reProtectionPerformed)
          {
            // Restores the captured protection type; the NoReset argument true keeps the contents
            // of form fields as they are.
            WordDocument.Protect(protectionType, true);
          }

          // Runs even when reprotecting was not needed, putting back the Saved flag read at the
          // start.
          WordDocument.Saved = savedState;
        }

        scope.SetScopeReturnValue(string.Format("processed = {0} | field-value RETRIEVED = {1}", fieldProcessed, result));
      }

      return result;
    }

    public override void CreateDocumentLink(string displayName, string address, string tooTipText)
    {
      if (string.IsNullOrEmpty(displayName))
      {
        throw new ArgumentNullException("displayName", "NO display-name given!");
      }

      if (string.IsNullOrEmpty(address))
      {
        throw new ArgumentNullException("address", "NO address given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordCreateDocumentLink, displayName + " | " + address, target: this))
      {
        Application application = null;
        Selection selection = null;
        Hyperlinks hyperLinks = null;
        Hyperlink hyperLink = null;
        Characters characters = null;
        Range lastChar = null;

        try
        {
          application = this.WordDocument.Application;
          selection = application.Selection;
          characters = selection.Characters;

          // Only a selection longer than one character is deleted first; for an insertion point or
          // a single character lastChar stays null and the link goes onto the selection as it is.
          if (characters != null && characters.Count > 1)
          {
            scope.RecordInformation(string.Format("chars-count = {0}", characters.Count));

            // Taken before the deletion so the code below can check whether the replaced text
            // ended with a paragraph mark.
            lastChar = characters.Last;
            
            selection.Delete(Type.Missing, Type.Missing);
            selection.Collapse(WdCollapseDirection.wdCollapseEnd);

            scope.RecordInformation("selection DELETED");
          }

          hyperLinks = WordDocument.Hyperlinks;
          
          // An empty SubAddress links to the address as a whole; the tooltip and display text come
          // straight from the arguments.
          hyperLink = hyperLinks.Add(selection.Range, address, string.Empty, tooTipText, displayName);
          scope.RecordInformation("document-link CREATED = " + (hyperLink != null ? "OK" : "<null>"));

          // Appends a space and collapses past it, leaving the insertion point behind the link.
          selection.InsertAfter(" ");
          selection.Collapse(WdCollapseDirection.wdCollapseEnd);

          // Null when lastChar was never set, which skips the paragraph step. When its text ends
          // with "\r", a paragraph is inserted and the selection collapsed to its start.
          var isNewLine = lastChar?.Text?.EndsWith("\r");

          scope.RecordInformation("isNewLine = " + (isNewLine.HasValue ? isNewLine.GetValueOrDefault().ToString(CultureInfo.CurrentCulture) : "<null>") + " | text = " + (lastChar?.Text ?? "<null>"));

          if (isNewLine.HasValue && isNewLine.Value)
          {
            selection.InsertParagraphAfter();
            selection.Collapse(WdCollapseDirection.wdCollapseStart);

            scope.RecordInformation("paragraph inserted");
          }
        }
        catch(Exception exception)
        {
          if(exception.IsSystemException())
          {
            throw;
          }

          // Non-system failures are recorded but not rethrown, so the caller gets no sign that the
          // link was not created.
          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordCreateDocumentLink, exception: exception);
        }
        finally
        {
          // Every proxy is handed to Nar, including ones still null because an earlier step
          // failed.
          Nar(lastChar);
          Nar(characters);
          Nar(hyperLink);
          Nar(hyperLinks);
          Nar(selection);
          Nar(application);
        }
      }
    }

    public override IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate)
    {
      IList<IOfficeDocumentLinkAdapter> linkAdapters = null;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetDocumentLinks, "predicate = " + (predicate != null ? "OK" : "<null>"), target: this))
      {
        Hyperlinks hyperLinks = null;

        try
        {
          hyperLinks = WordDocument.Hyperlinks;

          if (hyperLinks != null && hyperLinks.Count > 0)
          {
            // Each hyperlink is wrapped together with its display text, address and screen tip, so
            // the predicate can judge it without touching Word.
            foreach (Hyperlink hyperLink in hyperLinks)
            {
              var linkAdapter = new DocumentLinkAdapter(hyperLink)
              {
                DisplayName = hyperLink.TextToDisplay, Address = hyperLink.Address, ToolTipText = hyperLink.ScreenTip
              };

              // With a null predicate nothing is collected and every adapter is disposed, so the
              // method returns null.
              if (predicate != null && predicate(linkAdapter))
              {
                // The list is created only on the first match; without matches it stays null, so
                // callers get null rather than an empty collection.
                var localLinkAdapters = linkAdapters ?? (linkAdapters = new List<IOfficeDocumentLinkAdapter>());
                
                localLinkAdapters.Add(linkAdapter);
              }
              else
              {
                // Adapters that did not match are disposed here; matched ones belong to the caller
                // from now on.
                linkAdapter.Dispose();
              }
            }
          }
          else
          {
            scope.RecordInformation("NO hyperlinks in the documents!");
          }
        }
        catch (Exception exception)
        {
          if (exception.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetDocumentLinks, exception: exception);
        }
        finally
        {
          Nar(hyperLinks);
        }
      }

      // List implements IReadOnlyCollection, so the cast keeps the list. After a swallowed error
      // it returns whatever was collected before the failure.
      return linkAdapters as IReadOnlyCollection<IOfficeDocumentLinkAdapter>;
    }

    public override void UpdateDocumentPropertyFields()
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordUpdateDocumentPropertyFields, target: this))
      {
        StoryRanges storyRanges = null;

        try
        {
          storyRanges = WordDocument.StoryRanges;

          // Story ranges cover the main text as well as headers, footers and other stories, so
          // property fields outside the body are refreshed too.
          foreach (Range storyRange in storyRanges)
          {
            scope.RecordInformation(string.Format("processing story-range of type {0}...", storyRange.StoryType));
            
            try
            {
              // Fields of the story itself are refreshed first, then the text inside shapes
              // anchored in that story.
              this.UpdateDocumentPropertyFieldsInRange(storyRange, scope);
              scope.RecordInformation("range PROCESSED!");

              this.BeAwareOfShapesInStoryRange(storyRange, scope);
              scope.RecordInformation("shapes PROCESSED!");
            }
            finally
            {
              // Runs even when processing throws; the exception then reaches the outer catch,
              // which ends the loop over the remaining stories.
              Nar(storyRange);
              scope.RecordInformation("range DISPOSED");
            }
          }
        }
        catch(Exception exception)
        {
          if(exception.IsSystemException())
          {
            throw;
          }

          DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordUpdateDocumentPropertyFields, exception: exception);
        }
        finally
        {
          Nar(storyRanges);

          scope.RecordInformation("COM-proxies DISPOSED!");
        }
      }
    }

    public override void DeleteNativeMetadata()
    {
      using (DmsRecorder.RecordScope(Reasons.Release, OpCodes.DocumentAdaptersModule.WordDeleteNativeMetadata, target: this))
      {
        // Passes Word's native application and the value 1 to DeleteNativeDocumentMetadata.
        this.DeleteNativeDocumentMetadata(ApplicationAdapter.NativeApplication, 1);
      }
    }

    public sealed override void Dispose()
    {
      this.Dispose(true);
      // Dispose(true) raises Disposed; the finalizer call is suppressed afterwards.
      GC.SuppressFinalize(this);
    }

    protected override Microsoft.Office.Core.DocumentProperties DocumentProperties
    {
      // Supplies the document's custom properties, not the built-in ones, to the base class
      // member.
      get { return WordDocument.CustomDocumentProperties; }
    }

    protected override void DeliverDocumentMetadata(IDictionary<string, string> documentMetadata)
    {
      // A null dictionary does nothing, not even opening a recorder scope.
      if (documentMetadata != null)
      {
        using (var scope = DmsRecorder.RecordScope(Reasons.Release, OpCodes.DocumentAdaptersModule.WordDeliverDocumentMetadata, target: this))
        {
          this.CopyWordVariablesToDocumentMetadataDictionary(documentMetadata, scope);
        }
      }
    }

    protected override void DoUpdateOfModifiedLink(IOfficeDocumentLinkAdapter documentLink)
    {
      if (documentLink == null)
      {
        throw new ArgumentNullException("documentLink", "NO document-link given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordDoUpdateOfModifiedLink, documentLink.DisplayName, target: this))
      {
        // Only DocumentLinkAdapter instances, as created by GetDocumentLinks, carry a native
        // hyperlink; any other implementation, or one without a native link, is left alone and
        // only recorded.
        var localAdapter = documentLink as DocumentLinkAdapter;
        Hyperlink localDocument = localAdapter?.NativeHyperLink;

        scope.RecordInformation("native hyper-link = " + (localDocument != null ? "OK" : "<null>"));

        if (localDocument != null)
        {
          // All three values are written back to Word, even those the caller did not change.
          localDocument.Address = documentLink.Address;
          localDocument.TextToDisplay = documentLink.DisplayName;
          localDocument.ScreenTip = documentLink.ToolTipText;

          scope.RecordInformation("hyper-link properties UPDATED!");
        }
      }
    }

    protected bool NativeDocumentMetadataDeleted { get; set; }
    
    
    /// <summary>
    /// The wrapped document; null before NativeDocument is assigned and after Close or Dispose.
    /// </summary>
    private Document WordDocument { get; set; }

    private bool IsDisposed { get; set; }

    private IReadOnlyDictionary<string, Tuple<int, Func<object, string>>> PropertyStrategies
    {
      get
      {
        // The table is built on first access. Item1 is a WdBuiltInProperty value, or -1 for
        // entries whose getter ignores its argument; Item2 is the getter. Keys are upper-cased
        // with the current culture, just like lookup keys, so matching ignores case. The lambdas
        // read live values on every call, and the three creation and three last-save entries share
        // one property but use different formatting getters.
        if (_propertyStrategies == null)
        {
          _propertyStrategies = new Dictionary<string, Tuple<int, Func<object, string>>>
          {
            { "Author".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyAuthor, this.GetBuiltInDocumentProperty) },
            { "Category".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyCategory, this.GetBuiltInDocumentProperty) },
            { "Caption".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, (_) => this.WordDocument.Application.Caption) },
            { "Company".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyCompany, this.GetBuiltInDocumentProperty) },
            { "Creation Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTimeCreated, this.GetDatePartOfDateTimeProperty) },
            { "Creation Time".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTimeCreated, this.GetTimePartOfDateTimeProperty) },
            { "Creation DateTime".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTimeCreated, this.GetDateTimePartOfDateTimeProperty) },
            { "Comments".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyComments, this.GetBuiltInDocumentProperty) },
            { "Fullname".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, (_) => this.WordDocument.FullName) },
            { "Fulltext".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, this.GetFulltextDocumentProperty) },
            { "Keywords".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyKeywords, this.GetBuiltInDocumentProperty) },
            { "Last Save DateTime".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTimeLastSaved, this.GetDateTimePartOfDateTimeProperty) },
            { "Last Save Date".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTimeLastSaved, this.GetDatePartOfDateTimeProperty) },
            { "Last Save Time".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTimeLastSaved, this.GetTimePartOfDateTimeProperty) },
            { "Name".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, (_) => this.WordDocument.Name) },
            { "Path".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, (_) => this.WordDocument.Path) },
            { "SheetName".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, (_) => string.Empty) },
            { "Revision Number".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyRevision, this.GetBuiltInDocumentProperty) },
            { "Subject".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertySubject, this.GetBuiltInDocumentProperty) },
            { "Title".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>((int)WdBuiltInProperty.wdPropertyTitle, this.GetBuiltInDocumentProperty) },
            { "Version".ToUpper(CultureInfo.CurrentCulture), new Tuple<int, Func<object, string>>(-1, (_) => this.WordDocument.Application.Version) }
          };
        }

        return this._propertyStrategies;
      }
    }

    private void Dispose(bool disposing)
    {
      // Makes repeated calls a no-op. It only drops the references to the document and the
      // application adapter; the Word document itself is neither saved nor closed here.
      if(!this.IsDisposed)
      {
        NativeDocument = null;
        ApplicationAdapter = null;

        if (disposing)
        {
          // Raised only on the Dispose() path, where disposing is true.
          Disposed?.Invoke(this, EventArgs.Empty);
        }

        this.IsDisposed = true;
      }
    }
    
    private string GetWellKnownDocumentPropertyValue(string propertyName, out bool propertyProcessed)
    {
      string propertyValue = null;

      if (string.IsNullOrEmpty(propertyName))
      {
        throw new ArgumentNullException("propertyName", "NO valid property-name given!");
      }

      propertyProcessed = false;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetWellKnownDocumentPropertyValue, propertyName, target: this))
      {
        // Example: "Last Save Date" becomes "LAST SAVE DATE", which maps to
        // wdPropertyTimeLastSaved with the date getter.
        var localKey = propertyName.ToUpper(CultureInfo.CurrentCulture);

        if (this.PropertyStrategies.ContainsKey(localKey))
        {
          // A nullable enum that holds a value is boxed as the enum itself, so even -1 reaches the
          // getter as a WdBuiltInProperty and passes its type check.
          var enumType = (WdBuiltInProperty?)this.PropertyStrategies[localKey].Item1;
          var getterMethod = this.PropertyStrategies[localKey].Item2;

          // A non-null getter marks the property processed whatever it returns; Fulltext, for
          // instance, yields null but still counts as processed.
          if (getterMethod != null)
          {
            propertyValue = getterMethod(enumType);
            propertyProcessed = true;
          }
        }
        else
        {
          scope.RecordInformation("NO well-known-prop-strategy for '" + localKey + "'");
        }

        scope.SetScopeReturnValue(string.Format("property processed = {0} | value = {1}", propertyProcessed, propertyValue));
      }

      return propertyValue;
    }

    private void CopyWordVariablesToDocumentMetadataDictionary(IDictionary<string, string> documentMetadata, IRecorderScope scope)
    {
      Variables variables = null;

      try
      {
        variables = WordDocument.Variables;

        scope.RecordInformation(string.Format("delivering {0} doc-metadata", variables.Count));

        // Nothing is added when the document has no variables; the dictionary keeps whatever it
        // held before.
        if (variables.Count > 0)
        {
          foreach (Variable variable in variables)
          {
            try
            {
              // Add throws on a name already in the dictionary, which ends the loop; the catch
              // below either rethrows it or records it, depending on IsSystemException.
              documentMetadata.Add(variable.Name, variable.Value);
              scope.RecordInformation("ADDED: " + variable.Name + " | " + variable.Value);
            }
            finally
            {
              // Each variable is handed to Nar even when Add throws.
              Nar(variable);
            }
          }
        }
      }
      catch(Exception exception)
      {
        if(exception.IsSystemException())
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordDeliverDocumentMetadata, exception: exception);
      }
      finally
      {
        Nar(variables);
      }
    }

    private void UpdateDocumentPropertyFieldsInRange(Range range, IRecorderScope scope)
    {
      if (range == null)
      {
        throw new ArgumentNullException("range", "NO range given!");
      }

      if (scope == null)
      {
        throw new ArgumentNullException("scope", "NO trace-scope given!");
      }

      Fields fields = null;

      try
      {
        fields = range.Fields;
        scope.RecordInformation("fields = " + (fields?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"));

        if (fields != null && fields.Count > 0)
        {
          foreach (Microsoft.Office.Interop.Word.Field field in fields)
          {
            // Only DOCPROPERTY and DOCVARIABLE fields are updated; every other field keeps its
            // current result.
            if (field.Type == WdFieldType.wdFieldDocProperty || field.Type == WdFieldType.wdFieldDocVariable)
            {
              field.Update();
              scope.RecordInformation(string.Format("field UPDATED -> type = {0}", field.Type));
            }
            
            // Every enumerated field is handed to Nar, whether or not it was updated.
            Nar(field);
          }
        }
      }
      finally
      {
        Nar(fields);
      }
    }

    private void BeAwareOfShapesInStoryRange(Range range, IRecorderScope scope)
    {
      var processShapes = true;

      if (range == null)
      {
        throw new ArgumentNullException("range", "NO range given!");
      }

      if (scope == null)
      {
        throw new ArgumentNullException("scope", "NO trace-scope given!");
      }

      // The configuration handler is fetched again on each call, that is once per story range.
      var peldeRelConfigurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>(null);

      if (range.StoryType == WdStoryType.wdFirstPageHeaderStory || range.StoryType == WdStoryType.wdPrimaryHeaderStory || range.StoryType == WdStoryType.wdEvenPagesHeaderStory)
      {
        // The value is upper-cased, so "false" disables shape processing for header stories, while
        // any other value, including the default "TRUE", keeps it on.
        var value = peldeRelConfigurationHandler.GetConfigurationValue("PELDEREL-Indexdatenuebergabe", "IndexPlatzhalterHeader", "TRUE").ToUpper();
        if (!string.IsNullOrWhiteSpace(value) && value.Equals("FALSE"))
        {
          processShapes = false;
        }
      }

      if (range.StoryType == WdStoryType.wdFirstPageFooterStory || range.StoryType == WdStoryType.wdPrimaryFooterStory || range.StoryType == WdStoryType.wdEvenPagesFooterStory)
      {
        var value = peldeRelConfigurationHandler.GetConfigurationValue("PELDEREL-Indexdatenuebergabe", "IndexPlatzhalterFooter", "TRUE").ToUpper();
        if (!string.IsNullOrWhiteSpace(value) && value.Equals("FALSE"))
        {
          processShapes = false;
        }
      }

      // Stories other than headers and footers always have their shapes processed.
      if (processShapes)
      {
        ShapeRange shapeRange = null;

        try
        {
          shapeRange = range.ShapeRange;
          
          scope.RecordInformation("shapeRange = " + (shapeRange != null ? "OK" : "<null>"));

          if (shapeRange != null && shapeRange.Count > 0)
          {
            foreach (Microsoft.Office.Interop.Word.Shape shape in shapeRange)
            {
              scope.RecordInformation("processing shape " + shape.Name + "...");

              Microsoft.Office.Interop.Word.Range textRange = null;
              TextFrame textFrame = shape.TextFrame;

              scope.RecordInformation("textFrame = " + (textFrame != null ? "Ok" : "<null>"));

              // HasText is an integer in Word; it is converted to bool, and shapes without a frame
              // or without text are skipped.
              if (textFrame != null && TypeConverter.ConvertTo<int, bool>(textFrame.HasText))
              {
                textRange = textFrame.TextRange;

                scope.RecordInformation("textRange = " + (textRange != null ? "Ok" : "<null>"));

                if (textRange != null)
                {
                  // Reuses the same field update on the shape's text, so property fields inside
                  // text boxes are refreshed as well.
                  this.UpdateDocumentPropertyFieldsInRange(textRange, scope);
                }
              }

              Nar(textRange);
              Nar(textFrame);
              Nar(shape);
            }
          }
        }
        finally
        {
          Nar(shapeRange);
        }
      }
    }

    private string GuardTemporaryWrlClipboardFile(string fullFileName)
    {
      string result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGuardTemporaryWrlClipboardFile, fullFileName, target: this))
      {
        result = fullFileName;

        if (!string.IsNullOrEmpty(fullFileName))
        {
          var localFileName = Path.GetFileName(fullFileName);

          scope.RecordInformation("filename = " + localFileName);

          // The check on the "~WRL" prefix ignores case; any other name is returned unchanged
          // without touching Word.
          if (!string.IsNullOrEmpty(localFileName) && localFileName.StartsWith("~WRL", StringComparison.OrdinalIgnoreCase))
          {
            try
            {
              // The inner catch swallows every failure of UndoClear, so the name is checked again
              // in any case.
              try
              {
                WordDocument.UndoClear();
                scope.RecordInformation("UNDO-cache CLEARED for current document");

                scope.RecordInformation("doc SAVED!");
              }
              catch
              {
              }

              // Re-reads the name after clearing the undo history, to see whether the prefix is
              // gone now.
              var localDocFullName = WordDocument.FullName;

              scope.RecordInformation("doc-fullname after save = " + localDocFullName);

              if (!string.IsNullOrEmpty(localDocFullName))
              {
                localFileName = Path.GetFileName(localDocFullName);

                if (!string.IsNullOrEmpty(localFileName) && localFileName.StartsWith("~WRL", StringComparison.OrdinalIgnoreCase))
                {
                  scope.RecordInformation("applying fallback with ALL docs...");

                  // Fallback when the prefix is still there: clears the undo history of every open
                  // document, not just this one.
                  Documents docs = WordDocument.Application.Documents;

                  if (WordDocument.Application.Documents.Count > 0)
                  {
                    foreach (Microsoft.Office.Interop.Word.Document document in docs)
                    {
                      document.UndoClear();
                    }

                    scope.RecordInformation("ALL UNDO-caches CLEARED!");
                  }

                  scope.RecordInformation("doc SAVED (2)");

                  Nar(docs);
                }
              }

              // Returns the current name, which may still carry the prefix if nothing changed it.
              result = WordDocument.FullName;
            }
            catch (Exception exception)
            {
              if (exception.IsSystemException())
              {
                throw;
              }

              DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGuardTemporaryWrlClipboardFile);
              // A non-system failure falls back to the name passed in.
              result = fullFileName;
            }
          }
        }

        scope.SetScopeReturnValue("resulting file-name = " + result);
      }

      return result;
    }

    /// <summary>
    /// Gibt den Feldwert des Feldes zurück, welches unter <paramref name="fieldName"/> abgelegt wurde.
    /// ACHTUNG: Nur die Felder von Merge-Daten werden dabei zurückgegeben!
    /// </summary>
    /// <param name="fieldName">Name des Feldes, welches aus dem Wordmakro heraus erreichbar sein soll.</param>
    /// <param name="fieldProcessed">Abfragemethode, ob überhaupt ein Merge-Field mit dem angegebenen Namen vorhanden ist.</param>
    /// <returns>Der Wert des Feldes.</returns>
    private string GetFieldValueFromFields(string fieldName, out bool fieldProcessed)
    {
      // Starts empty, so a name with no matching merge field returns an empty string, not null.
      var result = String.Empty;

      if (string.IsNullOrEmpty(fieldName))
      {
        throw new ArgumentNullException("fieldName", "NO field-name given!");
      }

      fieldProcessed = false;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetFieldValueFromFields, "field-name = " + fieldName, target: this))
      {
        // Replace removes every bracket, not just the outer ones; for example "[Kunde]" becomes
        // "Kunde".
        if (fieldName.StartsWith("[") && fieldName.EndsWith("]"))
        {
          fieldName = fieldName.Replace("[", "");
          fieldName = fieldName.Replace("]", "");

          scope.RecordInformation("resulting field-name = " + fieldName);
        }
        
        Fields fields = null;

        try
        {
          fields = WordDocument.Fields;

          if (fields != null && fields.Count > 0)
          {
            foreach (Microsoft.Office.Interop.Word.Field field in fields)
            {
              Range range = null;
              Range resultRange = null;

              try
              {
                range = field?.Code;
                
                // A substring test on the upper-cased field code: both the name and "MERGE" must
                // appear, so "NR" would also match a code naming "KundenNr".
                if (!string.IsNullOrEmpty(range?.Text) && range.Text.ToUpper(CultureInfo.CurrentCulture).Contains(fieldName.ToUpper(CultureInfo.CurrentCulture)) && range.Text.ToUpper(CultureInfo.CurrentCulture).Contains("MERGE"))
                {
                  resultRange = field.Result;
                  result = resultRange?.Text;
                  fieldProcessed = true;
                  // Stops at the first matching field; the finally block still runs for it.
                  break;
                }
              }
              finally
              {
                Nar(range);
                Nar(resultRange);
                Nar(field);
              }
            }
          }
          else
          {
            scope.RecordInformation("NO fields present in doc");
          }
        }
        finally
        {
          Nar(fields);
        }

        scope.SetScopeReturnValue(string.Format("processed = {0} | field-value RETRIEVED = {1}", fieldProcessed, result));
      }

      return result;
    }

    private async void TryToQuitApplication(Application application)
    {
      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordTryToQuitApplication, string.Format("close with LAST doc = {0}", SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument), target: this))
      {
        // Without this setting Word is left running even when no document is open.
        if (SettingsService.OiSettings.InfrastructureSettings.CloseApplicationWithLastDocument)
        {
          scope.RecordInformation(string.Format("WAITING {0} ms ...", SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay));
          // The delay passes before the document count is checked, so a document closed just now
          // is no longer counted.
          await Task.Delay(SettingsService.OiSettings.InfrastructureSettings.ApplicationQuitDelay);

          Documents documents = null;
          try
          {
            documents = application.Documents;

            // Word is quit only when no document at all remains open in this application.
            if (documents.Count == 0)
            {
              scope.RecordInformation("NO MORE docs! -> now quitting...");

              // wdDoNotSaveChanges quits without prompting; the document closed by Close was
              // already saved while closing.
              application.Quit(WdSaveOptions.wdDoNotSaveChanges);
            }
          }
          catch (Exception exception) when (!exception.IsSystemException())
          {
            DmsRecorder.RecordError(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordTryToQuitApplication, exception: exception);
          }
          finally
          {
            Nar(documents);
          }
        }
      }
    }

    private void NativeSave()
    {
      WordDocument.Save();
    }

    private void NativeSaveAs(string saveAsFullFileName, bool beAwareOfMacros)
    {
      // With beAwareOfMacros the file is written in the macro-enabled XML format; otherwise the
      // format argument is omitted and Word chooses it.
      if (beAwareOfMacros)
      {
        // Type.Missing fills Word's remaining optional SaveAs parameters, leaving them at Word's
        // defaults.
        WordDocument.SaveAs(saveAsFullFileName, WdSaveFormat.wdFormatXMLDocumentMacroEnabled, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
      }
      else
      {
        WordDocument.SaveAs(saveAsFullFileName, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
      }
    }

    private string GetBuiltInDocumentProperty(object builtInProperty)
    {
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      if (!(builtInProperty is WdBuiltInProperty))
      {
        throw new ArgumentException("builtInProperty-arg has WRONG type: " + builtInProperty.GetType().Name, "builtInProperty");
      }

      string result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetBuiltInDocumentProperty, builtInProperty.ToString(), target: this))
      {
        var property = (WdBuiltInProperty)builtInProperty;

        try
        {
          // Value is dynamic and is converted to string at run time. A COMException, raised when
          // Word cannot return the property, yields an empty string; the recorded return value is
          // then overwritten by the next line.
          result = WordDocument.BuiltInDocumentProperties[property].Value;
        }
        catch (COMException exception)
        {
          result = string.Empty;
          scope.SetScopeReturnValue(string.Format("property = {0} | property-value = string.Empty, because exception: {1}", builtInProperty, exception.Message));
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
      }

      return result;
    }

    private string GetFulltextDocumentProperty(object arg)
    {
      // Always returns null, yet the Fulltext entry is still reported as processed.
      return null;
    }

    private string GetDateTimePartOfDateTimeProperty(object builtInProperty)
    {
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      if (!(builtInProperty is WdBuiltInProperty))
      {
        throw new ArgumentException("builtInProperty-arg has WRONG type: " + builtInProperty.GetType().Name, "builtInProperty");
      }

      string result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetDateTimePartOfDateTimeProperty, builtInProperty.ToString(), target: this))
      {
        var property = (WdBuiltInProperty)builtInProperty;

        result = GetDateTimePropertyText(property);

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
      }

      return result;
    }

    /// <summary>
    /// The property's DateTime value in the current culture; a value Word cannot return, or one
    /// that is no DateTime, gives an empty string.
    /// </summary>
    private string GetDateTimePropertyText(WdBuiltInProperty property)
    {
      try
      {
        object value = WordDocument.BuiltInDocumentProperties[property].Value;
        return value is DateTime ? ((DateTime)value).ToString(CultureInfo.CurrentCulture) : string.Empty;
      }
      catch (COMException)
      {
        return string.Empty;
      }
    }

    private string GetDatePartOfDateTimeProperty(object builtInProperty)
    {
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      if (!(builtInProperty is WdBuiltInProperty))
      {
        throw new ArgumentException("builtInProperty-arg has WRONG type: " + builtInProperty.GetType().Name, "builtInProperty");
      }

      string result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetDatePartOfDateTimeProperty, builtInProperty.ToString(), target: this))
      {
        var property = (WdBuiltInProperty)builtInProperty;

        result = GetDateTimePropertyText(property);

        if (!string.IsNullOrEmpty(result))
        {
          // Hands the formatted text to GetDateTimePart with 0; the time getter below uses 1 on
          // the same kind of text.
          result = this.GetDateTimePart(scope, result, 0);
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
      }

      return result;
    }

    private string GetTimePartOfDateTimeProperty(object builtInProperty)
    {
      if (builtInProperty == null)
      {
        throw new ArgumentNullException("builtInProperty", "NO builtInProperty-Value given!");
      }

      if (!(builtInProperty is WdBuiltInProperty))
      {
        throw new ArgumentException("builtInProperty-arg has WRONG type: " + builtInProperty.GetType().Name, "builtInProperty");
      }

      string result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.DocumentAdaptersModule.WordGetTimePartOfDateTimeProperty, builtInProperty.ToString(), target: this))
      {
        var property = (WdBuiltInProperty)builtInProperty;

        result = GetDateTimePropertyText(property);

        if (!string.IsNullOrEmpty(result))
        {
          // Same formatting as the date getter, but GetDateTimePart receives 1 instead of 0.
          result = this.GetDateTimePart(scope, result, 1);
        }

        scope.SetScopeReturnValue(string.Format("property = {0} | property-value = {1}", builtInProperty, result));
      }

      return result;
    }
  }
}
