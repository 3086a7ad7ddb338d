/*
 * Fills a DTO from the current row of a SqlDataReader in two passes. First, every scalar column
 * listed by the mapping-info service is copied into its property, converting the value when it
 * does not already fit. Then each relation whose foreign-key columns all hold values gets a new
 * child DTO, filled from the same row and assigned to the master's relation property. Subclasses
 * call MapDtoInstance once per row. The scalar mapping list is fetched once and cached on the
 * mapper instance, while relation infos are fetched on every call. The converter and the
 * mapping-info service are resolved lazily and shared by all methods.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Reflection;
using System.Threading;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Base.Data.Services;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    public abstract class DmsDataMapperFromSqlDataReader<TDto> : DmsDataMapperBase<TDto, SqlDataReader>
         where TDto : class, IDmsBaseDto
    {
        #region declarations...

        /// <summary>
        /// Cached scalar mapping list, filled on the first GetMappingInformation call from that
        /// DTO's runtime type and then reused for every later DTO this instance maps, whatever its
        /// type.
        /// </summary>
        private IEnumerable<DataMappingInfo>          _mappingInformation;
        /// <summary>
        /// Both service references start null and are resolved on first use through the properties
        /// below, never in the constructor.
        /// </summary>
        private IDmsTypeConverter                     _typeConverter;
        private IDmsDataMappingInfoService            _mappingInfoService;

        #endregion

        #region data mapping methods...

        /// <summary>
        /// The reader must already be positioned on a row, since every column read takes the
        /// current row. Scalar properties are set before relations are built, and an exception from
        /// either pass leaves the DTO partly filled.
        /// </summary>
        protected void MapDtoInstance(TDto concreteDto, SqlDataReader dataReader)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "concreteDto is <null>");
            if (dataReader == null)
                throw new ArgumentNullException("dataReader", "dataReader is <null>");

            using (DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.MapDtoInstance, concreteDto.GetType().Name))
            {
                var mappingInfos = this.GetMappingInformation(concreteDto);
                // Relation infos are fetched again on each call, unlike the scalar list, and may
                // be null, which the relation pass treats as no relations.
                var mappingInfosForRelations = this.GetMappingInformationsForRelations(concreteDto);

                this.MapPhysicalDataToDtoInstance(concreteDto, dataReader, mappingInfos);
                this.MapPhysicalDataToRelatedDtoInstances(concreteDto, dataReader, mappingInfosForRelations);
            }
        }

        private IDmsTypeConverter TypeConverter
        {
            get
            {
                // EnsureInitialized runs the factory only while the field is still null and
                // publishes a single instance even if two threads race, though both may call the
                // factory.
                if (_typeConverter == null)
                    _typeConverter = LazyInitializer.EnsureInitialized(ref _typeConverter, () => DmsServiceProvider.GetService<IDmsTypeConverter>());

                return _typeConverter;
            }
        }

        private IDmsDataMappingInfoService MappingInfoService
        {
            get
            {
                if (_mappingInfoService == null)
                    _mappingInfoService = LazyInitializer.EnsureInitialized(ref _mappingInfoService, () => DmsServiceProvider.GetService<IDmsDataMappingInfoService>());

                return _mappingInfoService;
            }
        }

        private IEnumerable<DataMappingInfo> GetMappingInformation(TDto concreteDto)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "concreteDto is <null>.");

            IEnumerable<DataMappingInfo> result;

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.GetMappingInformation, concreteDto.GetType().Name))
            {
                // The cache is not keyed by type: once filled, the list built for the first DTO's
                // type is returned for all later calls on this instance.
                if (_mappingInformation == null)
                    _mappingInformation = LazyInitializer.EnsureInitialized(ref _mappingInformation, delegate { return this.GetMappingInformationFromDto(concreteDto); });
                result = _mappingInformation;

                recorderScope.SetScopeReturnValue(result == null ? "<null>" : "OK");
            }
            return result;
        }

        private IEnumerable<DataMappingInfo> GetMappingInformationFromDto(TDto concreteDto)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "concreteDto is <null>.");

            IEnumerable<DataMappingInfo> result;

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.GetMappingInformationFromDto, concreteDto.GetType().Name))
                result = this.MappingInfoService.GetMappingInfos(concreteDto.GetType());
            return result;
        }

        private IEnumerable<DataMappingInfoForRelations> GetMappingInformationsForRelations(TDto concreteDto)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "NO dto has been given!");

            IEnumerable<DataMappingInfoForRelations> result;

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.GetMappingInformationsForRelations, concreteDto.GetType().Name))
            {
                result = this.MappingInfoService.GetMappingInfosForRelations(concreteDto.GetType());
                recorderScope.SetScopeReturnValue(result == null ? "<null>" : "OK");
            }
            return result;
        }

        private void MapPhysicalDataToDtoInstance(TDto concreteDto
                                                , SqlDataReader dataReader
                                                , IEnumerable<DataMappingInfo> mappingInfos)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "concreteDto is <null>");
            if (dataReader == null)
                throw new ArgumentNullException("dataReader", "dataReader is <null>");
            if (mappingInfos == null)
                throw new ArgumentNullException("mappingInfos", "mappingInfo is <null>");

            using (DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.MapPhysicalDataToDtoInstance))
            {
                foreach (DataMappingInfo mappingInfo in mappingInfos)
                {
                    try
                    {
                        // The indexer reads by column name from the current row; a name missing
                        // from the result set throws IndexOutOfRangeException, which is wrapped
                        // below just like conversion errors.
                        this.SetPropertyValueFromColumnValue(concreteDto, mappingInfo.Property, dataReader[mappingInfo.ColumnName]);
                    }
                    catch (Exception ex)
                    {
                        DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalDataToDtoInstance, ex);
                        // The first failing column stops the loop; properties set before it keep
                        // their new values.
                        throw new DmsDataAccessException("Exception while mapping from data reader to data transfer object.", ex);
                    }
                }
            }
        }

        private void SetPropertyValueFromColumnValue(IDmsBaseDto concreteDto, PropertyInfo property, object columnValue)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "concreteDto is <null>");

            // A null property or a null value leaves the property untouched. DBNull.Value is not
            // null, so a SQL NULL reaches the type check and is passed to the converter unless the
            // property type already accepts a DBNull instance, such as object.
            if (columnValue != null && (property != null))
            {
                // Conversion is skipped when the value's exact type matches or is assignable to
                // the property type. For example, an Int32 column for an int property is set
                // directly, an Int32 for a long property goes through ConvertTo, and a string for
                // an object property is set directly.
                if (columnValue.GetType() != property.PropertyType
                    && !property.PropertyType.IsInstanceOfType(columnValue))
                    columnValue = this.TypeConverter.ConvertTo(columnValue, property.PropertyType);

                property.SetValue(concreteDto, columnValue);
            }
        }

        private void MapPhysicalDataToRelatedDtoInstances(TDto concreteDto
                                                , SqlDataReader dataReader
                                                , IEnumerable<DataMappingInfoForRelations> mappingInfosForRelations)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "NO DTO given!");
            if (dataReader == null)
                throw new ArgumentNullException("dataReader", "NO data-reader given!");

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.MapPhysicalDataToRelatedDtoInstances, concreteDto.GetType().Name))
            {
                if (mappingInfosForRelations != null)
                {
                    foreach (DataMappingInfoForRelations mappingInfos in mappingInfosForRelations)
                    {
                        // Relations whose key columns hold NULL are skipped, so their property
                        // keeps whatever the DTO held before.
                        if (this.ForeignKeysArePresent(dataReader, mappingInfos))
                        {
                            // CreateRelatedChild can return null; the next call then throws
                            // ArgumentNullException, which ends the relation pass with later
                            // relations unprocessed.
                            IDmsBaseDto relatedDto = CreateRelatedChild(mappingInfos);
                            MapPhysicalDataToRelatedChild(concreteDto, dataReader, mappingInfos, relatedDto);
                            this.SetRelatedChild(concreteDto, mappingInfos, relatedDto);
                            recorderScope.RecordInformation("{0} processed", mappingInfos.Property.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks the service provider for a DTO of the relation property's declared type. The
        /// as-cast yields null when the result does not implement IDmsBaseDto, and that null is
        /// returned after logging.
        /// </summary>
        private IDmsBaseDto CreateRelatedChild(DataMappingInfoForRelations mappingInfos)
        {
            IDmsBaseDto result = null;

            if (mappingInfos.Property != null)
            {
                result = DmsServiceProvider.GetDto(mappingInfos.Property.PropertyType) as IDmsBaseDto;
                if (result != null)
                    DmsRecorder.Record(Reasons.Logic, DataModelMappingModule.CreateRelatedChild, "CREATED: {0}", result.GetType().Name);
                else
                    DmsRecorder.RecordError(DataModelMappingModule.CreateRelatedChild, "CREATE FAILED!");
            }
            else
                DmsRecorder.RecordError(DataModelMappingModule.CreateRelatedChild, "NO property-info");

            return result;
        }

        /// <summary>
        /// Each column name from the relation info is combined with the master and child table
        /// names into a key that DmsDataMappingMetadata resolves to the child's property name. The
        /// value is read from the same reader row as the master.
        /// </summary>
        private void MapPhysicalDataToRelatedChild(IDmsBaseDto masterDto
                                                , SqlDataReader dataReader
                                                , DataMappingInfoForRelations mappingInfos
                                                , IDmsBaseDto relatedDto)
        {
            if (masterDto == null)
                throw new ArgumentNullException("masterDto", "NO master-DTO given!");
            if (dataReader == null)
                throw new ArgumentNullException("dataReader", "NO dataReader given (<null>)!");
            if (relatedDto == null)
                throw new ArgumentNullException("relatedDto", "NO related-dto given (<null>)!");

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.MapPhysicalDataToRelatedChild, relatedDto.GetType().Name))
            {
                string masterTableName = masterDto.AsMappingInfoProvider().TableName;
                recorderScope.RecordInformation(masterTableName);
                string relatedTableName = relatedDto.AsMappingInfoProvider().TableName;
                recorderScope.RecordInformation(relatedTableName);

                foreach (string columnName in mappingInfos.ColumnNames)
                {
                    string destinationColumnKey = DmsDataMappingMetadata.MakeKeyForDestinationColumn(masterTableName, columnName, relatedTableName);

                    string destinationColumn = DmsDataMappingMetadata.GetRelatedPropertyName(destinationColumnKey);
                    // An unresolved name or property is logged and the column skipped, so a partly
                    // mapped child is still attached.
                    if (!string.IsNullOrEmpty(destinationColumn))
                    {
                        PropertyInfo propertyInfoForRelated = this.MappingInfoService.GetPropertyFromName(relatedDto.GetType(), destinationColumn);
                        if (propertyInfoForRelated != null)
                        {
                            object columnValue = null;
                            try
                            {
                                // A column absent from the result set throws here. It is logged
                                // and the value stays null, so SetPropertyValueFromColumnValue
                                // leaves the child's property unchanged.
                                columnValue = dataReader[columnName];
                            }
                            catch
                            {
                                recorderScope.RecordInformation("column NOT in DB: {0}", columnName);
                            }
                            this.SetPropertyValueFromColumnValue(relatedDto, propertyInfoForRelated, columnValue);
                        }
                        else
                            DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalDataToRelatedChild, "NO property for " + destinationColumn);
                    }
                    else
                        DmsRecorder.RecordError(DataModelMappingModule.MapPhysicalDataToRelatedChild, "NO property-name for " + destinationColumnKey);
                }
            }
        }

        /// <summary>
        /// Stores the child in the master's relation property through reflection; with no property
        /// info it only logs, and the child is dropped.
        /// </summary>
        private void SetRelatedChild(TDto concreteDto, DataMappingInfoForRelations mappingInfos, IDmsBaseDto relatedDto)
        {
            if (concreteDto == null)
                throw new ArgumentNullException("concreteDto", "concreteDto is <null>!");
            if (relatedDto == null)
                throw new ArgumentNullException("relatedDto", "relatedDto is <null>!");

            if (mappingInfos.Property != null)
            {
                mappingInfos.Property.SetValue(concreteDto, relatedDto);
                DmsRecorder.Record(Reasons.Logic, DataModelMappingModule.SetRelatedChild, "SET");
            }
            else
                DmsRecorder.RecordError(DataModelMappingModule.SetRelatedChild, "NO property-info");
        }

        /// <summary>
        /// Returns true only if every foreign-key column holds a non-NULL value; a null or empty
        /// key list also yields true. Example: keys A and B with A = 5 and B NULL stop at B with
        /// false, and a key column missing from the reader also gives false after the exception is
        /// logged.
        /// </summary>
        private bool ForeignKeysArePresent(SqlDataReader dataReader, DataMappingInfoForRelations mappingInfos)
        {
            bool result = true;

            if (dataReader == null)
                throw new ArgumentNullException("dataReader");

            using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Logic, DataModelMappingModule.ForeignKeysArePresent))
            {
                if (mappingInfos.ForeignKeys != null)
                    foreach (string fk in mappingInfos.ForeignKeys)
                        try
                        {
                            object dbValue = dataReader[fk];
                            if (dbValue == DBNull.Value)
                            {
                                result = false;
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            DmsRecorder.RecordError(DataModelMappingModule.ForeignKeysArePresent, ex);
                            result = false;
                            break;
                        }
                recorderScope.SetScopeReturnValue(result);
            }
            return result;
        }

        #endregion

        #region CTORs...

        /// <summary>
        /// Protected, so only subclasses that supply Map can be created; all fields start null and
        /// are filled on first use.
        /// </summary>
        protected DmsDataMapperFromSqlDataReader()
        {
        }

        #endregion
    }
}
