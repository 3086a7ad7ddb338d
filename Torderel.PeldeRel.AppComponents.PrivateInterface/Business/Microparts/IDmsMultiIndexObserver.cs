/*
 * IDmsMultiIndexObserver of the app components.
 */
using System.Collections.Generic;
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// Is told how a multi-indexing run ended, in one of three ways: completed with its resulting
    /// documents, cancelled, or failed with its exception.
    /// </summary>
    public interface IDmsMultiIndexObserver
    {
        void OnRanToCompletion(IReadOnlyCollection<MultiIndexResultDocument> resultingErorDocs);
        void OnCancelled();
        void OnError(Exception exception);
    }
}
