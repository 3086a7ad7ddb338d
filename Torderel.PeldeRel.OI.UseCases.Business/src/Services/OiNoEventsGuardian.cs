/*
 * Creates an OiNoEventsGuard inside a recorder scope. Any non-system failure during creation is
 * turned into an OiUseCaseException that names the Office application and the document. Callers
 * therefore get either a guard whose events are already off or a descriptive exception.
 */
using System;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     A simple no events guard component
    /// </summary>
    [DmsService(typeof(IOiNoEventsGuardian))]
    public sealed class OiNoEventsGuardian : IOiNoEventsGuardian
    {
        #region PUBLIC FUNCTIONS...

        /// <summary>
        ///      creates a new no-events guard component and switches off events for the given document-adapter
        /// </summary>
        /// <param name="documentAdapter">the document-adapter to switch off events for</param>
        /// <exception cref="ArgumentNullException">if no document-adapter was specified</exception>
        /// <exception cref="OiUseCaseException">if the events of the document-adapter could not be switched off</exception>
        public IOiNoEventsGuard GuardNoEventsBlock([NotNull] IOfficeDocumentAdapter documentAdapter)
        {
            // sanity check
            if (documentAdapter == null)
            {
                // Checked here as well as in the guard because documentAdapter.Name is read for
                // the scope before the guard is built.
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
            }

            // prepare the result
            IOiNoEventsGuard eReturn;

            // setup the recorder-scope
            using (var recorderScope = DmsRecorder.RecordScope(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.GuardNoEventsBlock, documentAdapter.Name, null, this))
            {
                // safeguard against exceptions
                try
                {
                    // create and return new no-events component
                    eReturn = new OiNoEventsGuard(documentAdapter);

                    // record the work
                    recorderScope.RecordInformation("NO-EVENTS guard CREATED");
                }
                catch (Exception exc)
                {
                    // check for severe system-exception
                    if (exc.IsSystemException())
                    {
                        // Exceptions that IsSystemException classifies as severe pass through
                        // unchanged and are not recorded.
                        throw;
                    }

                    // record the problem
                    DmsRecorder.RecordError(Reasons.ReadInteractive, OpCodes.UseCaseBusinessModule.GuardNoEventsBlock, null, exc);

                    // create an exception containing more information
                    var ex = new OiUseCaseException("Für die aktuelle Office-Anwendung '" + documentAdapter.ApplicationAdapter.ApplicationName + "' und das aktuelle Dokument '" + documentAdapter.Name + "' konnten die Events nicht abgeschaltet werden.", exc)
                    {
                        RecommendedActions = ActionRecommendations.FurtherAnalisysIsNeccessary
                    };

                    // The wrapped exception keeps the original one as its inner exception and
                    // recommends further analysis. Its German message names the application and
                    // the document.
                    throw ex;
                }
            }

            // Returned only after the constructor has switched events off; the caller must dispose
            // it to switch them back on.
            return (eReturn);
        }

        #endregion
    }
}
