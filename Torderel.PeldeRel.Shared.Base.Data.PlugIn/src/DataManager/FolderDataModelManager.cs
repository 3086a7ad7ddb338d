/*
 * Stores filing folders in N_ARP_ORDNER with timed read, update, insert and delete calls, each
 * inside a DmsRecorder performance scope. Insert differs from the other managers. Its SQL batch
 * keeps a given ARP_ORDNER_ID, or, when that is null or 0, takes the return value of
 * p_dms_GetNextFreeARP_ORDNER_ID instead. It inserts the row under that number and selects the
 * number back, so the C# side can copy it to Identifier. Update matches rows by the SYSROWID that
 * Insert assigns, and it may also change ARP_ORDNER_ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// Data manager of <see cref="IFolder"/> objects.
    /// </summary>
    [DmsService(typeof(IFolder), Argument = "IFolder_DataManager")]
    public sealed class FolderDataModelManager
        : BaseDataModelManager<IFolder>
    {
        /// <summary>
        /// Retrieves a collection of <see cref="IFolder"/>s objects.
        /// </summary>
        /// <param name="filterExpressions">
        /// An expression composition to filter the objects.
        /// </param>
        /// <returns>Requested objects.</returns>
        public override IEnumerable<IFolder> Read(
            params Expression<Func<IFolder, bool>>[] filterExpressions)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                FolderDataModelManagerModule.Read))
            {
                // A null filter array stays null; any other array is copied and passed to the base
                // Read together with this column list.
                var ret = this.Read(@"SELECT [ARP_ORDNER_ID]
                            ,[ARP_ORDNER_ACL]
                            ,[ARP_ORDNER_BEZ]
                            ,[ARP_BEREICH_LINK]
                            ,[SYSTIMESTAMP]
                            ,[ARP_BEREICH_BEZ]
                            ,[SYSMODIFYUSER]
                            ,[SYSINDEXSTATE]
                            ,[SYSROWID]
                      FROM [dbo].[N_ARP_ORDNER]", filterExpressions == null ? null : filterExpressions.ToArray());

                // A null result from the base Read is recorded as -1, which keeps it apart from 0,
                // an empty match.
                scope.SetScopeReturnValue(ret != null ? ret.Count : -1);

                return ret;
            }
        }

        /// <summary>
        /// Updates the specified <see cref="IFolder"/> object.
        /// </summary>
        /// <param name="dto">
        /// Target <see cref="IFolder"/> object to be updated.
        /// </param>
        public override void Update(
             IFolder dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                FolderDataModelManagerModule.Update))
            {
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // ARP_ORDNER_ID is in the SET list, so an update can renumber a folder. The row is
                // still found only by SYSROWID, which is set to its own value.
                var result = this.Update(@"
                    UPDATE [dbo].[N_ARP_ORDNER]
                       SET [ARP_ORDNER_ID] = @ARP_ORDNER_ID, [ARP_ORDNER_ACL] = @ARP_ORDNER_ACL, 
                           [ARP_ORDNER_BEZ] = @ARP_ORDNER_BEZ, [ARP_BEREICH_LINK] = @ARP_BEREICH_LINK, 
                           [ARP_BEREICH_BEZ] = @ARP_BEREICH_BEZ,
	                       [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, 
                           [SYSINDEXSTATE] = @SYSINDEXSTATE, [SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;", dto);

                // Only the scope sees the affected-row count; the method returns nothing.
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Inserts a <see cref="IFolder"/> object.
        /// </summary>
        /// <param name="dto">Target <see cref="IFolder"/> object to be inserted.</param>
        public override void Insert(
            IFolder dto)
        {
            using (DmsRecorder.RecordScope(Reasons.Performance,
                FolderDataModelManagerModule.Insert))
            {
                // SysRowId and the timestamp must be on the object before the batch runs, because
                // the batch's parameters are read from the object.
                dto.SysRowId = GetNewSysRowId();
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds(); // The trim is neccassary for the unit tests and errors of SQL server

                // A nonzero @ARP_ORDNER_ID is kept, while null or 0 stores the procedure's return
                // value in @NEW_ID. Example: with ARP_ORDNER_ID 0 and the procedure returning 12,
                // the row is stored as 12 and 12 is selected. With ARP_ORDNER_ID 5 the procedure
                // is skipped and 5 is used.
                var objGeneratedId = this.Insert(@"
                    DECLARE @NEW_ID INT;
                    SET @NEW_ID = @ARP_ORDNER_ID;

                    IF @NEW_ID IS NULL OR @NEW_ID = 0
                    BEGIN
                        EXEC @NEW_ID = [TORDEREL].p_dms_GetNextFreeARP_ORDNER_ID; 
                    END;
                    
                    INSERT INTO [dbo].[N_ARP_ORDNER]
                            ([ARP_ORDNER_ID], 
                             [ARP_ORDNER_ACL], [ARP_ORDNER_BEZ], [ARP_BEREICH_LINK], [ARP_BEREICH_BEZ],
                             [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID])
                        VALUES
                            (@NEW_ID, 
                             @ARP_ORDNER_ACL, @ARP_ORDNER_BEZ, @ARP_BEREICH_LINK, @ARP_BEREICH_BEZ,
		                     @SYSTIMESTAMP, @SYSMODIFYUSER, @SYSINDEXSTATE, @SYSROWID);

                    SELECT @NEW_ID;", dto);

                // The selected @NEW_ID comes back as an object. Convert.ToInt32 turns it into the
                // folder's Identifier, so the caller sees the number actually used, whether it was
                // given or generated.
                dto.Identifier = Convert.ToInt32(objGeneratedId);
            }
        }

        /// <summary>
        /// Deletes the targets <see cref="T:IFolder"/> objects with the specified filter expression.
        /// </summary>
        /// <param name="filterExpression">The filter expression.</param>
        /// <returns>Number of rows affected in the DB by this transaction</returns>
        public override int Delete(Expression<Func<IFolder, bool>> filterExpression)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance,
                FolderDataModelManagerModule.Delete))
            {
                // Rows matching the filter are removed by the base Delete, and the count of
                // removed rows is recorded and returned.
                var result = Delete(@"DELETE FROM [dbo].[N_ARP_ORDNER]", filterExpression);

                scope.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
