/*
 * Picks which attachments of a mail get archived, saves them to a temporary folder, deletes that
 * folder again, and adds files to a document as new attachments. SelectAttachments builds the
 * chosen list and stores it in the document's OutlookData.Attachments. SaveAttachments reads that
 * list back and writes each entry into a freshly emptied "Attachments" subfolder under a unique
 * name. RemoveAttachmentsPath deletes that subfolder afterwards. The settings are read lazily and
 * kept in one cached field. Every step records its progress in a recorder scope.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
  using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
  using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
  using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
  using Attachment = AppComponents.Interfaces.OfficeIntegration.IOfficeAttachmentAdapter;
  using AttachmentProvider = AppComponents.Interfaces.OfficeIntegration.IOfficeDocumentAttachmentProvider;
  using OpCodes = PrivateInterfaces.OpCodes.UseCaseBusiness3Module;

  [DmsService(typeof(IOiAttachmentsProvider))]
  public sealed class OiAttachmentsProvider : IOiAttachmentsProvider
  {
    #region [ fields ]

    /// <summary>
    /// Name of the subfolder that holds saved attachments; both the save path and the remove path
    /// are built from it.
    /// </summary>
    private const string AttachmentsSubDir = "Attachments";
    /// <summary>
    /// Cache for the Settings property; it stays null until first use and is read again only while
    /// it is still null.
    /// </summary>
    private OiSettings _oiSettings;
    #endregion

    #region [ methods & functions ]

    /// <summary>
    /// Starts from the adapter's attachment list, keeps only real file attachments when
    /// AttachmentsOnlyFiles is set, then applies either the dialog or the extension list. Only a
    /// non-empty result is stored on the document; in every other case OutlookData.Attachments
    /// keeps its previous value.
    /// </summary>
    public void SelectAttachments(OiDocument oiDocument, OiProfileArchiveMail archiveMailProfile)
    {
      if (oiDocument == null)
      {
        throw new ArgumentNullException("oiDocument", "NO OI-document given!");
      }
      if (archiveMailProfile == null)
      {
        throw new ArgumentNullException("archiveMailProfile", "NO archive-MAIL-profile!");
      }
      if (oiDocument.DocumentAdapter == null)
      {
        throw new MemberAccessException("NO document-adapter given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.SelectAttachments, null, null, this))
      {
        if (archiveMailProfile.ArchiveAttachments)
        {
          // Attention: Attachments contain ONLY Office-Attachments, they do NOT contain ANY OM-Attachments 
          IReadOnlyList<Attachment> attachments = AsAttachmentProvider(oiDocument.DocumentAdapter).ProvideAttachments();
          // Logs the count, or "<null>" when the provider returned no list at all.
          scope.RecordInformation("attachments = " + (attachments?.Count.ToString() ?? "<null>"));

          if ((attachments != null) && (attachments.Count > 0))
          {
            // Filter attachments by object type (only file-attachments, like MS Word files etc.)
            if (archiveMailProfile.AttachmentsOnlyFiles)
            {
              scope.RecordInformation("Only classic Outlook-File-Attachments wanted!");
              // The file-type filter never returns null, but it can return an empty list, for
              // example when every attachment is an embedded image.
              attachments = CheckAttachmentsAgainstFileOutlookAttachments(archiveMailProfile, attachments);
            }

            // Filter attachments by onscreen dialog or automatically (via black-/whitelist)
            if ((attachments != null) && (attachments.Count > 0) && archiveMailProfile.AttachmentSelection)
            {
              scope.RecordInformation("attachments selected MANUALLY (dialog)!");
              // The dialog is used only when file filtering left something to pick from; an empty
              // list falls through to the automatic branch, which then just logs that there is
              // nothing to check.
              attachments = SelectAttachmentsViaDialog(oiDocument, attachments);
            }
            else
            {
              scope.RecordInformation("attachments selected AUTOMATICALLY!");
              // Can return null when the profile's rule is none of All, Include or Exclude; the
              // check below then leaves the document unchanged.
              attachments = CheckAttachmentsAgainstBlackWhiteLists(archiveMailProfile, attachments);
            }
          }
          else
          {
            scope.RecordInformation("attachment-provider returned NO attachments!");
          }

          if ((attachments != null) && (attachments.Count > 0))
          {
            // SaveAttachments reads its input from here, so this assignment must happen before
            // that call.
            oiDocument.OutlookData.Attachments = attachments;
            scope.RecordInformation($"{attachments.Count} attachments was assigned to oiDocument.OutlookData.Attachments!");
            return;
          }
        }
        else
          scope.RecordInformation($"NO attachments archived (ArchiveAttachments = '{archiveMailProfile.ArchiveAttachments}')");
      }
    }

    /// <summary>
    /// Expects OutlookData.Attachments to be set already, normally by SelectAttachments; its count
    /// is read for the log before any work starts.
    /// </summary>
    public void SaveAttachments(string temporaryPath, OiDocument oiDocument)
    {
      if (String.IsNullOrEmpty(temporaryPath))
      {
        throw new ArgumentNullException("temporaryPath", "NO temporary-path given!");
      }
      if (oiDocument == null)
      {
        throw new ArgumentNullException("oiDocument", "NO OI-document given!");
      }

      using (DmsRecorder.RecordScope(Reasons.Information, OpCodes.SaveAttachments, $"{temporaryPath} | attachments-count: {oiDocument.OutlookData.Attachments.Count}", null, this))
      {
        // Empties and recreates the subfolder, so the save always starts in an empty directory and
        // only attachments of this one mail can collide by name.
        var attachmentsPath = GuardAttachmentsSubDirectory(temporaryPath);

        SaveAttachmentsToAttachmentsPath(attachmentsPath, oiDocument);
      }
    }

    /// <summary>
    /// Accepts either the temporary root or a path that already ends in the subfolder name, so
    /// callers may pass either form.
    /// </summary>
    public void RemoveAttachmentsPath(string temporaryPath)
    {
      if (String.IsNullOrEmpty(temporaryPath))
      {
        throw new ArgumentNullException("temporaryPath", "NO temporary-path given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.RemoveAttachmentsPath, temporaryPath, null, this))
      {
        // The comparison is case-sensitive: "C:\Tmp\Attachments" is used as it is, while "C:\Tmp"
        // becomes "C:\Tmp\Attachments".
        var attachmentsPath = !temporaryPath.EndsWith(AttachmentsSubDir) ? Path.Combine(temporaryPath, AttachmentsSubDir) : temporaryPath;
        scope.RecordInformation("attachments-path to remove = " + attachmentsPath);

        if (Directory.Exists(attachmentsPath))
        {
          // Recursive delete removes the folder together with any saved attachment files in it.
          Directory.Delete(attachmentsPath, true);
          scope.RecordInformation("directory " + attachmentsPath + " DELETED!");

          // The folder can still exist for a short time after Delete returns. This loop polls up
          // to AttachmentPathDeleteRepeatCount times and sleeps AttachmentPathDeleteTimeout
          // between checks. If the folder is still there after that, it gives up without an error.
          for (int i = 0; Directory.Exists(attachmentsPath); ++i)
          {
            if (i < Settings.OutlookSettings.AttachmentPathDeleteRepeatCount)
            {
              scope.RecordInformation($"trigger Directory.Delete wait cycle ({i})");
              System.Threading.Thread.Sleep(Settings.OutlookSettings.AttachmentPathDeleteTimeout);
            }
            else
              break;
          }
        }
        else
          scope.RecordInformation("directory " + attachmentsPath + " does NOT EXIST!");
      }
    }

    /// <summary>
    /// All four checks run before the recorder scope opens. A missing file is rejected here, so the
    /// adapter only ever receives a path that existed at the moment of the check.
    /// </summary>
    public void AddNewAttachment(IOfficeDocumentAdapter documentAdapter, string fullName, string displayName)
    {
      if (documentAdapter == null)
      {
        throw new ArgumentNullException("documentAdapter", "NO document-adapter given!");
      }
      if (String.IsNullOrEmpty(fullName))
      {
        throw new ArgumentNullException("fullName", "NO fullname given!");
      }
      if (String.IsNullOrEmpty(displayName))
      {
        throw new ArgumentNullException("displayName", "NO displayName given!");
      }
      if (!File.Exists(fullName))
      {
        throw new ArgumentException("phys. file " + fullName + " does NOT EXIST!", "fullName");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.AddNewAttachment, displayName + " -> " + fullName, null, this))
      {
        AsAttachmentProvider(documentAdapter).AddNewAttachment(fullName, displayName);
        scope.RecordInformation("attachment " + displayName + " ADDED!");
      }
    }
    #endregion

    #region [ tools ]

    /// <summary>
    /// Reads the settings through the settings service on first access. If the service is missing,
    /// the cache stays null and a later access tries again.
    /// </summary>
    private OiSettings Settings
    {
      get
      {
        if (_oiSettings == null)
        {
          _oiSettings = DmsServiceProvider.GetService<IOiSettingsService>()?.ReadOiSettings();
        }
        return _oiSettings;
      }
    }

    /// <summary>
    /// Turns a document adapter into its attachment-provider interface. An adapter that does not
    /// implement it raises ArgumentException instead of giving a null result.
    /// </summary>
    private AttachmentProvider AsAttachmentProvider(IOfficeDocumentAdapter documentAdapter)
    {
      if (documentAdapter == null)
      {
        throw new ArgumentNullException(nameof(documentAdapter), "NO document-adater given!");
      }

      var result = documentAdapter as AttachmentProvider;
      if (!(documentAdapter is AttachmentProvider))
      {
        throw new ArgumentException("given document-adapter is NOT an attachment-provider!");
      }
      return result;
    }

    /// <summary>
    /// Returns the subfolder path under temporaryPath. RemoveAttachmentsPath runs first, so any
    /// files left over from an earlier save are gone before CreateDirectory runs.
    /// </summary>
    private string GuardAttachmentsSubDirectory(string temporaryPath)
    {
      if (String.IsNullOrEmpty(nameof(temporaryPath)))
      {
        throw new ArgumentNullException(nameof(temporaryPath), "NO temporary-path given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.GuardAttachmentsSubDirectory, temporaryPath, null, this))
      {
        RemoveAttachmentsPath(temporaryPath);
        scope.RecordInformation("path REMOVED!");

        var result = Path.Combine(temporaryPath, AttachmentsSubDir);
        scope.RecordInformation("attachments-path = " + result);
        if (!Directory.Exists(result))
        {
          Directory.CreateDirectory(result);
          scope.RecordInformation("attachments-path CREATED!");
        }

        scope.SetScopeReturnValue(result);
        return result;
      }
    }

    /// <summary>
    /// Gives each attachment a file name that is unique in the folder, stores it in FileNameNew,
    /// and then saves the attachment. SaveAsFile receives only the folder, so FileNameNew must be
    /// set before it is called.
    /// </summary>
    private void SaveAttachmentsToAttachmentsPath(string attachmentsPath, OiDocument oiDocument)
    {
      if (String.IsNullOrEmpty(attachmentsPath))
      {
        throw new ArgumentNullException(nameof(attachmentsPath), "NO attachments-path given!");
      }
      if (oiDocument == null)
      {
        throw new ArgumentNullException(nameof(oiDocument), "NO OI-document given!");
      }
      if (!Directory.Exists(attachmentsPath))
      {
        throw new ArgumentException("attachments-path does NOT EXIST!", nameof(attachmentsPath));
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.SaveAttachmentsToAttachmentsPath, $"attachments-count = {oiDocument.OutlookData.Attachments.Count} | {attachmentsPath}", null, this))
      {
        if (oiDocument.OutlookData.Attachments.Count > 0)
        {
          foreach (var attachment in oiDocument.OutlookData.Attachments)
          {
            // Create an unique attachment-name in the attachments-path:
            bool doExist = true;
            string fullFileName;
            int i = 1;
            // If no file service is registered, Exists is never checked; every name counts as free
            // and the original file name is kept.
            var fileServices = DmsServiceProvider.GetService<IFileServicesProvider>();
            // Path.GetFileName removes any directory part of the attachment's file name, so the
            // file always lands directly in the subfolder.
            fullFileName = Path.Combine(attachmentsPath, Path.GetFileName(attachment.FileName));
            scope.RecordInformation("fullFileName = " + fullFileName + " (over attachment.FileName)");

            do
            {
              // Each clash appends "1" to the name already built, because i stays 1. For example,
              // "report.pdf" becomes "report1.pdf", and if that exists too, "report11.pdf".
              doExist = fileServices?.Exists(fullFileName) ?? false;
              if (doExist)
              {
                scope.RecordInformation("fileName: " + fullFileName + " not unique --> new fileName: " + attachment.FileName);
                var newFileName = Path.GetFileNameWithoutExtension(fullFileName);
                newFileName += $"{i}";
                // The extension comes from the original attachment name, so it stays the same
                // however many digits are appended.
                newFileName += Path.GetExtension(attachment.FileName);
                fullFileName = Path.Combine(attachmentsPath, newFileName);
              }
              else
              {
                // Only the name without a folder is stored; the loop ends here because doExist is
                // false.
                attachment.FileNameNew = Path.GetFileName(fullFileName);
              }
            } while (doExist);

            // can't predict what happens with closed streams within .OFT-documents,
            // more details see Outlook-attachment-adapter ...
            attachment.SaveAsFile(attachmentsPath);
            scope.RecordInformation("attachment (attachment.FileNameNew: '" + attachment.FileNameNew + "'; attachment.DisplayName: '" + attachment.DisplayName + "') SAVED");
          }
        }
        else
          scope.RecordInformation("NO attachments to save!");
      }
    }

    /// <summary>
    /// Hands the adapter and the pre-filtered list to the selection dialog component. If no dialog
    /// component is registered, or the dialog yields nothing, the result is null.
    /// </summary>
    private IReadOnlyList<Attachment> SelectAttachmentsViaDialog(OiDocument oiDocument, IReadOnlyList<Attachment> attachments)
    {
      if (oiDocument == null)
      {
        throw new ArgumentNullException("oiDocument", "NO OI-document given!");
      }
      if (oiDocument.DocumentAdapter == null)
      {
        throw new MemberAccessException("NO document-adapter given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.SelectAttachmentsViaDialog, null, null, this))
      {
        IReadOnlyList<Attachment> result = DmsServiceProvider.GetServiceComponent<IOiAttachmentSelectionDialog>()?.SelectAttachments(oiDocument.DocumentAdapter, attachments);
        scope.SetScopeReturnValue(result?.Count.ToString() ?? "<null>" ?? "");
        return result;
      }
    }

    /// <summary>
    /// Applies the profile's AttachmentsRule. All copies the list, Include keeps matching
    /// extensions, Exclude drops them, and any other rule yields null.
    /// </summary>
    private IReadOnlyList<Attachment> CheckAttachmentsAgainstBlackWhiteLists(OiProfileArchiveMail archiveMailProfile, IReadOnlyList<Attachment> attachments)
    {
      IList<Attachment> result = null;
      if (archiveMailProfile == null)
      {
        throw new ArgumentNullException("archiveMailProfile", "NO archive-mail-profile given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.CheckAttachmentsAgainstBlackWhiteLists, null, null, this))
      {
        if (attachments.Count > 0)
        {
          // 3.2.2.a) AttachmentsRule.All - Do not apply any mail/attachment-filter-option!
          if (archiveMailProfile.AttachmentsRule == AttachmentsRuleType.All)
          {
            // A copy is made so that the returned list is separate from the provider's list.
            result = new List<Attachment>(attachments);
          }

          // 3.2.3.b) AttachmentsRule.Include - apply only the attachment-filter-list as INCLUDE-filter!
          else if (archiveMailProfile.AttachmentsRule == AttachmentsRuleType.Include)
          {
            result = CheckAgainstAttachmentList(archiveMailProfile, attachments, scope,
              (mailProfile, extension, attachment, innerScope, theAttachments) =>
              {
                innerScope.RecordInformation("doing WHITELIST-check!");
                // The match is a case-insensitive comparison against each entry of the list. For
                // example, with the list "PDF;DOCX" the extension "doc" is not kept. An attachment
                // without an extension never passes this check.
                if (IsExtensionListed(mailProfile.AttachmentsList, extension))
                {
                  theAttachments.Add(attachment);
                  innerScope.RecordInformation("attachment " + attachment.FileName + " ADDED!");
                }
                else
                  innerScope.RecordInformation(extension + " NOT contained!");
              });
          }

          // 3.2.3.c) AttachmentsRule.Exclude - apply only the attachment-filter-list as EXCLUDE-filter
          else if (archiveMailProfile.AttachmentsRule == AttachmentsRuleType.Exclude)
          {
            result = CheckAgainstAttachmentList(archiveMailProfile, attachments, scope,
              (mailProfile, extension, attachment, innerScope, theAttachments) =>
              {
                innerScope.RecordInformation("doing BLACKLIST-check!");
                // The same entry comparison inverted: with the list "EXE" only "exe" is dropped.
                // An attachment without an extension is never dropped here.
                if (!IsExtensionListed(mailProfile.AttachmentsList, extension))
                {
                  theAttachments.Add(attachment);
                  innerScope.RecordInformation("attachment " + attachment.FileName + " ADDED!");
                }
                else
                  innerScope.RecordInformation(extension + " IS contained!");
              });
          }
          else
            scope.RecordInformation("NO VALID attachment-rule -> NO result!");
        }
        else
          scope.RecordInformation("NO attachments to check (0)");

        scope.SetScopeReturnValue((result as IReadOnlyList<Attachment>)?.Count.ToString() ?? "<null>");
      }
      // List<T> implements IReadOnlyList, so this cast yields the list itself, or null when no
      // rule matched.
      return result as IReadOnlyList<Attachment>;
    }

    /// <summary>
    /// Drops attachments whose names look like images embedded in the mail body and keeps
    /// everything else. Attachments whose file name is empty once the extension is removed, such as
    /// ".config", go into neither branch and are dropped.
    /// </summary>
    private IReadOnlyList<Attachment> CheckAttachmentsAgainstFileOutlookAttachments(OiProfileArchiveMail archiveMailProfile, IReadOnlyList<Attachment> attachments)
    {
      IList<Attachment> result = new List<Attachment>();
      if (archiveMailProfile == null)
      {
        throw new ArgumentNullException("archiveMailProfile", "NO archive-mail-profile given!");
      }

      using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.CheckAttachmentsAgainstFileOutlookAttachments, null, null, this))
      {
        if (attachments.Count > 0)
        {
          foreach (var attachment in attachments)
          {
            // to compare extension case-insensitive
            var fileName = Path.GetFileNameWithoutExtension(attachment.FileName)?.ToUpper();
            scope.RecordInformation("current attachment-filename = " + attachment.FileName);
            if (!String.IsNullOrEmpty(fileName))
            {
              var fileExt = Path.GetExtension(attachment.FileName)?.ToUpper();
              int i;
              // For example, "image001.png" gives the name "IMAGE001", which is longer than 7
              // characters; ".PNG" is not an office type; the whole name is longer than 11
              // characters; and "001" parses as a number, so it is skipped. By contrast,
              // "image001.docx" is kept because ".DOCX" starts with ".DO", and "imageABC.png" is
              // kept because "ABC" does not parse.
              if (fileName.StartsWith("IMAGE") && (fileName.Length > 7)
                  && !fileExt.StartsWith(".DO")
                  && !fileExt.StartsWith(".XL")
                  && !fileExt.StartsWith(".PDF")
                  && !fileExt.StartsWith(".PPT")
                  && !fileExt.StartsWith(".MSG")
                  && (attachment.FileName.Length > 11)
                  && Int32.TryParse(fileName.Substring(5, 3), out i))
              {
                scope.RecordInformation("no classic Outlook-Attach-File - Filename has structure <IMAGEnnn*.*>, see conrete filename: " + attachment.FileName);
              }
              else
              {
                scope.RecordInformation("classic Outlook-Attach-File found: see conrete filename: " + attachment.FileName);
                result.Add(attachment);
              }
            }
          }
        }
        else
          scope.RecordInformation("NO attachments-list given - attachments.Count = 0!");

        scope.SetScopeReturnValue((result as IReadOnlyList<Attachment>)?.Count.ToString() ?? "<null>");
      }
      return result as IReadOnlyList<Attachment>;
    }

    /// <summary>
    /// Shared loop for the Include and Exclude rules. It reduces each attachment to its extension
    /// without the leading period and lets filterLogic decide whether to add it to the result list.
    /// When the profile's list is empty, the result stays empty, so under either rule no attachment
    /// is chosen.
    /// </summary>
    private static IList<Attachment> CheckAgainstAttachmentList(OiProfileArchiveMail archiveMailProfile, IReadOnlyList<Attachment> attachments, IRecorderScope scope, Action<OiProfileArchiveMail, String, Attachment, IRecorderScope, IList<Attachment>> filterLogic)
    {
      IList<Attachment> result = new List<Attachment>();
      if (archiveMailProfile == null)
      {
        throw new ArgumentNullException("archiveMailProfile", "NO archive-mail profile given!");
      }
      if (!String.IsNullOrEmpty(archiveMailProfile.AttachmentsList))
      {
        scope.RecordInformation("list = " + archiveMailProfile.AttachmentsList);

        foreach (var attachment in attachments)
        {
          // to compare only extensions case-insensitive
          var extension = Path.GetExtension(attachment.FileName);
          scope.RecordInformation("current extension = " + extension);
          // Path.GetExtension returns ".pdf" with the period, while the profile list is compared
          // without it, so "report.pdf" is checked as "pdf".
          if (!String.IsNullOrEmpty(extension) && (extension.StartsWith(".")))
          {
            extension = extension.Substring(1);
            scope.RecordInformation("extension AFTER period-trim = " + extension);
          }

          // execute rule-specific include-/exclude-filter-check-logic
          filterLogic(archiveMailProfile, extension, attachment, scope, result);
          scope.RecordInformation("filter-logic applied!");
        }
      }
      else
        scope.RecordInformation("NO attachments-list given!");

      return result;
    }

    /// <summary>
    /// Tells whether the extension equals one ';'-separated entry of the list, ignoring case.
    /// </summary>
    private static bool IsExtensionListed(string attachmentsList, string extension)
    {
      if (String.IsNullOrEmpty(attachmentsList) || String.IsNullOrEmpty(extension))
        return false;
      return Array.Exists(attachmentsList.Split(';'), entry => String.Equals(entry.Trim(), extension, StringComparison.OrdinalIgnoreCase));
    }
    #endregion
  }
}
