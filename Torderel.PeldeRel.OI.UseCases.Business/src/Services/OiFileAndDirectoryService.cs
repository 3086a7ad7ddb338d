/*
 * Supplies the filesystem helpers the Office integration uses around its working copies.
 * GetOiTemporaryPath builds a fixed subfolder under the temp directory reported by
 * Path.GetTempPath, and GetOiTemporaryLinksPath nests a Links folder inside it; both create
 * missing folders on every call. GuardInvalidFileNameCharacters turns any text into a usable file
 * name. DeleteTemporaryFiles removes a batch synchronously, skipping missing files and recording
 * non-system failures so that one bad file does not stop the rest. DeleteFileAsync retries a
 * single delete on a background task, and the settings service it reads is resolved lazily on
 * first use and then kept in a field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     Function(s) for the OI's filesystem-access
    /// </summary>
    [DmsService(typeof(IOiFileAndDirectoryService))]
    public sealed class OiFileAndDirectoryService : IOiFileAndDirectoryService
    {
        #region PRIVATE CONSTANTS...

        /// <summary>
        ///     The subdirectory of all doc/xls/ppt-files to open
        /// </summary>
        private const string DocumentPath           = @"Saperion" + "\\" + @"Office";
        /// <summary>
        ///     The subdirectory of all doc/xls/ppt-file-links
        /// </summary>
        private const string DocumentLinksPath      = @"Links";
        /// <summary>
        ///     the char to replace invalid characters of a filename
        /// </summary>
        private const char   DefaultReplacementChar = '-';

        #endregion

        #region PRIVATE PROPERTIES...

        /// <summary>
        ///     a settings-service
        /// </summary>
        private IOiSettingsService _settingsService;
        
        /// <summary>
        ///     the oi-settings
        /// </summary>
        private IOiSettingsService SettingsService  { get { return _settingsService ?? (_settingsService = _settingsService = DmsServiceProvider.GetService<IOiSettingsService>()); } }
        
        #endregion

        #region PUBLIC FUNCTIONS...

        /// <summary>
        ///     GETS the directory of temporary files
        /// </summary>
        /// <returns>
        ///     the directory of temporary files
        /// </returns>
        public String GetOiTemporaryPath()
        {
            // The result is Path.GetTempPath plus the DocumentPath subfolder, so a temp path of
            // C:\Temp\ gives C:\Temp\ followed by the two-level DocumentPath folder. The raw temp
            // path is recorded before the two are combined. Directory.CreateDirectory would create
            // both levels and does nothing for a folder that already exists, so the Exists check
            // only decides whether a CREATED entry is recorded. Nothing is cached, so a folder
            // removed between calls is simply created again on the next call.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.GetOiTemporaryPath, null, null, this))
            {
                // prepare the result
                var sRetVal = Path.GetTempPath();

                // record the work
                recorderScope.RecordInformation(sRetVal);

                // add the document-path
                sRetVal = Path.Combine(sRetVal, OiFileAndDirectoryService.DocumentPath);

                // check for existence and create it if not...
                if (!Directory.Exists(sRetVal))
                {
                    // create folder
                    Directory.CreateDirectory(sRetVal);

                    // record the work
                    recorderScope.RecordInformation(String.Concat("CREATED ", sRetVal));
                }

                // finally set the result
                recorderScope.SetScopeReturnValue(sRetVal);

                // The path is handed to the scope as its return value while the scope is still
                // open, before the using block disposes it on return.
                return (sRetVal);
            }
        }

        /// <summary>
        ///     GETS the directory of the temporary file-links
        /// </summary>
        /// <returns>
        ///     the directory of the temporary file-links
        /// </returns>
        public String GetOiTemporaryLinksPath()
        {
            // Building on GetOiTemporaryPath means the parent folder already exists, and is
            // recorded in its own nested scope, before the Links subfolder is checked. The result
            // is therefore always one level below the documents folder, for example C:\Temp\ plus
            // DocumentPath plus \Links.
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.GetOiTemporaryLinksPath, null, null, this))
            {
                // prepare the result
                var sRetVal = GetOiTemporaryPath();

                // add the links-path
                sRetVal = Path.Combine(sRetVal, OiFileAndDirectoryService.DocumentLinksPath);

                // check for existence and create it if not...
                if (!Directory.Exists(sRetVal))
                {
                    // create folder
                    Directory.CreateDirectory(sRetVal);

                    // record the work
                    recorderScope.RecordInformation(String.Concat("CREATED ", sRetVal));
                }

                // finally set the result
                recorderScope.SetScopeReturnValue(sRetVal);

                // The folder existed when it was checked, but no handle is held on it, so another
                // process can still remove it after this returns.
                return (sRetVal);
            }
        }

        /// <summary>
        ///     GUARDS a filename to have any invalid characters replaced with a given character
        /// </summary>
        /// <param name="inputName">the filename to guard</param>
        /// <param name="replacement">the char to replace invalid characters</param>
        /// <remarks>
        ///     <para>
        ///         if there are multiple invalid characters in the filename, they will <b>all</b> be replaced by <paramref name="replacement"/>
        ///     </para>
        /// </remarks>
        /// <returns>
        ///     the guarded filename with the characters replaced
        /// </returns>
        public String GuardInvalidFileNameCharacters([NotNull] String inputName, Char replacement)
        {
            // prepare the result
            String sReturn;

            // sanity check
            if (!String.IsNullOrEmpty(inputName))
            {
                // prepare the replacement-char
                var replaceChar = Array.IndexOf(Path.GetInvalidFileNameChars(), replacement) > -1 ? OiFileAndDirectoryService.DefaultReplacementChar : replacement;

                // prepare the builder
                var sb = new StringBuilder();

                // process the given name...
                foreach (Char c in inputName)
                {
                    // check for illegal char...
                    if (Array.IndexOf(Path.GetInvalidFileNameChars(), c) > -1)
                    {
                        // change the character
                        sb.Append(replaceChar);
                    }
                    else
                    {
                        // swallow the char
                        sb.Append(c);
                    }
                }

                // build the string
                sReturn = sb.ToString();
            }
            else
            {
                // retrieve a temporary filename
                var tempName = Path.GetTempFileName();

                // extract the filename itself
                sReturn = Path.GetFileName(tempName);

                // delete any temp-file
                if (File.Exists(tempName))
                {
                    // Path.GetTempFileName reserves the name by creating an empty .tmp file on
                    // disk. That file is removed right away, so only its bare name without a
                    // directory is returned, and the name is no longer reserved once the file is
                    // gone.
                    File.Delete(tempName);
                }
            }

            // Each invalid character is swapped one for one, so non-empty input keeps its length:
            // a:b?.docx with '_' gives a_b_.docx. If the replacement is itself an invalid
            // file-name character, DefaultReplacementChar is used instead, so a:b?.docx with '/'
            // gives a-b-.docx. Backslashes count as invalid too, so the input is expected to be a
            // bare name and not a full path. Null or empty input never throws and yields a fresh
            // temporary-file name instead.
            return (sReturn);
        }

        /// <summary>
        ///     DELETES a given number of files from the temp-folder
        /// </summary>
        /// <param name="filesToDelete">the files to delete</param>
        /// <exception cref="IOException">if an IO-error occurs</exception>
        public void DeleteTemporaryFiles([CanBeNull] IReadOnlyList<String> filesToDelete)
        {
            // setup the recorder-scope
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.DeleteTemporaryFiles, filesToDelete != null ? filesToDelete.Count.ToString() : "<null>", null, this))
            {
                // any arguments given?
                if ((filesToDelete != null) && (filesToDelete.Count > 0))
                {
                    // process all given files...
                    foreach (var filename in filesToDelete)
                    {
                        // safeguard against exceptions...
                        try
                        {
                            // check for existence...
                            if (File.Exists(filename))
                            {
                                // DELETE the file
                                File.Delete(filename);

                                // record the work
                                recorderScope.RecordInformation(String.Concat("file '", filename, "' DELETED!"));
                            }
                            else
                            {
                                // record the work
                                recorderScope.RecordInformation(String.Concat("file '", filename, "' does NOT EXIST!"));
                            }
                        }
                        catch (Exception exc)
                        {
                            // check for severe system-exception
                            if (exc.IsSystemException())
                            {
                                // re-throw
                                throw;
                            }

                            // record the problem and keep going...
                            DmsRecorder.RecordError(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.DeleteTemporaryFiles, null, exc);
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     will delete the given file in an asynchronous manner
        /// </summary>
        /// <param name="fileName">name of file to delete</param>
        /// <exception cref="ArgumentNullException">if no filename was provided</exception>
        public void DeleteFileAsync([NotNull] String fileName)
        {
            // sanity-check
            if (String.IsNullOrEmpty(fileName))
            {
                // This is the only exception the caller can see, because the name is checked on
                // the caller's thread. Everything after it runs on a task that is not returned,
                // and failures there are recorded or dropped inside the task. The task keeps
                // DelayForFileDelete when it lies in 1 to 1000 ms, otherwise 250, and
                // RepeatCountForFileDelete when it lies in 1 to 10, otherwise 4. It sleeps before
                // each delete attempt and stops once the file is gone, so with the defaults a
                // locked file gets up to four attempts with a 250 ms wait before each.
                throw (new ArgumentNullException(nameof(fileName), "NO filename given!"));
            }

            // delete file in asynchronous thread...
            Task.Factory.StartNew((state) =>
                                  {
                                      // work-around for accessed closure
                                      var fn = state as String;

                                      // setup the recorder-scope
                                      using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.DeleteFileAsync, "filename = " + fn, null, this))
                                      {

                                          // delete the file...
                                          // safeguard against exceptions...
                                          try
                                          {
                                              // prepare the parameters for deleting a file
                                              var iDelayTime  = SettingsService.OiSettings.InfrastructureSettings.DelayForFileDelete;

                                              // sanity check
                                              if ((iDelayTime <= 0) || (iDelayTime > 1000))
                                              {
                                                  // setup default
                                                  iDelayTime = 250;
                                              }

                                              // the 'busy-waiting' count
                                              var iBusyWaitingCount = SettingsService.OiSettings.InfrastructureSettings.RepeatCountForFileDelete;

                                              // sanity check
                                              if ((iBusyWaitingCount <= 0) || (iBusyWaitingCount > 10))
                                              {
                                                  // setup default
                                                  iBusyWaitingCount = 4;
                                              }

                                              // record the work
                                              recorderScope.RecordInformation($"file-delete parameters = {iDelayTime} ms | {iBusyWaitingCount}");

                                              // setup counter
                                              var repeatIteration = 0;

                                              // loop until repeat-count is reached or file was deleted successfully
                                              do
                                              {
                                                  // does the file still exist?
                                                  if (!String.IsNullOrEmpty(fn) && File.Exists(fn))
                                                  {
                                                      // wait a moment - the file may be still in use (which we have to check 'BEFORE' actual deletion!)
                                                      Thread.Sleep(iDelayTime); // not ideal, but what can you do...

                                                      // try to delete the file...
                                                      try
                                                      {
                                                          // delete the given file
                                                          File.Delete(fn);
                                                      }
                                                      catch (Exception exc)
                                                      {
                                                          // check for severe system-exception
                                                          if (exc.IsSystemException())
                                                          {
                                                              // rethrow
                                                              throw;
                                                          }

                                                          // record the work
                                                          DmsRecorder.RecordError(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.DeleteFileAsync, null, exc);
                                                      }

                                                      // record the work
                                                      recorderScope.RecordInformation($"delete in iteration {repeatIteration}");
                                                  }
                                                  
                                                  // check file-existence once more and loop or stop
                                                  repeatIteration += 1;
                                              }
                                              while ((repeatIteration < iBusyWaitingCount) && File.Exists(fn));
                                          }
                                          catch (ThreadAbortException exc)
                                          {
                                              // re-set the thread's abort
                                              Thread.ResetAbort();

                                              // record the work
                                              DmsRecorder.RecordError(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.DeleteFileAsync, null, exc);
                                          }
                                          catch (Exception exc)
                                          {
                                              // check for severe system-exception
                                              if (exc.IsSystemException() == false)
                                              {
                                                  // record the work
                                                  DmsRecorder.RecordError(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.DeleteFileAsync, null, exc);
                                              }
                                          }
                                      }
                                  },
                                  fileName);
        }

        /// <summary>
        ///     will set the specified file-attribute(s) on a given file
        /// </summary>
        /// <param name="fileName">name of file to set the attribute</param>
        /// <param name="attributes">the attribute(s)</param>
        /// <exception cref="ArgumentNullException">if no filename was provided</exception>
        /// <exception cref="FileNotFoundException">if the specified file does not exist</exception>
        /// <exception cref="IOException">if an IO-error occurs</exception>
        public void SetFileAttribute([NotNull] String fileName, FileAttributes attributes)
        {
            // sanity-check
            if (String.IsNullOrEmpty(fileName))
            {
                // An empty string is rejected with ArgumentNullException just like null, as in the
                // other file methods here.
                throw new ArgumentNullException(nameof(fileName), "NO filename given!");
            }
            // Both checks run before the recorder scope opens, so these failures leave no scope
            // record. File.Exists also returns false for a directory path or for a file it cannot
            // access, so such paths end up as FileNotFoundException here.
            if (!File.Exists(fileName))
            {
                // File.SetAttributes replaces the whole attribute set rather than adding flags.
                // Passing ReadOnly for a file that is Hidden | ReadOnly leaves it only ReadOnly,
                // so a caller who wants to add a flag must first combine it with the result of
                // GetFileAttributes. The attributes are read back afterwards only to record what
                // the filesystem actually applied.
                throw new FileNotFoundException("specified file DOES NOT EXIST!", fileName);
            }

            // setup the recorder-scope
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.SetFileAttribute, $"file = '{fileName}' | attribs = {attributes}", null, this))
            {
                // SET the attributes
                File.SetAttributes(fileName, attributes);

                // record the work
                recorderScope.RecordInformation($"specified attribs {attributes} SET!");

                // check the attributes
                var debugGetAttribs = File.GetAttributes(fileName);

                // record the work
                recorderScope.RecordInformation($"file-attribs RETRIEVED = {debugGetAttribs}");
            }
        }

        /// <summary>
        ///     will retrieve the current attributes of a given file
        /// </summary>
        /// <param name="fileName">name of file to get the attributes of</param>
        /// <returns>
        ///     the current attributes of a given file
        /// </returns>
        /// <exception cref="ArgumentNullException">if no filename was provided</exception>
        /// <exception cref="FileNotFoundException">if the specified file does not exist</exception>
        /// <exception cref="IOException">if an IO-error occurs</exception>
        public FileAttributes GetFileAttributes([NotNull] String fileName)
        {
            // sanity-check
            if (String.IsNullOrEmpty(fileName))
            {
                // Same input rule as SetFileAttribute: null or empty names are rejected before any
                // filesystem access.
                throw new ArgumentNullException(nameof(fileName), "NO filename given!");
            }
            // The file can still vanish between this check and File.GetAttributes. In that case
            // File.GetAttributes raises its own IOException-derived error, which is not caught
            // here.
            if (!File.Exists(fileName))
            {
                // The missing path is carried in the exception's FileName property, so callers can
                // report it.
                throw new FileNotFoundException("specified file DOES NOT EXIST!", fileName);
            }

            // prepare the result
            FileAttributes eReturn;

            // setup the recorder-scope
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.GetFileAttributes, "file = '" + fileName + "'", null, this))
            {
                // GET the attributes
                eReturn = File.GetAttributes(fileName);

                // record the work
                recorderScope.RecordInformation($"current attribs {eReturn} RETR!");
            }

            // The value is a flag combination such as ReadOnly | Archive, so callers should test a
            // single flag with a bitwise AND or HasFlag, not with equality.
            return (eReturn);
        }
        #endregion
    }
}
