/*
 * Stand-in for SQL Server (part of the SQL Server replacement): the SQL Server data type of a
 * variable, parameter or result column, as far as the replacement needs it: its kind, length,
 * precision and scale. It converts values into the kind, names the PostgreSQL type for casts and
 * knows the T-SQL type names that DECLARE, CAST and OPENXML ... WITH use.
 */
using System;
using System.Globalization;

namespace Torderel.SqlServerReplacement
{
    /// <summary>
    /// Describes a SQL Server type by kind, length, precision and scale; FromTSqlName and
    /// FromPostgres build it, and Convert, ToText and PostgresName shape the values and casts
    /// PostgreSQL receives.
    /// </summary>
    public enum SqlTypeKind
    {
        TinyInt, SmallInt, Int, BigInt, Bit, Decimal, Real, Float, DateTime, Date, String, Binary, Guid, Xml
    }

    public sealed class SqlType
    {
        /// <summary>Length of -1 means "max": the value is sent in partial length-prefixed chunks.</summary>
        public SqlType(SqlTypeKind kind, int length = 0, byte precision = 0, byte scale = 0)
        {
            Kind = kind;
            Length = length;
            Precision = precision;
            Scale = scale;
        }

        public SqlTypeKind Kind { get; }
        public int Length { get; }
        public byte Precision { get; }
        public byte Scale { get; }

        public static readonly SqlType Int = new SqlType(SqlTypeKind.Int);
        public static readonly SqlType NVarCharMax = new SqlType(SqlTypeKind.String, -1);

        public bool IsString
        {
            get { return Kind == SqlTypeKind.String || Kind == SqlTypeKind.Xml; }
        }

        public bool IsNumeric
        {
            get
            {
                return Kind == SqlTypeKind.TinyInt || Kind == SqlTypeKind.SmallInt || Kind == SqlTypeKind.Int || Kind == SqlTypeKind.BigInt
                    || Kind == SqlTypeKind.Bit || Kind == SqlTypeKind.Decimal || Kind == SqlTypeKind.Real || Kind == SqlTypeKind.Float;
            }
        }

        /// <summary>Maps a T-SQL type name (int, nvarchar, datetime, ...) with its arguments.</summary>
        public static SqlType FromTSqlName(string name, int? length, int? scale)
        {
            switch (name.ToLowerInvariant())
            {
                case "tinyint": return new SqlType(SqlTypeKind.TinyInt);
                case "smallint": return new SqlType(SqlTypeKind.SmallInt);
                case "int": return Int;
                case "bigint": return new SqlType(SqlTypeKind.BigInt);
                case "bit": return new SqlType(SqlTypeKind.Bit);
                case "decimal":
                case "numeric": return new SqlType(SqlTypeKind.Decimal, 17, (byte)(length ?? 18), (byte)(scale ?? 0));
                case "money": return new SqlType(SqlTypeKind.Decimal, 17, 19, 4);
                case "real": return new SqlType(SqlTypeKind.Real);
                case "float": return new SqlType(SqlTypeKind.Float);
                case "datetime":
                case "datetime2":
                // datetime2 and smalldatetime share one kind, mapped to timestamp(3) with
                // millisecond precision, whereas SQL Server's datetime2 keeps up to seven
                // fractional digits.
                case "smalldatetime": return new SqlType(SqlTypeKind.DateTime);
                case "date": return new SqlType(SqlTypeKind.Date);
                case "uniqueidentifier": return new SqlType(SqlTypeKind.Guid);
                case "xml": return new SqlType(SqlTypeKind.Xml, -1);
                case "varbinary":
                case "binary":
                case "image": return new SqlType(SqlTypeKind.Binary, length ?? 1);
                case "char":
                case "nchar":
                case "varchar":
                case "nvarchar":
                case "sysname":
                case "text":
                // A character type without length gets 1, in CAST as well, where SQL Server uses
                // 30.
                case "ntext": return new SqlType(SqlTypeKind.String, length ?? (name.EndsWith("text", StringComparison.OrdinalIgnoreCase) ? -1 : 1));
                default: throw new NotSupportedException("Type " + name + " is not supported");
            }
        }

        /// <summary>Maps a PostgreSQL type name as Npgsql reports it.</summary>
        public static SqlType FromPostgres(string dataTypeName, Type fieldType)
        {
            var baseName = System.Text.RegularExpressions.Regex.Replace(dataTypeName.ToLowerInvariant(), @"\(\d+(,\s*\d+)?\)", "").Trim();
            switch (baseName)
            {
                case "smallint": return new SqlType(SqlTypeKind.SmallInt);
                case "integer": return Int;
                case "bigint": return new SqlType(SqlTypeKind.BigInt);
                case "boolean": return new SqlType(SqlTypeKind.Bit);
                case "numeric": return new SqlType(SqlTypeKind.Decimal, 17, 38, 10);
                case "real": return new SqlType(SqlTypeKind.Real);
                case "double precision": return new SqlType(SqlTypeKind.Float);
                case "date": return new SqlType(SqlTypeKind.Date);
                case "timestamp without time zone":
                case "timestamp with time zone": return new SqlType(SqlTypeKind.DateTime);
                case "uuid": return new SqlType(SqlTypeKind.Guid);
                case "bytea": return new SqlType(SqlTypeKind.Binary, -1);
                default: return NVarCharMax;
            }
        }

        /// <summary>The PostgreSQL type that a CAST or an OPENXML column turns into.</summary>
        public string PostgresName
        {
            get
            {
                switch (Kind)
                {
                    case SqlTypeKind.TinyInt:
                    case SqlTypeKind.SmallInt:
                    case SqlTypeKind.Bit: return "smallint";
                    case SqlTypeKind.Int: return "integer";
                    case SqlTypeKind.BigInt: return "bigint";
                    case SqlTypeKind.Decimal: return "numeric(" + Precision + "," + Scale + ")";
                    case SqlTypeKind.Real: return "real";
                    case SqlTypeKind.Float: return "double precision";
                    case SqlTypeKind.DateTime: return "timestamp(3)";
                    case SqlTypeKind.Date: return "date";
                    case SqlTypeKind.Guid: return "uuid";
                    case SqlTypeKind.Xml: return "xml";
                    case SqlTypeKind.Binary: return "bytea";
                    default: return Length > 0 ? "varchar(" + Length + ")" : "text";
                }
            }
        }

        /// <summary>Converts a value into this type, as an assignment to a variable of the type does.</summary>
        public object Convert(object value)
        {
            if (value == null || value is DBNull)
                return null;
            var culture = CultureInfo.InvariantCulture;
            switch (Kind)
            {
                // System.Convert rounds a decimal to the nearest even integer, so 2.7 becomes 3
                // where SQL Server truncates to 2; a string like '2.7' is parsed and rounded,
                // which SQL Server rejects.
                case SqlTypeKind.TinyInt: return System.Convert.ToByte(Numeric(value), culture);
                case SqlTypeKind.SmallInt: return System.Convert.ToInt16(Numeric(value), culture);
                case SqlTypeKind.Int: return System.Convert.ToInt32(Numeric(value), culture);
                case SqlTypeKind.BigInt: return System.Convert.ToInt64(Numeric(value), culture);
                // Any string but '0' or 'false' gives true, while SQL Server raises a conversion
                // error for text such as 'abc'.
                case SqlTypeKind.Bit: return System.Convert.ToBoolean(value is string s ? (object)(s.Trim() != "0" && s.Trim().ToLowerInvariant() != "false") : value, culture);
                case SqlTypeKind.Decimal: return System.Convert.ToDecimal(value, culture);
                case SqlTypeKind.Real: return System.Convert.ToSingle(value, culture);
                case SqlTypeKind.Float: return System.Convert.ToDouble(value, culture);
                case SqlTypeKind.DateTime:
                case SqlTypeKind.Date: return value is string text ? DateTime.Parse(text, culture) : System.Convert.ToDateTime(value, culture);
                case SqlTypeKind.Guid: return value is Guid ? value : Guid.Parse(value.ToString());
                case SqlTypeKind.Binary: return (byte[])value;
                default:
                    var result = ToText(value);
                    return Length > 0 && result.Length > Length ? result.Substring(0, Length) : result;
            }
        }

        /// <summary>The text form in which a value goes to PostgreSQL as an untyped parameter.</summary>
        public static string ToText(object value)
        {
            switch (value)
            {
                case DateTime date: return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case bool flag: return flag ? "1" : "0";
                case byte[] bytes: return "\\x" + System.Convert.ToHexString(bytes);
                case Guid guid: return guid.ToString().ToUpperInvariant();
                case IFormattable formattable: return formattable.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private static object Numeric(object value)
        {
            if (value is bool flag)
                return flag ? 1 : 0;
            if (value is string text)
                return text.Trim().Length == 0 ? 0 : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
            return value;
        }
    }
}
