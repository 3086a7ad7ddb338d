/*
 * Shared base for office adapters. It releases COM proxies, shows modal message boxes under a
 * common default title, resolves the use-case entry point on first use and can delete a file that
 * is in the way. Both Nar overloads follow one flow: ignore null, log and skip objects that are
 * not COM proxies, release, log a negative count, and return the remaining reference count (0 when
 * nothing was released). Failures that DmsExceptionHelper does not count as system exceptions are
 * logged and swallowed, so callers carry on after a failed release or delete.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    public abstract class AdapterBase
    {
        /// <summary>
        /// The title to be used for messages.
        /// </summary>
        protected const string OiTitle = @"PELDEREL classic Office Integration";

        /// <summary>
        /// Resolved on first read from DmsServiceProvider through
        /// LazyInitializer.EnsureInitialized, which both stores the instance in the field and
        /// returns it. Assigning null makes the next read resolve a fresh instance.
        /// </summary>
        private IOiUseCasesEntryPoint _useCasesEntryPoint;
        protected IOiUseCasesEntryPoint OiEntryPoint
        {
            get
            {
                if (_useCasesEntryPoint == null)
                    _useCasesEntryPoint = LazyInitializer.EnsureInitialized(ref _useCasesEntryPoint,
                        () => DmsServiceProvider.GetService<IOiUseCasesEntryPoint>(null));

                return _useCasesEntryPoint;
            }
            set
            {
                _useCasesEntryPoint = value;
            }
        }

        /// <summary>
        /// Releases one reference of a COM runtime callable wrapper with Marshal.ReleaseComObject
        /// and returns the count it reports, for example 0 once the last .NET reference is gone. A
        /// null argument returns 0 without logging. A plain .NET object returns 0, is logged and is
        /// never released.
        /// </summary>
        protected int Nar(object o)
        {
            int rc = 0;

            try
            {
                if (o != null)
                {
                    if (Marshal.IsComObject(o))
                    {
                        int cnt = Marshal.ReleaseComObject(o);

                        // A negative count means the wrapper was released more often than it was
                        // acquired; it is only logged and is still returned to the caller.
                        if (cnt < 0)
                            DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.Nar, null,
                                $"ERROR: RefCount negativ!!! ({cnt}) - thus COM-object OVER-RELEASED");

                        rc = cnt;
                    }
                    else
                        DmsRecorder.RecordError(Reasons.Support, AdaptersModule.Nar, null,
                            $"ERROR: provided object is not a COM proxy");
                }
            }
            catch (Exception ex)
            {
                // System exceptions propagate; anything else is logged twice, as an error and as a
                // message, and 0 is returned.
                if (DmsExceptionHelper.IsSystemException(ex))
                    throw;

                DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.Nar, null, ex);
                DmsRecorder.Record(Reasons.Technical, AdaptersModule.Nar, null, $"ERROR: Exception: {ex.Message}");
            }

            return rc;
        }

        /// <summary>
        /// Same flow as the other overload, but the caller decides how to release, for instance
        /// with Marshal.FinalReleaseComObject, which drops all references and returns 0. A null
        /// delegate is rejected before the try block, so that ArgumentNullException always reaches
        /// the caller.
        /// </summary>
        protected int Nar(object o, Func<object, int> releaseKind)
        {
            int rc = 0;

            if (releaseKind == null)
                throw new ArgumentNullException($"{nameof(releaseKind)}", $"{nameof(releaseKind)} MUST be given (<null>)!");

            try
            {
                if (o != null)
                {
                    if (Marshal.IsComObject(o))
                    {
                        DmsRecorder.RecordInformation(Reasons.Support, AdaptersModule.Nar, null,
                            "doing releaseKind-action");

                        int cnt = releaseKind.Invoke(o);

                        if (cnt < 0)
                            DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.Nar, null,
                                $"ERROR: RefCount negativ!!! ({cnt}) - thus COM-object OVER-RELEASED");

                        rc = cnt;
                    }
                    else
                        DmsRecorder.RecordError(Reasons.Support, AdaptersModule.Nar, null,
                            $"ERROR: provided object is not a COM proxy");
                }
            }
            catch (Exception ex)
            {
                if (DmsExceptionHelper.IsSystemException(ex))
                    throw;

                DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.Nar, null, ex);
                DmsRecorder.Record(Reasons.Technical, AdaptersModule.Nar, null, $"ERROR: Exception: {ex.Message}");
            }

            return rc;
        }

        /// <summary>
        /// The message helpers block until the user closes the box; a null title falls back to
        /// OiTitle.
        /// </summary>
        protected void ShowErrorMessage(string message, string title)
        {
            MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        protected void ShowInformationMessage(string message, string title)
        {
            MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        protected void ShowWarningMessage(string message, string title)
        {
            MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        protected OiMessageResult ShowWarningYesNoMessage(string message, string title)
        {
            var result = MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

            // Any result other than Yes or No maps to None.
            var rc = OiMessageResult.None;

            if (result == DialogResult.Yes)
                rc = OiMessageResult.Yes;
            else if (result == DialogResult.No)
                rc = OiMessageResult.No;

            return rc;
        }

        /// <summary>
        /// Acts only when the named file exists: with delete set it tries to remove the file,
        /// otherwise it only logs. A null or empty name does nothing beyond opening the recorder
        /// scope.
        /// </summary>
        protected void GuardFileDoesAlreadyExist(string fullName, bool delete = true)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Technical, AdaptersModule.GuardFileDoesAlreadyExist, fullName,
                nativeArg0: this))
            {
                if (!string.IsNullOrEmpty(fullName))
                {
                    if (File.Exists(fullName))
                    {
                        scope.RecordInformation($"file {fullName} does already exist");

                        if (delete)
                        {
                            try
                            {
                                // A failed delete, for example of a file locked by another
                                // process, is logged and swallowed, so the file may still exist
                                // when this method returns.
                                File.Delete(fullName);
                                scope.RecordInformation($"file {fullName} DELETED!");
                            }
                            catch (Exception ex)
                            {
                                if (DmsExceptionHelper.IsSystemException(ex))
                                    throw;

                                DmsRecorder.RecordError(Reasons.Technical, AdaptersModule.GuardFileDoesAlreadyExist, null, ex);
                            }
                        }
                        else
                            scope.RecordInformation($"file {fullName} NOT deleted!");
                    }
                }
            }
        }
    }
}
