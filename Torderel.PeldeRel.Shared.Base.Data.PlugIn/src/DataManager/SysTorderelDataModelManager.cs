/*
 * Loads and saves the one system settings row of SYS_TORDEREL. Read borrows a connection handler
 * and runs a TOP 1 query on the handler's connection and current transaction. It maps the row to
 * an ISysTorderel and marks it Unchanged. Update stamps the DTO, keeps its sync date within SQL
 * Server's datetime range and writes every column through the inherited Update. Neither method
 * uses a row key: both address rows only by SYSINDEXSTATE <= 65000. Each runs inside a recorder
 * scope whose return value is the row count.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(ISysTorderel), Argument = "ISysTorderel_DataManager")]
    public sealed class SysTorderelDataModelManager : BaseDataModelManager<ISysTorderel>
    {
       

        #region Public Overrides

        public override IEnumerable<ISysTorderel> Read(params Expression<Func<ISysTorderel, bool>>[] filterExpressions)
        {
            // The scope's return value is set to the number of rows read, so the log shows 0 or 1
            // for each call.
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, SysTorderelDataModelManagerModule.Read))
            {
                try
                {
                    IList<ISysTorderel> sysTorderelCollection = new List<ISysTorderel>();

                    // Disposing the handler at the end of the block closes the connection only if
                    // this handler opened it. A connection that is already open on the thread
                    // stays open.
                    using (var connectionHandler = DataModelConnectionManager.GetConnectionHandler())
                    {
                        // The command gets the handler's current transaction as well as its
                        // connection. ADO.NET rejects a command on a connection with a pending
                        // transaction unless that transaction is attached, and attaching it lets
                        // the read see rows written earlier in the same transaction. Rows above
                        // SYSINDEXSTATE 65000 are excluded, and the newest SYSTIMESTAMP wins.
                        using (var dbCommand = new SqlCommand(
                            "SELECT TOP 1 [FACH], [STAMMDATEN], [DDMA_ABLAGEMASKE], [TORDEREL_VERSION], \r\n" +
                            "                            --[FUB_PA_MUSS_CHECK], [FUB_PE_MUSS_CHECK], \r\n" +
                            "                            [FUB_POSTAUS_CHECK], [FUB_POSTEIN_CHECK], [BUILD], [PA_READONLY_CHECK], [PA_ZENTRAL_CHECK],\r\n" +
                            "                            [STANDARD_KST], [STANDARD_NL], [STANDARD_SACHGEBIET], [STANDARD_UNTERNEHMEN], [ORDER_MA], [PHX_UEBERNAHME_DATUM], \r\n" +
                            "                            [SCHEME], [PH_MANDANT_ID], [PH_MANDANT_NR], [PH_MANDANT_BEZ], [PH_AUFTRAG_AJ_NR],\r\n" +
                            "                            [PH_AUFTRAG_BEZ], [FREMDAKTEN], [COPYGERBEZEICHNUNG1], [MOBILE_EXTENSION], [GUID_ID_ABGLEICH],\r\n" +
                            "                            [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE]\r\n" +
                            "                        FROM [dbo].[SYS_TORDEREL]\r\n" +
                            "                        WHERE SYSINDEXSTATE <= 65000\r\n" +
                            "                        ORDER BY [SYSTIMESTAMP] DESC;",
                            connectionHandler.SqlConnection,
                            connectionHandler.SqlTransaction))
                        {
                            using (var reader = dbCommand.ExecuteReader())
                            {
                                // The break at the end of the loop body stops after the first row,
                                // so the list holds at most one settings record.
                                while (reader.Read())
                                {
                                    var model = DataMappingService.MapToDto<ISysTorderel, SqlDataReader>(reader);
                                    if (model != null)
                                    {
                                        // A freshly mapped model is marked Unchanged and its
                                        // Loaded flag is removed before it is handed out.
                                        model.AsStateAlterable().SetState(AlterStates.Unchanged);
                                        model.AsStateAlterable().RemoveState(AlterStates.Loaded);
                                    }

                                    sysTorderelCollection.Add(model);
                                    break;
                                }
                            }
                        }
                    }
                    
                    


                    scope.SetScopeReturnValue(sysTorderelCollection.Count);

                    return sysTorderelCollection;
                }
                catch (Exception ex)
                {
                    // Any failure, including connection and mapping errors, is logged and rethrown
                    // as DmsDataAccessException. The message holds the flattened filter text, and
                    // the original exception is the inner exception.
                    DmsRecorder.RecordError(SysTorderelDataModelManagerModule.Read, ex);

                    throw new DmsDataAccessException(
                        $"Error while reading data transfer object with filter expression. {filterExpressions.Flatten()}",
                        ex);
                }
            }
        }

        public override void Insert(ISysTorderel sysTorderel)
        {
              throw new NotImplementedException();
        }

        public override void Update(ISysTorderel dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, SysTorderelDataModelManagerModule.Update))
            {
                // The timestamp is assigned on the DTO before the statement runs, so the value
                // written for @SYSTIMESTAMP matches the one kept in memory.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);
                // SQL Server's datetime type accepts nothing earlier than year 1753. An unset
                // DateTime.MinValue sync date would overflow that type, so any earlier value is
                // raised to this minimum.
                var minSqlDate = new DateTime(1753, 1, 1);
                if (dto.CaseFileSyncDate < minSqlDate)
                {
                    dto.CaseFileSyncDate = minSqlDate;
                }

                // Every row passing the SYSINDEXSTATE filter gets the same values, because the
                // WHERE clause has no key. The @ parameters come from the DTO passed alongside.
                int updateResult = Update(
                        "UPDATE [dbo].[SYS_TORDEREL]\r\n" +
                        "                        SET [FACH] = @FACH, [STAMMDATEN] = @STAMMDATEN, [DDMA_ABLAGEMASKE] = @DDMA_ABLAGEMASKE, \r\n" +
                        "                            [TORDEREL_VERSION] = @TORDEREL_VERSION, [FUB_POSTAUS_CHECK] = @FUB_POSTAUS_CHECK, \r\n" +
                        "                            --[FUB_PA_MUSS_CHECK] = @FUB_PA_MUSS_CHECK, [FUB_PE_MUSS_CHECK] = @FUB_PE_MUSS_CHECK, \r\n" +
                        "                            [FUB_POSTEIN_CHECK] = @FUB_POSTEIN_CHECK, [BUILD] = @BUILD, \r\n" +
                        "                            [PA_READONLY_CHECK] = @PA_READONLY_CHECK, [PA_ZENTRAL_CHECK] = @PA_ZENTRAL_CHECK,\r\n" +
                        "                            [STANDARD_KST] = @STANDARD_KST, [STANDARD_NL] = @STANDARD_NL, \r\n" +
                        "                            [STANDARD_SACHGEBIET] = @STANDARD_SACHGEBIET, [STANDARD_UNTERNEHMEN] = @STANDARD_UNTERNEHMEN, \r\n" +
                        "                            [ORDER_MA] = @ORDER_MA, [SYSTIMESTAMP] = @SYSTIMESTAMP, [SYSMODIFYUSER] = @SYSMODIFYUSER, \r\n" +
                        "                            [SYSINDEXSTATE] = @SYSINDEXSTATE, [PHX_UEBERNAHME_DATUM] = @PHX_UEBERNAHME_DATUM, \r\n" +
                        "                            [SCHEME] = @SCHEME, [PH_MANDANT_ID] = @PH_MANDANT_ID, [PH_MANDANT_NR] = @PH_MANDANT_NR, \r\n" +
                        "                            [PH_MANDANT_BEZ] = @PH_MANDANT_BEZ, [PH_AUFTRAG_AJ_NR] = @PH_AUFTRAG_AJ_NR, \r\n" +
                        "                            [PH_AUFTRAG_BEZ] = @PH_AUFTRAG_BEZ, [FREMDAKTEN] = @FREMDAKTEN, \r\n" +
                        "                            [COPYGERBEZEICHNUNG1] = @COPYGERBEZEICHNUNG1, [MOBILE_EXTENSION] = @MOBILE_EXTENSION,\r\n" +
                        "                            [GUID_ID_ABGLEICH] = @GUID_ID_ABGLEICH\r\n" +
                        "                WHERE SYSINDEXSTATE <= 65000;",
                        dto);

                // Only when at least one row changed is the DTO marked Unchanged and its Created
                // flag cleared. With zero rows affected the DTO keeps its state, and the count is
                // logged either way.
                if (updateResult > 0)
                {
                    dto.AsStateAlterable().SetState(AlterStates.Unchanged);
                    dto.AsStateAlterable().RemoveState(AlterStates.Created);
                }
                scope.SetScopeReturnValue(updateResult);
            }
        }

        public override int Delete(Expression<Func<ISysTorderel, bool>> filterExpression)
        {
              throw new NotImplementedException();
        }

        #endregion

        

    }
}
