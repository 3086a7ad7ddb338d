/*
 * Reads several lookup tables and keeps the rows of dbo.N_BETREFF_EXT fully editable. Every
 * manager derives from BaseDataModelManager and follows one pattern: open a SQL timing scope, pass
 * a fixed statement plus the caller's filters or DTO to the matching base method, then record the
 * returned or affected count on the scope. Only ExtendedTopicDataModelManager overrides Update,
 * Insert and Delete; the other managers override Read alone and derive from
 * ReadOnlyDataModelManager, whose writes throw NotSupportedException. Before it writes, that manager
 * stamps the DTO with a second-precision timestamp, and an insert also gets a new SysRowId. The
 * caller's object is therefore changed by the call itself.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// The base of the read-only lookup managers: Insert, Update and Delete (and so Save) throw.
    /// </summary>
    public abstract class ReadOnlyDataModelManager<TDto> : BaseDataModelManager<TDto> where TDto : class, IDmsBaseDto
    {
        public override void Insert(TDto dto) { throw new NotSupportedException(); }

        public override void Update(TDto dto) { throw new NotSupportedException(); }

        public override int Delete(Expression<Func<TDto, bool>> filterExpression) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Reads dbo.N_DEBKRED. Unlike the other lookup readers here, its SELECT has no SYSROWID
    /// column.
    /// </summary>
    [DmsService(typeof(IDebCred), Argument = "IDebCred_DataManager")]
    public sealed class DebCredDataModelManager : ReadOnlyDataModelManager<IDebCred>
    {
        #region IDataModelManager<IDebCred> members

        public override IEnumerable<IDebCred> Read(params Expression<Func<IDebCred, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, DebCredDataModelManagerModule.Read))
            {
                // The filters go to the base Read with the statement: a null array is passed as
                // null, and any other array as a copy made by ToArray.
                var results = Read(@"SELECT [DEBKRED_ID], [DEBKRED_BEZ], [DEBKRED_MANDANTNR], [DEBKRED_NR],
                             [DEBKRED_ORT], [DEBKRED_PLZ], [DEBKRED_STR], [DEBKRED_VERANTW],
                             [DEBKRED_ABW_NR], [DEBKRED_SATZART],
                             [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE]
                    FROM [dbo].[N_DEBKRED]", filterExpressions == null ? null : filterExpressions.ToArray());
                // Records the number of rows read on the timing scope.
                watch.SetScopeReturnValue(results.Count);
                return results;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads, updates, inserts and deletes rows of dbo.N_BETREFF_EXT, and updates find their row by
    /// SYSROWID.
    /// </summary>
    [DmsService(typeof(IExtendedTopic), Argument = "IExtendedTopic_DataManager")]
    public sealed class ExtendedTopicDataModelManager : BaseDataModelManager<IExtendedTopic>
    {
        #region IDataModelManager<IExtendedTopic> members

        public override IEnumerable<IExtendedTopic> Read(params Expression<Func<IExtendedTopic, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, ExtendedTopicDataModelManagerModule.Read))
            {
                // Selects the same 22 columns that the Update and Insert statements write.
                var results = Read(@"SELECT [ARP_BEREICH_BEZ]
                            ,[ARP_BEREICH_ID]
                            ,[ARP_ORDNER_BEZ]
                            ,[ARP_ORDNER_ID]
                            ,[ARP_REGISTER_BEZ]
                            ,[ARP_REGISTER_ID]
                            ,[BETREFF_EXT]
                            ,[PA_DOKUART_BEZ]
                            ,[PA_DOKUART_NR]
                            ,[PA_EMPFAENGER_BEZ]
                            ,[PA_STATUS]
                            ,[PE_ABSENDER_BEZ]
                            ,[PE_DOKUART_BEZ]
                            ,[PE_DOKUART_NR]
                            ,[PE_STATUS]
                            ,[SYSINDEXSTATE]
                            ,[SYSMODIFYUSER]
                            ,[SYSTIMESTAMP]
                            ,[WI_BEZ]
                            ,[FORMATREGEL]
                            ,[HANDAKTE_CHECK]
                            ,[SYSROWID]
                      FROM [dbo].[N_BETREFF_EXT]", filterExpressions == null ? null : filterExpressions.ToArray());
                // -1 is recorded when the base Read returns null.
                watch.SetScopeReturnValue(results != null ? results.Count : -1);
                return results;
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose SYSROWID matches the DTO, and the DTO's
        /// timestamp is replaced first. The stored SYSTIMESTAMP is therefore the time of this call,
        /// not the value read earlier.
        /// </summary>
        public override void Update(IExtendedTopic dto)
        {
            // The timestamp is set before the statement runs: a call at 14:05:09.731 writes
            // 14:05:09 with zero milliseconds. The DTO keeps that new value even if the update
            // then throws.
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, ExtendedTopicDataModelManagerModule.Update))
            {
                // Reset timestamp
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // SYSROWID is both set and matched through the same parameter, so the row's id
                // never changes.
                var result = Update(
                    @"
                    UPDATE [dbo].[N_BETREFF_EXT]
                       SET [ARP_BEREICH_BEZ] = @ARP_BEREICH_BEZ
                          ,[ARP_BEREICH_ID] = @ARP_BEREICH_ID
                          ,[ARP_ORDNER_BEZ] = @ARP_ORDNER_BEZ
                          ,[ARP_ORDNER_ID] = @ARP_ORDNER_ID
                          ,[ARP_REGISTER_BEZ] = @ARP_REGISTER_BEZ
                          ,[ARP_REGISTER_ID] = @ARP_REGISTER_ID
                          ,[BETREFF_EXT] = @BETREFF_EXT
                          ,[PA_DOKUART_BEZ] = @PA_DOKUART_BEZ
                          ,[PA_DOKUART_NR] =@PA_DOKUART_NR
                          ,[PA_EMPFAENGER_BEZ] = @PA_EMPFAENGER_BEZ
                          ,[PA_STATUS] = @PA_STATUS
                          ,[PE_ABSENDER_BEZ] = @PE_ABSENDER_BEZ
                          ,[PE_DOKUART_BEZ] = @PE_DOKUART_BEZ
                          ,[PE_DOKUART_NR] = @PE_DOKUART_NR
                          ,[PE_STATUS] = @PE_STATUS
                          ,[SYSINDEXSTATE] = @SYSINDEXSTATE
                          ,[SYSMODIFYUSER] = @SYSMODIFYUSER
                          ,[SYSTIMESTAMP] = @SYSTIMESTAMP
                          ,[WI_BEZ] = @WI_BEZ
                          ,[FORMATREGEL] = @FORMATREGEL
                          ,[HANDAKTE_CHECK] = @HANDAKTE_CHECK
                          ,[SYSROWID] = @SYSROWID
                    WHERE [SYSROWID] = @SYSROWID;",
                    dto);
                // The result of the base Update is recorded on the scope only, because this method
                // returns nothing.
                watch.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Adds a row after giving the DTO a new SysRowId from GetNewSysRowId and a
        /// second-precision timestamp, and both overwrite whatever the caller had set.
        /// </summary>
        public override void Insert(IExtendedTopic dto)
        {
            // This scope only times the insert and records no count.
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, ExtendedTopicDataModelManagerModule.Insert))
            {
                // Get new rowid
                dto.SysRowId = BaseDataModelManager<IExtendedTopic>.GetNewSysRowId();

                // Reset timestamp
                dto.SysTimeStamp = DmsDateTimeExtender.TrimMilliseconds(DateTime.Now);

                // The column list and the parameter list run in the same order, 22 entries each,
                // matching the Update statement, and the DTO is passed with the statement as the
                // source of its parameters.
                Insert(@"                                      
                    INSERT INTO [dbo].[N_BETREFF_EXT]
                                ([ARP_BEREICH_BEZ]
                                ,[ARP_BEREICH_ID]
                                ,[ARP_ORDNER_BEZ]
                                ,[ARP_ORDNER_ID]
                                ,[ARP_REGISTER_BEZ]
                                ,[ARP_REGISTER_ID]
                                ,[BETREFF_EXT]
                                ,[PA_DOKUART_BEZ]
                                ,[PA_DOKUART_NR]
                                ,[PA_EMPFAENGER_BEZ]
                                ,[PA_STATUS]
                                ,[PE_ABSENDER_BEZ]
                                ,[PE_DOKUART_BEZ]
                                ,[PE_DOKUART_NR]
                                ,[PE_STATUS]
                                ,[SYSINDEXSTATE]
                                ,[SYSMODIFYUSER]
                                ,[SYSTIMESTAMP]
                                ,[WI_BEZ]
                                ,[FORMATREGEL]
                                ,[HANDAKTE_CHECK]
                                ,[SYSROWID])
                        VALUES  (@ARP_BEREICH_BEZ
                                ,@ARP_BEREICH_ID
                                ,@ARP_ORDNER_BEZ
                                ,@ARP_ORDNER_ID
                                ,@ARP_REGISTER_BEZ
                                ,@ARP_REGISTER_ID
                                ,@BETREFF_EXT
                                ,@PA_DOKUART_BEZ
                                ,@PA_DOKUART_NR
                                ,@PA_EMPFAENGER_BEZ
                                ,@PA_STATUS
                                ,@PE_ABSENDER_BEZ
                                ,@PE_DOKUART_BEZ
                                ,@PE_DOKUART_NR
                                ,@PE_STATUS
                                ,@SYSINDEXSTATE
                                ,@SYSMODIFYUSER
                                ,@SYSTIMESTAMP
                                ,@WI_BEZ
                                ,@FORMATREGEL
                                ,@HANDAKTE_CHECK
                                ,@SYSROWID);
                                ", dto);
            }
        }

        /// <summary>
        /// Returns the count from the base Delete and also records it on the scope.
        /// </summary>
        public override int Delete(Expression<Func<IExtendedTopic, bool>> filterExpression)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, ExtendedTopicDataModelManagerModule.Delete))
            {
                // The statement has no WHERE clause of its own, so which rows are removed is left
                // to the filter expression passed with it.
                var result = Delete(
                        @"DELETE FROM [dbo].[N_BETREFF_EXT]",
                        filterExpression);
                watch.SetScopeReturnValue(result);
                return result;
            }
        }
        #endregion
    }

    /// <summary>
    /// Reads dbo.N_DOKU_STATUS, whose columns match those of N_BELEG_STATUS apart from the DOKU_
    /// and BELEG_ prefixes.
    /// </summary>
    [DmsService(typeof(IDocumentState), Argument = "IDocumentState_DataManager")]
    public sealed class DocumentStateDataModelManager : ReadOnlyDataModelManager<IDocumentState>
    {
        #region IDataModelManager<IDocumentState> members

        public override IEnumerable<IDocumentState> Read(params Expression<Func<IDocumentState, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, DocumentStateDataModelManagerModule.Read))
            {
                var results = Read(@"SELECT [DOKU_STATUS_BEZ], [DOKU_STATUS_ID], [DOKU_STATUS_KONTEXT], [DOKU_STATUS_KOLI], [DOKU_STATUS_STANDARD], [DOKU_STATUS_REIHENFOLGE], [DOKU_STATUS_NICHTEDITIERBAR],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_DOKU_STATUS]", filterExpressions == null ? null : filterExpressions.ToArray());
                // The row count goes onto the timing scope, as in the other readers.
                watch.SetScopeReturnValue(results.Count);
                return results;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads dbo.N_BELEG_STATUS with the same column layout as N_DOKU_STATUS, under the BELEG_
    /// prefix.
    /// </summary>
    [DmsService(typeof(IRecordState), Argument = "IRecordState_DataManager")]
    public sealed class RecordStateDataModelManager : ReadOnlyDataModelManager<IRecordState>
    {
        #region IDataModelManager<IRecordState> members

        public override IEnumerable<IRecordState> Read(params Expression<Func<IRecordState, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, RecordStateDataModelManagerModule.Read))
            {
                var results = Read(@"SELECT [BELEG_STATUS_BEZ], [BELEG_STATUS_ID], [BELEG_STATUS_KONTEXT], [BELEG_STATUS_KOLI], [BELEG_STATUS_STANDARD], [BELEG_STATUS_REIHENFOLGE], [BELEG_STATUS_NICHTEDITIERBAR],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_BELEG_STATUS]", filterExpressions == null ? null : filterExpressions.ToArray());
                watch.SetScopeReturnValue(results.Count);
                return results;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads dbo.N_BELEG_ART, and each row carries MANDANT_NR alongside BELEG_ART_ID and
    /// BELEG_ART_BEZ.
    /// </summary>
    [DmsService(typeof(IRecordType), Argument = "IRecordType_DataManager")]
    public sealed class RecordTypeDataModelManager : ReadOnlyDataModelManager<IRecordType>
    {
        #region IDataModelManager<IRecordType> members

        public override IEnumerable<IRecordType> Read(params Expression<Func<IRecordType, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, RecordTypeDataModelManagerModule.Read))
            {
                var results = Read(@"SELECT [BELEG_ART_BEZ], [BELEG_ART_ID], [MANDANT_NR],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_BELEG_ART]", filterExpressions == null ? null : filterExpressions.ToArray());
                watch.SetScopeReturnValue(results.Count);
                return results;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads dbo.N_OBJEKT_03, including MANDANT_ID and MANDANT_NR. It has the same shape as
    /// Object02DataModelManager except for the table and the column prefix.
    /// </summary>
    [DmsService(typeof(IObject03), Argument = "IObject03_DataManager")]
    public sealed class Object03DataModelManager : ReadOnlyDataModelManager<IObject03>
    {
        #region IDataModelManager<IObject03> members

        public override IEnumerable<IObject03> Read(params Expression<Func<IObject03, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, Object03DataModelManagerModule.Read))
            {
                var results = Read(@"SELECT [MANDANT_ID], [MANDANT_NR], [OBJEKT_03_BEZ], [OBJEKT_03_ID],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_OBJEKT_03]", filterExpressions == null ? null : filterExpressions.ToArray());
                // Records the number of rows read on the timing scope.
                watch.SetScopeReturnValue(results.Count);
                return results;
            }
        }

        #endregion
    }

    /// <summary>
    /// Reads dbo.N_OBJEKT_02 in the same way that the Object03 manager reads its table.
    /// </summary>
    [DmsService(typeof(IObject02), Argument = "IObject02_DataManager")]
    public sealed class Object02DataModelManager : ReadOnlyDataModelManager<IObject02>
    {
        #region IDataModelManager<IObject02> members

        public override IEnumerable<IObject02> Read(params Expression<Func<IObject02, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Sql, Object02DataModelManagerModule.Read))
            {
                var results = Read(@"SELECT [MANDANT_ID], [MANDANT_NR], [OBJEKT_02_BEZ], [OBJEKT_02_ID],
                        [SYSTIMESTAMP], [SYSMODIFYUSER], [SYSINDEXSTATE], [SYSROWID]
                    FROM [dbo].[N_OBJEKT_02]", filterExpressions == null ? null : filterExpressions.ToArray());
                // Records the number of rows read on the timing scope.
                watch.SetScopeReturnValue(results.Count);
                return results;
            }
        }

        #endregion
    }
}
