/*
 * Gives read-only access to the I_BELEG record table through the shared document manager base,
 * which is constructed with the dbo schema and the table name. Reads run the base select statement
 * with the caller's filters. Each row is mapped into a DTO obtained from the service provider for
 * the record default context, and that DTO is marked read-only before it is returned. Update,
 * insert and delete never touch the database. Each one writes an error to the recorder and then
 * throws a DmsDataAccessException with the same text, so callers must expect these calls to fail
 * every time.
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
    /// Provides read access to DMS records.
    /// </summary>
    [DmsService(typeof(IDmsDocument), Argument = "IDmsDocument_DataManager_I_BELEG")]
    public sealed class RecordDataModelManager : DocumentDataModelManager {
        /// <summary>
        /// Initializes a new instance of the <see cref="RecordDataModelManager"/> class.
        /// </summary>
        public RecordDataModelManager()
            : base(@"dbo", @"I_BELEG") {
        }

        /// <summary>
        /// Returns an enumeration of <see cref="IDmsDocument"/>.
        /// </summary>
        /// <param name="filterExpressions"><see cref="IFilterExpressionable.FilterExpression"/> for selecting specific <see cref="IDmsDocument"/>.</param>
        /// <returns>An enumeration of <see cref="IDmsDocument"/>.</returns>
        public override System.Collections.Generic.IEnumerable<IDmsDocument> Read(params Expression<Func<IDmsDocument, bool>>[] filterExpressions) {
            // Reads are tagged with the WCF data reason, as in the archive manager, rather than
            // the data model reason used by the settings, area and case file managers.
            using (var scope = DmsRecorder.RecordScope(Reasons.WcfData, DocumentDataModelManagersModule.RecordRead)) {
                string localSelectStatement = this.SelectStatement;

                // A null params array stays null; otherwise the filters are copied into an array
                // for the base Read, which returns the mapped records as a list.
                System.Collections.Generic.IList<IDmsDocument> result = this.Read(localSelectStatement, filterExpressions == null ? null : System.Linq.Enumerable.ToArray(filterExpressions));
                // A null result is recorded as -1, so the log can tell it apart from an empty
                // read, which records 0.
                scope.SetScopeReturnValue(result != null ? result.Count : -1);
                return result;
            }
        }

        /// <summary>
        /// Updates an existing <see cref="IDmsDocument" />. The corresponding row is identified by the primary key (first BK).
        /// </summary>
        /// <param name="dto">The document.</param>
        /// <exception cref="DmsDataAccessException">NOT SUPPORTED.</exception>
        public override void Update(IDmsDocument dto) {
            // The message holds the DTO's runtime type name and its UniqueDocId. Each falls back
            // to <null> when the DTO is null or the id is null or empty, so building the message
            // never dereferences a null DTO. Example: a null dto gives "(<null> | <null>)".
            string errorMessage = string.Format(CultureInfo.CurrentCulture, "'Directly' updating the I_BELEG is NOT supported! ({0} | {1})", dto != null ? dto.GetType().Name : @"<null>", dto != null && !string.IsNullOrEmpty(dto.UniqueDocId) ? dto.UniqueDocId : @"<null>");
            // The error is recorded before the throw, so the refusal is logged even if the caller
            // catches the exception.
            DmsRecorder.RecordError(DocumentDataModelManagersModule.RecordUpdate, errorMessage);
            throw new DmsDataAccessException(errorMessage);
        }

        /// <summary>
        /// Inserts the <see cref="IDmsDocument" /> as new dataset into the database.
        /// </summary>
        /// <param name="dto">The document.</param>
        /// <exception cref="DmsDataAccessException">NOT SUPPORTED.</exception>
        public override void Insert(IDmsDocument dto) {
            // Built like the Update message, with insert wording; the same null fallbacks apply.
            string errorMessage = string.Format(CultureInfo.CurrentCulture, "'Directly' inserting into the I_BELEG is NOT supported! ({0} | {1})", dto != null ? dto.GetType().Name : @"<null>", dto != null && !string.IsNullOrEmpty(dto.UniqueDocId) ? dto.UniqueDocId : @"<null>");
            DmsRecorder.RecordError(DocumentDataModelManagersModule.RecordInsert, errorMessage);
            throw new DmsDataAccessException(errorMessage);
        }

        /// <summary>
        /// Deletes datasets from the database.
        /// </summary>
        /// <param name="filterExpression"><see cref="IFilterExpressionable.FilterExpression" /> for selecting specific <see cref="IDmsDocument" /> instances to delete.</param>
        /// <returns>Number of the datasets deleted in the database.</returns>
        /// <exception cref="DmsDataAccessException">NOT SUPPORTED.</exception>
        public override int Delete(Expression<Func<IDmsDocument, bool>> filterExpression) {
            // Unlike Update and Insert, only a filter is available here, so the message is fixed
            // text and the filter is not used.
            DmsRecorder.RecordError(DocumentDataModelManagersModule.RecordDelete, @"'Directly' deleting from the I_BELEG is NOT supported!");
            throw new DmsDataAccessException(@"'Directly' deleting from the I_BELEG is NOT supported!");
        }

        /// <summary>
        /// Maps the data from the <see cref="System.Data.SqlClient.SqlDataReader"/>.
        /// </summary>
        /// <param name="dataReader">The <see cref="System.Data.SqlClient.SqlDataReader"/>.</param>
        protected override IDmsDocument DoMappingFromSqlDataReader(System.Data.SqlClient.SqlDataReader dataReader) {
            // dto is assigned only after Map returns, so the method hands back only objects that
            // were fully mapped.
            IDmsDocument dto = null;
            try {
                // The DTO is requested with the record default context, whereas
                // ArchiveDataModelManager uses the archive default context with an otherwise
                // identical mapping.
                var providerDto = DmsServiceProvider.GetDto<IDmsDocument>(ContextInfo.RecordDefaultContext);
                // ReadOnly is lifted so the mapper can set the DTO's properties from the reader's
                // current row.
                providerDto.AsDmsDocumentInternal().ReadOnly = false;
                DocumentDataMapper.Map(providerDto, dataReader);
                dto = providerDto;
            } finally {
                // ReadOnly is set back to true in finally, so every returned record leaves this
                // method marked read-only, which matches the rule that records are not changed
                // through this manager.
                if (dto != null) {
                    dto.AsDmsDocumentInternal().ReadOnly = true;
                }
            }

            return dto;
        }
    }
}
