/*
 * Gives access to the I_ARCHIV archive table through the shared document manager base, which is
 * constructed with the dbo schema and the table name. Reads run the base select statement with the
 * caller's filters. Each row is mapped into a DTO obtained from the service provider for the
 * archive default context and returned read-only. Update is the only write allowed: it builds its
 * statement from the DTO, stamps the current time, runs the base index-state guard and then
 * executes the statement. Insert and delete are refused; each records an error and throws a
 * DmsDataAccessException.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager {
    using System;
    using System.Globalization;
    using System.Linq.Expressions;

    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

    /// <summary>
    /// Provides DMS archive document handling.
    /// </summary>
    [DmsService(typeof(IDmsDocument), Argument = "IDmsDocument_DataManager_I_ARCHIV")]
    public sealed class ArchiveDataModelManager : DocumentDataModelManager {
        /// <summary>
        /// Initializes a new instance of the <see cref="ArchiveDataModelManager"/> class.
        /// </summary>
        public ArchiveDataModelManager()
            : base(@"dbo", @"I_ARCHIV") {
        }

        /// <summary>
        /// Returns an enumeration of <see cref="IDmsDocument"/>.
        /// </summary>
        /// <param name="filterExpressions"><see cref="IFilterExpressionable.FilterExpression"/> for selecting specific <see cref="IDmsDocument"/>.</param>
        /// <returns>An enumeration of <see cref="IDmsDocument"/>.</returns>
        public override System.Collections.Generic.IEnumerable<IDmsDocument> Read(params Expression<Func<IDmsDocument, bool>>[] filterExpressions) {
            using (var scope = DmsRecorder.RecordScope(Reasons.WcfData, DocumentDataModelManagersModule.ArchiveRead)) {
                string localSelectStatement = this.SelectStatement;

                // A null params array stays null; otherwise the filters are copied into an array
                // for the base Read.
                System.Collections.Generic.IList<IDmsDocument> result = this.Read(localSelectStatement, filterExpressions == null ? null : System.Linq.Enumerable.ToArray(filterExpressions));
                // A null result is recorded as -1, keeping it distinct from 0 for an empty read.
                scope.SetScopeReturnValue(result != null ? result.Count : -1);
                return result;
            }
        }

        /// <summary>
        /// Updates an existing <see cref="IDmsDocument" />. The corresponding row is identified by the primary key (first BK).
        /// </summary>
        /// <param name="dto">The document.</param>
        public override void Update(IDmsDocument dto) {
            using (var scope = DmsRecorder.RecordScope(Reasons.DataModel, DocumentDataModelManagersModule.ArchiveUpdate)) {
                // Unlike the area and case file managers, the update SQL is not fixed text. The
                // base class builds it for this DTO, and it does so before the timestamp is
                // changed.
                string ownStatement = this.GetUpdateStatement(dto);
                // The current local time, passed through TrimMilliseconds, is stored on the DTO so
                // that it is in place before the guard and the write.
                dto.SysTimeStamp = DateTime.Now.TrimMilliseconds();
                // The guard runs before any SQL is executed. If it throws, the statement never
                // runs, but the DTO already carries the new timestamp.
                this.GuardSysIndexStateForUpdate(dto);
                // The integer returned by the base Update is only recorded in the scope; callers
                // of this method get nothing back.
                int result = this.Update(ownStatement, dto);
                scope.SetScopeReturnValue(result);
            }
        }

        /// <summary>
        /// Inserts the <see cref="IDmsDocument" /> as new dataset into the database.
        /// </summary>
        /// <param name="dto">The document.</param>
        /// <exception cref="DmsDataAccessException">NOT SUPPORTED.</exception>
        public override void Insert(IDmsDocument dto) {
            // The message holds the runtime type name and the UniqueDocId, each replaced by <null>
            // when missing, so a null DTO still yields a message.
            string errorMessage = string.Format(CultureInfo.CurrentCulture, "'Directly' inserting into the I_ARCHIV is NOT supported! ({0} | {1})", dto != null ? dto.GetType().Name : @"<null>", dto != null && !string.IsNullOrEmpty(dto.UniqueDocId) ? dto.UniqueDocId : @"<null>");
            // The error is logged before the throw, so the refusal is recorded even if the
            // exception is caught.
            DmsRecorder.RecordError(DocumentDataModelManagersModule.ArchiveInsert, errorMessage);
            throw new DmsDataAccessException(errorMessage);
        }

        /// <summary>
        /// Deletes datasets from the database.
        /// </summary>
        /// <param name="filterExpression"><see cref="IFilterExpressionable.FilterExpression" /> for selecting specific <see cref="IDmsDocument" /> instances to delete.</param>
        /// <returns>Number of the datasets deleted in the database.</returns>
        /// <exception cref="DmsDataAccessException">NOT SUPPORTED.</exception>
        public override int Delete(Expression<Func<IDmsDocument, bool>> filterExpression) {
            // The filter expression is not used, and with no DTO to report on, the message is
            // fixed text.
            DmsRecorder.RecordError(DocumentDataModelManagersModule.ArchiveDelete, @"'Directly' deleting from the I_ARCHIV is NOT supported!");
            throw new DmsDataAccessException(@"'Directly' deleting from the I_ARCHIV is NOT supported!");
        }

        /// <summary>
        /// Maps the data from the <see cref="System.Data.SqlClient.SqlDataReader"/>.
        /// </summary>
        /// <param name="dataReader">The <see cref="System.Data.SqlClient.SqlDataReader"/>.</param>
        protected override IDmsDocument DoMappingFromSqlDataReader(System.Data.SqlClient.SqlDataReader dataReader) {
            IDmsDocument dto = null;
            try {
                // The DTO comes from the archive default context, where the record manager uses
                // the record default context.
                var providerDto = DmsServiceProvider.GetDto<IDmsDocument>(ContextInfo.ArchiveDefaultContext);
                // ReadOnly is lifted so DocumentDataMapper.Map can fill the DTO from the current
                // reader row.
                providerDto.AsDmsDocumentInternal().ReadOnly = false;
                DocumentDataMapper.Map(providerDto, dataReader);
                dto = providerDto;
            } finally {
                // ReadOnly is set again in finally, so archive DTOs also leave this method marked
                // read-only, even though this manager accepts updates for them.
                if (dto != null) {
                    dto.AsDmsDocumentInternal().ReadOnly = true;
                }
            }

            return dto;
        }
    }
}
