/*
 * Stand-in for SQL Server (part of the SQL Server replacement): writes one parsed T-SQL statement
 * (SELECT, INSERT, UPDATE, DELETE or an expression of the procedural statements) as PostgreSQL.
 * It covers the forms the DMS code uses: bracket names and the dbo / TORDEREL schemas with names
 * matched case-insensitively against the catalog, TOP, DISTINCT, joins, subqueries, GROUP BY and
 * HAVING, ISNULL, N'...', + on strings, GETDATE, NEWID, LEN, LTRIM, REPLACE, PATINDEX, CHAR, COUNT,
 * LIKE with [..] classes, WITH (NOLOCK), OBJECT_ID, UPDATE ... FROM ... JOIN and OPENXML ... WITH.
 * Variables go to PostgreSQL as untyped text parameters ($1, $2, ...), so that PostgreSQL takes
 * their type from where they stand, as SQL Server converts implicitly; NULL values are written as
 * NULL. A string literal that meets a number is converted as SQL Server converts it ('' is 0).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace Torderel.SqlServerReplacement
{
    /// <summary>
    /// Turns one ScriptDom statement tree into PostgreSQL text by recursive descent. Each statement
    /// entry point first walks its tree to record table aliases, which ColumnType uses to find a
    /// qualified column's type in the catalog. It then writes clauses, expressions and predicates
    /// through shared helpers. InferType decides between || and + and whether a string literal
    /// beside a number is converted. Each non-null variable value met is appended to Parameters and
    /// its $n is placed in the text, so Parameters is complete only after the writing call returns.
    /// New name spellings are added to the names dictionary passed in.
    /// </summary>
    public sealed class PgTranslator
    {
        private readonly Catalog _catalog;
        private readonly IDictionary<string, Variable> _variables;
        private readonly IDictionary<int, string> _xmlDocuments;
        private readonly IDictionary<string, string> _names;
        private readonly Dictionary<string, string> _aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public PgTranslator(Catalog catalog, IDictionary<string, Variable> variables, IDictionary<int, string> xmlDocuments, IDictionary<string, string> names)
        {
            _catalog = catalog;
            _variables = variables;
            _xmlDocuments = xmlDocuments;
            _names = names;
        }

        /// <summary>Text values of $1, $2, ... in order.</summary>
        public List<string> Parameters { get; } = new List<string>();

        #region statements

        public string Select(QueryExpression query)
        {
            CollectAliases(query);
            var spec = query as QuerySpecification;
            if (spec != null && spec.SelectElements.All(e => e is SelectScalarExpression))
                ResultNames = spec.SelectElements.Cast<SelectScalarExpression>()
                    .Select(e => e.ColumnName == null && !(e.Expression is ColumnReferenceExpression) ? "" : null).ToList();
            return Query(query);
        }

        /// <summary>
        /// After Select: per result column "" where SQL Server gives the column no name (an
        /// expression without alias), null where PostgreSQL's name stands; null when not known.
        /// </summary>
        public List<string> ResultNames { get; private set; }

        public string Insert(InsertSpecification insert)
        {
            CollectAliases(insert);
            var sb = new StringBuilder("INSERT INTO ").Append(TableReference(insert.Target));
            if (insert.Columns.Count > 0)
                sb.Append(" (").Append(string.Join(", ", insert.Columns.Select(c => Quote(Name(c.MultiPartIdentifier.Identifiers.Last().Value))))).Append(")");
            switch (insert.InsertSource)
            {
                case ValuesInsertSource values:
                    if (values.IsDefaultValues)
                        sb.Append(" DEFAULT VALUES");
                    else
                        sb.Append(" VALUES ").Append(string.Join(", ", values.RowValues.Select(r => "(" + string.Join(", ", r.ColumnValues.Select(Expression)) + ")")));
                    break;
                case SelectInsertSource select:
                    sb.Append(" ").Append(Query(select.Select));
                    break;
                default:
                    throw Unsupported(insert.InsertSource);
            }
            return sb.ToString();
        }

        public string Update(UpdateSpecification update)
        {
            CollectAliases(update);
            var target = update.Target as NamedTableReference ?? throw Unsupported(update.Target);
            var targetName = target.SchemaObject.BaseIdentifier.Value;
            var sb = new StringBuilder("UPDATE ");
            string selfJoin = null;
            if (update.FromClause != null)
            {
                // T-SQL names the updated table once more in FROM (often under an alias); PostgreSQL
                // gets the target under its own alias and the FROM row is tied to it by ctid.
                var inFrom = FindTable(update.FromClause.TableReferences, targetName, target.Alias == null);
                if (inFrom != null)
                {
                    sb.Append(TableName(inFrom.SchemaObject)).Append(" AS \"__target\"");
                    selfJoin = "\"__target\".ctid = " + Quote(inFrom.Alias != null ? Name(inFrom.Alias.Value) : TableOnlyName(inFrom.SchemaObject)) + ".ctid";
                }
            }
            if (selfJoin == null)
                sb.Append(TableReference(update.Target));
            sb.Append(" SET ");
            sb.Append(string.Join(", ", update.SetClauses.Select(SetClause)));
            if (update.FromClause != null)
                sb.Append(" FROM ").Append(string.Join(", ", update.FromClause.TableReferences.Select(TableReference)));
            var where = update.WhereClause?.SearchCondition != null ? Predicate(update.WhereClause.SearchCondition) : null;
            if (selfJoin != null)
                where = where == null ? selfJoin : selfJoin + " AND (" + where + ")";
            if (where != null)
                sb.Append(" WHERE ").Append(where);
            return sb.ToString();
        }

        public string Delete(DeleteSpecification delete)
        {
            CollectAliases(delete);
            // A DELETE with its own FROM clause is refused here, while SQL Server accepts DELETE
            // ... FROM with joins.
            if (delete.FromClause != null)
                throw Unsupported(delete.FromClause);
            var sb = new StringBuilder("DELETE FROM ").Append(TableReference(delete.Target));
            if (delete.WhereClause?.SearchCondition != null)
                sb.Append(" WHERE ").Append(Predicate(delete.WhereClause.SearchCondition));
            return sb.ToString();
        }

        /// <summary>A scalar expression as a one-row SELECT, for SET and for procedure arguments.</summary>
        public string ScalarSelect(ScalarExpression expression)
        {
            CollectAliases(expression);
            return "SELECT " + Expression(expression);
        }

        public string PredicateSelect(BooleanExpression predicate)
        {
            CollectAliases(predicate);
            return "SELECT CASE WHEN " + Predicate(predicate) + " THEN 1 ELSE 0 END";
        }

        #endregion

        #region queries and tables

        private string Query(QueryExpression query)
        {
            string result;
            switch (query)
            {
                case QuerySpecification spec:
                    result = QuerySpecification(spec);
                    break;
                case QueryParenthesisExpression parenthesis:
                    result = "(" + Query(parenthesis.QueryExpression) + ")";
                    break;
                case BinaryQueryExpression binary:
                    var op = binary.BinaryQueryExpressionType == BinaryQueryExpressionType.Union ? "UNION"
                        : binary.BinaryQueryExpressionType == BinaryQueryExpressionType.Except ? "EXCEPT" : "INTERSECT";
                    result = Query(binary.FirstQueryExpression) + " " + op + (binary.All ? " ALL " : " ") + Query(binary.SecondQueryExpression);
                    break;
                default:
                    throw Unsupported(query);
            }
            if (!(query is QuerySpecification) && query.OrderByClause != null)
                result += OrderBy(query.OrderByClause);
            return result;
        }

        private string QuerySpecification(QuerySpecification spec)
        {
            var sb = new StringBuilder("SELECT ");
            if (spec.UniqueRowFilter == UniqueRowFilter.Distinct)
                sb.Append("DISTINCT ");
            sb.Append(string.Join(", ", spec.SelectElements.Select(SelectElement)));
            if (spec.FromClause != null)
                sb.Append(" FROM ").Append(string.Join(", ", spec.FromClause.TableReferences.Select(TableReference)));
            if (spec.WhereClause?.SearchCondition != null)
                sb.Append(" WHERE ").Append(Predicate(spec.WhereClause.SearchCondition));
            if (spec.GroupByClause != null)
                sb.Append(" GROUP BY ").Append(string.Join(", ", spec.GroupByClause.GroupingSpecifications.Select(g =>
                    g is ExpressionGroupingSpecification e ? Expression(e.Expression) : throw Unsupported(g))));
            if (spec.HavingClause != null)
                sb.Append(" HAVING ").Append(Predicate(spec.HavingClause.SearchCondition));
            if (spec.OrderByClause != null)
                sb.Append(OrderBy(spec.OrderByClause));
            if (spec.TopRowFilter != null)
            {
                // TOP ... PERCENT and TOP ... WITH TIES are refused here, though SQL Server runs
                // both.
                if (spec.TopRowFilter.Percent || spec.TopRowFilter.WithTies)
                    throw Unsupported(spec.TopRowFilter);
                sb.Append(" LIMIT ").Append(Expression(spec.TopRowFilter.Expression));
            }
            return sb.ToString();
        }

        /// <summary>The ORDER BY clause; SQL Server sorts NULL below every value, PostgreSQL above.</summary>
        private string OrderBy(OrderByClause orderBy)
        {
            return " ORDER BY " + string.Join(", ", orderBy.OrderByElements.Select(o =>
                Expression(o.Expression) + (o.SortOrder == SortOrder.Descending ? " DESC NULLS LAST" : (o.SortOrder == SortOrder.Ascending ? " ASC" : "") + " NULLS FIRST")));
        }

        private string SelectElement(SelectElement element)
        {
            switch (element)
            {
                case SelectStarExpression star:
                    return star.Qualifier == null ? "*" : Quote(Name(star.Qualifier.Identifiers.Last().Value)) + ".*";
                case SelectScalarExpression scalar:
                    var text = Expression(scalar.Expression);
                    var alias = scalar.ColumnName?.Value ?? scalar.ColumnName?.Identifier?.Value;
                    return alias != null ? text + " AS " + Quote(Name(alias)) : text;
                default:
                    throw Unsupported(element);
            }
        }

        private string TableReference(TableReference table)
        {
            switch (table)
            {
                case NamedTableReference named:
                    return TableName(named.SchemaObject) + (named.Alias != null ? " AS " + Quote(Name(named.Alias.Value)) : "");
                case QualifiedJoin join:
                    var kind = join.QualifiedJoinType == QualifiedJoinType.Inner ? "INNER JOIN"
                        : join.QualifiedJoinType == QualifiedJoinType.LeftOuter ? "LEFT OUTER JOIN"
                        : join.QualifiedJoinType == QualifiedJoinType.RightOuter ? "RIGHT OUTER JOIN" : "FULL OUTER JOIN";
                    return TableReference(join.FirstTableReference) + " " + kind + " " + TableReference(join.SecondTableReference)
                        + " ON " + Predicate(join.SearchCondition);
                // Only CROSS JOIN is matched among unqualified joins, so CROSS APPLY and OUTER
                // APPLY, which SQL Server has, fall through to the refusal.
                case UnqualifiedJoin cross when cross.UnqualifiedJoinType == UnqualifiedJoinType.CrossJoin:
                    return TableReference(cross.FirstTableReference) + " CROSS JOIN " + TableReference(cross.SecondTableReference);
                case JoinParenthesisTableReference parenthesis:
                    return "(" + TableReference(parenthesis.Join) + ")";
                case QueryDerivedTable derived:
                    return "(" + Query(derived.QueryExpression) + ") AS " + Quote(Name(derived.Alias.Value));
                case OpenXmlTableReference openXml:
                    return OpenXml(openXml);
                default:
                    throw Unsupported(table);
            }
        }

        /// <summary>
        /// OPENXML(@hdoc, 'rows', flags) WITH (col type, ...): the prepared document goes in as a
        /// parameter, XMLTABLE reads each column as text (from the element of that name when flag 2
        /// is set, else from the attribute), and the text is cast to the declared type, an empty
        /// text of a non-string column counting as NULL.
        /// </summary>
        private string OpenXml(OpenXmlTableReference openXml)
        {
            var handle = Evaluate(openXml.Variable);
            string document;
            if (handle == null || !_xmlDocuments.TryGetValue(Convert.ToInt32(handle, CultureInfo.InvariantCulture), out document))
                throw new SqlServerException(6600, "The XML document handle is invalid.");
            var rows = Literal(openXml.RowPattern);
            if (!rows.StartsWith("/"))
                rows = "/" + rows;
            var flags = openXml.Flags == null ? 0 : Convert.ToInt32(Evaluate(openXml.Flags), CultureInfo.InvariantCulture);
            var elementCentric = (flags & 2) != 0;
            var outer = new List<string>();
            var columns = new List<string>();
            var i = 0;
            foreach (var item in openXml.SchemaDeclarationItems)
            {
                var name = item.ColumnDefinition.ColumnIdentifier.Value;
                var type = DataType(item.ColumnDefinition.DataType);
                var path = item.Mapping != null ? Literal(item.Mapping) : elementCentric ? name : "@" + name;
                var inner = "c" + i++;
                columns.Add(inner + " text PATH " + StringLiteral(path));
                var value = type.IsString ? "x." + inner : "NULLIF(x." + inner + ", '')";
                outer.Add("CAST(" + value + " AS " + type.PostgresName + ") AS " + Quote(Name(name)));
            }
            var alias = openXml.Alias != null ? Quote(Name(openXml.Alias.Value)) : "\"openxml\"";
            return "(SELECT " + string.Join(", ", outer) + " FROM XMLTABLE(" + StringLiteral(rows) + " PASSING CAST(" + Parameter(document)
                + " AS xml) COLUMNS " + string.Join(", ", columns) + ") AS x) AS " + alias;
        }

        private string TableName(SchemaObjectName name)
        {
            var schema = name.SchemaIdentifier?.Value;
            var table = name.BaseIdentifier.Value;
            var actual = _catalog.FindTable(schema, table);
            if (actual != null)
                return Quote(actual.Schema) + "." + Quote(actual.Name);
            return (schema != null ? Quote(schema.ToLowerInvariant()) + "." : "") + Quote(Name(table));
        }

        private string TableOnlyName(SchemaObjectName name)
        {
            var actual = _catalog.FindTable(name.SchemaIdentifier?.Value, name.BaseIdentifier.Value);
            return actual != null ? actual.Name : Name(name.BaseIdentifier.Value);
        }

        private static NamedTableReference FindTable(IEnumerable<TableReference> tables, string name, bool matchAlias)
        {
            foreach (var table in tables)
            {
                switch (table)
                {
                    case NamedTableReference named:
                        if (string.Equals(named.SchemaObject.BaseIdentifier.Value, name, StringComparison.OrdinalIgnoreCase)
                            || (matchAlias && named.Alias != null && string.Equals(named.Alias.Value, name, StringComparison.OrdinalIgnoreCase)))
                            return named;
                        break;
                    case JoinTableReference join:
                        var found = FindTable(new[] { join.FirstTableReference, join.SecondTableReference }, name, matchAlias);
                        if (found != null)
                            return found;
                        break;
                }
            }
            return null;
        }

        private string SetClause(SetClause clause)
        {
            var assignment = clause as AssignmentSetClause;
            if (assignment == null || assignment.Column == null || assignment.AssignmentKind != AssignmentKind.Equals)
                throw Unsupported(clause);
            var column = assignment.Column.MultiPartIdentifier.Identifiers.Last().Value;
            return Quote(Name(column)) + " = " + Converted(assignment.NewValue, ColumnType(assignment.Column));
        }

        #endregion

        #region expressions

        public string Expression(ScalarExpression expression)
        {
            switch (expression)
            {
                case ColumnReferenceExpression column:
                    return Column(column);
                case VariableReference variable:
                    return Parameter(Evaluate(variable));
                case StringLiteral text:
                    return StringLiteral(text.Value);
                case IntegerLiteral integer:
                    return integer.Value;
                case NumericLiteral numeric:
                    return numeric.Value;
                case RealLiteral real:
                    return real.Value;
                case MoneyLiteral money:
                    return money.Value;
                case NullLiteral _:
                    return "NULL";
                case BinaryLiteral binary:
                    return "'\\x" + binary.Value.Substring(2) + "'::bytea";
                case ParenthesisExpression parenthesis:
                    return "(" + Expression(parenthesis.Expression) + ")";
                case UnaryExpression unary:
                    var sign = unary.UnaryExpressionType == UnaryExpressionType.Negative ? "-" : unary.UnaryExpressionType == UnaryExpressionType.Positive ? "+" : "~";
                    return sign + Expression(unary.Expression);
                case BinaryExpression binary:
                    return BinaryExpression(binary);
                case ScalarSubquery subquery when subquery.QueryExpression is QuerySpecification { FromClause: { TableReferences: { Count: 1 } from } }
                                                  && from[0] is NamedTableReference { SchemaObject: { BaseIdentifier: { Value: var view } } }
                                                  && view.Equals("v_dms_GetNewGUID", StringComparison.OrdinalIgnoreCase):
                    // SQL Server reads the GUID view anew for each row; PostgreSQL would run the
                    // uncorrelated subquery once for all rows, so it becomes NEWID() itself.
                    return "upper(CAST(gen_random_uuid() AS text))";
                case ScalarSubquery subquery:
                    return "(" + Query(subquery.QueryExpression) + ")";
                case FunctionCall call:
                    return FunctionCall(call);
                case LeftFunctionCall left:
                    return "left(" + string.Join(", ", left.Parameters.Select(Expression)) + ")";
                case RightFunctionCall right:
                    return "right(" + string.Join(", ", right.Parameters.Select(Expression)) + ")";
                case CoalesceExpression coalesce:
                    return "COALESCE(" + string.Join(", ", coalesce.Expressions.Select(Expression)) + ")";
                case NullIfExpression nullIf:
                    return "NULLIF(" + Expression(nullIf.FirstExpression) + ", " + Expression(nullIf.SecondExpression) + ")";
                case CastCall cast:
                    return "CAST(" + Expression(cast.Parameter) + " AS " + DataType(cast.DataType).PostgresName + ")";
                case ConvertCall convert:
                    return "CAST(" + Expression(convert.Parameter) + " AS " + DataType(convert.DataType).PostgresName + ")";
                case ParameterlessCall parameterless:
                    if (parameterless.ParameterlessCallType == ParameterlessCallType.CurrentTimestamp)
                        return "CAST(clock_timestamp() AS timestamp(3))";
                    // Every other parameterless call, such as SESSION_USER, SYSTEM_USER or USER,
                    // gives PostgreSQL's current_user, the role name, not a SQL Server login or
                    // user name.
                    return "current_user";
                case SearchedCaseExpression searched:
                    return "CASE" + string.Concat(searched.WhenClauses.Select(w => " WHEN " + Predicate(w.WhenExpression) + " THEN " + Expression(w.ThenExpression)))
                        + (searched.ElseExpression != null ? " ELSE " + Expression(searched.ElseExpression) : "") + " END";
                case SimpleCaseExpression simple:
                    return "CASE " + Expression(simple.InputExpression) + string.Concat(simple.WhenClauses.Select(w => " WHEN " + Expression(w.WhenExpression) + " THEN " + Expression(w.ThenExpression)))
                        + (simple.ElseExpression != null ? " ELSE " + Expression(simple.ElseExpression) : "") + " END";
                default:
                    throw Unsupported(expression);
            }
        }

        private string Column(ColumnReferenceExpression column)
        {
            if (column.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Wildcard)
                return column.MultiPartIdentifier == null ? "*" : Quote(Name(column.MultiPartIdentifier.Identifiers.Last().Value)) + ".*";
            var parts = column.MultiPartIdentifier.Identifiers;
            var name = Quote(Name(parts[parts.Count - 1].Value));
            return parts.Count > 1 ? Quote(Name(parts[parts.Count - 2].Value)) + "." + name : name;
        }

        private string BinaryExpression(BinaryExpression binary)
        {
            string op;
            switch (binary.BinaryExpressionType)
            {
                case BinaryExpressionType.Add:
                    var left = InferType(binary.FirstExpression);
                    var right = InferType(binary.SecondExpression);
                    op = (left != null && left.IsString && (right == null || right.IsString)) || (right != null && right.IsString && left == null) ? "||" : "+";
                    break;
                case BinaryExpressionType.Subtract: op = "-"; break;
                case BinaryExpressionType.Multiply: op = "*"; break;
                case BinaryExpressionType.Divide: op = "/"; break;
                case BinaryExpressionType.Modulo: op = "%"; break;
                case BinaryExpressionType.BitwiseAnd: op = "&"; break;
                case BinaryExpressionType.BitwiseOr: op = "|"; break;
                // The exclusive-or operator ^, which SQL Server has, lands here and is refused.
                default: throw Unsupported(binary);
            }
            return Expression(binary.FirstExpression) + " " + op + " " + Expression(binary.SecondExpression);
        }

        private string FunctionCall(FunctionCall call)
        {
            var name = call.FunctionName.Value;
            var args = call.Parameters;
            if (call.CallTarget != null)
            {
                // A schema-qualified call such as [TORDEREL].fn_dms_GenerateId(...) is one of the
                // DMS database's own functions.
                var target = call.CallTarget as MultiPartIdentifierCallTarget ?? throw Unsupported(call);
                var schema = target.MultiPartIdentifier.Identifiers.Last().Value.ToLowerInvariant();
                return Quote(schema) + "." + Quote(name.ToLowerInvariant()) + "(" + string.Join(", ", args.Select(Expression)) + ")";
            }
            switch (name.ToUpperInvariant())
            {
                case "ISNULL":
                    return "COALESCE(" + Expression(args[0]) + ", " + Converted(args[1], InferType(args[0])) + ")";
                case "GETDATE":
                case "SYSDATETIME":
                    return "CAST(clock_timestamp() AS timestamp(3))";
                case "NEWID":
                    // The value is text here, not a uniqueidentifier as SQL Server's NEWID
                    // returns.
                    return "upper(CAST(gen_random_uuid() AS text))";
                case "LEN":
                    return "length(rtrim(CAST(" + Expression(args[0]) + " AS text)))";
                case "DATALENGTH":
                    return "octet_length(" + Expression(args[0]) + ")";
                case "CHAR":
                case "NCHAR":
                    return "chr(" + (args[0] is BinaryLiteral binary ? int.Parse(binary.Value.Substring(2), NumberStyles.HexNumber).ToString(CultureInfo.InvariantCulture) : Expression(args[0])) + ")";
                case "PATINDEX":
                    return "\"tsql\".\"patindex\"(" + Expression(args[0]) + ", " + Expression(args[1]) + ")";
                case "CHARINDEX":
                    // A third argument, the start position, is ignored here, while SQL Server
                    // begins its search there.
                    return "strpos(" + Expression(args[1]) + ", " + Expression(args[0]) + ")";
                case "SUBSTRING":
                    return "substr(" + string.Join(", ", args.Select(Expression)) + ")";
                case "OBJECT_ID":
                    // A subquery, so that PostgreSQL looks the object up once, not once per row.
                    return "(SELECT \"tsql\".\"object_id\"(" + Expression(args[0]) + "))";
                case "CEILING":
                    return "ceil(" + Expression(args[0]) + ")";
                case "COUNT":
                    var counted = args.Count == 1 && args[0] is ColumnReferenceExpression star && star.ColumnType == Microsoft.SqlServer.TransactSql.ScriptDom.ColumnType.Wildcard ? "*" : string.Join(", ", args.Select(Expression));
                    return "CAST(count(" + (call.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + counted + ") AS integer)";
                case "LTRIM": case "RTRIM": case "UPPER": case "LOWER": case "REPLACE": case "ABS": case "ROUND": case "FLOOR":
                case "MAX": case "MIN": case "SUM": case "AVG": case "COALESCE":
                    return name.ToLowerInvariant() + "(" + (call.UniqueRowFilter == UniqueRowFilter.Distinct ? "DISTINCT " : "") + string.Join(", ", args.Select(Expression)) + ")";
                // Any built-in not listed above is refused with this error, even one SQL Server
                // provides, such as DATEADD.
                default:
                    throw new SqlServerException(195, "'" + name + "' is not a recognized built-in function name.");
            }
        }

        #endregion

        #region predicates

        public string Predicate(BooleanExpression predicate)
        {
            switch (predicate)
            {
                case BooleanBinaryExpression binary:
                    return Predicate(binary.FirstExpression) + (binary.BinaryExpressionType == BooleanBinaryExpressionType.And ? " AND " : " OR ") + Predicate(binary.SecondExpression);
                case BooleanParenthesisExpression parenthesis:
                    return "(" + Predicate(parenthesis.Expression) + ")";
                case BooleanNotExpression not:
                    return "NOT " + Predicate(not.Expression);
                case BooleanIsNullExpression isNull:
                    var operand = isNull.Expression is VariableReference ? "CAST(" + Expression(isNull.Expression) + " AS text)" : Expression(isNull.Expression);
                    return operand + (isNull.IsNot ? " IS NOT NULL" : " IS NULL");
                case BooleanComparisonExpression comparison:
                    return Comparison(comparison);
                case InPredicate inPredicate:
                    var type = InferType(inPredicate.Expression);
                    var list = inPredicate.Subquery != null ? Query(inPredicate.Subquery.QueryExpression) : string.Join(", ", inPredicate.Values.Select(v => Converted(v, type)));
                    return Expression(inPredicate.Expression) + (inPredicate.NotDefined ? " NOT IN (" : " IN (") + list + ")";
                case LikePredicate like:
                    return Like(like);
                case BooleanTernaryExpression between:
                    var betweenType = InferType(between.FirstExpression);
                    return Expression(between.FirstExpression) + (between.TernaryExpressionType == BooleanTernaryExpressionType.NotBetween ? " NOT BETWEEN " : " BETWEEN ")
                        + Converted(between.SecondExpression, betweenType) + " AND " + Converted(between.ThirdExpression, betweenType);
                case ExistsPredicate exists:
                    return "EXISTS (" + Query(exists.Subquery.QueryExpression) + ")";
                default:
                    throw Unsupported(predicate);
            }
        }

        private string Comparison(BooleanComparisonExpression comparison)
        {
            string op;
            switch (comparison.ComparisonType)
            {
                case BooleanComparisonType.Equals: op = "="; break;
                case BooleanComparisonType.GreaterThan: op = ">"; break;
                case BooleanComparisonType.LessThan: op = "<"; break;
                case BooleanComparisonType.GreaterThanOrEqualTo: op = ">="; break;
                case BooleanComparisonType.LessThanOrEqualTo: op = "<="; break;
                case BooleanComparisonType.NotEqualToBrackets:
                case BooleanComparisonType.NotEqualToExclamation: op = "<>"; break;
                case BooleanComparisonType.NotLessThan: op = ">="; break;
                case BooleanComparisonType.NotGreaterThan: op = "<="; break;
                default: throw Unsupported(comparison);
            }
            var leftType = InferType(comparison.FirstExpression);
            var rightType = InferType(comparison.SecondExpression);
            return Converted(comparison.FirstExpression, rightType) + " " + op + " " + Converted(comparison.SecondExpression, leftType);
        }

        /// <summary>
        /// LIKE: a literal pattern without [..] classes becomes ILIKE (the DMS database compares
        /// case-insensitively); any other pattern goes through tsql.like, which reads the T-SQL
        /// pattern with its classes at run time.
        /// </summary>
        private string Like(LikePredicate like)
        {
            var value = Expression(like.FirstExpression);
            var escape = like.EscapeExpression != null ? Expression(like.EscapeExpression) : null;
            if (like.SecondExpression is StringLiteral literal && !literal.Value.Contains("[") && escape == null)
                return value + (like.NotDefined ? " NOT ILIKE " : " ILIKE ") + StringLiteral(literal.Value) + " ESCAPE ''";
            var call = "\"tsql\".\"like\"(" + value + ", " + Expression(like.SecondExpression) + (escape != null ? ", " + escape : "") + ")";
            return like.NotDefined ? "NOT " + call : call;
        }

        #endregion

        #region types and values

        /// <summary>
        /// Writes an expression that meets a value of the given type: a string literal meeting a
        /// number is converted as SQL Server converts it ('' and blanks are 0).
        /// </summary>
        private string Converted(ScalarExpression expression, SqlType otherType)
        {
            if (otherType != null && otherType.IsNumeric && expression is StringLiteral literal)
            {
                var text = literal.Value.Trim();
                if (text.Length == 0)
                    return "0";
                decimal number;
                if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    return number.ToString(CultureInfo.InvariantCulture);
            }
            return Expression(expression);
        }

        /// <summary>The SQL Server type of an expression where it can be told, else null.</summary>
        public SqlType InferType(ScalarExpression expression)
        {
            switch (expression)
            {
                case StringLiteral _:
                    return SqlType.NVarCharMax;
                case IntegerLiteral _:
                    return SqlType.Int;
                case NumericLiteral _:
                case MoneyLiteral _:
                    return new SqlType(SqlTypeKind.Decimal, 17, 38, 10);
                case VariableReference variable:
                    Variable found;
                    return _variables.TryGetValue(variable.Name, out found) ? found.Type : null;
                case ColumnReferenceExpression column:
                    return ColumnType(column);
                case ParenthesisExpression parenthesis:
                    return InferType(parenthesis.Expression);
                case UnaryExpression unary:
                    return InferType(unary.Expression);
                case BinaryExpression binary when binary.BinaryExpressionType == BinaryExpressionType.Add:
                    var left = InferType(binary.FirstExpression);
                    var right = InferType(binary.SecondExpression);
                    return left != null && left.IsString ? left : right != null && right.IsString ? right : left ?? right;
                case BinaryExpression binary:
                    return InferType(binary.FirstExpression) ?? InferType(binary.SecondExpression);
                case CastCall cast:
                    return DataType(cast.DataType);
                case ConvertCall convert:
                    return DataType(convert.DataType);
                case CoalesceExpression coalesce:
                    return InferType(coalesce.Expressions[0]);
                case LeftFunctionCall _:
                case RightFunctionCall _:
                    return SqlType.NVarCharMax;
                case ScalarSubquery subquery:
                    var spec = subquery.QueryExpression as QuerySpecification;
                    return spec != null && spec.SelectElements.Count == 1 && spec.SelectElements[0] is SelectScalarExpression element ? InferType(element.Expression) : null;
                case FunctionCall call:
                    switch (call.FunctionName.Value.ToUpperInvariant())
                    {
                        case "ISNULL": return InferType(call.Parameters[0]);
                        case "REPLACE": case "CHAR": case "NCHAR": case "LTRIM": case "RTRIM": case "UPPER": case "LOWER":
                        case "SUBSTRING": case "NEWID":
                            return SqlType.NVarCharMax;
                        case "LEN": case "PATINDEX": case "CHARINDEX": case "COUNT": case "DATALENGTH": case "OBJECT_ID":
                            return SqlType.Int;
                        case "GETDATE": case "SYSDATETIME":
                            return new SqlType(SqlTypeKind.DateTime);
                        case "MAX": case "MIN": case "SUM": case "ABS": case "ROUND":
                            return InferType(call.Parameters[0]);
                        default: return null;
                    }
                default:
                    return null;
            }
        }

        private SqlType ColumnType(ColumnReferenceExpression column)
        {
            if (column.MultiPartIdentifier == null)
                return null;
            var parts = column.MultiPartIdentifier.Identifiers;
            var name = parts[parts.Count - 1].Value;
            string table = null;
            if (parts.Count > 1)
            {
                var qualifier = parts[parts.Count - 2].Value;
                if (!_aliases.TryGetValue(qualifier, out table))
                    table = qualifier;
            }
            return _catalog.ColumnType(table, name);
        }

        public static SqlType DataType(DataTypeReference reference)
        {
            var parameters = (reference as ParameterizedDataTypeReference)?.Parameters;
            int? length = null, scale = null;
            if (parameters != null && parameters.Count > 0)
                length = parameters[0] is MaxLiteral ? -1 : int.Parse(parameters[0].Value, CultureInfo.InvariantCulture);
            if (parameters != null && parameters.Count > 1)
                scale = int.Parse(parameters[1].Value, CultureInfo.InvariantCulture);
            return SqlType.FromTSqlName(reference.Name.BaseIdentifier.Value, length, scale);
        }

        /// <summary>The value of a variable or literal, as the executor evaluates it without PostgreSQL.</summary>
        private object Evaluate(ScalarExpression expression)
        {
            switch (expression)
            {
                case VariableReference variable:
                    Variable found;
                    if (!_variables.TryGetValue(variable.Name, out found))
                        throw new SqlServerException(137, string.Format("Must declare the scalar variable \"{0}\".", variable.Name));
                    return found.Value;
                case Literal literal:
                    return literal is NullLiteral ? null : literal.Value;
                default:
                    throw Unsupported(expression);
            }
        }

        private string Literal(ValueExpression expression)
        {
            return Convert.ToString(Evaluate(expression), CultureInfo.InvariantCulture);
        }

        private string Parameter(object value)
        {
            if (value == null)
                return "NULL";
            Parameters.Add(SqlType.ToText(value));
            return "$" + Parameters.Count;
        }

        private static string StringLiteral(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        #endregion

        #region names

        /// <summary>
        /// The spelling of a name in this batch: the catalog's spelling of a table or column,
        /// otherwise the first spelling met, so that names match case-insensitively.
        /// </summary>
        private string Name(string name)
        {
            var canonical = _catalog.CanonicalName(name);
            if (canonical != null)
                return canonical;
            string known;
            if (_names.TryGetValue(name, out known))
                return known;
            _names[name] = name;
            return name;
        }

        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        private void CollectAliases(TSqlFragment fragment)
        {
            fragment.Accept(new AliasVisitor(_aliases));
        }

        private sealed class AliasVisitor : TSqlFragmentVisitor
        {
            private readonly Dictionary<string, string> _aliases;

            public AliasVisitor(Dictionary<string, string> aliases)
            {
                _aliases = aliases;
            }

            public override void ExplicitVisit(NamedTableReference node)
            {
                if (node.Alias != null)
                    _aliases[node.Alias.Value] = node.SchemaObject.BaseIdentifier.Value;
            }
        }

        private static SqlServerException Unsupported(TSqlFragment fragment)
        {
            var text = fragment == null ? "" : string.Concat(Enumerable.Range(fragment.FirstTokenIndex, Math.Max(0, fragment.LastTokenIndex - fragment.FirstTokenIndex + 1))
                .Select(i => fragment.ScriptTokenStream[i].Text));
            // Error 102 is SQL Server's number for a syntax error. Here it also covers statements
            // SQL Server would parse and run but this translator does not write.
            return new SqlServerException(102, "The SQL Server replacement does not support this form: " + (fragment?.GetType().Name ?? "") + " " + text);
        }

        #endregion
    }
}
