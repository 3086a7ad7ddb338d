/*
 * Reads and writes order rows of the N_AUFTRAG table as IOrder records. Each method wraps one
 * fixed SQL statement in a recorder scope and passes it to the matching BaseDataModelManager
 * helper. Insert stamps a new SysRowId and a trimmed SysTimeStamp onto the passed object before
 * writing it. Update refreshes only the timestamp and targets the row by the SysRowId the object
 * already holds. AUFTRAG_PARTNER_ID is written as the literal 0 by both Insert and Update and is
 * not among the columns Read selects, so no value for it ever passes through an IOrder.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

#endregion

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(IOrder), Argument = "IOrder_DataManager")]
    public sealed class OrderDataModelManager : BaseDataModelManager<IOrder>
    {
        /// <summary>
        /// Returns what the base Read helper yields for the SELECT below and the given filters. An
        /// explicit null filter array is passed on as null; a call with no filters passes an empty
        /// array.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Stored procedure mock")]
        public override IEnumerable<IOrder> Read(params Expression<Func<IOrder, bool>>[] filterExpressions)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, OrderDataModelManagerModule.Read))
            {
                // This list holds every column the writes set except AUFTRAG_PARTNER_ID; it has no
                // WHERE clause, as filtering is passed to the helper separately.
                const string readDataCommand =
@"
                        SELECT [AUFTRAG_ABRECHNUNG], [AUFTRAG_ABWICKLUNG], [AUFTRAG_AJ_NR],
                            [AUFTRAG_ANLAGEDATUM], [AUFTRAG_ARTENGRUPPE], [AUFTRAG_BEZ], [AUFTRAG_KST], [AUFTRAG_NL],
                            [AUFTRAG_SACHGEBIET], [AUFTRAG_UNTERNEHMEN], [AUFTRAG_VERANTW], [AUFTRAG_VJ], [MANDANT_ID],
                            [MANDANT_NR], [SYSTIMESTAMP], [AUFTRAG_WJ], [AUFTRAG_ARTENGR_BEZ], [AUFTRAG_ART], [AUFTRAG_ART_BEZ], 
                            [SYSMODIFYUSER], [SYSINDEXSTATE], [AUFTRAG_PARTNER_NAME], [AUFTRAG_PARTNER_NR],
                            [KZL_KST_ID], [KZL_KST_NR], [KZL_NL_ID], [KZL_NL_NR], [KZL_SG_ID], [KZL_SG_NR], [KZL_UNT_ID],
                            [KZL_UNT_NR], [RA_AKTEN_NR], [SYSROWID], [AUFTRAG_GUID], [AUFTRAG_ACL]
                        FROM [dbo].[N_AUFTRAG]
                        ";

                // ToArray hands the helper a new array rather than the caller's params array.
                var dto = Read(readDataCommand, filterExpressions != null ? filterExpressions.ToArray() : null);
                // The Count taken here is what the recorder logs, so five matching orders log 5.
                recorder.SetScopeReturnValue(dto.Count);
                return dto;
            }
        }

        /// <summary>
        /// Writes the passed order as a new N_AUFTRAG row and changes the object: afterwards its
        /// SysRowId and SysTimeStamp hold the written values.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Stored procedure mock")]
        public override void Insert(IOrder dto)
        {
            using (DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, OrderDataModelManagerModule.Insert))
            {
                // Columns and VALUES are matched by position, 36 columns against 35 parameters
                // plus the literal 0 in the AUFTRAG_PARTNER_ID slot. A new column must therefore
                // be added at the same place in both lists. Every new order gets partner id 0
                // whatever the object holds.
                const string insertCommand =
@"
                        INSERT INTO [dbo].[N_AUFTRAG]
                            ([AUFTRAG_ABRECHNUNG], [AUFTRAG_ABWICKLUNG], [AUFTRAG_AJ_NR], [AUFTRAG_ANLAGEDATUM],
                            [AUFTRAG_ARTENGRUPPE], [AUFTRAG_BEZ], 
                            [AUFTRAG_KST], [AUFTRAG_NL], [AUFTRAG_SACHGEBIET],
                            [AUFTRAG_UNTERNEHMEN], 
                            [AUFTRAG_VERANTW], [AUFTRAG_VJ], 
                            [MANDANT_ID], [MANDANT_NR],
                            [SYSTIMESTAMP], [AUFTRAG_WJ], [AUFTRAG_ARTENGR_BEZ], [AUFTRAG_ART], [AUFTRAG_ART_BEZ],
                            [SYSMODIFYUSER], [SYSINDEXSTATE], [AUFTRAG_PARTNER_ID], [AUFTRAG_PARTNER_NAME],
                            [AUFTRAG_PARTNER_NR], 
                            [KZL_KST_ID], [KZL_KST_NR], [KZL_NL_ID], [KZL_NL_NR], [KZL_SG_ID],
                            [KZL_SG_NR], [KZL_UNT_ID], [KZL_UNT_NR], 
                            [RA_AKTEN_NR], [SYSROWID], [AUFTRAG_GUID], [AUFTRAG_ACL])
                        VALUES
                            (@AUFTRAG_ABRECHNUNG, @AUFTRAG_ABWICKLUNG, @AUFTRAG_AJ_NR, @AUFTRAG_ANLAGEDATUM, 
                            @AUFTRAG_ARTENGRUPPE, @AUFTRAG_BEZ, 
                            @AUFTRAG_KST, @AUFTRAG_NL, @AUFTRAG_SACHGEBIET, 
                            @AUFTRAG_UNTERNEHMEN, 
                            @AUFTRAG_VERANTW, @AUFTRAG_VJ, 
                            @MANDANT_ID, @MANDANT_NR, 
                            @SYSTIMESTAMP, @AUFTRAG_WJ, @AUFTRAG_ARTENGR_BEZ, @AUFTRAG_ART, @AUFTRAG_ART_BEZ, 
                            @SYSMODIFYUSER, @SYSINDEXSTATE, 0, @AUFTRAG_PARTNER_NAME, 
                            @AUFTRAG_PARTNER_NR, 
                            @KZL_KST_ID, @KZL_KST_NR, @KZL_NL_ID, @KZL_NL_NR, @KZL_SG_ID, 
                            @KZL_SG_NR, @KZL_UNT_ID, @KZL_UNT_NR, 
                            @RA_AKTEN_NR, @SYSROWID, @AUFTRAG_GUID, @AUFTRAG_ACL);
                        ";

                // Both fields are set before the helper binds parameters from the object; any
                // SysRowId the caller set is replaced.
                dto.SysRowId = GetNewSysRowId();
                // DateTime.Now is local time; 10:15:42.718 is stored as 10:15:42.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);
                // Unlike the other methods, no return value is set on this scope.
                Insert(insertCommand, dto);
            }
        }

        /// <summary>
        /// Overwrites the row whose SYSROWID equals the object's SysRowId; the object must already
        /// carry the id of an existing row, as nothing here assigns one.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Stored procedure mock")]
        public override void Update(IOrder dto)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, OrderDataModelManagerModule.Update))
            {
                // SYSROWID is only in the WHERE clause, so the row keeps its id.
                // AUFTRAG_PARTNER_ID is reset to 0 on every update, whatever it held before.
                const string updateCommand =
@"
                        UPDATE [dbo].[N_AUFTRAG]
                            SET [AUFTRAG_ABRECHNUNG] = @AUFTRAG_ABRECHNUNG, [AUFTRAG_ABWICKLUNG] = @AUFTRAG_ABWICKLUNG,
                                [AUFTRAG_AJ_NR] = @AUFTRAG_AJ_NR, [AUFTRAG_ANLAGEDATUM] = @AUFTRAG_ANLAGEDATUM, 
                                [AUFTRAG_ARTENGRUPPE] = @AUFTRAG_ARTENGRUPPE, [AUFTRAG_BEZ] = @AUFTRAG_BEZ, 
                                [AUFTRAG_KST] = @AUFTRAG_KST, [AUFTRAG_NL] = @AUFTRAG_NL, 
                                [AUFTRAG_SACHGEBIET] = @AUFTRAG_SACHGEBIET, [AUFTRAG_UNTERNEHMEN] = @AUFTRAG_UNTERNEHMEN, 
                                [AUFTRAG_VERANTW] = @AUFTRAG_VERANTW, [AUFTRAG_VJ] = @AUFTRAG_VJ, 
                                [MANDANT_ID] = @MANDANT_ID, [MANDANT_NR] = @MANDANT_NR, 
                                [SYSTIMESTAMP] = @SYSTIMESTAMP, [AUFTRAG_WJ] = @AUFTRAG_WJ, 
                                [AUFTRAG_ARTENGR_BEZ] = @AUFTRAG_ARTENGR_BEZ, [AUFTRAG_ART] = @AUFTRAG_ART, 
                                [AUFTRAG_ART_BEZ] = @AUFTRAG_ART_BEZ, [SYSMODIFYUSER] = @SYSMODIFYUSER, 
                                [SYSINDEXSTATE] = @SYSINDEXSTATE, [AUFTRAG_PARTNER_ID] = 0, 
                                [AUFTRAG_PARTNER_NAME] = @AUFTRAG_PARTNER_NAME, [AUFTRAG_PARTNER_NR] = @AUFTRAG_PARTNER_NR, 
                                [KZL_KST_ID] = @KZL_KST_ID, [KZL_KST_NR] = @KZL_KST_NR, 
                                [KZL_NL_ID] = @KZL_NL_ID, [KZL_NL_NR] = @KZL_NL_NR, 
                                [KZL_SG_ID] = @KZL_SG_ID, [KZL_SG_NR] = @KZL_SG_NR, 
                                [KZL_UNT_ID] = @KZL_UNT_ID, [KZL_UNT_NR] = @KZL_UNT_NR, 
                                [RA_AKTEN_NR] = @RA_AKTEN_NR, 
                                [AUFTRAG_GUID] = @AUFTRAG_GUID,
                                [AUFTRAG_ACL] = @AUFTRAG_ACL
                         WHERE [SYSROWID] = @SYSROWID;";

                // Only the timestamp is refreshed; SysModifyUser and SysIndexState are written as
                // the caller left them.
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);
                var result = Update(updateCommand, dto);
                // The helper's result is only recorded on the scope; the method returns void, so
                // callers do not see how many rows matched.
                recorder.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Removes the N_AUFTRAG rows chosen by the filter expression and returns the helper's
        /// result, which is also recorded on the scope.
        /// </summary>
        public override int Delete(Expression<Func<IOrder, bool>> filterExpression)
        {
            using (var recorder = DmsRecorder.RecordScope(Reasons.CrossAreaCollaboration, OrderDataModelManagerModule.Delete))
            {
                // The statement names only the table; which rows go depends on the filter
                // expression passed with it to the helper.
                const string deleteCommand =
@"DELETE FROM [dbo].[N_AUFTRAG]";

                var result = Delete(deleteCommand, filterExpression);
                recorder.SetScopeReturnValue(result);
                return result;
            }
        }
    }
}
