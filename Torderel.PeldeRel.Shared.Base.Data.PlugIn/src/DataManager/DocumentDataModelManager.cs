/*
 * Builds and caches the SQL that concrete document managers run against one document table. The
 * SELECT covers every column of that table and uses an inner join to keep only rows the current
 * user's effective user ids may access; the UPDATE is keyed on SYSROWID. Derived classes pass a
 * schema and table name to the constructor. The column list, select statement, update statement
 * and data mapper are then built on first use and kept for the instance's lifetime. Current-user
 * information is cached in a static field shared by all instances. Update parameters come from the
 * document's properties, whose names must match the SET placeholders.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.DataManager
{
    #region Using Declarations

    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Text;
    using System.Linq.Expressions;
    using System.Threading;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Interfaces.Services.Data;
    using Torderel.PeldeRel.Shared.Base.Data.OpCodes;

    #endregion

    /// <summary>The document data model manager.</summary>
    public abstract class DocumentDataModelManager : BaseDataModelManager<IDmsDocument>
    {
        #region Constants

        /// <summary>
        /// hard coded postfix für das ACL tabellen-angehangseln.
        /// </summary>
        private const string AccessTablePostfix = "SysACLUserList";
        #endregion

        #region Fields
        /// <summary>
        /// holds the constructed sql select statement!
        /// </summary>
        string _selectStatement;
        /// <summary>
        /// holds the constructed sql document update statement!
        /// </summary>
        private string _updateStatement;
        /// <summary>
        /// a list of all possible data-columns for the underlying data-model.
        /// </summary>
        private IList<string> _dataColumns;

        /// <summary>
        /// Cache behind DocumentDataMapper; filled on first access and never reset.
        /// </summary>
        private IDmsDataMapper _dataMapper;

        /// <summary>
        /// Cache behind MapperArgument; built once from TableName.
        /// </summary>
        private string _mapperArgument;

        /// <summary>
        /// Static, so one value is shared by every instance of every derived manager and kept for
        /// the process once a non-null value has been fetched.
        /// </summary>
        private static ICurrentUserInformation _currentUserInformation;
        # endregion

        # region Construction and Initialization
        /// <summary>Initializes a new instance of the <see cref="DocumentDataModelManager"/> class.</summary>
        /// <param name="dbSchemaName">The database schema name of the table this manager handles.</param>
        /// <param name="tableName">The data-table name (schema agnostic!) this manager handles.</param>
        protected DocumentDataModelManager(string dbSchemaName, string tableName)
        {
            // Both names are kept separately. The bare TableName is used in the mapper key. The
            // bracketed form is used for the SELECT with its access table, the UPDATE and the
            // column lookup.
            this.DbSchemaName = dbSchemaName;
            this.TableName = tableName;
            // For example, schema "dbo" and table "DOCS" give "[dbo].[DOCS]"; the names are placed
            // inside the brackets unchanged.
            this.MakeFullyQualifiedTableName(dbSchemaName, tableName);
        }
        #endregion

        # region Sql handling
        /// <summary>Adds the properties 'DataStoreInformation'==true values as SqlParameter
        /// to the given command!</summary>
        /// <param name="dto">The domain-object to be 'mapped'.</param>
        /// <param name="cmd">The command where the property-parameters should be put to!</param>
        /// <exception cref="ArgumentNullException">
        /// The argument is <c>null</c>.
        /// </exception>
        protected override void AddPropertiesAsSqlParameters(IDmsDocument dto, SqlCommand cmd)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto", "domain-object is <null>");
            }
            if (cmd == null)
            {
                throw new ArgumentNullException("cmd", "SQL command is <null>");
            }
            // The recorder scope is tagged with the document's UniqueDocId, so each binding can be
            // traced per document.
            using (DmsRecorder.RecordScope(Reasons.Verbose, DocumentDataModelManagersModule.AddPropertiesAsSqlParameters, dto.UniqueDocId))
            {
                // The filter in the loop must stay identical to the one in BuildUpdateStatement,
                // because each parameter bound here answers one "@Name" placeholder in the SET
                // clause. The @SYSROWID in the WHERE clause is bound by this loop only if a
                // SYSROWID property passes the same filter.
                object parameterValue;
                // loop thru all properties of the domain object
                foreach (DmsDocumentProperty property in dto.Properties)
                {
                    // ignore the "DataStoreInformation" value of the properties 'chk' is 'false'
                    if (property.DataStoreInformation && !string.Equals(property.Name, "XXSYSID", StringComparison.OrdinalIgnoreCase))
                    {
                        // The stored value goes through the inherited GetParameterValue before
                        // binding, and the parameter takes the bare property name.
                        parameterValue = this.GetParameterValue(property.DatastoreValue);
                        cmd.Parameters.AddWithValue(property.Name, parameterValue);
                    }
                }
            }
        }
        #endregion

        # region Constructing sql statements!
        /// <summary>
        /// Gets the select statement against the current data-model.
        /// </summary>
        protected string SelectStatement
        {
            get
            {
                // The outer check skips the initializer once a statement exists. EnsureInitialized
                // runs BuildSelectStatement only while the field is null; under a race both
                // threads may build, but one string is kept. Because the text is built once, the
                // effective user ids in its IN list are those present at first access.
                if (string.IsNullOrEmpty(this._selectStatement))
                {
                    this._selectStatement = LazyInitializer.EnsureInitialized(ref this._selectStatement, this.BuildSelectStatement);
                }

                return this._selectStatement;
            }
        }

        protected IEnumerable<string> DataColumns
        {
            get
            {
                if (this._dataColumns == null)
                {
                    // EnsureInitialized throws InvalidOperationException when its factory returns
                    // null. RetrieveDataColumns returns null when the table has no columns or is
                    // not found, so a SELECT is never built from an empty list.
                    this._dataColumns = LazyInitializer.EnsureInitialized(ref this._dataColumns, this.RetrieveDataColumns);
                }

                return this._dataColumns;
            }
        }

        protected IDmsDataMapper DocumentDataMapper
        {
            get
            {
                if (this._dataMapper == null)
                {
                    // The same rule applies here: if the service provider returns no mapper, this
                    // getter throws InvalidOperationException instead of returning null.
                    this._dataMapper = LazyInitializer.EnsureInitialized(ref this._dataMapper, this.GetDataMapperForDocumentContext);
                }

                return this._dataMapper;
            }
        }

        protected static ICurrentUserInformation CurrentUserInformation
        {
            get
            {
                // A null from GetDto is not kept, because the ?? asks the provider again on the
                // next access.
                return _currentUserInformation ?? (_currentUserInformation = DmsServiceProvider.GetDto<ICurrentUserInformation>());
            }
        }

        /// <summary>Creates the update-statement for the given parameter.</summary>
        /// <param name="document">The document for which the update-statement should be built!</param>
        /// <returns>The sql statement for the update!</returns>
        /// <exception cref="System.NotSupportedException">
        /// thrown if an unsupported domain-object-type should be handled!
        /// </exception>
        protected string GetUpdateStatement(IDmsDocument document)
        {
            if (string.IsNullOrEmpty(this._updateStatement))
            {
                // The statement is built from the first document passed in and then cached, so
                // later calls return that text whatever document they receive. Every document
                // handled by one instance must therefore carry the same stored properties as the
                // first.
                this._updateStatement = LazyInitializer.EnsureInitialized(ref this._updateStatement, () => this.BuildUpdateStatement(document));
            }

            return this._updateStatement;
        }

        /// <summary>Hardcodes (if not done already) the sysState to re-index!</summary>
        /// <param name="document">The document.</param>
        protected void GuardSysIndexStateForUpdate(IDmsDocument document)
        {
            if (document == null)
            {
                throw new ArgumentNullException("document", "NO document-instance has been given!");
            }

            // CASE 1=re-index == 3; Given == ?: it must be re-indexed so always force value into document == 1; 
            document.SysIndexState = 1;
        }
        #endregion

        #region Table-related stuff
        /// <summary>
        /// Gets the data-table schema name (of the table this manager handles, declared at construction)..
        /// </summary>
        private string DbSchemaName { get; set; }

        /// <summary>
        /// Gets the data-table name (schema agnostic!) this manager handles (declared at construction).
        /// </summary>
        private string TableName { get; set; }

        /// <summary>
        /// Gets the name of the fully qualified table.
        /// </summary>
        private string FullyQualifiedTableName { get; set; }
        #endregion

        private string MapperArgument
        {
            get
            {
                if (this._mapperArgument == null)
                {
                    // With TableName "DOCS" this yields "IDmsDocument_SqlDataReader_DOCS", the key
                    // that GetDataMapperForDocumentContext passes to
                    // DmsServiceProvider.GetService.
                    this._mapperArgument = string.Format(
                        CultureInfo.CurrentCulture,
                        "{0}{1}{2}{3}{4}",
                        typeof(IDmsDocument).Name,
                        "_",
                        typeof(SqlDataReader).Name,
                        "_",
                        this.TableName);
                }

                return this._mapperArgument;
            }
        }

        private string BuildSelectStatement()
        {
            string result;
            StringBuilder sb;
            bool firstToken;
            using (DmsRecorder.RecordScope(Reasons.MethodCalled, DocumentDataModelManagersModule.BuildSelectStatement))
            {
                // With columns A and B, schema "dbo" and TableName "DOCS", the loop produces
                // "SELECT [A], [B] FROM [dbo].[DOCS]", which AddJoinForAcl then extends.
                sb = new StringBuilder("SELECT ");
                firstToken = true;
                foreach (string dataColumn in this.DataColumns)
                {
                    // firstToken suppresses the separator before the first column only.
                    if (!firstToken)
                    {
                        sb.Append(", ");
                    }
                    sb.Append("[");
                    sb.Append(dataColumn);
                    sb.Append("]");

                    firstToken = false;
                }

                sb.Append(" FROM ");
                // The bracketed schema-qualified name is used here, so SQL Server resolves it
                // against DbSchemaName rather than the connection's default schema.
                sb.Append(this.FullyQualifiedTableName);
                result = sb.ToString();
                // The join is appended last because it adds the table alias directly after the
                // FROM clause.
                result = AddJoinForAcl(result);

            }

            return result;
        }

        private string BuildUpdateStatement(IDmsDocument document)
        {
            string result;
            using (var record = DmsRecorder.RecordScope(Reasons.MethodCalled, DocumentDataModelManagersModule.BuildUpdateStatement))
            {
                var sb = new StringBuilder("UPDATE ");

                bool firstToken = true;
                sb.Append(this.FullyQualifiedTableName);
                sb.Append(" SET ");
                // For example, properties A and B marked as store information give "UPDATE
                // [dbo].[DOCS] SET [A] = @A, [B] = @B WHERE [SYSROWID] = @SYSROWID;". At least one
                // property must pass the filter, or the SET clause is left empty.
                foreach (DmsDocumentProperty property in document.Properties)
                {
                    if (property.DataStoreInformation && !string.Equals(property.Name, "XXSYSID", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!firstToken)
                        {
                            sb.Append(", ");
                        }
                        // Each property name is used unchanged as both the bracketed column and
                        // the parameter name.
                        sb.Append(string.Format(CultureInfo.CurrentCulture, "[{0}] = @{0}", property.Name));
                        firstToken = false;
                    }
                }

                // finished!
                sb.Append(" WHERE [SYSROWID] = @SYSROWID;");
                result = sb.ToString();
                // The finished SQL text is recorded as the scope's return value.
                record.SetScopeReturnValue(result);
            }

            return result;
        }

        private IList<string> RetrieveDataColumns()
        {
            // OBJECT_ID receives the bracketed schema-qualified name as a parameter, so the lookup
            // targets DbSchemaName, as the SELECT does.
            const string SqlForColumns = "SELECT name from sys.columns WHERE object_id = OBJECT_ID(@documentTableName)";
            IList<string> result = null;

            using (var record = DmsRecorder.RecordScope(Reasons.MethodCalled, DocumentDataModelManagersModule.RetrieveDataColumns, this.TableName))
            {
                record.RecordInformation(SqlForColumns);
                using (IConnectionHandler connection = DataModelConnectionManager.GetConnectionHandler())
                {
                    // The command uses the handler's connection and its SqlTransaction, so the
                    // catalog read takes part in that transaction when one is set.
                    using (var sqlCommand = new SqlCommand(SqlForColumns, connection.SqlConnection, connection.SqlTransaction))
                    {
                        sqlCommand.Parameters.AddWithValue("@documentTableName", this.FullyQualifiedTableName);
                        using (SqlDataReader reader = sqlCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The list is created on the first row only, so a table with no
                                // columns or an unknown name leaves result null, and DataColumns
                                // then throws.
                                if (result == null)
                                {
                                    result = new List<string>();
                                }

                                // Every column is added in the order the catalog query returns it,
                                // and that order becomes the column order of the SELECT.
                                result.Add(reader["name"] as string);
                            }
                        }
                    }
                }
            }

            return result;
        }

        private IDmsDataMapper GetDataMapperForDocumentContext()
        {
            IDmsDataMapper result;
            using (var record = DmsRecorder.RecordScope(
                        Reasons.MethodCalled,
                        DocumentDataModelManagersModule.GetDataMapperForDocumentContext))
            {
                // The lookup is keyed by MapperArgument, so the mapper registered under this
                // table's name is chosen.
                result = DmsServiceProvider.GetService<IDmsDataMapper>(this.MapperArgument);
                // Records "<null>" when no mapper is found; the null is still returned and makes
                // DocumentDataMapper throw.
                record.SetScopeReturnValue(result?.ToString() ?? "<null>");
            }

            return result;
        }

        /// <summary>Makes the fully qualified table name.</summary>
        /// <param name="dbSchemaName">Name of the database schema.</param>
        /// <param name="tableName">Name of the table.</param>
        private void MakeFullyQualifiedTableName(string dbSchemaName, string tableName)
        {
            this.FullyQualifiedTableName = string.Format(CultureInfo.CurrentCulture, "[{0}].[{1}]", dbSchemaName, tableName);
        }

        private string AddJoinForAcl(string statement)
        {
            // get the effective users
            IEnumerable<int> effUsers = CurrentUserInformation.EffectiveUserIds;
            // The list is seeded with 0 so the IN clause is never empty: no effective users give
            // "IN (0)", and ids 5 and 7 give "IN (0,5,7)". EffectiveUserIds must not be null, or
            // the foreach throws.
            var effectiveUsers = new StringBuilder("0");
            foreach (int effUser in effUsers)
            {
                effectiveUsers.Append(",");
                // The ids are ints, so the list holds only formatted numbers separated by commas.
                effectiveUsers.Append(effUser.ToString(CultureInfo.CurrentCulture));
            }
            // get inner join information
            string accessList = effectiveUsers.ToString();
            // For schema "dbo" and TableName "DOCS" the access table is
            // "[dbo].[DOCSSysACLUserList]", in the same schema as the documents.
            string accessTable = string.Format(CultureInfo.CurrentCulture, "[{0}].[{1}{2}]", this.DbSchemaName, this.TableName, AccessTablePostfix);

            var sb = new StringBuilder(statement);
            sb.Append(" ");
            sb.Append("as documents ");
            sb.Append("INNER JOIN ");
            // DISTINCT keeps one row per MULTISYSID, so a document granted to several of the
            // user's ids still appears only once in the result.
            sb.Append("(SELECT DISTINCT MULTISYSID FROM ");
            sb.Append(accessTable);
            sb.Append(" WITH (NOLOCK) WHERE MULTIVAL IN (");
            sb.Append(accessList);
            sb.Append(")) as accessables ");
            // Only documents whose XXSYSID has an access row for one of the listed ids survive the
            // inner join.
            sb.Append(" ON documents.XXSYSID = accessables.MULTISYSID ");
            return sb.ToString();

        }
    }
}
