/*
 * IDmsMultiIndexProcessingService of the app components.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Covers one multi-indexing run: start it with a read-only list of value fields, cancel it, or
    /// ask whether it is running.
    /// </summary>
    public interface IDmsMultiIndexProcessingService
    {
        /// <summary>
        /// Settable, so a caller can attach its observer before calling ExecuteMultiIndexing.
        /// </summary>
        IDmsMultiIndexObserver MultiIndexObserver { get; set; }
        void ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> fieldList);
        void CancelMultiIndexing();
        bool IsMultiIndexingRunning();
    }
}
