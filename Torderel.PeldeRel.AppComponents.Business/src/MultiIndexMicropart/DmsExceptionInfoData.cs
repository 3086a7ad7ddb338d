/*
 * Carries one error case between DmsMultiIndexErrorHelper and its handlers. The caller sets either
 * Exception for a known DMS error or TechnicalException for the generic case, and the handler
 * fills ErrorDescription and ErrorResolveHint.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  internal sealed class DmsExceptionInfoData
  {
    /// <summary>
    /// Gets/sets the specified Exception.
    /// </summary>
    internal DmsBaseException Exception { get; set; }

    /// <summary>
    /// Gets/sets the specified Technical Exception.
    /// </summary>
    internal Exception TechnicalException { get; set; }

    /// <summary>
    /// Gets/sets the error description.
    /// </summary>
    internal String ErrorDescription { get; set; }

    /// <summary>
    /// Gets/sets the error hint.
    /// </summary>
    internal String ErrorResolveHint { get; set; }
  }
}
