/*
 * Hands out OiLockGuard instances, so callers need only the IOiLockGuardian service to lock or
 * unlock a document around an action and undo it by disposing the returned guard.
 */
using System;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     A simple lock-guard component
    /// </summary>
    [DmsService(typeof(IOiLockGuardian))]
    public sealed class OiLockGuardian : IOiLockGuardian
    {
        #region PUBLIC FUNCTIONS...

        /// <summary>
        ///     creates the lock-guard component and returns it
        /// </summary>
        /// <param name="requestedState">the desired new locking-state of the document</param>
        /// <param name="document">the document in question</param>
        /// <returns>
        ///     the lock-guard component
        /// </returns>
        /// <exception cref="ArgumentException">if the specified state is not valid</exception>
        /// <exception cref="ArgumentNullException">if no document was given</exception>
        public IOiLockGuard GuardLockState(OiLockState requestedState, IDmsDocument document)
        {
            // sanity checks
            if (requestedState == OiLockState.None)
            {
                // Same checks as in OiLockGuard's constructor, so invalid arguments fail here
                // before a guard is built.
                throw new ArgumentException("NO VALID lock-state!", nameof(requestedState));
            }
            if (document == null)
            { 
                // The guard switches the document while it is being constructed, so any lock
                // conflict surfaces as an exception from this call and no guard is returned.
                throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
            }

            // create the guard-component ...
            return (new OiLockGuard(requestedState, document));
        }
        #endregion
    }
}
