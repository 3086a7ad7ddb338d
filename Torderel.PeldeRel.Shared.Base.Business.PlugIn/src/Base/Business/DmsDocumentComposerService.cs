/*
 * Creates a document's first native file and inserts an existing file from disk into a document,
 * handing both jobs to a native document composer that is fetched from the service provider on
 * first use. Each public method checks its arguments and then runs its work inside a recorder
 * scope tagged with its own op code. On failure it records the exception, rethrows system
 * exceptions unchanged and wraps all others in a DmsBusinessException. InsertPhysicalFile calls
 * GuardPhysicalFile to confirm the file exists before the composer sees it.
 */
using System;
using System.Globalization;
using System.Threading;

using Torderel.PeldeRel.Shared.Base.Business.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.Framework.PlugInModel;
using System.IO;

namespace Torderel.PeldeRel.Shared.Base.Business
{
    [Service(typeof(IDmsDocumentComposerService))]
    public sealed class DmsDocumentComposerService : IDmsDocumentComposerService
    {
        /// <summary>
        /// Cached composer, filled by the NativeDocumentComposer property on first access; read it
        /// only through that property so it is always resolved.
        /// </summary>
        private IDmsNativeDocumentComposer _nativeDocumentComposer;

        public void CreateInitialNativeDocument(IDmsDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given! (<null>)");
            }

            // The using block disposes the scope whether the composer returns or throws, so the
            // trace span is always closed.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Application,
                                                                  DocumentComposerServiceModule.CreateInitialNativeDocument))
            {
                try
                {
                    NativeDocumentComposer.CreateNewNativeDocument(document);
                }
                catch (Exception ex)
                {
                    // The exception is recorded before deciding how to rethrow, so every failure
                    // is traced, system or not.
                    DmsRecorder.RecordError(DocumentComposerServiceModule.CreateInitialNativeDocument, ex);

                    // A bare throw keeps the original stack trace; only exceptions this helper
                    // does not class as system exceptions are wrapped below.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    // A null or empty name is shown as "<null>"; for example, Name "" gives "error
                    // creating native doc: '<null>'".
                    string message = string.Format(CultureInfo.CurrentCulture, "error creating native doc: '{0}'", string.IsNullOrEmpty(document.Name) ? "<null>" : document.Name);
                    DmsRecorder.RecordError(DocumentComposerServiceModule.CreateInitialNativeDocument, message);
                    // The caught exception becomes the inner exception, so callers still reach the
                    // composer's original error.
                    throw new DmsBusinessException(message, ex);
                }
            }
        }

        public void InsertPhysicalFile(IDmsDocument document, string physicalFileName)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document given! (<null>)");
            }

            // An empty string is rejected here as well, and also surfaces as ArgumentNullException
            // rather than ArgumentException.
            if (string.IsNullOrEmpty(physicalFileName))
            {
                throw new ArgumentNullException("physicalFileName", "NO physical file-name");
            }

            // The file name goes into the scope so the trace shows which file was being inserted.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Application,
                                                                  DocumentComposerServiceModule.InsertPhysicalFile,
                                                                  physicalFileName))
            {
                try
                {
                    // The guard runs inside the try, so its DmsBusinessException is recorded again
                    // here and, unless classed as a system exception, wrapped once more as "error
                    // inserting file".
                    GuardPhysicalFile(physicalFileName);
                    NativeDocumentComposer.InsertPhysicalFile(document, physicalFileName);
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DocumentComposerServiceModule.InsertPhysicalFile, ex);

                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    throw new DmsBusinessException("error inserting file", ex);
                }
            }
        }

        private IDmsNativeDocumentComposer NativeDocumentComposer
        {
            get
            {
                // The null check skips the LazyInitializer call once the field is set;
                // EnsureInitialized assigns only while the field is still null and returns the
                // stored value, so this assignment rewrites the same reference. If GetService
                // returns null, EnsureInitialized throws InvalidOperationException, which the
                // callers' catch blocks then record and handle.
                if (_nativeDocumentComposer == null)
                {
                    _nativeDocumentComposer = LazyInitializer.EnsureInitialized(ref _nativeDocumentComposer, () =>
                                                                            {
                                                                                return DmsServiceProvider.GetService<IDmsNativeDocumentComposer>();
                                                                            });
                }

                return _nativeDocumentComposer;
            }
        }

        private void GuardPhysicalFile(string physicalFileName)
        {
            if (string.IsNullOrEmpty(physicalFileName))
            {
                throw new ArgumentNullException("physicalFileName", "NO physical file-name");
            }

            // File.Exists also returns false for a directory path, an invalid path or one the
            // process may not read, so all of these end up as "does NOT exist".
            if (!File.Exists(physicalFileName))
            {
                string message = string.Format(CultureInfo.CurrentCulture, "physical file {0} does NOT exist!", physicalFileName);
                // Recorded under the guard's own op code, separate from the caller's, before it is
                // thrown.
                DmsRecorder.RecordError(DocumentComposerServiceModule.GuardPhysicalFile, message);
                throw new DmsBusinessException(message);
            }
        }
    }
}
