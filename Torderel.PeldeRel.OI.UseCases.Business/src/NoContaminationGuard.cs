/*
 * Lets a caller change an office document while keeping its modified flag as it was. When created
 * with noContamination true, the guard saves documentAdapter.Modified and writes it back on
 * Dispose. The intended use is a using block around the edits, created through
 * OiNoContaminationGuardian.Guard, which rejects a null adapter. With noContamination false the
 * guard saves nothing, and Dispose changes nothing.
 */
using System;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

namespace Torderel.PeldeRel.OI.UseCases.Business
{
  #region Classes

  #region %CLASSSUMMARY:OiNoContaminationGuard%

  /// <summary>
  /// technically hides all modifications on a qualified OI-document
  /// </summary>
  internal sealed class OiNoContaminationGuard : IDisposable
  {
    #region Constructors

    /// <summary>
    /// There is no null check here; the adapter is only read when noContamination is true, and
    /// Guard has already rejected null.
    /// </summary>
    internal OiNoContaminationGuard(bool noContamination, IOfficeDocumentAdapter documentAdapter)
    {
      NoContamination = noContamination;
      DocumentAdapter = documentAdapter;

      // NO contamination desired?
      if(noContamination == true)
      {
        // remember current modification-state
        OriginalModifiedFlag = documentAdapter.Modified;
      }

    }   // end constructor

    #endregion

    #region %COMMENT:dispose-pattern:%
    //  dispose-pattern core implementation
    #endregion
    public void Dispose()
    {
      // Each call writes the saved flag back again, so disposing twice sets the same value twice.
      Dispose(disposing: true);

    }   // end method

    #region Properties

    /// <summary>
    /// flag if NO contamination is desired
    /// </summary>
    private bool NoContamination { get; }

    /// <summary>
    /// DataService document
    /// </summary>
    private IOfficeDocumentAdapter DocumentAdapter { get; }

    /// <summary>
    /// flag if modification of original document has been NOT allowed
    /// </summary>
    private bool OriginalModifiedFlag { get; }

    #endregion

    #region Support methods

    /// <summary>
    /// represents dispose-pattern-implementation
    /// </summary>
    /// <param name="disposing">flag arises by call-instance</param>
    private void Dispose(bool disposing)
    {
      // no contamination needed?
      if (disposing == true && NoContamination == true && DocumentAdapter != null)
      {
        // restore previous mode
        DocumentAdapter.Modified = OriginalModifiedFlag;
      }
    }   // end support method

    #endregion

  }   // end class OiNoContaminationGuard

  #endregion

  #endregion

  #region %CLASSSUMMARY:OiNoContaminationGuardian%

  /// <summary>
  /// simple factory for OI-no-contamination-guard
  /// </summary>
  internal static class OiNoContaminationGuardian
  {
    /// <summary>
    /// creates new no-contamination-guard
    /// </summary>
    /// <param name="noContamination">indicates if contamination is allowed (TRUE=no contamination)</param>
    /// <param name="documentAdapter">current working document</param>
    internal static IDisposable Guard(bool noContamination, IOfficeDocumentAdapter documentAdapter)
    {
      // The adapter is checked here because the guard's constructor reads Modified from it without
      // checking.
      if(documentAdapter == null)
        throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");

      // The result is typed as IDisposable, so callers can only end the guard, and nothing else.
      return new OiNoContaminationGuard(noContamination, documentAdapter);

    }   // end method

  }   // end class OiNoContaminationGuardian

  #endregion

}   // end namespace Torderel.PeldeRel.OI.UseCases.Business
