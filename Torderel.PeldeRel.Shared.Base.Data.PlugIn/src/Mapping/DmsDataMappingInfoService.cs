/*
 * Maps the properties of data-object types to database column and table names. It reads mapping
 * attributes by reflection and keeps the results in four per-type dictionaries, each created on
 * first use. Each public lookup first checks a cache. On a miss it reflects the type, stores the
 * outcome and reads the cache again, so later calls for the same type are cache hits. A parent
 * column for a master–detail relation is found by combining the source table and column with the
 * parent's table into a key for the mapping metadata. Relation mappings come from a separate
 * multi-column attribute.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.Mapping
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Threading;
    using Torderel.PeldeRel.Shared.Base.Data.Services;
    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using System.Collections;

    [ DmsService(typeof(IDmsDataMappingInfoService)) ]
    public sealed class DmsDataMappingInfoService : IDmsDataMappingInfoService
    {
        /// <summary>
        /// Per DTO type, the mapping infos keyed by property name. AddMappingInfoToMappingInfoCache
        /// fills it, and the column-name and property-name lookups read it.
        /// </summary>
        private IDictionary<Type, IDictionary<string, Interfaces.Services.DataMappingInfo>> _mappingInfoCache;
        /// <summary>
        /// Per DTO type, the sequence handed out by GetMappingInfos. An entry is either a
        /// materialised array or the deferred query from GetMappingInformation, depending on which
        /// path stored it first.
        /// </summary>
        private IDictionary<Type, IEnumerable<Interfaces.Services.DataMappingInfo>> _mappingInfoSequenceCache;
        /// <summary>
        /// Relation mappings per DTO type, read by GetMappingInfosForRelationsFromCache.
        /// </summary>
        private IDictionary<Type, IEnumerable<Interfaces.Services.DataMappingInfoForRelations>> _mappingInfoReleationsCache;
        /// <summary>
        /// Table name per DTO type. Only non-empty names are stored, so a type whose temporary DTO
        /// yields no name builds a new temporary DTO on every call.
        /// </summary>
        private IDictionary<Type, string> _tableNameCache;

        // implementation of <IDmsDataMappingInfoService>

        public string GetColumnNameForProperty( PropertyInfo propertyInfo )
        {
            // The column is looked up in the per-name cache under the property's ReflectedType. On
            // a miss the method reflects that type, fills both mapping caches and reads the cache
            // again. It returns null rather than throwing when the property has no mapping
            // attribute.
            if (propertyInfo == null)
            {
                throw new ArgumentNullException("propertyInfo", "propertyInfo is <null>!");
            }
            string columnName;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetColumnNameForProperty, propertyInfo.Name))
            {
                try
                {
                    // The cache key is ReflectedType, the type the PropertyInfo was obtained from.
                    // The same property fetched once through a base type and once through a
                    // derived type is therefore cached under two keys.
                    columnName = this.GetColumnNameFromMappingInfoCache(propertyInfo);

                    // An empty result also leads to reflection. If the type is already cached but
                    // the property is unmapped, the second attempt finds the type present, records
                    // an error when adding and again yields null.
                    if (string.IsNullOrEmpty(columnName))
                    {
                        columnName = this.GetColumnNameFromUnderlyingDto(propertyInfo);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataModelMappingModule.GetColumnNameForProperty, ex);

                    // Every failure is recorded and rethrown as DmsDataAccessException with the
                    // original as inner exception, so callers see a single exception type. This
                    // includes argument exceptions from the private helpers.
                    throw new DmsDataAccessException(string.Format(CultureInfo.CurrentCulture, "could not get column-name for property {0}", new object[] { propertyInfo.Name }), ex);
                }

                // "<null>" is only the text written to the trace; the method itself returns null.
                scope.SetScopeReturnValue( (string.IsNullOrEmpty(columnName) == false) ? columnName : "<null>");
            }
            return columnName;
        }

        /// <summary>
        /// Finds the master-table column that a detail property refers to. Only parentChain[0] is
        /// used: its ReflectedType gives the destination table. The source side is the table of the
        /// property's ReflectedType plus the property's own column, and the three parts form the
        /// key for DmsDataMappingMetadata.GetMasterColumnName.
        /// </summary>
        public string GetParentColumnNameForProperty( PropertyInfo[] parentChain, PropertyInfo propertyInfo )
        {
            // A null chain and an empty chain both throw ArgumentNullException, because the
            // destination table needs element 0.
            if ((parentChain == null) || (parentChain.Length == 0))
            {
                throw new ArgumentNullException("parentChain");
            }
            if (propertyInfo == null)
            {
                throw new ArgumentNullException("propertyInfo");
            }
            string columnName;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetParentColumnNameForProperty, propertyInfo.Name))
            {
                try
                {
                    // get source-info ...
                    string tableNameSource = this.GetTableNameFromDtoType(propertyInfo.ReflectedType);
                    // This call runs its own recorder scope and exception wrapping. A failure
                    // there arrives already wrapped in DmsDataAccessException and is wrapped once
                    // more by the catch below.
                    string columnNameSource = this.GetColumnNameForProperty(propertyInfo);

                    // get destination-info ...
                    string tableNameDestination = this.GetTableNameFromDtoType(parentChain[0].ReflectedType);

                    // make key ...
                    string masterKey = 
                        DmsDataMappingMetadata.MakeKeyForDestinationColumn(
                        tableNameSource, 
                        columnNameSource, 
                        tableNameDestination);
                    // Table and column names may be null here, because GetTableNameFromDtoType and
                    // GetColumnNameForProperty return null on misses. The key builder and the
                    // metadata lookup receive them unchanged.
                    columnName = DmsDataMappingMetadata.GetMasterColumnName(masterKey);
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataModelMappingModule.GetParentColumnNameForProperty, ex);

                    throw new DmsDataAccessException(string.Format(CultureInfo.CurrentCulture, "could not get column-name for property {0}", new object[] { propertyInfo.Name }), ex);
                }

                scope.SetScopeReturnValue((string.IsNullOrEmpty(columnName) == false) ? columnName : "<null>" );
            }
            return columnName;
        }

        /// <summary>
        /// Resolves a PropertyInfo by name through the same per-name cache as the column lookup,
        /// but keyed by the given type instead of a ReflectedType. A miss reflects the type through
        /// GetMappingInfos, stores the per-name dictionary and reads it again. Only properties
        /// carrying exactly one mapping attribute can be found; any other name yields null.
        /// </summary>
        public PropertyInfo GetPropertyFromName( Type typeOfDto, string propertyName )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info specified!");
            }
            // An empty name is rejected with ArgumentNullException, the same as null.
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO property-name specified!");
            }
            PropertyInfo propertyInfoToReturn = null;

            using (var scope = DmsRecorder.RecordScope(Reasons.Trace | Reasons.Development, DataModelMappingModule.GetPropertyFromName, @"{0} | {1}", new object[] { typeOfDto.Name, propertyName }))
            {
                try
                {
                    propertyInfoToReturn = this.GetPropertyInfoFromMappingInfoCache(typeOfDto, propertyName);

                    if (propertyInfoToReturn == null)
                    {
                        propertyInfoToReturn = this.GetPropertyInfoFromDto(typeOfDto, propertyName);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataModelMappingModule.GetPropertyFromName, ex);

                    throw new DmsDataAccessException(string.Format(CultureInfo.CurrentCulture, "could not get property-info for {0}", new object[] { propertyName }), ex);
                }

                scope.SetScopeReturnValue((propertyInfoToReturn != null) ? "OK" : "<null>");
            }
            return propertyInfoToReturn;
        }

        /// <summary>
        /// Returns the cached sequence for the type, or reflects the type and stores the result.
        /// The result may be the deferred query from GetMappingInformation. In that case the
        /// attributes are read whenever the caller enumerates it, outside this try block, so errors
        /// raised then are not wrapped.
        /// </summary>
        public IEnumerable<Interfaces.Services.DataMappingInfo> GetMappingInfos( Type typeOfDto )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "typeOfDto is <null>!");
            }
            IEnumerable<Interfaces.Services.DataMappingInfo> columnMappingInfoSequenceToReturn;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetMappingInfos, typeOfDto.FullName))
            {
                try
                {
                    columnMappingInfoSequenceToReturn = this.GetMappingInfoSequenceFromCache(typeOfDto);

                    // The sequence cache never holds null, because its add method rejects null. A
                    // null here therefore always means the type is not yet cached.
                    if (columnMappingInfoSequenceToReturn == null)
                    {
                        columnMappingInfoSequenceToReturn = this.GetMappingInfoSequenceFromDto(typeOfDto);
                    }
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(DataModelMappingModule.GetMappingInfos, ex);

                    throw new DmsDataAccessException(string.Format(CultureInfo.CurrentCulture, "could not get mapping-info for {0}", new object[] { typeOfDto.Name }), ex);
                }

                scope.SetScopeReturnValue((columnMappingInfoSequenceToReturn != null) ? "OK" : "<null>");
            }
            return columnMappingInfoSequenceToReturn;
        }

        /// <summary>
        /// Relation mappings come from DmsDataModelMappingsAttribute, not from the single-column
        /// attribute. There is no try/catch here, unlike the other lookups, so exceptions reach the
        /// caller unwrapped.
        /// </summary>
        public IEnumerable<Interfaces.Services.DataMappingInfoForRelations> GetMappingInfosForRelations( Type typeOfDto )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info of DTO given!");
            }
            IEnumerable<Interfaces.Services.DataMappingInfoForRelations> retVal;

            using (var scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetMappingInfosForRelations, typeOfDto.Name))
            {
                //
                // ATTENTION:
                // can*not* cache the relations (row[s] in table DkOmRelationDefs), because they *may* change!!
                //
                retVal = this.GetMappingInfosForRelationsFromCache(typeOfDto);
                // On a miss the reflected result is returned without being stored, so
                // MappingInfoRelationsCache stays as it was.
                if (retVal == null)
                {
                    retVal = this.GetMappingInfosForRelationsFromDto(typeOfDto);
                    scope.RecordInformation("reflected DTO");
                }
                else
                {
                    scope.RecordInformation("taken from CACHE");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Table names are cached per type. On a miss, DmsServiceProvider builds a temporary DTO
        /// for the type, and its TableName is read through AsMappingInfoProvider. The DTO is used
        /// only for this read.
        /// </summary>
        public string GetTableNameFromDtoType( Type typeOfDto )
        {
            string tableName = null;

            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto");
            }
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetTableNameFromDtoType, typeOfDto.Name))
            {
                //
                // is in cache?
                //
                if (this.TableNameCache.ContainsKey(typeOfDto))
                {
                    tableName = this.TableNameCache[typeOfDto];
                    scope.RecordInformation("from cache: {0}", new object[] { tableName });
                }
                else
                {
                    //
                    // crate temporary DTO!
                    //
                    var tmpDto = DmsServiceProvider.GetDto(typeOfDto, null) as IDmsBaseDto;
                    // A null DTO or an empty name is only traced and yields null. Exceptions
                    // thrown while creating the DTO are not caught here and propagate unwrapped.
                    if (tmpDto != null)
                    {
                        tableName = tmpDto.AsMappingInfoProvider().TableName;
                        if (string.IsNullOrEmpty(tableName) == false)
                        {
                            // This store follows a false ContainsKey in the same call; a concurrent
                            // store for the same type writes the same name.
                            this.TableNameCache[typeOfDto] = tableName;
                        }
                        else
                        {
                            scope.RecordInformation("ERR: NO table-name from temporary-DTO");
                        }
                    }
                    else
                    {
                        scope.RecordInformation("ERR: temporary-DTO is <null>");
                    }
                }
                scope.SetScopeReturnValue(tableName);
            }
            return tableName;
        }

        // setter/getter's ...

        private IDictionary<Type, IDictionary<string, Interfaces.Services.DataMappingInfo>> MappingInfoCache
        {
            get
            {
                // The outer null check skips LazyInitializer once the field is set.
                // EnsureInitialized publishes a single dictionary even if two threads race to
                // create it, and the assignment stores that same instance back. The other three
                // cache properties follow the same pattern.
                if (this._mappingInfoCache == null)
                {
                    this._mappingInfoCache = LazyInitializer.EnsureInitialized(
                        ref this._mappingInfoCache,
                        () => { return new ConcurrentDictionary<Type, IDictionary<string, Interfaces.Services.DataMappingInfo>>(); });
                }
                return this._mappingInfoCache;
            }
        }

        private IDictionary<Type, IEnumerable<Interfaces.Services.DataMappingInfo>> MappingInfoSequenceCache
        {
            get
            {
                if (this._mappingInfoSequenceCache == null)
                {
                    this._mappingInfoSequenceCache = LazyInitializer.EnsureInitialized(
                        ref this._mappingInfoSequenceCache,
                        () => { return new ConcurrentDictionary<Type, IEnumerable<Interfaces.Services.DataMappingInfo>>(); });
                }
                return this._mappingInfoSequenceCache;
            }
        }

        private IDictionary<Type, IEnumerable<Interfaces.Services.DataMappingInfoForRelations>> MappingInfoRelationsCache
        {
            get
            {
                if (this._mappingInfoReleationsCache == null)
                {
                    this._mappingInfoReleationsCache = LazyInitializer.EnsureInitialized(
                        ref this._mappingInfoReleationsCache,
                        () => { return new Dictionary<Type, IEnumerable<Interfaces.Services.DataMappingInfoForRelations>>(); });
                }
                return this._mappingInfoReleationsCache;
            }
        }

        private IDictionary<Type, string> TableNameCache
        {
            get
            {
                if (this._tableNameCache == null)
                {
                    this._tableNameCache = LazyInitializer.EnsureInitialized(
                        ref this._tableNameCache,
                        () => { return new ConcurrentDictionary<Type, string>(); });
                }
                return this._tableNameCache;
            }
        }

        // private methods ...

        private string GetColumnNameFromMappingInfoCache( PropertyInfo propertyInfo )
        {
            string columnName = null;

            // Returns null in three cases: the ReflectedType is not cached, its dictionary is
            // null, or the property name is missing. Only the last two record an error; an
            // uncached type is just traced because the caller reflects next.
            if (propertyInfo == null)
            {
                throw new ArgumentNullException("propertyInfo", "propertyInfo is <null>" );
            }
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetColumnNameFromMappingInfoCache, propertyInfo.Name))
            {
                // Without a ReflectedType there is no cache key, so the method records an error
                // and returns null.
                if (propertyInfo.ReflectedType != null)
                {
                    scope.RecordInformation("reflected-type {0}", new object[] { propertyInfo.ReflectedType.Name });

                    if (this.MappingInfoCache.ContainsKey(propertyInfo.ReflectedType))
                    {
                        IDictionary<string, Interfaces.Services.DataMappingInfo> propInfoDictionary = this.MappingInfoCache[propertyInfo.ReflectedType];
                        if (propInfoDictionary != null)
                        {
                            if (propInfoDictionary.ContainsKey(propertyInfo.Name))
                            {
                                columnName = propInfoDictionary[propertyInfo.Name].ColumnName;
                            }
                            else
                            {
                                DmsRecorder.RecordError(DataModelMappingModule.GetColumnNameFromMappingInfoCache, "NO such property!");
                            }
                        }
                        else
                        {
                            DmsRecorder.RecordError(DataModelMappingModule.GetColumnNameFromMappingInfoCache, "NO mapping-infos!");
                        }
                    }
                    else
                    {
                        scope.RecordInformation("reflected-type '{0}' NOT in cache...", new object[] { propertyInfo.ReflectedType });
                    }
                }
                else
                {
                    scope.RecordInformation("NO reflected-type!");
                    DmsRecorder.RecordError(DataModelMappingModule.GetColumnNameFromMappingInfoCache, "reflected-type is <null>!");
                }
                scope.SetScopeReturnValue((string.IsNullOrEmpty(columnName) == false) ? columnName : "<null>");
            }
            return columnName;
        }

        private PropertyInfo GetPropertyInfoFromMappingInfoCache( Type typeOfDto, string propertyName )
        {
            PropertyInfo propertyInfoToReturn = null;

            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info given!");
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO property-name given!");
            }
            // Unlike the column lookup, an uncached type returns null without any trace entry. A
            // cached type that lacks the name records an error.
            if (this.MappingInfoCache.ContainsKey(typeOfDto))
            {
                IDictionary<string, Interfaces.Services.DataMappingInfo> dicColumnMappingInfoPerDto = this.MappingInfoCache[typeOfDto];
                if (dicColumnMappingInfoPerDto != null)
                {
                    if (dicColumnMappingInfoPerDto.ContainsKey(propertyName))
                    {
                        propertyInfoToReturn = dicColumnMappingInfoPerDto[propertyName].Property;
                    }
                    else
                    {
                        DmsRecorder.RecordError(DataModelMappingModule.GetPropertyInfoFromMappingInfoCache, "mapping-dictionary DOES NOT contain property");
                    }
                }
                else
                {
                    DmsRecorder.RecordError(DataModelMappingModule.GetPropertyInfoFromMappingInfoCache, "NO mapping-dictionary for DTO");
                }
            }
            return propertyInfoToReturn;
        }

        private PropertyInfo GetPropertyInfoFromDto( Type typeOfDto, string propertyName )
        {
            PropertyInfo propertyInfoToReturn = null;

            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info for DTO given!");
            }
            if (string.IsNullOrEmpty(propertyName))
            {
                throw new ArgumentNullException("propertyName", "NO property-name given!");
            }
            // GetMappingInfos is public, so this path opens its own trace scope and exception
            // wrapping nested inside GetPropertyFromName's. It also fills the sequence cache on a
            // miss.
            IEnumerable<Interfaces.Services.DataMappingInfo> mappingInfos = this.GetMappingInfos(typeOfDto);
            if (mappingInfos != null)
            {
                // If the type is already in MappingInfoCache but lacks the name, this add only
                // records an error, and the lookup below returns null again.
                this.AddMappingInfoToMappingInfoCache(typeOfDto, mappingInfos);
                propertyInfoToReturn = this.GetPropertyInfoFromMappingInfoCache(typeOfDto, propertyName);
            }
            return propertyInfoToReturn;
        }

        private string GetColumnNameFromUnderlyingDto( PropertyInfo propertyInfo )
        {
            string columnName = null;

            if (propertyInfo == null)
            {
                throw new ArgumentNullException("propertyInfo", "propertyInfo is <null>.");
            }

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetColumnNameFromUnderlyingDto, propertyInfo.Name))
            {
                if (propertyInfo.ReflectedType != null)
                {
                    // The property's ReflectedType is reflected and both caches are filled before
                    // the column is read from the per-name cache. Afterwards, any property of this
                    // type is a cache hit.
                    IEnumerable<Interfaces.Services.DataMappingInfo> enuMappingInfos = this.GetMappingInformation(propertyInfo.ReflectedType);
                    // Materialising once lets both caches share one array. The attribute
                    // reflection then runs a single time, and the sequence cache holds a fixed
                    // array instead of a query.
                    Interfaces.Services.DataMappingInfo[] mappingInfos = enuMappingInfos as Interfaces.Services.DataMappingInfo[] ?? 
                        enuMappingInfos.ToArray<Interfaces.Services.DataMappingInfo>();

                    this.AddMappingInfoToMappingInfoCache(propertyInfo, mappingInfos);
                    // If the sequence cache already has an entry for this type, that entry is kept
                    // and this array is dropped.
                    this.AddMappingInfoToMappingInfoSequenceCache(propertyInfo.ReflectedType, mappingInfos);

                    columnName = this.GetColumnNameFromMappingInfoCache(propertyInfo);
                }
                else
                {
                    scope.RecordInformation("NO reflected-type!");
                    DmsRecorder.RecordError(DataModelMappingModule.GetColumnNameFromUnderlyingDto, "reflected-type is <null>!");
                }
            }
            return columnName;
        }

        private IEnumerable<Interfaces.Services.DataMappingInfo> GetMappingInformation( Type typeOfDto )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "typeOfDto is <null>.");
            }
            IEnumerable<Interfaces.Services.DataMappingInfo> enuDataMappingInfo;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetMappingInformation, typeOfDto.Name))
            {
                Type dtoType;

                // For an interface, a concrete DTO is created through DmsServiceProvider and its
                // runtime type is reflected. The PropertyInfos returned then belong to the
                // concrete type, while callers cache them under the interface.
                if (typeOfDto.IsInterface)
                {
                    dtoType = DmsServiceProvider.GetDto(typeOfDto, null).GetType();
                }
                else
                {
                    dtoType = typeOfDto;
                }
                scope.RecordInformation(dtoType.Name);

                // Only public instance properties are considered, inherited ones included.
                PropertyInfo[] propertyInfos = dtoType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
                // A property qualifies only when exactly one DmsDataModelMappingAttribute is
                // found, inherited attributes counted. Example: Id with one attribute and Name
                // with none give a single entry, for Id. The query is deferred, so it runs when
                // enumerated, after this scope has closed.
                enuDataMappingInfo = from PropertyInfo propertyInfo in propertyInfos
                                     let attribs = propertyInfo.GetCustomAttributes(typeof(DmsDataModelMappingAttribute), true)
                                     where attribs != null && attribs.Length == 1
                                     let dataModelMapping = attribs[0] as DmsDataModelMappingAttribute
                                     select new Interfaces.Services.DataMappingInfo
                                     {
                                         Property = propertyInfo,
                                         ColumnName = dataModelMapping.ColumnName,
                                     };
            }
            return enuDataMappingInfo;
        }

        private void AddMappingInfoToMappingInfoCache( PropertyInfo propertyInfo, IEnumerable<Interfaces.Services.DataMappingInfo> mappingInfos )
        {
            if (propertyInfo == null)
            {
                throw new ArgumentNullException("propertyInfo", "propertyInfo is <null>");
            }
            if (mappingInfos == null)
            {
                throw new ArgumentNullException("mappingInfos", "mappingInfos is <null>");
            }
            // The property's ReflectedType is passed on as the key, the same key
            // GetColumnNameFromMappingInfoCache reads.
            this.AddMappingInfoToMappingInfoCache(propertyInfo.ReflectedType, mappingInfos);
        }

        private void AddMappingInfoToMappingInfoCache( Type typeOfDto, IEnumerable<Interfaces.Services.DataMappingInfo> mappingInfos )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info for DTO given");
            }
            if (mappingInfos == null)
            {
                throw new ArgumentNullException("mappingInfos", "mappingInfos is <null>");
            }
            IDictionary<string, Interfaces.Services.DataMappingInfo> propInfoDictionary = 
                new Dictionary<string, Interfaces.Services.DataMappingInfo>();

            foreach (Interfaces.Services.DataMappingInfo item in mappingInfos)
            {
                // Enumerating here runs the reflection query if mappingInfos is deferred. Two
                // entries with the same property name make Add throw ArgumentException.
                propInfoDictionary.Add(item.Property.Name, item);
            }
            // An entry found present is not replaced. The freshly built dictionary is dropped and an
            // error is recorded.
            if (this.MappingInfoCache.ContainsKey(typeOfDto) == false)
            {
                this.MappingInfoCache[typeOfDto] = propInfoDictionary;
            }
            else
            {
                DmsRecorder.RecordError(DataModelMappingModule.AddMappingInfoToMappingInfoCache, "element ALREADY exists! -> not possible HERE");
            }
        }

        private void AddMappingInfoToMappingInfoSequenceCache( Type typeOfDto, IEnumerable<Interfaces.Services.DataMappingInfo> mappingInfo )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "typeOfDto is <null>!");
            }
            if (mappingInfo == null)
            {
                throw new ArgumentNullException("mappingInfo", "mappingInfo is <null>!");
            }
            // A sequence found stored for a type is kept. Later ones are ignored without an
            // error, unlike in the per-name cache.
            if (this.MappingInfoSequenceCache.ContainsKey(typeOfDto) == false)
            {
                this.MappingInfoSequenceCache[typeOfDto] = mappingInfo;
            }
        }

        /// <summary>
        /// holt die Mapping-Informationen über Properties vom Typ <typeofDto> aus dem Cache.
        /// Falls die Informationen zu <typeOfDto> nicht im Cache vorhanden sind, liefert die
        /// Methode <null> zurück.
        /// </summary>
        /// <param name="typeOfDto">Typ des DTOs]</param>
        /// <returns>Sequenz von Mapping-Informationen von <typeOfDto> oder <null></returns>
        private IEnumerable<Interfaces.Services.DataMappingInfo> GetMappingInfoSequenceFromCache( Type typeOfDto )
        {
            IEnumerable<Interfaces.Services.DataMappingInfo> enuDataMappingInfo = null;

            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "typeOfDto is <null>!");
            }
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetMappingInfoSequenceFromCache, typeOfDto.Name))
            {
                if (this.MappingInfoSequenceCache.ContainsKey(typeOfDto))
                {
                    enuDataMappingInfo = this.MappingInfoSequenceCache[typeOfDto];
                }

                scope.SetScopeReturnValue((enuDataMappingInfo != null) ? "FOUND" : "<null>");
            }
            return enuDataMappingInfo;
        }

        private IEnumerable<Interfaces.Services.DataMappingInfo> GetMappingInfoSequenceFromDto( Type typeOfDto )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "typeOfDto is <null>!");
            }
            IEnumerable<Interfaces.Services.DataMappingInfo> enuDataMappingInfo;

            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetMappingInfoSequenceFromDto, typeOfDto.Name))
            {
                // The sequence is stored exactly as GetMappingInformation returns it, as a
                // deferred query. Every enumeration of this cached entry reads the attributes
                // again.
                enuDataMappingInfo = this.GetMappingInformation(typeOfDto);
                if (enuDataMappingInfo != null)
                {
                    this.AddMappingInfoToMappingInfoSequenceCache(typeOfDto, enuDataMappingInfo);
                }

                scope.SetScopeReturnValue((enuDataMappingInfo != null) ? "Sequence OK" : "<null>");
            }
            return enuDataMappingInfo;
        }

        /// <summary>
        /// holt die Mapping-Informationen über Relation für Properties vom Typ <typeofDto> aus dem Cache.
        /// Falls die Informationen zu <typeOfDto> nicht im Cache vorhanden sind, liefert die
        /// Methode <null> zurück.
        /// </summary>
        private IEnumerable<Interfaces.Services.DataMappingInfoForRelations> GetMappingInfosForRelationsFromCache( Type typeOfDto )
        {
            IEnumerable<Interfaces.Services.DataMappingInfoForRelations> enuDataMapInfos = null;

            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info specified for DTO!");
            }
            if (this.MappingInfoRelationsCache.ContainsKey(typeOfDto))
            {
                enuDataMapInfos = this.MappingInfoRelationsCache[typeOfDto];
            }
            return enuDataMapInfos;
        }

        /// <summary>
        /// Holt aus den Attributen der Properties (der Typen, auf denen <typeOfDto> basiert) die Informationen.
        /// führt dazu, dass Temp. DTO (für <typeOdDto>) + Source- und Destination-DTO instanziiert werden.
        /// </summary>
        private IEnumerable<Interfaces.Services.DataMappingInfoForRelations> GetMappingInfosForRelationsFromDto( Type typeOfDto )
        {
            if (typeOfDto == null)
            {
                throw new ArgumentNullException("typeOfDto", "NO type-info for DTO has been given!");
            }
            IEnumerable<Interfaces.Services.DataMappingInfoForRelations> enuDataMapInfo;

            using (var scope = DmsRecorder.RecordScope(Reasons.Development | Reasons.Trace, DataModelMappingModule.GetMappingInfosForRelationsFromDto, typeOfDto.Name))
            {
                // GetProperties() with default binding returns public instance and static
                // properties. An interface is not exchanged for a concrete DTO here, unlike in
                // GetMappingInformation. Only attributes declared directly on the property count
                // (inherit false); if there are several, the first is used. The query is deferred
                // until the caller enumerates it.
                enuDataMapInfo = from PropertyInfo property in typeOfDto.GetProperties()
                                 let attributes = property.GetCustomAttributes(typeof(DmsDataModelMappingsAttribute), false)
                                 where attributes != null && attributes.Length > 0
                                 let mappingsAttribute = attributes[0] as DmsDataModelMappingsAttribute
                                 select new Interfaces.Services.DataMappingInfoForRelations
                                 {
                                     Property = property,
                                     ColumnNames = mappingsAttribute.ColumnNames,
                                     ForeignKeys = mappingsAttribute.ForeignKeys,
                                 };
            }
            return enuDataMapInfo;
        }
    }
}
