/*
 * Base for the document mappers: fills an IDmsDocument from a SqlDataReader in four fixed steps.
 * It maps the static properties through MapDtoInstance, then the dynamic properties listed in
 * document.Properties, then the derived flags, and finally clears every dynamic property's
 * modified flag. Unlike the other mappers, a null document or reader is logged and skipped rather
 * than thrown. Failures in the static and dynamic steps are recorded and rethrown, which stops Map
 * before the reset. A failure reading a single dynamic column or the XXFLAGS column is only
 * logged, and the derived step never throws. Subclasses may override the three protected virtual
 * steps.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    using System;
    using System.Linq;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

    using System.Data.SqlClient;

    /// <summary>
    /// Provides DmsDocument to Physical Data Representation (sql data reader) mapping.
    /// </summary>
    public abstract class DocumentFromSqlDataReaderDataMapper : DmsDataMapperFromSqlDataReader<IDmsDocument>
    {
        /// <summary>
        /// See base method.
        /// </summary>
        protected override void Map(IDmsDocument document, SqlDataReader reader)
        {
            // Both must be non-null; otherwise nothing is mapped, no exception is thrown and the
            // document is returned to the caller unchanged.
            if (document != null && reader != null)
            {
                // The order matters. MapDerivedProperties reads SysIndexState only after
                // MapDtoInstance has run. The reset comes last, so every dynamic property leaves
                // Map with ModifiedProperty false, whatever the earlier assignments did.
                MapStaticDocumentProperties(document, reader);
                MapDynamicDocumentProperties(document, reader);
                MapDerivedProperties(document, reader);
                ResetPropertiesModifiedFlag(document);
            }
            else
            {
                // Reports which argument was missing; for example, a null document with a valid
                // reader logs "doc = <null> | rdr = OK".
                DmsRecorder.RecordInformation(Reasons.BusinessScope, DataModelMappingModule.BaseMap, "<null> found: doc = {0} | rdr = {1}", document != null ? "OK" : "<null>", (reader != null) ? "OK" : "<null>");
            }
        }

        /// <summary>
        /// Maps the static document properties from the given DataReader object to the given dataModel (IDmsDocument) object.
        /// </summary>
        /// <remarks>
        /// The mapping uses the reflection technique to automatically map a column to the corresponding object property.<br/>
        /// Therefore the column name of the source (SqlDataReader) must be identical to the name of the corresponding destination (IDmsDocument) property.
        /// </remarks>
        /// <param name="document">dataModel object to insert the data</param>
        /// <param name="reader">dataReader object with the information / data</param>
        protected virtual void MapStaticDocumentProperties(IDmsDocument document, SqlDataReader reader)
        {
            try
            {
                // A column reaches a static property only when its name equals the property name.
                MapDtoInstance(document, reader);
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.BaseMapStaticDocumentProperties, exc);
                // Rethrowing aborts Map, so the dynamic, derived and reset steps do not run for
                // this document.
                throw;
            }
        }

        /// <summary>
        /// Maps the dynamic properties from the given DataReader object to the given dataModel (IDmsDocument) object.
        /// </summary>
        /// <remarks>
        /// The mapping uses the dynamic properties belonging to the dataModel (IDmsDocument) object.<br/>
        /// If there is a match of a dynamic property and a column of the dataReader object, then the value of the dataReader object will be transfered to the dynamic property.
        /// </remarks>
        /// <param name="document">dataModel object to insert the data</param>
        /// <param name="reader">dataReader object with the information / data</param>
        protected virtual void MapDynamicDocumentProperties(IDmsDocument document, SqlDataReader reader)
        {
            try
            {
                // Every dynamic property is visited, but only those with DataStoreInformation set
                // to true are read from the reader.
                foreach (DmsDocumentProperty dynamicProperty in document.Properties)
                {
                    // Reset for each property, so a skipped or failed read never carries the
                    // previous property's value forward.
                    object value = null;

                    try
                    {
                        if (dynamicProperty.DataStoreInformation == true)
                        {
                            // The SqlDataReader indexer throws IndexOutOfRangeException when no
                            // column has that name. In that case the DatastoreType assignment that
                            // follows is skipped as well.
                            value = reader[dynamicProperty.Name];

                            // SQLServer may return DBNull or nothing (as not in metadata)

                              dynamicProperty.AsModifiable().DatastoreType = reader.GetFieldType(reader.GetOrdinal(dynamicProperty.Name));
                        }
                    }
                    catch (Exception exc)
                    {
                        // A missing or unreadable column is logged under TechnicalScope and
                        // skipped, and the loop moves on to the next property.
                        DmsRecorder.Record(Reasons.TechnicalScope, DataModelMappingModule.BaseMapDynamicDocumentProperties, exc.Message);
                    }

                    // it is expected, that the column name equals the property name.
                    // But is it sure, that the column name of all short format ready objects (central object) equals the property name?
                    // If this not the case, than comment the hole if-block out.
                    // Then modifiy the code path in the extended class, which maps the short format ready object (central object) in that way,
                    // that the column names will be assigned to all short format ready objects (central object) tailed with appropriated suffixes.
                    if (value != System.DBNull.Value && value != null)
                    {
                        // Only non-null, non-DBNull values are written, so a DBNull column leaves
                        // the property's earlier datastore and string values in place. The string
                        // copy set next comes from ConvertToString; for example, the int 42
                        // becomes "42" and a DateTime is formatted in the current culture.
                        dynamicProperty.AsModifiable().DatastoreValueProperty = value;

                        // FB 3619 when mapping date properties from datastore the translation to string was dropped
                        // we restore this for all instances, because no exception is thrown when calling DatastoreValueProperty
                        // for string properties (cast is suppressed)
                        dynamicProperty.AsModifiable().StringValueProperty = ConvertToString(value);
                    }
                }
            }
            catch (Exception exc)
            {
                DmsRecorder.RecordError(DataModelMappingModule.BaseMapDynamicDocumentProperties, exc);
                // Failures outside the per-column try, such as in these assignments, are recorded
                // and rethrown, which stops Map before the reset.
                throw;
            }
        }

        /// <summary>
        /// Maps the derived properties to the document.
        /// </summary>
        /// <param name="document">Document which receives the values.</param>
        /// <param name="reader">SqlDataReader which containes the data for the document.</param>
        protected virtual void MapDerivedProperties(IDmsDocument document, SqlDataReader reader)
        {
            try
            {
                // Depends on SysIndexState having been filled by the static step;
                // IndexTableDataWins is only set to true here and is never cleared.
                if (document.SysIndexState == IndexState.Indexed)
                {
                    document.AsDmsDocumentInternal().IndexTableDataWins = true;
                }

                // 512 is bit 9 (0x200) of the XXFLAGS column.
                const int LinkMask = 512;
                try
                {
                    // The cast unboxes, so the column must hold an int; DBNull, another numeric
                    // type or a missing column throws and is caught below.
                    int flags = (int)reader["XXFLAGS"];
                    // For example, flags 513 gives 513 & 512 = 512, so IsLink is set; flags 1
                    // gives 0, and IsLink keeps its earlier value.
                    if ((flags & LinkMask) == LinkMask)
                    {
                        document.AsDmsDocumentInternal().IsLink = true;
                    }
                }
                catch (Exception exc)
                {
                    // A bad or absent XXFLAGS column is only logged, and IsLink keeps its prior
                    // value.
                    DmsRecorder.Record(Reasons.TechnicalScope, DataModelMappingModule.BaseMapDerivedProperties, exc.Message);
                }
            }
            catch (Exception exc)
            {
                // There is no rethrow here, so problems in the derived step are logged and Map
                // still continues to the reset.
                DmsRecorder.RecordError(DataModelMappingModule.BaseMapDerivedProperties, exc);
            }
        }

        /// <summary>
        /// Returns null for null and value.ToString() otherwise; in this class it is only called
        /// with non-null values.
        /// </summary>
        private string ConvertToString(object value)
        {
            string stringValue = null;
            if (value != null)
            {
              stringValue = value.ToString();
            }
            return stringValue;
        }

        /// <summary>
        /// Clears ModifiedProperty on every dynamic property, including those not read from the
        /// datastore, so the mapping leaves none of them marked modified.
        /// </summary>
        private void ResetPropertiesModifiedFlag(IDmsDocument document)
        {
            if (document != null)
            {
                foreach (DmsDocumentProperty dynamicProperty in document.Properties)
                {
                    dynamicProperty.AsModifiable().ModifiedProperty = false;
                }
            }
        }
    }
}
