/*
 * Provides a disposable scope that switches off an Office document adapter's events when
 * constructed and switches them back on in Dispose. Code inside a using block can therefore change
 * the document without triggering its event handlers. The guard also listens to the adapter's
 * Disposed event and drops its reference when the adapter goes away, after which Dispose no longer
 * touches the adapter.
 */
using System;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    /// <summary>
    ///     A simple no-events guard component
    /// </summary>
    public sealed class OiNoEventsGuard : IOiNoEventsGuard
    {
        #region PUBLIC CTOR...

        /// <summary>
        ///     creates a new no-events guard component and switches off events for the given document-adapter
        /// </summary>
        /// <param name="documentAdapter">the document-adapter to switch off events for</param>
        /// <exception cref="ArgumentNullException">if no document-adapter was specified</exception>
        public OiNoEventsGuard(IOfficeDocumentAdapter documentAdapter)
        {
            // sanity check
            if (documentAdapter == null)
            {
                // Null is rejected before subscribing or toggling, so a constructed guard always
                // starts with an adapter.
                throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
            }

            // stash the adapter
            this.DocumentAdapter = documentAdapter;

            if (this.DocumentAdapter != null)
            {
                // Subscribing tells the guard when the adapter is disposed while the block is
                // still running; OnDocumentAdapterDisposed then clears the reference.
                this.DocumentAdapter.Disposed += OnDocumentAdapterDisposed;
            }

            // toggle OFF the events
            documentAdapter.ToggleEvents(state: false);
        }

        /// <summary>
        ///     DISPOSES the used document-adapter and switches events back on
        /// </summary>
        public void Dispose()
        {
            // delegate call
            Dispose(true);
        }

        #endregion

        #region PRIVATE PROPERTIES...

        /// <summary>
        ///     the document-adapter in question
        /// </summary>
        private IOfficeDocumentAdapter DocumentAdapter { get; set; }

        #endregion

        #region PRIVATE FUNCTIONS...

        /// <summary>
        ///     performs the actual disposal of the used resources
        /// </summary>
        /// <param name="disposing">should we really dispose them?</param>
        private void Dispose(Boolean disposing)
        {
            // Events are switched back on only while the adapter is still referenced; after the
            // adapter's Disposed event the property is null and nothing is toggled. No flag is
            // kept, so a second Dispose switches events on again.
            if (disposing)
            {
                // toggle ON the events one again
                DocumentAdapter?.ToggleEvents(state: true);

                if (DocumentAdapter != null)
                {
                    DocumentAdapter.Disposed -= OnDocumentAdapterDisposed;
                }
            }

            // DON'T clear out any property/field (SEE: Dispose pattern...)!
        }

        /// <summary>
        ///     unregister from 'Disposed()'-EVENT
        /// </summary>
        private void OnDocumentAdapterDisposed(Object sender, EventArgs e)
        {
            if (this.DocumentAdapter != null)
            {
                // Unsubscribing removes the adapter's reference to this guard.
                this.DocumentAdapter.Disposed -= OnDocumentAdapterDisposed;
            }

            // Clearing the reference makes a later Dispose skip ToggleEvents on the disposed
            // adapter.
            this.DocumentAdapter = null;
        }

        #endregion
    }
}
