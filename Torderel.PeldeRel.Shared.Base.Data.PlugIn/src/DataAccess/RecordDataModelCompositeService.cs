/*
 * Serves reads of IDmsDocument in the I_BELEG context by passing filter expressions to the
 * context-bound document manager. Each call runs in a public-API recorder scope that notes whether
 * a result came back. When no manager is available, the call records an error and throws
 * DmsDataAccessException.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;


namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
  {
  [DmsService(typeof(IDmsDocument), Argument = "IDmsDocument_CompositeService_CtxtDocument_I_BELEG")]
  public sealed class RecordDataModelCompositeService : DocumentDataModelCompositeService
    {
    #region constructors

    /// <summary>
    /// Fixes the context, so the manager key becomes IDmsDocument_DataManager_I_BELEG.
    /// </summary>
    public RecordDataModelCompositeService()
      : base("I_BELEG")
      {
      }

    #endregion

    #region public API

    /// <summary>
    /// Filters are passed to the manager unchanged, and a null result is returned as is and only
    /// traced as "&lt;null&gt;". A missing manager is recorded under RecordRead and thrown as
    /// DmsDataAccessException.
    /// </summary>
    public override IEnumerable<IDmsDocument> Read(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
      {
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.RecordRead))
        {
        IEnumerable<IDmsDocument> result;

        // The first access resolves and caches the manager, and later calls reuse it.
        var recordAccess = DocumentDataModelManager;
        if (recordAccess != null)
          {
          result = recordAccess.Read(filterExpressions);
          scope.RecordInformation(result != null ? "OK" : "<null>");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.RecordRead,
            "NO document-access for 'record'!");
          throw new DmsDataAccessException("NO document-access for 'record'!");
          }

        return result;
        }
      }

    /// <summary>
    /// Single-document variant of Read, using the RecordReadSingle op code for both the trace scope
    /// and the error record.
    /// </summary>
    public override IDmsDocument ReadSingle(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
      {
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.RecordReadSingle))
        {
        IDmsDocument result;

        var recordAccess = DocumentDataModelManager;
        if (recordAccess != null)
          {
          result = recordAccess.ReadSingle(filterExpressions);
          scope.RecordInformation(result != null ? "OK" : "<null>");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.RecordReadSingle,
            "NO document-access for 'record'!");
          throw new DmsDataAccessException("NO document-access for 'record'!");
          }

        return result;
        }
      }

    #endregion
    }
  }
