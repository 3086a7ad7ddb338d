/*
 * Generic base for the data managers: a derived class supplies the SQL text for one table, and
 * this class runs it on the connection and transaction of a handler from the connection manager.
 * Filter expressions are turned into a parameterized WHERE clause, and DTO properties are turned
 * into SQL parameters through the mapping-info services. Rows that are read are mapped to DTOs and
 * flagged as stored, and successful writes flag them the same way, so Save can later choose
 * between Update and Insert from that flag. A WorkItem must be set through SetEnvironmentInfoUnit
 * before the first database call, because the connection manager is resolved from its services.
 * Each operation runs inside a recorder scope, and failures are recorded and rethrown as
 * DmsDataAccessException with the original exception kept as the inner exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Torderel.PeldeRel.Shared.Base.Data.Linq;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;
using Torderel.PeldeRel.Shared.Base.Data.Services;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
using Torderel.Framework.WorkItemModel;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable MemberCanBeMadeStatic.Global
// ReSharper disable ReturnTypeCanBeEnumerable.Global

namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    /// <summary>
    /// base class for the data manager for saperion (see http://dba.stackexchange.com/questions/17297/does-using-default-schema-in-a-database-decrease-performance-noticeably)
    /// </summary>
    /// <typeparam name="TDto">type of DTO for data manager</typeparam>
    public abstract class BaseDataModelManager<TDto> : IDmsDataModelAccess<TDto>, IEnvironmentInfoExtensible
        where TDto : class, IDmsBaseDto
    {
        #region private properties

        /// <summary>
        /// Resolved once on first use and then kept for the life of this instance, even if a
        /// different WorkItem is set later.
        /// </summary>
        private IDmsDataModelConnectionManager _dataModelConnectionManager;
        /// <summary>
        /// Both mapping services are resolved lazily from DmsServiceProvider on the first access of
        /// the matching property.
        /// </summary>
        private IDmsDataMappingService _dataMappingService;
        private IDmsDataMappingInfoService _dataMappingInfoService;

        #endregion

        #region public and protected functions

        /// <summary>
        /// Reads TDto enumerable, based on the stored procedure or queried from saperion, based on the given filter-expressions,
        /// <para>for reading data via stored procedures, the table-columns and database view-columns
        /// <para>must fit to the property-names and property types in the TDto type </para>
        /// <para>and the stored procedures must return the [STATE], [OPERATIVE],[ERROR],[ARS_NR],[USER_NR],[APPLICATION] columns and related data</para>
        /// </summary>
        /// <param name="filterExpressions">(optional) filter expression to pass in</param>
        /// <returns>IEnumerable of TDto</returns>
        public abstract IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filterExpressions);

        /// <summary>
        /// Updates the given TDto via the related stored procedure,
        /// <para>the related stored procedure must return the [STATE], [ERROR], [ARS_NR],[USER_NR],[APPLICATION] columns and related data</para>
        /// </summary>
        /// <param name="dto">TDto instance for updating</param>
        public abstract void Update(TDto dto);

        /// <summary>
        /// Inserts the given TDto via the related stored procedure,
        /// <para>the related stored procedure must return the [SYSROWID], [STATE], [ERROR], [ARS_NR],[USER_NR],[APPLICATION] columns and related data</para>
        /// </summary>
        /// <param name="dto">TDto instance for inserting</param>
        public abstract void Insert(TDto dto);

        /// <summary>
        /// Deletes the TDto instance(s) via the related stored procedure,
        /// <para>the related stored procedure must return the [STATE], [ERROR], [ARS_NR],[USER_NR],[APPLICATION] columns and related data</para>
        /// </summary>
        /// <param name="filterExpression">filter expression to pass in</param>
        /// <returns>number of affected rows</returns>
        public abstract int Delete(Expression<Func<TDto, bool>> filterExpression);


        /// <summary>
        /// gets the TDto result with this manager
        /// </summary>
        /// <returns>TDto result</returns>
        public IDmsDataModelAccessResult<TDto> ReadMultiple()
        {
            // No query runs here; the result object only receives this manager.
            return new DmsDataModelAccessResult<TDto>(this);
        }

        /// <summary>
        /// Reads a single TDto, based on the stored procedure or queried from saperion, based on the given filter-expressions,
        /// <para>for reading data via stored procedures, the table-columns and database view-columns
        /// <para>must fit to the property-names and property types in the TDto type </para>
        /// <para>and the stored procedures must return the [STATE], [OPERATIVE],[ERROR],[ARS_NR],[USER_NR],[APPLICATION] columns and related data</para>
        /// </summary>
        /// <param name="filterExpressions">(optional) filter expression to pass in</param>
        /// <returns>TDto</returns>
        public virtual TDto ReadSingle(params Expression<Func<TDto, bool>>[] filterExpressions)
        {
            // Runs the full Read first. SingleOrDefault then returns null for zero rows and throws
            // InvalidOperationException when more than one row matches, so the filters must
            // identify at most one record.
            var result = this.Read(filterExpressions);
            return result.SingleOrDefault();
        }

        /// <summary>
        /// Saves the TDto instance,
        /// <para>via the Update-Method, when the TDto has the IN_DB state</para>
        /// <para>via the Insert-Method, otherwise</para>
        /// </summary>
        /// <param name="dto">TDto instance for saving</param>
        public virtual void Save(TDto dto)
        {
            // Entity was changed?
            if (dto.Modified
                && !dto.AsStateAlterable().HasState(AlterStates.MARKED_FOR_DELETION))
            {
                // Only a modified DTO that is not marked for deletion is written; unmodified or
                // deletion-marked DTOs are skipped without notice. IN_DB, which Read and a
                // successful Update or Insert set, routes to Update. For example, a freshly built
                // DTO with Modified true and no IN_DB is inserted and then carries IN_DB, so the
                // next Save after new changes updates it.
                if (dto.AsStateAlterable().HasState(AlterStates.IN_DB))  // already stored?
                    Update(dto);
                else // must be new
                    Insert(dto);
            }
        }


        #endregion

        #region IEnvironmentInfoExtensible
        /// <see cref="IEnvironmentInfoExtensible"/>
        public void SetEnvironmentInfoUnit<TInfoUnit>(TInfoUnit infoUnit)
        {
            // Only WorkItem instances are taken; any other info unit is ignored and leaves the
            // current WorkItem unchanged.
            if (infoUnit is WorkItem)
                this.WorkItem = infoUnit as WorkItem;
        }

        /// <summary>
        /// Gets or sets the work item
        /// </summary>
        /// <value>work item</value>
        protected WorkItem WorkItem { get; set; }
        #endregion

        #region properties for service resolving
        protected IDmsDataModelConnectionManager DataModelConnectionManager
        {
            get
            {
                // Checking for null before opening the scope means the recorder scope is opened
                // only for the first resolution; later calls return the cached field directly.
                if (this._dataModelConnectionManager == null)
                {
                    // The factory reads this.WorkItem.Services, so a NullReferenceException
                    // results if SetEnvironmentInfoUnit has not yet supplied a WorkItem.
                    // EnsureInitialized may run the factory more than once when first accesses
                    // happen concurrently, but it publishes a single instance.
                    using (DmsRecorder.RecordScope(Reasons.Performance, DataModelManagerModule.DataModelConnectionManager))
                        LazyInitializer.EnsureInitialized(ref this._dataModelConnectionManager, () => this.WorkItem.Services.Get<IDmsDataModelConnectionManager>());
                }
                return this._dataModelConnectionManager;
            }
        }
        /// <summary>
        /// Resolved from DmsServiceProvider rather than from the WorkItem, so this works without
        /// SetEnvironmentInfoUnit. EnsureInitialized stores the first result and returns it on
        /// every later call.
        /// </summary>
        protected IDmsDataMappingService DataMappingService
        {
            get { return LazyInitializer.EnsureInitialized(ref this._dataMappingService, () => DmsServiceProvider.GetService<IDmsDataMappingService>()); }
        }

        protected IDmsDataMappingInfoService DataMappingInfoService
        {
            get { return LazyInitializer.EnsureInitialized(ref this._dataMappingInfoService, () => DmsServiceProvider.GetService<IDmsDataMappingInfoService>()); }
        }

        #endregion

        #region protected functions

        /// <summary>
        /// gets SysRowId-String
        /// </summary>
        /// <returns></returns>
        protected static string GetNewSysRowId()
        {
            // Guid format N gives 32 hex digits without hyphens. After upper-casing, twelve '0'
            // characters are appended to reach 44; for example, 3f2a...c9 becomes
            // 3F2A...C9000000000000.
            return Guid.NewGuid().ToString("N").ToUpper().PadRight(44, '0');
        }

        /// <summary>
        /// Builds an SQL filter expression string using [property-name] = [value] for the SQL Where-Clause
        /// </summary>
        /// <param name="whereClause">out - returns the constructed filter expression</param>
        /// <param name="parameters">out - returns SQL parameters</param>
        /// <param name="filterExpressions">expression(s) for filtering data set</param>
        protected void GetWhereClauseFromFilterExpressions(
            out string whereClause, 
            out IDictionary<string,object> parameters,
            params Expression[] filterExpressions)
        {
            // whereClause stays null when no expressions are passed, and callers treat that as no
            // WHERE. parameters is always a fresh dictionary, so callers can add it to a command
            // without a null check.
            whereClause = null;
            parameters = new Dictionary<string, object>();
            // The converter fills parameters through ref with the values the returned clause
            // refers to, so the clause and the dictionary must be used together on the same
            // command.
            if (filterExpressions != null)
                whereClause = LinqToSqlConverter.GetWhereClause(ref parameters, filterExpressions);
        }

        /// <summary>
        /// adds SQL-Parameters for given SqlCommand
        /// </summary>
        /// <param name="cmd">SqlCommand instance for using</param>
        /// <param name="parameters">parameter-key and value pair</param>
        protected static void AddSqlParameters(SqlCommand cmd, IDictionary<string,object> parameters)
        {
            // AddWithValue infers the SQL type from each value's runtime type. The keys become
            // parameter names unchanged, so they must match the names used in the clause built
            // alongside them.
            foreach (var parameter in parameters)
                cmd.Parameters.AddWithValue(parameter.Key, parameter.Value);
        }

        /// <summary>
        /// Reads list of TDto, based on the given select statement and the filter-expressions (WHERE-Statement),
        /// <para>the related select-statement must return the columns and related data of the TDto</para>
        /// </summary>
        /// <param name="selectStatement">SQL-statement</param>
        /// <param name="filterExpressions">(optional) filter expression to pass in</param>
        /// <returns>List of TDto</returns>
        protected IList<TDto> Read(string selectStatement, params Expression[] filterExpressions)
        {
            // Every row goes through DoMappingFromSqlDataReader. Mapped DTOs are flagged IN_DB and
            // have MARKED_FOR_DELETION cleared, so a later Save on them routes to Update.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, DataModelManagerModule.Read))
            {
                try
                {
                    var list = new List<TDto>();

                    // The command is bound to the handler's connection and transaction. The
                    // reader, the command and then the handler are disposed in that order as the
                    // using blocks close.
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        string whereClause;
                        IDictionary<string, object> parameters;
                        this.GetWhereClauseFromFilterExpressions(out whereClause, out parameters, filterExpressions);
                        // The WHERE clause is appended to the end of selectStatement, so that
                        // statement must end where a WHERE may follow, with no ORDER BY or GROUP
                        // BY. Example: "SELECT [ACLNAME] FROM [dbo].[XSACL]" with no filters
                        // becomes "SELECT [ACLNAME] FROM [dbo].[XSACL];", and with one filter it
                        // becomes "... FROM [dbo].[XSACL] WHERE <clause>;".
                        string statement = selectStatement +
                                            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
                                            ((String.IsNullOrEmpty(whereClause))
                                                ?
                                                    string.Empty
                                                :
                                                    " WHERE " + whereClause) + ";";

                        using (var cmd = new SqlCommand(statement, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            AddSqlParameters(cmd, parameters);

                            using (var dataReader = cmd.ExecuteReader(global::System.Data.CommandBehavior.Default))
                            {
                                while (dataReader.Read())
                                {
                                    TDto dto = this.DoMappingFromSqlDataReader(dataReader);

                                    // The states are set before the list is returned, so a freshly
                                    // read DTO that is not null already carries IN_DB.
                                    if (dto != null)
                                    {
                                        dto.AsStateAlterable().SetState(AlterStates.IN_DB);
                                        dto.AsStateAlterable().RemoveState(AlterStates.MARKED_FOR_DELETION);
                                    }
                                    list.Add(dto);
                                }
                            }
                        }
                    }
                    // The row count is recorded as the scope's return value.
                    scope.SetScopeReturnValue(list.Count);

                    return list;
                }
                catch (Exception value)
                {
                    // Any failure, including mapping errors, is recorded and rethrown as
                    // DmsDataAccessException. It carries the original exception, and the message
                    // contains the flattened filters.
                    DmsRecorder.RecordError(DataModelManagerModule.Read, value);
                    throw new DmsDataAccessException(string.Format("Error while reading data transfer object with filter expression(s). {0}", filterExpressions.Flatten()), value);
                }
            }

        }

        /// <summary>
        /// Updates a TDto instance, counts the affected rows
        /// </summary>
        /// <param name="updateStatement">SQL-Statement for updating the given dto</param>
        /// <param name="dto">(TDto) dto instance for update</param>
        /// <returns>affected count</returns>
        protected int Update(string updateStatement, TDto dto)
        {
            // Parameters come from the DTO's mapped properties, so updateStatement must use
            // parameters named after the mapped column names.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, DataModelManagerModule.Update))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (var cmd = new SqlCommand(updateStatement, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            this.AddPropertiesAsSqlParameters(dto, cmd);

                            int error = cmd.ExecuteNonQuery();
                            // ExecuteNonQuery returns the affected row count, and the state
                            // changes only when at least one row was hit. With 0, or -1 when the
                            // statement reports no count, the DTO keeps its flags, and the caller
                            // only sees the returned count.
                            if (error > 0)
                            {
                                dto.AsStateAlterable().SetState(AlterStates.IN_DB);
                                dto.AsStateAlterable().RemoveState(AlterStates.MARKED_FOR_MODIFICATION);
                            }
                            scope.SetScopeReturnValue(error);

                            return error;
                        }
                    }
                }
                catch (Exception value)
                {
                    DmsRecorder.RecordError(DataModelManagerModule.Update, value);
                    throw new DmsDataAccessException(string.Format("Error while updating data transfer object. {0}", dto), value);
                }
            }
        }

        /// <summary>
        /// Inserts a TDto instance, returns the SysRowId
        /// </summary>
        /// <param name="insertStatement">SQL-Statement for inserting the given dto</param>
        /// <param name="dto">(TDto) dto instance for insert</param>
        /// <returns>result of the insert statement</returns>
        protected object Insert(string insertStatement, TDto dto)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, DataModelManagerModule.Insert))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        using (var cmd = new SqlCommand(insertStatement, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            this.AddPropertiesAsSqlParameters(dto, cmd);

                            // ExecuteScalar returns the first column of the first row, or null
                            // when no rows come back; that value is returned unchanged. Unlike in
                            // Update, the state is set without checking the result, so after any
                            // insert that does not throw, the DTO carries IN_DB and has lost
                            // MARKED_FOR_MODIFICATION.
                            var result = cmd.ExecuteScalar();
                            dto.AsStateAlterable().SetState(AlterStates.IN_DB);
                            dto.AsStateAlterable().RemoveState(AlterStates.MARKED_FOR_MODIFICATION);

                            scope.SetScopeReturnValue(result);

                            return result;
                        }
                    }
                }
                catch (Exception value)
                {
                    DmsRecorder.RecordError(DataModelManagerModule.Insert, value);
                    throw new DmsDataAccessException(string.Format("Error while inserting data transfer object. {0}", dto), value);
                }
            }
        }

        /// <summary>
        /// Deletes TDto instance(s), counts the affected rows
        /// </summary>
        /// <param name="deleteStatement">SQL-Statement for deleting the related data row</param>
        /// <param name="filterExpressions">filter expression(s) to pass in</param>
        /// <returns>affected count</returns>
        protected int Delete(string deleteStatement, params Expression[] filterExpressions)
        {
            // Builds the WHERE clause the same way as Read. With no filter expressions, no WHERE
            // is appended and deleteStatement runs as passed.
            using (var scope = DmsRecorder.RecordScope(Reasons.Performance, DataModelManagerModule.Delete))
            {
                try
                {
                    using (var connectionHandler = this.DataModelConnectionManager.GetConnectionHandler())
                    {
                        string whereClause;
                        IDictionary<string, object> parameters;
                        this.GetWhereClauseFromFilterExpressions(out whereClause, out parameters, filterExpressions);
                        string statement = deleteStatement +
                                            // ReSharper disable once ConvertIfStatementToNullCoalescingExpression
                                            ((String.IsNullOrEmpty(whereClause))
                                                ?
                                                    string.Empty
                                                :
                                                    " WHERE " + whereClause) + ";";

                        using (var cmd = new SqlCommand(statement, connectionHandler.SqlConnection, connectionHandler.SqlTransaction))
                        {
                            AddSqlParameters(cmd, parameters);

                            // Only filters are given, not DTO instances, so no DTO state is
                            // touched; the caller receives just the affected count.
                            int countDeleted = cmd.ExecuteNonQuery();
                            scope.SetScopeReturnValue(countDeleted);
                            return countDeleted;
                        }
                    }
                }
                catch (Exception value)
                {
                    DmsRecorder.RecordError(DataModelManagerModule.Delete, value);
                    throw new DmsDataAccessException(string.Format("Error while deleting data transfer objects with filter expression(s). {0}", filterExpressions.Flatten()), value);
                }
            }
        }

        protected virtual void AddPropertiesAsSqlParameters(TDto dto, SqlCommand cmd)
        {
            // These argument checks sit outside the try, so their ArgumentNullExceptions reach the
            // caller unwrapped.
            if (dto == null)
                throw new ArgumentNullException("dto", "dto is <null>!");
            if (cmd == null)
                throw new ArgumentNullException("cmd", "cmd is <null>!");

            try
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.Development, DataModelManagerModule.AddPropertiesAsSqlParameters, dto.GetType().Name))
                {
                    // Mapping infos are looked up for the runtime type of dto rather than for
                    // TDto, which is an interface in the shown managers, so the mapped properties
                    // of the concrete class are found.
                    var mappingInfos = this.DataMappingInfoService.GetMappingInfos(dto.GetType());
                    var mappingInfosRelated = this.DataMappingInfoService.GetMappingInfosForRelations(dto.GetType());

                    // Null mapping infos abort the call, and the DmsDataAccessException thrown for
                    // that is caught below and wrapped in a second one. Related mapping infos may
                    // be null, in which case they are skipped.
                    if (mappingInfos != null)
                        this.AddPropertyValueAsSqlParameter(dto, mappingInfos, mappingInfosRelated, cmd);
                    else
                    {
                        scope.RecordInformation("NO mapping-info found!");
                        throw new DmsDataAccessException("NO mapping-info FOUND!");
                    }
                }
            }
            catch (Exception value)
            {
                // Failures are recorded and wrapped with the runtime type name. Any parameters
                // added before the failure stay on cmd.
                DmsRecorder.RecordError(DataModelManagerModule.AddPropertiesAsSqlParameters, value);
                throw new DmsDataAccessException(
                    string.Format(CultureInfo.CurrentCulture, "error filling SQL parameters: {0}", dto.GetType().Name), 
                    value);
            }

        }

        protected virtual TDto DoMappingFromSqlDataReader(SqlDataReader dataReader)
        {
            // Maps the reader's current row. Because this method is virtual, a derived manager can
            // replace the mapping for its DTO type.
            return this.DataMappingService.MapToDto<TDto, SqlDataReader>(dataReader);
        }

        protected object GetParameterValue(object propertyValue)
        {
            object value;
            // Null and empty strings both become DBNull.Value, so an empty string is stored as SQL
            // NULL; every other value passes through unchanged. Examples: "" gives DBNull.Value, "
            // " stays " ", and 0 stays 0.
            if (propertyValue == null) // null-expression/undefined
                value = DBNull.Value;
            else // not null
            {
                value = propertyValue;
                if (propertyValue is string
                    && string.IsNullOrEmpty((propertyValue as string))) // special-case "" for SQL parameter
                    value = DBNull.Value;
            }
            return value;
        }

        #endregion

        /// <summary>
        /// Adds value via reflection (link between object and column name via attribute from DTO class) to given SQL command
        /// </summary>
        /// <param name="dto">data transfer object</param>
        /// <param name="mappingInfos">mapping information</param>
        /// <param name="mappingInfosRelated">mapping informations related to other DTOs</param>
        /// <param name="cmd">SQL command object</param>
        private void AddPropertyValueAsSqlParameter(TDto dto, IEnumerable<DataMappingInfo> mappingInfos, IEnumerable<DataMappingInfoForRelations> mappingInfosRelated, SqlCommand cmd)
        {
            if (dto == null)
                throw new ArgumentNullException("dto", "NO dto given");
            if (mappingInfos == null)
                throw new ArgumentNullException("mappingInfos", "NO mapping-infos given");
            if (cmd == null)
                throw new ArgumentNullException("cmd", "NO SqlCommand instance");

            // directly mapped properties to DTO type
            object value = null;
            object parameterValue;
            // Each mapping that has both a property and a column name becomes one parameter named
            // after the column. Incomplete mappings only log a development warning and add no
            // parameter.
            foreach (DataMappingInfo mappingInfo in mappingInfos)
            {
                if (mappingInfo.Property != null && !string.IsNullOrEmpty(mappingInfo.ColumnName))
                {
                    // GetValue with null index arguments reads a non-indexed property. The value
                    // goes through GetParameterValue, so null and empty strings become DBNull.
                    value = mappingInfo.Property.GetValue(dto, null);
                    parameterValue = GetParameterValue(value);
                    cmd.Parameters.AddWithValue(mappingInfo.ColumnName, parameterValue);
                }
                else
                    DmsRecorder.RecordWarning(Reasons.Development, DataModelManagerModule.AddPropertyValueAsSqlParameter, message: "NO valid property-info");
            }

            // special SQL-link with not direct(ly) supported types, e.g. for getting the saperion link from member system to document (KORDGUID column)
            if (mappingInfosRelated != null)
                this.AddPropertyValuesOfRelatedObjectsAsSqlParameter(dto, mappingInfosRelated, cmd);
        }

        /// <summary>
        /// Adds value of related type (via reflection, link between target type AS database-target-table and column name via attribute from DTO class) to given SQL command
        /// </summary>
        /// <param name="dto">primary data transfer object</param>
        /// <param name="mappingInfosRelated">mapping informations related to other DTOs</param>
        /// <param name="cmd">SQL command object</param>
        private void AddPropertyValuesOfRelatedObjectsAsSqlParameter(TDto dto, IEnumerable<DataMappingInfoForRelations> mappingInfosRelated, SqlCommand cmd)
        {
            if (dto == null)
                throw new ArgumentNullException("dto");
            if (cmd == null)
                throw new ArgumentNullException("cmd");

            // This DTO's source table name is part of the key that selects which property of the
            // related DTO supplies each column.
            var tableNameSource = dto.AsMappingInfoProvider().TableName;

            // special SQL-link with not direct(ly) supported types, e.g. for getting the saperion link from member system to document (KORDGUID column)
            if (mappingInfosRelated != null)
            {
                foreach (DataMappingInfoForRelations mappingInfo in mappingInfosRelated)
                {
                    string tableName = null;
                    IDmsBaseDto dtoRelatedSingle = null;
                    // A relation adds parameters only when its property is set, its value is a
                    // non-null IDmsBaseDto and its type maps to a table name; otherwise its
                    // columns get no parameters.
                    if (mappingInfo.Property != null)
                    {
                        tableName = DataMappingInfoService.GetTableNameFromDtoType(mappingInfo.Property.PropertyType);
                        dtoRelatedSingle = mappingInfo.Property.GetValue(dto, null) as IDmsBaseDto;
                    }
                    if (mappingInfo.ColumnNames != null && dtoRelatedSingle != null && !string.IsNullOrEmpty(tableName))
                    {
                        foreach (var columnName in mappingInfo.ColumnNames)
                        {
                            // get target relation key for getting correct property name in this class
                            var relationKey = DmsDataMappingMetadata.MakeKeyForDestinationColumn(tableNameSource, columnName, tableName);
                            // The key is built from the source table, the column and the target
                            // table, and it resolves the name of the property to read on the
                            // related object.
                            var propertyName = DmsDataMappingMetadata.GetRelatedPropertyName(relationKey);

                            // Reads a public instance property by name. InvokeMember throws
                            // MissingMethodException when the related type has no such property,
                            // and AddPropertiesAsSqlParameters then wraps that exception.
                            var propertyValueRelatedObject = dtoRelatedSingle.GetType().InvokeMember(propertyName,
                                BindingFlags.GetProperty | BindingFlags.Public | BindingFlags.Instance, null,
                                dtoRelatedSingle, null);
                            var parameterValue = GetParameterValue(propertyValueRelatedObject);
                            // The parameter is named after the source table's column, so a related
                            // value is supplied to the statement exactly like a directly mapped
                            // one.
                            cmd.Parameters.AddWithValue(columnName, parameterValue);
                        }
                    }
                }
            }
        }
    }
}
