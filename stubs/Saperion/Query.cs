/*
 * Stand-in for the archive client: its query dialect over the document store. A statement is
 * "@SELECT[*] FROM table [WHERE condition] [ORDER BY field [ASC|DESC], ...]" (also "@SELECT *" or
 * "@SELECT field, field"), or a bare condition on the table the call names. A condition compares
 * a field with a value ('text' with '' for a quote, or a number) by =, <>, !=, <, <=, >, >=, LIKE
 * (% or * for any text, _ or ? for one character), IN (values) or IN (SELECT field FROM table
 * [WHERE ...]), IS [NOT] NULL, joined by AND, OR and NOT and grouped by parentheses. Keywords
 * and field names are read in any case; two values that are both numbers compare as numbers, all
 * others as text in any case. Besides its index values a row has SYSROWID, SYSINDEXSTATE and
 * XHDOC; the revision table XREVISE has DOCROWID and XDEST.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Saperion
{
    internal sealed class Query
    {
        private static readonly Regex TokenPattern = new Regex(@"\s*(?:(?<s>'(?:[^']|'')*')|(?<n>-?\d+(?:\.\d+)?)|(?<i>[A-Za-z_$#][\w$#.]*)|(?<p><=|>=|<>|!=|[=<>(),*\[\]@]))", RegexOptions.Compiled);
        private readonly List<string> tokens = new List<string>();
        private int position;

        private Query(string text)
        {
            var index = 0;
            text = text.TrimEnd();
            while (index < text.Length)
            {
                var match = TokenPattern.Match(text, index);
                if (!match.Success || match.Index != index)
                    throw new FormatException("Cannot read the query at: " + text.Substring(index));
                tokens.Add(match.Value.Trim());
                index += match.Length;
            }
        }

        /// <summary>Runs a statement, or a condition on the table; no statement gives every row of the table.</summary>
        public static Cursor Run(string table, string statement)
        {
            Session.Require();
            var query = new Query(statement ?? string.Empty);
            if (query.Is("@") || query.Is("SELECT"))
                return query.Select();
            var condition = query.tokens.Count == 0 ? (r => true) : query.Condition();
            query.End();
            return new Cursor(table, DocumentStore.Rows(table).Where(condition).ToList(), null);
        }

        private Cursor Select()
        {
            Accept("@");
            Expect("SELECT");
            List<string> fields = null;
            if (Accept("["))
            {
                Expect("*");
                Expect("]");
            }
            else if (!Accept("*"))
            {
                fields = new List<string> { Identifier() };
                while (Accept(","))
                    fields.Add(Identifier());
            }
            Expect("FROM");
            var table = Identifier();
            var rows = DocumentStore.Rows(table);
            if (Accept("WHERE"))
            {
                var condition = Condition();
                rows = rows.Where(condition);
            }
            if (Accept("ORDER"))
            {
                Expect("BY");
                IOrderedEnumerable<Row> ordered = null;
                do
                {
                    var field = Identifier();
                    var descending = Accept("DESC");
                    if (!descending)
                        Accept("ASC");
                    var comparer = Comparer<string>.Create((a, b) => Compare(a, b) ?? (a == null ? (b == null ? 0 : -1) : 1));
                    ordered = ordered == null
                        ? (descending ? rows.OrderByDescending(r => r[field], comparer) : rows.OrderBy(r => r[field], comparer))
                        : (descending ? ordered.ThenByDescending(r => r[field], comparer) : ordered.ThenBy(r => r[field], comparer));
                }
                while (Accept(","));
                rows = ordered;
            }
            End();
            return new Cursor(table, rows.ToList(), fields);
        }

        private Func<Row, bool> Condition()
        {
            var left = Conjunction();
            while (Accept("OR"))
            {
                var first = left;
                var second = Conjunction();
                left = r => first(r) || second(r);
            }
            return left;
        }

        private Func<Row, bool> Conjunction()
        {
            var left = Negation();
            while (Accept("AND"))
            {
                var first = left;
                var second = Negation();
                left = r => first(r) && second(r);
            }
            return left;
        }

        private Func<Row, bool> Negation()
        {
            if (Accept("NOT"))
            {
                var inner = Negation();
                return r => !inner(r);
            }
            if (Accept("("))
            {
                var inner = Condition();
                Expect(")");
                return inner;
            }
            return Predicate();
        }

        private Func<Row, bool> Predicate()
        {
            var field = Identifier();
            if (Accept("IS"))
            {
                var not = Accept("NOT");
                Expect("NULL");
                return r => string.IsNullOrEmpty(r[field]) != not;
            }
            var negate = Accept("NOT");
            if (Accept("IN"))
            {
                Expect("(");
                HashSet<string> set;
                if (Is("SELECT"))
                {
                    var cursor = Select(true);
                    set = new HashSet<string>(cursor.Item1.Select(r => r[cursor.Item2]), StringComparer.OrdinalIgnoreCase);
                }
                else
                {
                    set = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { Value() };
                    while (Accept(","))
                        set.Add(Value());
                }
                Expect(")");
                return r => r[field] != null && set.Contains(r[field]) != negate;
            }
            if (Accept("LIKE"))
            {
                var pattern = Like(Value());
                return r => r[field] != null && pattern.IsMatch(r[field]) != negate;
            }
            if (negate)
                throw Error("IN or LIKE");
            var op = Next();
            var value = Value();
            Func<int, bool> test;
            switch (op)
            {
                case "=": test = c => c == 0; break;
                case "<>":
                case "!=": test = c => c != 0; break;
                case "<": test = c => c < 0; break;
                case "<=": test = c => c <= 0; break;
                case ">": test = c => c > 0; break;
                case ">=": test = c => c >= 0; break;
                default: throw Error("a comparison");
            }
            return r =>
            {
                var compared = Compare(r[field], value);
                return compared.HasValue && test(compared.Value);
            };
        }

        /// <summary>The rows and the one field of a sub-select.</summary>
        private Tuple<List<Row>, string> Select(bool subquery)
        {
            Expect("SELECT");
            var field = Identifier();
            Expect("FROM");
            var rows = DocumentStore.Rows(Identifier());
            if (Accept("WHERE"))
                rows = rows.Where(Condition());
            return Tuple.Create(rows.ToList(), field);
        }

        internal static int? Compare(string a, string b)
        {
            if (a == null || b == null)
                return null;
            decimal x, y;
            if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out x) && decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out y))
                return x.CompareTo(y);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static Regex Like(string pattern)
        {
            var regex = new StringBuilder("^");
            foreach (var c in pattern)
                regex.Append(c == '%' || c == '*' ? ".*" : c == '_' || c == '?' ? "." : Regex.Escape(c.ToString()));
            return new Regex(regex.Append("$").ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        private string Value()
        {
            var token = Next();
            if (token.StartsWith("'"))
                return token.Substring(1, token.Length - 2).Replace("''", "'");
            if (token.Length > 0 && (char.IsDigit(token[0]) || token[0] == '-'))
                return token;
            throw Error("a value");
        }

        private string Identifier()
        {
            var token = Next();
            if (token.Length == 0 || !(char.IsLetter(token[0]) || token[0] == '_' || token[0] == '$' || token[0] == '#'))
                throw Error("a name");
            return token;
        }

        private bool Is(string token) => position < tokens.Count && string.Equals(tokens[position], token, StringComparison.OrdinalIgnoreCase);

        private bool Accept(string token)
        {
            if (!Is(token))
                return false;
            position++;
            return true;
        }

        private void Expect(string token)
        {
            if (!Accept(token))
                throw Error(token);
        }

        private string Next()
        {
            if (position >= tokens.Count)
                throw Error("more");
            return tokens[position++];
        }

        private void End()
        {
            if (position < tokens.Count)
                throw Error("the end");
        }

        private FormatException Error(string expected)
        {
            return new FormatException("Query: " + expected + " expected at '" + string.Join(" ", tokens.Skip(position)) + "'.");
        }
    }
}
