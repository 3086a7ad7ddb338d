/*
 * Adds business rules to folder writes, each inside its own transaction on a connection handler.
 * Insert and Update first check that the folder's area exists, and Delete first checks that every
 * matched folder holds no registers. If a check fails, the method rolls back, records the error
 * and throws DmsDataAccessException; if it passes, the base write runs and the transaction is
 * committed. The checks read areas and registers through DataModelAccessService and folders
 * through the base data manager, and each check is traced in its own recorder scope.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Data.DataAccess
  {
  [DmsService(typeof(IFolder), Argument = "IFolder_CompositeService")]
  public sealed class FolderDataModelCompositeService : DmsDataModelCompositeService<IFolder>
    {
    public override void Insert(IFolder dto)
      {
      using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
        {
        // The transaction is opened before the guard, so both the check and base.Insert fall
        // between begin and commit.
        connectionHandler.BeginTransaction();

        // A null dto makes the guard throw ArgumentNullException before any commit or rollback.
        if (GuardFolderParent(dto))
          {
          base.Insert(dto);
          connectionHandler.CommitTransaction();
          }
        else
          {
          // Rollback happens before the message is built, so nothing is committed when the area
          // check fails.
          connectionHandler.RollbackTransaction();

          string text =
            string.Format
              (
              CultureInfo.CurrentCulture,
              "cannot create folder {0} (area: {1}), because area-parent is NOT valid!",
              dto.Name,
              dto.Area != null ? dto.Area.Description : null);
          DmsRecorder.RecordError(OpCodes.ArpDataModelCompositeServicesModule.FolderInsert, text);
          throw new DmsDataAccessException(text);
          }
        }
      }

    /// <summary>
    /// Uses the same guard and transaction flow as Insert, with FolderUpdate as the recorded op
    /// code.
    /// </summary>
    public override void Update(IFolder dto)
      {
      using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
        {
        connectionHandler.BeginTransaction();

        if (GuardFolderParent(dto))
          {
          base.Update(dto);
          connectionHandler.CommitTransaction();
          }
        else
          {
          connectionHandler.RollbackTransaction();

          string text =
            string.Format
              (
              CultureInfo.CurrentCulture,
              "cannot update folder {0} (area: {1}), because area-parent is NOT valid!",
              dto.Name,
              dto.Area != null ? dto.Area.Description : null);
          DmsRecorder.RecordError(OpCodes.ArpDataModelCompositeServicesModule.FolderUpdate, text);
          throw new DmsDataAccessException(text);
          }
        }
      }

    /// <summary>
    /// Returns the count from base.Delete only when GuardFolderChildren approves the folders
    /// matched by the filter. Otherwise it rolls back and throws, so no folder of the batch is
    /// deleted.
    /// </summary>
    public override int Delete(Expression<Func<IFolder, bool>> filterExpression)
      {
      int result;

      using (IConnectionHandler connectionHandler = DataModelConnectionManager.GetConnectionHandler())
        {
        connectionHandler.BeginTransaction();

        if (GuardFolderChildren(filterExpression))
          {
          result = base.Delete(filterExpression);
          connectionHandler.CommitTransaction();
          }
        else
          {
          connectionHandler.RollbackTransaction();

          DmsRecorder.RecordError(OpCodes.ArpDataModelCompositeServicesModule.FolderDelete,
            "cannot delete folder(s) with filter because NOT EMPTY!");
          throw new DmsDataAccessException("cannot delete folder(s) with filter because NOT EMPTY!");
          }
        }

      return result;
      }

    /// <summary>
    /// Resolved once on first use and cached in _areaDataAccess.
    /// </summary>
    private IDmsDataModelAccess<IArea> AreaDataAccess
      {
      get { return LazyInitializer.EnsureInitialized(ref _areaDataAccess, () => DataModelAccessService.AsDataModelAccess<IArea>()); }
      }

    /// <summary>
    /// A folder passes only when its Area is set, the Area has an Identifier above zero, and an
    /// area with that Identifier can be read. For example, Identifier 0 fails without a query, and
    /// Identifier 7 passes only if area 7 exists.
    /// </summary>
    private bool GuardFolderParent(IFolder folder)
      {
      if (folder == null)
        {
        throw new ArgumentNullException("folder", "NO folder given!");
        }
      bool result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Internal, OpCodes.ArpDataModelCompositeServicesModule.GuardFolderParent, folder.Name))
        {
        if (folder.Area == null ||
          folder.Area.Identifier <= 0)
          {
          scope.RecordInformation("NO valid area given");
          result = false;
          }
        else
          {
          // Any() stops at the first matching area.
          result =
            AreaDataAccess.Read(area => area.Identifier == folder.Area.Identifier).
              Any();
          }

        scope.SetScopeReturnValue(result);
        }

      return result;
      }

    /// <summary>
    /// Reads the folders matched by the filter and checks them one by one with IsFolderEmpty. The
    /// result holds the verdict for the last folder checked, and the loop stops at the first folder
    /// that has registers, so a single non-empty folder blocks the whole delete. A filter that
    /// matches no folder passes, and Delete deletes nothing.
    /// </summary>
    private bool GuardFolderChildren(Expression<Func<IFolder, bool>> filterExpression)
      {
      bool result = true;

      if (filterExpression == null)
        {
        throw new ArgumentNullException("filterExpression", "NO filter-expression given!");
        }

      using (var scope = DmsRecorder.RecordScope(Reasons.Internal, OpCodes.ArpDataModelCompositeServicesModule.GuardFolderChildren))
        {
        try
          {
          var folders = GetDataModelManager().Read(filterExpression);
          if (folders != null)
            {
            foreach (var folder in folders)
              {
              result = IsFolderEmpty(folder);
              if (result == false)
                {
                break;
                }
              }
            }
          else
            {
            scope.RecordInformation("NO folders according to filter!");
            }
          }
        catch (Exception ex)
          {
          // A failure while reading or checking folders is recorded with the op code and rethrown
          // unchanged, which keeps the original stack trace.
          DmsRecorder.RecordError(OpCodes.ArpDataModelCompositeServicesModule.GuardFolderChildren, ex);
          throw;
          }

        scope.SetScopeReturnValue(result);
        }

      return result;
      }

    /// <summary>
    /// A folder counts as empty when no register refers to it through Folder.Identifier, and a null
    /// register sequence is also treated as empty.
    /// </summary>
    private bool IsFolderEmpty(IFolder folder)
      {
      if (folder == null)
        {
        throw new ArgumentNullException("folder", "folder is <null>!");
        }
      bool result;

      using (var scope = DmsRecorder.RecordScope(Reasons.Internal, OpCodes.ArpDataModelCompositeServicesModule.IsFolderEmpty, folder.Name))
        {
        // The register accessor is fetched anew on each call, unlike the cached area accessor.
        var registerManager = DataModelAccessService.AsDataModelAccess<IRegister>();
        var documentSequence = registerManager.Read(register => register.Folder.Identifier == folder.Identifier);
        if (documentSequence != null)
          {
          result = !documentSequence.Any();
          }
        else
          {
          scope.RecordInformation("NO registers-sequence (<null>)");
          result = true;
          }

        scope.SetScopeReturnValue(result);
        }

      return result;
      }

    private IDmsDataModelAccess<IArea> _areaDataAccess;
    }
  }
