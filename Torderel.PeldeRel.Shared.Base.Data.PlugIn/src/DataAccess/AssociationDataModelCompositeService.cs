/*
 * Serves reads of IDmsDocument for the context passed to the base constructor. It forwards filter
 * expressions to the context-bound document manager, traces each call in a public-API recorder
 * scope, and reports a missing manager as DmsDataAccessException.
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
  [DmsService(typeof(IDmsDocument), Argument = "IDmsDocument_CompositeService_CtxtDocument_I_KAMMER")]
  public sealed class AssociationDataModelCompositeService : DocumentDataModelCompositeService
    {
    #region constructors

    /// <summary>
    /// Binds this service to the I_KAMMER context, so its manager is looked up under the key
    /// IDmsDocument_DataManager_I_KAMMER.
    /// </summary>
    public AssociationDataModelCompositeService()
      : base("I_KAMMER")
      {
      }

    #endregion

    #region public API

    /// <summary>
    /// All filter expressions go to the manager unchanged, and the scope records "OK" or
    /// "&lt;null&gt;" for the returned sequence. A missing manager is recorded under
    /// AssociationRead and thrown, and the using block still disposes the scope.
    /// </summary>
    public override IEnumerable<IDmsDocument> Read(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
      {
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.AssociationRead))
        {
        IEnumerable<IDmsDocument> result;

        // Reading the property triggers the one-time resolution of the manager on first use, and
        // later calls reuse the cached instance.
        var documentAccess = DocumentDataModelManager;
        if (documentAccess != null)
          {
          result = documentAccess.Read(filterExpressions);
          scope.RecordInformation(result != null ? "OK" : "<null>");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.AssociationRead,
            "NO document-access for 'association'!");
          throw new DmsDataAccessException("NO document-access for 'association'!");
          }

        return result;
        }
      }

    /// <summary>
    /// Follows the same flow as Read for a single document. A null result is returned to the caller
    /// as is and only noted as "&lt;null&gt;" in the trace.
    /// </summary>
    public override IDmsDocument ReadSingle(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
      {
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.AssociationReadSingle))
        {
        IDmsDocument result;

        var documentAccess = DocumentDataModelManager;
        if (documentAccess != null)
          {
          result = documentAccess.ReadSingle(filterExpressions);
          scope.RecordInformation(result != null ? "OK" : "<null>");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.AssociationReadSingle,
            "NO document-access for 'association'!");
          throw new DmsDataAccessException("NO document-access for 'association'!");
          }

        return result;
        }
      }

    #endregion
    }
  }
