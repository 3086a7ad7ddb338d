/*
 * Stand-in for SQL Server (part of the SQL Server replacement): runs T-SQL batches of one client
 * session on its own PostgreSQL connection. The batch is parsed with ScriptDom and run statement
 * by statement: DECLARE, SET, IF, WHILE and BEGIN ... END are carried out here with the variables
 * kept in the session (values that need the database, such as EXISTS or a function call, are
 * asked of PostgreSQL); SELECT, INSERT, UPDATE and DELETE are translated by PgTranslator and run
 * there; EXEC calls the DMS database's procedures (PostgreSQL functions whose result is the
 * return value), and sp_xml_preparedocument / sp_xml_removedocument keep XML documents for
 * OPENXML. Transactions and savepoints map onto PostgreSQL's; inside a transaction each batch runs
 * under a savepoint of its own, so that a failing statement leaves the transaction usable as SQL
 * Server does.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Npgsql;
using NpgsqlTypes;

namespace Torderel.SqlServerReplacement
{
    public sealed class BatchExecutor : IDisposable
    {
        /// <summary>REPLACEMENT_TRACE=1 prints each statement sent to PostgreSQL.</summary>
        private static readonly bool Trace = Environment.GetEnvironmentVariable("REPLACEMENT_TRACE") == "1";
        private static Catalog _catalog;
        private static readonly object CatalogLock = new object();

        private readonly NpgsqlConnection _connection;
        private readonly Dictionary<int, string> _xmlDocuments = new Dictionary<int, string>();
        private NpgsqlTransaction _transaction;
        private int _nextXmlHandle = 1;
        private int _loopGuard;

        public BatchExecutor(ReplacementSettings settings)
        {
            _connection = new NpgsqlConnection(settings.PostgreSql);
            _connection.Open();
            lock (CatalogLock)
                _catalog = _catalog ?? Catalog.Load(_connection);
        }

        public bool InTransaction
        {
            get { return _transaction != null; }
        }

        #region transactions

        public void BeginTransaction()
        {
            // A BEGIN TRANSACTION inside an open transaction is refused here with error 3902,
            // whereas SQL Server accepts it, nests it and only raises @@TRANCOUNT, so the matching
            // inner COMMIT does not end the outer transaction there.
            if (_transaction != null)
                throw new SqlServerException(3902, "A transaction is already open on this connection.");
            _transaction = _connection.BeginTransaction(System.Data.IsolationLevel.ReadCommitted);
        }

        public void Commit()
        {
            if (_transaction == null)
                throw new SqlServerException(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            _transaction.Commit();
            _transaction = null;
        }

        public void Rollback()
        {
            if (_transaction == null)
                throw new SqlServerException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            _transaction.Rollback();
            _transaction = null;
        }

        public void Savepoint(string name)
        {
            if (_transaction == null)
                throw new SqlServerException(628, "Cannot issue SAVE TRANSACTION when there is no active transaction.");
            _transaction.Save(SavepointName(name));
        }

        public void RollbackToSavepoint(string name)
        {
            if (_transaction == null)
                throw new SqlServerException(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            _transaction.Rollback(SavepointName(name));
        }

        /// <summary>A pooled connection is handed on: its open transaction and XML documents end.</summary>
        public void Reset()
        {
            if (_transaction != null)
                Rollback();
            _xmlDocuments.Clear();
        }

        private static string SavepointName(string name)
        {
            return "sp_" + new string(name.Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
        }

        #endregion

        public void Execute(string sql, IList<Variable> parameters, IList<QueryOutput> outputs)
        {
            IList<ParseError> errors;
            var script = new TSql170Parser(true).Parse(new StringReader(sql), out errors) as TSqlScript;
            if (errors.Count > 0)
                throw new SqlServerException(102, string.Format("Incorrect syntax near '{0}' (line {1}): {2}", errors[0].Message, errors[0].Line, errors[0].Message));

            var variables = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
            foreach (var parameter in parameters)
                variables[parameter.Name] = parameter;
            var names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var guarded = _transaction != null;
            if (guarded)
                _transaction.Save("tds_batch");
            try
            {
                foreach (var batch in script.Batches)
                    foreach (var statement in batch.Statements)
                        Run(statement, variables, names, outputs);
                if (guarded && _transaction != null)
                    _transaction.Release("tds_batch");
            }
            catch
            {
                // On a failing statement every earlier statement of the same batch inside the
                // transaction is undone by the batch savepoint; SQL Server, after a
                // statement-level error, keeps the work of the statements that ran before it in
                // the batch.
                if (guarded && _transaction != null)
                    _transaction.Rollback("tds_batch");
                throw;
            }
        }

        public void Dispose()
        {
            _transaction?.Dispose();
            _connection.Dispose();
        }

        #region statements

        private void Run(TSqlStatement statement, Dictionary<string, Variable> variables, Dictionary<string, string> names, IList<QueryOutput> outputs)
        {
            switch (statement)
            {
                case DeclareVariableStatement declare:
                    foreach (var element in declare.Declarations)
                    {
                        var type = PgTranslator.DataType(element.DataType);
                        var value = element.Value != null ? Scalar(element.Value, type, variables, names) : null;
                        variables[element.VariableName.Value] = new Variable(element.VariableName.Value, type, value);
                    }
                    break;
                case SetVariableStatement set:
                    // Only plain assignment is taken; SQL Server also accepts compound assignments
                    // such as SET @n += 1, which are refused here with error 102.
                    if (set.Expression == null || set.AssignmentKind != AssignmentKind.Equals)
                        throw new SqlServerException(102, "The SQL Server replacement supports SET @variable = expression only.");
                    var target = Find(variables, set.Variable.Name);
                    target.Value = Scalar(set.Expression, target.Type, variables, names);
                    break;
                case IfStatement ifStatement:
                    if (Condition(ifStatement.Predicate, variables, names))
                        Run(ifStatement.ThenStatement, variables, names, outputs);
                    else if (ifStatement.ElseStatement != null)
                        Run(ifStatement.ElseStatement, variables, names, outputs);
                    break;
                case WhileStatement whileStatement:
                    _loopGuard = 0;
                    while (Condition(whileStatement.Predicate, variables, names))
                    {
                        // The cap of 100000 passes exists only here: SQL Server lets a WHILE loop
                        // run for as long as its condition holds.
                        if (++_loopGuard > 100000)
                            throw new SqlServerException(50000, "WHILE loop ran 100000 times without ending.");
                        Run(whileStatement.Statement, variables, names, outputs);
                    }
                    break;
                case BeginEndBlockStatement block:
                    foreach (var inner in block.StatementList.Statements)
                        Run(inner, variables, names, outputs);
                    break;
                case ExecuteStatement execute:
                    Execute(execute.ExecuteSpecification, variables, names);
                    break;
                case SelectStatement select:
                    Select(select, variables, names, outputs);
                    break;
                case InsertStatement insert:
                    NonQuery(t => t.Insert(insert.InsertSpecification), TdsTokenWriter.CommandInsert, variables, names, outputs);
                    break;
                case UpdateStatement update:
                    NonQuery(t => t.Update(update.UpdateSpecification), TdsTokenWriter.CommandUpdate, variables, names, outputs);
                    break;
                case DeleteStatement delete:
                    NonQuery(t => t.Delete(delete.DeleteSpecification), TdsTokenWriter.CommandDelete, variables, names, outputs);
                    break;
                case BeginTransactionStatement _:
                    BeginTransaction();
                    break;
                case CommitTransactionStatement _:
                    Commit();
                    break;
                case RollbackTransactionStatement rollback:
                    // A named ROLLBACK always goes to a savepoint here, and the name given to
                    // BEGIN TRANSACTION is dropped; SQL Server also accepts that transaction name
                    // and then rolls back the whole transaction.
                    if (rollback.Name != null)
                        RollbackToSavepoint(rollback.Name.Value?.ToString() ?? "");
                    else
                        Rollback();
                    break;
                case SaveTransactionStatement save:
                    Savepoint(save.Name.Value?.ToString() ?? "");
                    break;
                // SET options such as NOCOUNT or ANSI_NULLS are accepted and ignored here, while
                // SQL Server applies them to the session, so row counts are still reported and
                // NULL comparisons keep their default behaviour.
                case PredicateSetStatement _:
                    break;
                default:
                    throw new SqlServerException(102, "The SQL Server replacement does not support the statement " + statement.GetType().Name);
            }
        }

        private void Select(SelectStatement select, Dictionary<string, Variable> variables, Dictionary<string, string> names, IList<QueryOutput> outputs)
        {
            var spec = select.QueryExpression as QuerySpecification;
            if (spec != null && spec.SelectElements.All(e => e is SelectSetVariable))
            {
                // SELECT @a = x, @b = y FROM ...: the variables take the values of the last row.
                var targets = spec.SelectElements.Cast<SelectSetVariable>().ToList();
                var translator = new PgTranslator(_catalog, variables, _xmlDocuments, names);
                foreach (var target in targets)
                    spec.SelectElements[spec.SelectElements.IndexOf(target)] = new SelectScalarExpression { Expression = target.Expression };
                var result = Query(translator.Select(select.QueryExpression), translator.Parameters);
                if (result.Rows.Count > 0)
                {
                    var last = result.Rows[result.Rows.Count - 1];
                    for (var i = 0; i < targets.Count; i++)
                    {
                        var variable = Find(variables, targets[i].Variable.Name);
                        variable.Value = variable.Type.Convert(last[i]);
                    }
                }
                return;
            }

            if (spec != null && spec.FromClause == null && spec.WhereClause == null && spec.SelectElements.All(IsLocal))
            {
                // SELECT @NEW_ID: answered from the variables, with their declared types.
                var local = new QueryOutput { Columns = new List<ResultColumn>(), Command = TdsTokenWriter.CommandSelect, RowCount = 1 };
                var row = new List<object>();
                foreach (SelectScalarExpression element in spec.SelectElements)
                {
                    var value = Local(element.Expression, variables, out var type);
                    local.Columns.Add(new ResultColumn(element.ColumnName?.Value ?? "", type ?? SqlType.NVarCharMax));
                    row.Add(value);
                }
                local.Rows.Add(row.ToArray());
                outputs.Add(local);
                return;
            }

            var queryTranslator = new PgTranslator(_catalog, variables, _xmlDocuments, names);
            var sql = queryTranslator.Select(select.QueryExpression);
            var output = Query(sql, queryTranslator.Parameters);
            var resultNames = queryTranslator.ResultNames;
            if (resultNames != null && resultNames.Count == output.Columns.Count)
                for (var i = 0; i < resultNames.Count; i++)
                    if (resultNames[i] != null)
                        output.Columns[i] = new ResultColumn(resultNames[i], output.Columns[i].Type);
            outputs.Add(output);
        }

        private void NonQuery(Func<PgTranslator, string> translate, ushort command, Dictionary<string, Variable> variables, Dictionary<string, string> names, IList<QueryOutput> outputs)
        {
            var translator = new PgTranslator(_catalog, variables, _xmlDocuments, names);
            var sql = translate(translator);
            using (var pgCommand = Command(sql, translator.Parameters))
                outputs.Add(new QueryOutput { Command = command, RowCount = pgCommand.ExecuteNonQuery() });
        }

        /// <summary>
        /// EXEC [@result =] procedure args: the XML procedures are kept here, the DMS database's
        /// procedures are PostgreSQL functions in the schema of the same name.
        /// </summary>
        private void Execute(ExecuteSpecification execute, Dictionary<string, Variable> variables, Dictionary<string, string> names)
        {
            var procedure = execute.ExecutableEntity as ExecutableProcedureReference;
            var name = procedure?.ProcedureReference?.ProcedureReference?.Name;
            if (name == null)
                throw new SqlServerException(102, "The SQL Server replacement supports EXEC of a named procedure only.");
            var baseName = name.BaseIdentifier.Value;
            var parameters = procedure.Parameters;

            if (baseName.Equals("sp_xml_preparedocument", StringComparison.OrdinalIgnoreCase))
            {
                var text = Convert.ToString(Scalar(parameters[1].ParameterValue, SqlType.NVarCharMax, variables, names), CultureInfo.InvariantCulture);
                var document = new XmlDocument();
                try
                {
                    document.LoadXml(text);
                }
                catch (XmlException exception)
                {
                    throw new SqlServerException(6602, "The error description is '" + exception.Message + "'.");
                }
                var handle = _nextXmlHandle++;
                _xmlDocuments[handle] = document.DocumentElement.OuterXml;
                Find(variables, ((VariableReference)parameters[0].ParameterValue).Name).Value = handle;
                SetReturn(execute, 0, variables);
                return;
            }
            if (baseName.Equals("sp_xml_removedocument", StringComparison.OrdinalIgnoreCase))
            {
                var handle = Scalar(parameters[0].ParameterValue, SqlType.Int, variables, names);
                if (handle == null || !_xmlDocuments.Remove((int)handle))
                    throw new SqlServerException(6600, "The XML document handle is invalid.");
                SetReturn(execute, 0, variables);
                return;
            }

            var schema = (name.SchemaIdentifier?.Value ?? "dbo").ToLowerInvariant();
            var translator = new PgTranslator(_catalog, variables, _xmlDocuments, names);
            // Arguments are passed by position only, and values are never copied back to the
            // caller's variables. SQL Server binds @name = value arguments by name and writes
            // OUTPUT arguments back into the variables.
            var arguments = parameters.Select(p => translator.Expression(p.ParameterValue)).ToList();
            var sql = "SELECT \"" + schema + "\".\"" + baseName.ToLowerInvariant() + "\"(" + string.Join(", ", arguments) + ")";
            object result;
            using (var command = Command(sql, translator.Parameters))
                result = command.ExecuteScalar();
            SetReturn(execute, result is DBNull || result == null ? 0 : Convert.ToInt32(result, CultureInfo.InvariantCulture), variables);
        }

        private static void SetReturn(ExecuteSpecification execute, int value, Dictionary<string, Variable> variables)
        {
            if (execute.Variable != null)
            {
                var variable = Find(variables, execute.Variable.Name);
                variable.Value = variable.Type.Convert(value);
            }
        }

        #endregion

        #region values

        private object Scalar(ScalarExpression expression, SqlType type, Dictionary<string, Variable> variables, Dictionary<string, string> names)
        {
            if (IsLocalExpression(expression))
                return type.Convert(Local(expression, variables, out _));
            var translator = new PgTranslator(_catalog, variables, _xmlDocuments, names);
            var sql = translator.ScalarSelect(expression);
            using (var command = Command(sql, translator.Parameters))
                return type.Convert(command.ExecuteScalar());
        }

        private bool Condition(BooleanExpression predicate, Dictionary<string, Variable> variables, Dictionary<string, string> names)
        {
            bool? local;
            if (TryLocalCondition(predicate, variables, out local))
                return local == true;
            var translator = new PgTranslator(_catalog, variables, _xmlDocuments, names);
            var sql = translator.PredicateSelect(predicate);
            using (var command = Command(sql, translator.Parameters))
                return Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture) == 1;
        }

        /// <summary>IS NULL and comparisons of variables and literals, with SQL's three-valued logic.</summary>
        private static bool TryLocalCondition(BooleanExpression predicate, Dictionary<string, Variable> variables, out bool? result)
        {
            result = null;
            switch (predicate)
            {
                case BooleanParenthesisExpression parenthesis:
                    return TryLocalCondition(parenthesis.Expression, variables, out result);
                case BooleanNotExpression not:
                    if (!TryLocalCondition(not.Expression, variables, out result))
                        return false;
                    result = result.HasValue ? !result : null;
                    return true;
                case BooleanIsNullExpression isNull when IsLocalExpression(isNull.Expression):
                    var value = Local(isNull.Expression, variables, out _);
                    result = (value == null) != isNull.IsNot;
                    return true;
                case BooleanComparisonExpression comparison when IsLocalExpression(comparison.FirstExpression) && IsLocalExpression(comparison.SecondExpression):
                    var left = Local(comparison.FirstExpression, variables, out var leftType);
                    var right = Local(comparison.SecondExpression, variables, out var rightType);
                    if (left == null || right == null)
                        return true;
                    int order;
                    if ((leftType != null && leftType.IsNumeric) || (rightType != null && rightType.IsNumeric))
                        order = Convert.ToDecimal(new SqlType(SqlTypeKind.Decimal).Convert(left) ?? 0m).CompareTo(Convert.ToDecimal(new SqlType(SqlTypeKind.Decimal).Convert(right)));
                    else
                        order = string.Compare(SqlType.ToText(left).TrimEnd(), SqlType.ToText(right).TrimEnd(), StringComparison.OrdinalIgnoreCase);
                    switch (comparison.ComparisonType)
                    {
                        case BooleanComparisonType.Equals: result = order == 0; break;
                        case BooleanComparisonType.NotEqualToBrackets:
                        case BooleanComparisonType.NotEqualToExclamation: result = order != 0; break;
                        case BooleanComparisonType.GreaterThan: result = order > 0; break;
                        case BooleanComparisonType.LessThan: result = order < 0; break;
                        case BooleanComparisonType.GreaterThanOrEqualTo:
                        case BooleanComparisonType.NotLessThan: result = order >= 0; break;
                        default: result = order <= 0; break;
                    }
                    return true;
                case BooleanBinaryExpression binary:
                    bool? first, second;
                    if (!TryLocalCondition(binary.FirstExpression, variables, out first) || !TryLocalCondition(binary.SecondExpression, variables, out second))
                        return false;
                    if (binary.BinaryExpressionType == BooleanBinaryExpressionType.And)
                        result = first == false || second == false ? false : first == true && second == true ? true : (bool?)null;
                    else
                        result = first == true || second == true ? true : first == false && second == false ? false : (bool?)null;
                    return true;
                default:
                    return false;
            }
        }

        private static bool IsLocal(SelectElement element)
        {
            return element is SelectScalarExpression scalar && IsLocalExpression(scalar.Expression);
        }

        private static bool IsLocalExpression(ScalarExpression expression)
        {
            switch (expression)
            {
                case VariableReference _:
                case IntegerLiteral _:
                case StringLiteral _:
                case NullLiteral _:
                case NumericLiteral _:
                    return true;
                case ParenthesisExpression parenthesis:
                    return IsLocalExpression(parenthesis.Expression);
                case UnaryExpression unary:
                    return unary.UnaryExpressionType == UnaryExpressionType.Negative && (unary.Expression is IntegerLiteral || unary.Expression is NumericLiteral);
                default:
                    return false;
            }
        }

        private static object Local(ScalarExpression expression, Dictionary<string, Variable> variables, out SqlType type)
        {
            switch (expression)
            {
                case VariableReference variable:
                    var found = Find(variables, variable.Name);
                    type = found.Type;
                    return found.Value;
                case IntegerLiteral integer:
                    type = SqlType.Int;
                    // int.Parse throws an OverflowException for a literal above the int range,
                    // such as 3000000000; SQL Server instead types such a constant as numeric.
                    return int.Parse(integer.Value, CultureInfo.InvariantCulture);
                case NumericLiteral numeric:
                    // Every decimal literal gets decimal(38,10) here. SQL Server types it from its
                    // own digits, so 1.5 is numeric(2,1) there.
                    type = new SqlType(SqlTypeKind.Decimal, 17, 38, 10);
                    return decimal.Parse(numeric.Value, CultureInfo.InvariantCulture);
                case StringLiteral text:
                    type = new SqlType(SqlTypeKind.String, Math.Max(1, text.Value.Length));
                    return text.Value;
                case ParenthesisExpression parenthesis:
                    return Local(parenthesis.Expression, variables, out type);
                case UnaryExpression unary:
                    var inner = Local(unary.Expression, variables, out type);
                    return inner is int number ? -number : -(decimal)inner;
                default:
                    type = null;
                    return null;
            }
        }

        private static Variable Find(Dictionary<string, Variable> variables, string name)
        {
            Variable variable;
            if (!variables.TryGetValue(name, out variable))
                throw new SqlServerException(137, string.Format("Must declare the scalar variable \"{0}\".", name));
            return variable;
        }

        #endregion

        #region PostgreSQL

        private NpgsqlCommand Command(string sql, IList<string> parameters)
        {
            if (Trace)
                Console.WriteLine("PostgreSQL: " + sql + (parameters.Count > 0 ? "  [" + string.Join(", ", parameters) + "]" : ""));
            var command = new NpgsqlCommand(sql, _connection, _transaction);
            foreach (var value in parameters)
                command.Parameters.Add(new NpgsqlParameter { Value = value, NpgsqlDbType = NpgsqlDbType.Unknown });
            return command;
        }

        private QueryOutput Query(string sql, IList<string> parameters)
        {
            var output = new QueryOutput { Columns = new List<ResultColumn>(), Command = TdsTokenWriter.CommandSelect };
            using (var command = Command(sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    output.Columns.Add(new ResultColumn(name == "?column?" ? "" : name, SqlType.FromPostgres(reader.GetDataTypeName(i), reader.GetFieldType(i))));
                }
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (var i = 0; i < row.Length; i++)
                    {
                        var value = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        row[i] = output.Columns[i].Type.Kind == SqlTypeKind.String && value != null && !(value is string) ? SqlType.ToText(value) : value;
                    }
                    output.Rows.Add(row);
                }
            }
            output.RowCount = output.Rows.Count;
            // Strings that all fit go out as nvarchar(4000), others as nvarchar(max).
            for (var i = 0; i < output.Columns.Count; i++)
            {
                var type = output.Columns[i].Type;
                // The reported type follows the data rather than the column's declaration: strings
                // that all fit within 4000 characters go out as nvarchar(4000). SQL Server reports
                // the declared length of the column.
                if (type.Kind == SqlTypeKind.String && output.Rows.All(r => r[i] == null || ((string)r[i]).Length <= 4000))
                    output.Columns[i].Type = new SqlType(SqlTypeKind.String, 4000);
                // The scale is the largest scale among the returned values, so a column holding
                // 1.50 and 2.125 is reported as decimal(38,3). SQL Server reports the column's
                // declared precision and scale, whatever the rows hold.
                if (type.Kind == SqlTypeKind.Decimal)
                    output.Columns[i].Type = new SqlType(SqlTypeKind.Decimal, 17, 38, (byte)output.Rows.Select(r => r[i] == null ? 0 : (decimal.GetBits((decimal)r[i])[3] >> 16) & 0xFF).DefaultIfEmpty(0).Max());
            }
            return output;
        }

        #endregion
    }
}
