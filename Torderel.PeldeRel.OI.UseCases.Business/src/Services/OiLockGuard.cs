/*
 * Provides a scoped lock switch for a document. The constructor immediately puts the document into
 * the requested state and Dispose puts it into the opposite one, so a using block around an action
 * locks or unlocks the document only for that action. Only documents with a non-empty XhDoc are
 * touched; all others pass through without any backend call. Switching goes through an
 * IDocumentHandler resolved on each switch, and the session manager is resolved lazily, only when
 * a returned locking user has to be compared with the current user.
 */
using System;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Saperion.Data;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     A lock-guard component
    /// </summary>
    public sealed class OiLockGuard : IOiLockGuard
    {
        #region PRIVATE PROPERTIES...

        /// <summary>
        ///     the session-manager to get the current user's fullname
        /// </summary>
        private IDmsBackendSessionManager _sessionManager;

        /// <summary>
        ///     the state requested
        /// </summary>
        private OiLockState RequestedState              { get; }
        /// <summary>
        ///     the document in question
        /// </summary>
        private IDmsDocument DmsDocument                { get; }

        /// <summary>
        ///     a session-manager to get the current user's fullname
        /// </summary>
        private IDmsBackendSessionManager SessionManager    { get { return _sessionManager ?? (_sessionManager = DmsServiceProvider.GetService<IDmsBackendSessionManager>()); } }

        #endregion

        #region CTOR...

        /// <summary>
        /// Construction is the switch itself. If the document handler reports another user or
        /// throws, no guard is returned, so no Dispose will undo a state that was never set.
        /// </summary>
        public OiLockGuard(OiLockState requestedState, IDmsDocument document)
        {
            // sanity checks
            if (requestedState == OiLockState.None)
            {
                // None has no switch action. It is rejected here as well as in
                // SwitchToRequestedState and in the guardian, so direct construction is checked
                // too.
                throw new ArgumentException("NO VALID lock-state!", nameof(requestedState));
            }
            if (document == null)
            { 
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            // copy data and SWITCH to requested state
            RequestedState  = requestedState;
            // Both values are stored before switching because Dispose reuses them to compute and
            // apply the opposite state.
            DmsDocument     = document;
            SwitchToRequestedState(requestedState, document);
        }

        /// <summary>
        ///     DISPOSES the used document
        /// </summary>
        public void Dispose()
        {
            // delegate call
            Dispose(true);
        }

        #endregion

        #region PRIVATE FUNCTIONS...

        /// <summary>
        ///     performs the actual disposal of the used resources
        /// </summary>
        /// <param name="disposing">should we really dispose them?</param>
        private void Dispose(Boolean disposing)
        {
            // Dispose applies the opposite of the requested state, not the state the document had
            // before: Locked is followed by Unlocked, and Unlocked by Locked. A guard requesting
            // Unlocked on a document that was already unlocked therefore leaves it locked
            // afterwards. Nothing records an earlier call, so each Dispose repeats the switch.
            if (disposing)
            {
                // determine the original state to set back to
                var originalState = RequestedState == OiLockState.Locked ? OiLockState.Unlocked : OiLockState.Locked;

                // set original state back
                SwitchToRequestedState(originalState, DmsDocument);
            }
        }
        
        /// <summary>
        ///     SETS the given document to the desired state (in case of XML-documents)
        /// </summary>
        /// <param name="requestedState">the state to set the given document to</param>
        /// <param name="document">the document in question</param>
        private void SwitchToRequestedState(OiLockState requestedState, IDmsDocument document)
        {
            // sanity checks
            if (requestedState == OiLockState.None)
            {
                // These checks repeat the constructor's because Dispose also calls this method;
                // with the stored values they cannot fail on that path.
                throw new ArgumentException("NO VALID lock-state!", nameof(requestedState));
            }
            if (document == null)
            { 
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            // check for document-xml
            if (!String.IsNullOrEmpty(document.XhDoc))
            {
                // prepare the result
                String realLockingUser;

                // get a document-handler
                var documentHandler = DmsServiceProvider.GetService<Shared.Interfaces.Services.IDocumentHandler>();

                // take action according to requested state
                switch (requestedState)
                {
                    // LockDocument returns the name of the user who holds the lock afterwards. A
                    // missing handler yields null, which counts as success below.
                    case OiLockState.Locked:
                    {
                        // set/LOCK document's metadata...
                        realLockingUser = documentHandler?.LockDocument(document);
                        break;
                    }
                    // UnlockDocument's result is read the same way: a returned name is taken as
                    // the lock holder.
                    case OiLockState.Unlocked:
                    {
                        // reset/UNLOCK document's metadata...
                        realLockingUser = documentHandler?.UnlockDocument(document);
                        // After either branch, a null or empty name, or one equal to
                        // SessionManager.CurrentUserFullName ignoring case, means success. Any
                        // other name, for example userB while userA is signed in, raises
                        // OiUseCaseException. Its German message names the document subject, the
                        // requested state and userB, and says the current action is cancelled.
                        break;
                    }
                    // Reached only for enum values other than Locked and Unlocked, since None was
                    // rejected above.
                    default:
                    {
                        throw new InvalidOperationException($"INVALID lock-state {requestedState} requested!");
                    }
                }

                // did the document-handler report a problem (P.P: could be a locking-problem!)
                if (!String.IsNullOrEmpty(realLockingUser) && !String.Equals(realLockingUser, SessionManager.CurrentUserFullName, StringComparison.OrdinalIgnoreCase))
                {
                    // SIGNAL the problem with an exception
                    throw new OiUseCaseException("Für das Dokument '" + document.Subject + "' konnte der angeforderte Status " + $"'{requestedState}' nicht gesetzt werden.\nDas Dokument ist im Zugriff " + "durch den Benutzer '" + realLockingUser + "'.\n\nDie aktuelle Aktion wird abgebrochen.");
                }
            }
        }
        #endregion
    }
}
