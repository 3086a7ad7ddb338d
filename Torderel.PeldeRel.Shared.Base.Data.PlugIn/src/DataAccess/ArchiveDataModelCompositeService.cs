/*
 * Reads and updates IDmsDocument in the I_ARCHIV context through the context-bound document
 * manager. Each call opens a public-API recorder scope, forwards to the manager and records the
 * outcome. When no manager is available, the call records an error and throws
 * DmsDataAccessException, and the scope is still disposed by its using block.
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
  [DmsService(typeof(IDmsDocument), Argument = "IDmsDocument_CompositeService_CtxtDocument_I_ARCHIV")]
  public sealed class ArchiveDataModelCompositeService : DocumentDataModelCompositeService
    {
    #region constructors

    /// <summary>
    /// Fixes the context, which makes the manager key IDmsDocument_DataManager_I_ARCHIV.
    /// </summary>
    public ArchiveDataModelCompositeService()
      : base("I_ARCHIV")
      {
      }

    #endregion

    #region public API

    /// <summary>
    /// Filter expressions go to the manager unchanged, and the scope notes "OK" or "&lt;null&gt;"
    /// depending on the returned sequence. The sequence is handed back without being enumerated
    /// here.
    /// </summary>
    public override IEnumerable<IDmsDocument> Read(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
      {
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.ArchiveRead))
        {
        IEnumerable<IDmsDocument> result;

        // Reading the property resolves the manager on first use, and later calls reuse the cached
        // instance.
        var archiveAccess = DocumentDataModelManager;
        if (archiveAccess != null)
          {
          result = archiveAccess.Read(filterExpressions);
          scope.RecordInformation(result != null ? "OK" : "<null>");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.ArchiveRead,
            "NO document-access for 'archive'!");
          throw new DmsDataAccessException("NO document-access for 'archive'!");
          }

        return result;
        }
      }

    /// <summary>
    /// Returns the manager's single result, null included, after noting it in the trace.
    /// </summary>
    public override IDmsDocument ReadSingle(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
      {
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.ArchiveReadSingle))
        {
        IDmsDocument result;

        var archiveAccess = DocumentDataModelManager;
        if (archiveAccess != null)
          {
          result = archiveAccess.ReadSingle(filterExpressions);
          scope.RecordInformation(result != null ? "OK" : "<null>");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.ArchiveReadSingle,
            "NO document-access for 'archive'!");
          throw new DmsDataAccessException("NO document-access for 'archive'!");
          }

        return result;
        }
      }

    /// <summary>
    /// The dto is checked before the scope opens, so a null DTO throws ArgumentNullException with
    /// no trace entry and no manager lookup.
    /// </summary>
    public override void Update(IDmsDocument dto)
      {
      if (dto == null)
        {
        throw new ArgumentNullException("dto", "NO document-DTO given!");
        }
      using (var scope = DmsRecorder.RecordScope(Reasons.PublicApi, OpCodes.DocumentCompositeServicesModule.ArchiveUpdate))
        {
        var archiveAccess = DocumentDataModelManager;
        if (archiveAccess != null)
          {
          // The update goes straight to the manager: this method opens no connection handler or
          // transaction of its own, and it records "Update done" only after the call returns
          // without an exception.
          archiveAccess.Update(dto);
          scope.RecordInformation("Update done");
          }
        else
          {
          DmsRecorder.RecordError(OpCodes.DocumentCompositeServicesModule.ArchiveUpdate,
            "NO document-access for 'archive'!");
          throw new DmsDataAccessException("NO document-access for 'archive'!");
          }
        }
      }

    #endregion
    }
  }
