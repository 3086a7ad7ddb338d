/*
 * IDmsMultiIndexBackendService of the app components.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Runs multi-indexing over the given value fields with an integer progress reporter and a
    /// cancellation token, and returns the resulting documents; the service also has Initialize and
    /// Reset.
    /// </summary>
    public interface IDmsMultiIndexBackendService
    {
        void Initialize();
        IReadOnlyCollection<MultiIndexResultDocument> ExecuteMultiIndexing(IReadOnlyCollection<MultiIndexValueField> indexFields, IProgress<int> progress, CancellationToken cancellationToken);
        void Reset();
    }
}
