/*
 * Serves association documents from dbo.I_KAMMER as read-only objects. Read passes the inherited
 * select statement and the caller's filters to the base reader inside a database timing scope. The
 * base reader sends each row through DoMappingFromSqlDataReader, which locks the document again
 * once it has been filled. Update, Insert and Delete never reach the database: each one records an
 * error and throws DmsDataAccessException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    [DmsService(typeof(IDmsDocument), Argument = "IDmsDocument_DataManager_I_KAMMER")]
    public sealed class AssociationDataModelManager : DocumentDataModelManager
    {
        #region constructors

        /// <summary>
        /// Schema "dbo" and table "I_KAMMER" go to the base constructor, and Read takes
        /// SelectStatement from that base class.
        /// </summary>
        public AssociationDataModelManager()
            : base("dbo", "I_KAMMER")
        {
        }

        #endregion

        #region IDataModelManager(of IDmsDocument) Member

        public override IEnumerable<IDmsDocument> Read(params Expression<Func<IDmsDocument, bool>>[] filterExpressions)
        {
            using (var watch = DmsRecorder.RecordScope(Reasons.Database, DocumentDataModelManagersModule.RecordRead))
            {
                var sqlSelect = SelectStatement;
                // A null filter array is passed on as null, and any other array is passed as a
                // copy made by ToArray.
                var results = Read(sqlSelect,
                         filterExpressions == null ? null : filterExpressions.ToArray());
                // The scope records the row count, or -1 when the base reader returns null.
                watch.SetScopeReturnValue(results != null ? results.Count : -1);
                return results;
            }
        }

        public override void Update(IDmsDocument dto)
        {
            // The message names the DTO's type and its UniqueDocId, and writes "<null>" in place
            // of either when the DTO is null or the id is empty.
            var message = string.Format(CultureInfo.CurrentCulture, "'Directly' updating the I_KAMMER is NOT supported! ({0} | {1})", dto != null ? dto.GetType().Name : "<null>", dto != null && !string.IsNullOrEmpty(dto.UniqueDocId) ? dto.UniqueDocId : "<null>");
            DmsRecorder.RecordError(DocumentDataModelManagersModule.AssociationUpdate, message);
            // The error is recorded before the throw, so every rejected call leaves a log entry.
            throw new DmsDataAccessException(message);
        }

        public override void Insert(IDmsDocument dto)
        {
            var message = string.Format(CultureInfo.CurrentCulture, "'Directly' inserting into the I_KAMMER is NOT supported! ({0} | {1})", dto != null ? dto.GetType().Name : "<null>", dto != null && !string.IsNullOrEmpty(dto.UniqueDocId) ? dto.UniqueDocId : "<null>");
            DmsRecorder.RecordError(DocumentDataModelManagersModule.AssociationInsert, message);
            throw new DmsDataAccessException(message);
        }

        public override int Delete(Expression<Func<IDmsDocument, bool>> filterExpression)
        {
            // The filter expression is never looked at, and the call always fails.
            DmsRecorder.RecordError(DocumentDataModelManagersModule.AssociationDelete, "'Directly' deleting from the I_KAMMER is NOT supported!");
            throw new DmsDataAccessException("'Directly' deleting from the I_KAMMER is NOT supported!");
        }
        #endregion

        #region Record Mapping
        protected override IDmsDocument DoMappingFromSqlDataReader(SqlDataReader dataReader)
        {
            IDmsDocument doc = null;
            try
            {
                // A new DTO for the association default context receives the row.
                var newDoc = DmsServiceProvider.GetDto<IDmsDocument>(ContextInfo.AssociationDefaultContext);
                // The document is unlocked only so the mapper can write its fields, and the
                // finally block locks it again.
                newDoc.AsDmsDocumentInternal().ReadOnly = false;
                DocumentDataMapper.Map(newDoc, dataReader);
                doc = newDoc;
            }
            finally
            {
                if (doc != null)
                {
                    doc.AsDmsDocumentInternal().ReadOnly = true;
                }
            }

            return doc;
        }
        #endregion
    }
}
