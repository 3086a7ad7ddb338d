/*
 * Maps an exception raised during multi-document indexing to a localized description and
 * resolution hint. GetErrorInformationFromException first tries the DMS path: a DmsBaseException
 * whose ErrorCode is in a lazily built code-to-handler map gets a specific text filled with its
 * AdditionalData. If that yields no description, the technical path builds a generic text and puts
 * the exception's Message into the hint. Each handler gets a fresh DmsExceptionInfoData per call
 * and writes its results there. All texts come from a resource manager that is resolved once from
 * the work item's services.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.ErrorHandling;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  internal sealed class DmsMultiIndexErrorHelper
  {
    /// <summary>
    /// Backing field for ExceptionInfoStrategyMap; it stays null until the first DmsBaseException
    /// is looked up.
    /// </summary>
    private IReadOnlyDictionary<int, Action<DmsExceptionInfoData>> _exceptionInfoStrategyMap;

    /// <summary>
    /// Resource manager.
    /// </summary>
    private IResourceDataManager _resourceDataManager;

    /// <summary>
    /// The work item is only stored here; its service container is first queried on the first
    /// resource lookup, so it must be usable by then.
    /// </summary>
    internal DmsMultiIndexErrorHelper(WorkItem workItem)
    {
      WorkItem = workItem;
    }

    /// <summary>
    /// Both out values stay null when exception is null, because both paths then skip their work. A
    /// mapped DMS code whose handler produces an empty description also falls through to the
    /// technical path, which then replaces the hint as well.
    /// </summary>
    internal void GetErrorInformationFromException(Exception exception, out string errorDescription, out string errorResolveHint)
    {
      errorDescription = null;
      errorResolveHint = null;

      // Subclasses of DmsBaseException match too; any other exception type goes straight to the
      // technical path.
      if (exception is DmsBaseException)
      {
        this.GetErrorInformationFromDmsBaseException(exception as DmsBaseException, out errorDescription, out errorResolveHint);
      }

      // Empty is checked as well as null, so both an unmapped error code and an empty resource
      // text lead to the generic message.
      if (string.IsNullOrEmpty(errorDescription))
      {
        this.GetErrorInformationFromTechnicalException(exception, out errorDescription, out errorResolveHint);
      }
    }

    /// <summary>
    /// WorkItem
    /// </summary>
    private WorkItem WorkItem { get; set; }

    /// <summary>
    /// Keys are DmsSaperionErrorCode values and values are handlers bound to this helper. The
    /// dictionary is created on first access and kept for the helper's lifetime. A new specific
    /// error needs a handler with the same signature and an entry here.
    /// </summary>
    private IReadOnlyDictionary<int, Action<DmsExceptionInfoData>> ExceptionInfoStrategyMap
    {
      get
      {
        if (this._exceptionInfoStrategyMap == null)
        {
          this._exceptionInfoStrategyMap = new Dictionary<int, Action<DmsExceptionInfoData>>
                                            {
                                                    { DmsSaperionErrorCode.MissingMandatoryDocumentProperty, this.GetInfoForMissingMandatoryDocumentProperty },
                                                    { DmsSaperionErrorCode.DocumentSaveChangesFailed, this.GetInfoForDocumentSaveChangesFailed },
                                                    { DmsSaperionErrorCode.DocumentCheckedOutByUser, this.GetInfoForDocumentCheckedOutByUser },
                                                    { DmsSaperionErrorCode.DocumentLockedByUser, this.GetInfoForDocumentLockedByUser }
                                            };
        }

        return this._exceptionInfoStrategyMap;
      }
    }

    /// <summary>
    /// Gets the resource manager.
    /// </summary>
    private IResourceDataManager ResourceDataManager
    {
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2136:TransparencyAnnotationsShouldNotConflict", Justification = "This method is only used internally.")]
      get
      {
        if (this._resourceDataManager == null)
        {
          // Resolved from WorkItem.Services on first use and cached; a null WorkItem fails here
          // rather than in the constructor.
          this._resourceDataManager = this.WorkItem.Services.Get<IResourceDataManager>();
        }

        return this._resourceDataManager;
      }
    }

    private void GetErrorInformationFromDmsBaseException(DmsBaseException exception, out string errorDescription, out string errorResolveHint)
    {
      errorDescription = null;
      errorResolveHint = null;

      // Unknown error codes leave both outputs null, which makes the caller use the technical
      // message.
      if (exception != null && this.ExceptionInfoStrategyMap.ContainsKey(exception.ErrorCode))
      {
        // A new data object per call carries the exception into the handler and the texts back
        // out.
        var exceptionData = new DmsExceptionInfoData { Exception = exception };
        this.ExceptionInfoStrategyMap[exception.ErrorCode](exceptionData);

        errorDescription = exceptionData.ErrorDescription;
        errorResolveHint = exceptionData.ErrorResolveHint;
      }
    }

    /// <summary>
    /// Only TechnicalException is set, because GetInfoForGeneralTechnicalError reads that property
    /// and not Exception.
    /// </summary>
    private void GetErrorInformationFromTechnicalException(Exception technicalException, out string errorDescription, out string errorResolveHint)
    {
      errorDescription = null;
      errorResolveHint = null;

      if (technicalException != null)
      {
        var exceptionData = new DmsExceptionInfoData { TechnicalException = technicalException };
        GetInfoForGeneralTechnicalError(exceptionData);

        errorDescription = exceptionData.ErrorDescription;
        errorResolveHint = exceptionData.ErrorResolveHint;
      }
    }

    /// <summary>
    /// Reads this error's description and hint resources and puts the exception's AdditionalData
    /// into the description's {0} placeholder. Escaped newlines in the hint are turned into real
    /// line breaks. The other three DMS handlers follow the same steps with their own resource
    /// keys.
    /// </summary>
    private void GetInfoForMissingMandatoryDocumentProperty(DmsExceptionInfoData exceptionInfoData)
    {
      if (exceptionInfoData == null)
      {
        throw new ArgumentNullException("exceptionInfoData", "NO exceptionInfoData given!");
      }

      // The map path always sets Exception, so these guards only fire when the handler is called
      // another way.
      if (exceptionInfoData.Exception == null)
      {
        throw new ArgumentException("Exception object is <null>!", "exceptionInfoData");
      }

      string errorDescription = ResourceDataManager.Get<string>("Backend_MandatoryDocumentPropertyMissing", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
      string errorResolveHint = ResourceDataManager.Get<string>("Backend_Hint_MandatoryDocumentPropertyMissing", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

      // Example: with a description text "Property {0} is missing" and AdditionalData "Title", the
      // result is "Property Title is missing". When AdditionalData is null or empty, the fixed
      // placeholder literal is inserted instead.
      string errorInfo = !string.IsNullOrEmpty(exceptionInfoData.Exception.AdditionalData) ? exceptionInfoData.Exception.AdditionalData : "<keine Angabe>";
      exceptionInfoData.ErrorDescription = string.Format(CultureInfo.CurrentCulture, errorDescription, errorInfo);
      exceptionInfoData.ErrorResolveHint = errorResolveHint;

      if (!string.IsNullOrEmpty(exceptionInfoData.ErrorResolveHint))
      {
        // Resource texts store line breaks as the two characters backslash and n; each pair
        // becomes one newline character here.
        exceptionInfoData.ErrorResolveHint = exceptionInfoData.ErrorResolveHint.Replace("\\n", "\n");
      }
    }

    /// <summary>
    /// Same steps as the missing-property handler, using the save-changes-failed resource keys.
    /// </summary>
    private void GetInfoForDocumentSaveChangesFailed(DmsExceptionInfoData exceptionInfoData)
    {
      if (exceptionInfoData == null)
      {
        throw new ArgumentNullException("exceptionInfoData", "NO exceptionInfoData given!");
      }

      if (exceptionInfoData.Exception == null)
      {
        throw new ArgumentException("Exception object is <null>!", "exceptionInfoData");
      }

      string errorDescription = ResourceDataManager.Get<string>("Backend_DocumentSaveChangesFailed", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
      string errorResolveHint = ResourceDataManager.Get<string>("Backend_Hint_DocumentSaveChangesFailed", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

      string errorInfo = !string.IsNullOrEmpty(exceptionInfoData.Exception.AdditionalData) ? exceptionInfoData.Exception.AdditionalData : "<keine Angabe>";
      exceptionInfoData.ErrorDescription = string.Format(CultureInfo.CurrentCulture, errorDescription, errorInfo);
      exceptionInfoData.ErrorResolveHint = errorResolveHint;

      if (!string.IsNullOrEmpty(exceptionInfoData.ErrorResolveHint))
      {
        exceptionInfoData.ErrorResolveHint = exceptionInfoData.ErrorResolveHint.Replace("\\n", "\n");
      }
    }

    /// <summary>
    /// Same steps as the missing-property handler, using the checked-out resource keys.
    /// </summary>
    private void GetInfoForDocumentCheckedOutByUser(DmsExceptionInfoData exceptionInfoData)
    {
      if (exceptionInfoData == null)
      {
        throw new ArgumentNullException("exceptionInfoData", "NO exceptionInfoData given!");
      }

      if (exceptionInfoData.Exception == null)
      {
        throw new ArgumentException("Exception object is <null>!", "exceptionInfoData");
      }

      string errorDescription = ResourceDataManager.Get<string>("Backend_DocumentCheckedOutByUser", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
      string errorResolveHint = ResourceDataManager.Get<string>("Backend_Hint_DocumentCheckedOutByUser", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

      string errorInfo = !string.IsNullOrEmpty(exceptionInfoData.Exception.AdditionalData) ? exceptionInfoData.Exception.AdditionalData : "<keine Angabe>";
      exceptionInfoData.ErrorDescription = string.Format(CultureInfo.CurrentCulture, errorDescription, errorInfo);
      exceptionInfoData.ErrorResolveHint = errorResolveHint;

      if (!string.IsNullOrEmpty(exceptionInfoData.ErrorResolveHint))
      {
        exceptionInfoData.ErrorResolveHint = exceptionInfoData.ErrorResolveHint.Replace("\\n", "\n");
      }
    }

    /// <summary>
    /// Same steps as the missing-property handler, using the locked resource keys.
    /// </summary>
    private void GetInfoForDocumentLockedByUser(DmsExceptionInfoData exceptionInfoData)
    {
      if (exceptionInfoData == null)
      {
        throw new ArgumentNullException("exceptionInfoData", "NO exceptionInfoData given!");
      }

      if (exceptionInfoData.Exception == null)
      {
        throw new ArgumentException("Exception object is <null>!", "exceptionInfoData");
      }

      string errorDescription = ResourceDataManager.Get<string>("Backend_DocumentLockedByUser", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
      string errorResolveHint = ResourceDataManager.Get<string>("Backend_Hint_DocumentLockedByUser", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");

      string errorInfo = !string.IsNullOrEmpty(exceptionInfoData.Exception.AdditionalData) ? exceptionInfoData.Exception.AdditionalData : "<keine Angabe>";
      exceptionInfoData.ErrorDescription = string.Format(CultureInfo.CurrentCulture, errorDescription, errorInfo);
      exceptionInfoData.ErrorResolveHint = errorResolveHint;


      if (!string.IsNullOrEmpty(exceptionInfoData.ErrorResolveHint))
      {
        exceptionInfoData.ErrorResolveHint = exceptionInfoData.ErrorResolveHint.Replace("\\n", "\n");
      }
    }

    /// <summary>
    /// Unlike the DMS handlers, this one uses the description exactly as stored and puts the
    /// exception's Message into the hint's {0} placeholder.
    /// </summary>
    private void GetInfoForGeneralTechnicalError(DmsExceptionInfoData exceptionInfoData)
    {
      if (exceptionInfoData == null)
      {
        throw new ArgumentNullException("exceptionInfoData", "NO exceptionInfoData given!");
      }

      if (exceptionInfoData.TechnicalException == null)
      {
        throw new ArgumentException("Technical exception object is <null>!", "exceptionInfoData");
      }

      exceptionInfoData.ErrorDescription = ResourceDataManager.Get<string>("Backend_ExceptionOccured", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
      // Example: for an exception with Message "Timeout", a hint text "Details: {0}" becomes
      // "Details: Timeout".
      exceptionInfoData.ErrorResolveHint = string.Format(CultureInfo.CurrentCulture, ResourceDataManager.Get<string>("Backend_Hint_ExceptionOccured", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text"), exceptionInfoData.TechnicalException.Message);


      if (!string.IsNullOrEmpty(exceptionInfoData.ErrorResolveHint))
      {
        exceptionInfoData.ErrorResolveHint = exceptionInfoData.ErrorResolveHint.Replace("\\n", "\n");
      }
    }
  }
}
