/*
 * Stand-in for SQL Server (part of the SQL Server replacement): reads the TYPE_INFO and value of an
 * RPC parameter as SqlClient sends it (the nullable fixed types, the length-prefixed character and
 * binary types and their "max" forms in partial chunks, DECIMALN, the date and time types) and
 * turns it into a .NET value with its SQL Server type.
 */
using System;
using System.IO;
using System.Text;

namespace Torderel.SqlServerReplacement
{
    public static class TdsValueReader
    {
        public static object Read(BinaryReader reader, out SqlType type)
        {
            var token = reader.ReadByte();
            switch (token)
            {
                case 0x30: type = new SqlType(SqlTypeKind.TinyInt); return reader.ReadByte();
                case 0x34: type = new SqlType(SqlTypeKind.SmallInt); return reader.ReadInt16();
                case 0x38: type = SqlType.Int; return reader.ReadInt32();
                case 0x7F: type = new SqlType(SqlTypeKind.BigInt); return reader.ReadInt64();
                case 0x32: type = new SqlType(SqlTypeKind.Bit); return reader.ReadByte() != 0;
                case 0x3B: type = new SqlType(SqlTypeKind.Real); return reader.ReadSingle();
                case 0x3E: type = new SqlType(SqlTypeKind.Float); return reader.ReadDouble();
                case 0x3D: type = new SqlType(SqlTypeKind.DateTime); return ReadDateTime(reader, 8);
                case 0x1F: type = NVarChar(); return null;
                case 0x26: // INTN
                {
                    reader.ReadByte();
                    var length = reader.ReadByte();
                    switch (length)
                    {
                        case 0: type = SqlType.Int; return null;
                        case 1: type = new SqlType(SqlTypeKind.TinyInt); return reader.ReadByte();
                        case 2: type = new SqlType(SqlTypeKind.SmallInt); return reader.ReadInt16();
                        case 4: type = SqlType.Int; return reader.ReadInt32();
                        default: type = new SqlType(SqlTypeKind.BigInt); return reader.ReadInt64();
                    }
                }
                case 0x68: // BITN
                    reader.ReadByte();
                    type = new SqlType(SqlTypeKind.Bit);
                    return reader.ReadByte() == 0 ? null : (object)(reader.ReadByte() != 0);
                case 0x6D: // FLTN
                {
                    reader.ReadByte();
                    var length = reader.ReadByte();
                    type = new SqlType(length == 4 ? SqlTypeKind.Real : SqlTypeKind.Float);
                    return length == 0 ? null : length == 4 ? (object)reader.ReadSingle() : reader.ReadDouble();
                }
                case 0x6E: // MONEYN
                {
                    reader.ReadByte();
                    var length = reader.ReadByte();
                    // Money and smallmoney arrive as decimal(19,4) here, whereas SQL Server keeps
                    // the parameter's money type.
                    type = new SqlType(SqlTypeKind.Decimal, 17, 19, 4);
                    if (length == 0) return null;
                    long raw = length == 4 ? reader.ReadInt32() : ((long)reader.ReadInt32() << 32) | reader.ReadUInt32();
                    return raw / 10000m;
                }
                case 0x6F: // DATETIMN
                {
                    reader.ReadByte();
                    var length = reader.ReadByte();
                    type = new SqlType(SqlTypeKind.DateTime);
                    return length == 0 ? null : (object)ReadDateTime(reader, length);
                }
                case 0x24: // GUID
                {
                    reader.ReadByte();
                    var length = reader.ReadByte();
                    type = new SqlType(SqlTypeKind.Guid);
                    return length == 0 ? null : (object)new Guid(reader.ReadBytes(16));
                }
                case 0x6A:
                case 0x6C: // DECIMALN / NUMERICN
                {
                    reader.ReadByte();
                    var precision = reader.ReadByte();
                    var scale = reader.ReadByte();
                    type = new SqlType(SqlTypeKind.Decimal, 17, precision, scale);
                    var length = reader.ReadByte();
                    if (length == 0) return null;
                    var positive = reader.ReadByte() == 1;
                    var magnitude = reader.ReadBytes(length - 1);
                    var words = new int[4];
                    // Only the low 12 bytes of the magnitude are kept, so a value wider than 96
                    // bits loses its high part here, whereas SQL Server accepts decimals up to
                    // precision 38.
                    for (var i = 0; i < magnitude.Length && i < 12; i++)
                        words[i / 4] |= magnitude[i] << (8 * (i % 4));
                    return new decimal(words[0], words[1], words[2], !positive, scale);
                }
                case 0x28: // DATEN
                {
                    type = new SqlType(SqlTypeKind.Date);
                    var length = reader.ReadByte();
                    return length == 0 ? null : (object)ReadDate(reader);
                }
                case 0x29: // TIMEN
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                {
                    var scale = reader.ReadByte();
                    var length = reader.ReadByte();
                    // Time, datetime2 and datetimeoffset all become the DateTime kind here,
                    // whereas SQL Server keeps each type; a time lands on 1900-01-01, and for
                    // datetimeoffset the offset minutes are added to the stored time and the
                    // offset itself is dropped.
                    type = new SqlType(SqlTypeKind.DateTime);
                    if (length == 0) return null;
                    var timeLength = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                    var timeBytes = reader.ReadBytes(timeLength);
                    long time = 0;
                    for (var i = timeLength - 1; i >= 0; i--)
                        time = (time << 8) | timeBytes[i];
                    var timeOfDay = TimeSpan.FromTicks(time * (long)Math.Pow(10, 7 - scale));
                    if (token == 0x29)
                        return new DateTime(1900, 1, 1).Add(timeOfDay);
                    var result = ReadDate(reader).Add(timeOfDay);
                    if (token == 0x2B)
                        result = result.AddMinutes(reader.ReadInt16());
                    return result;
                }
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: // NVARCHAR, NCHAR, VARCHAR, CHAR
                {
                    var maxLength = reader.ReadUInt16();
                    // The five collation bytes are skipped, and CHAR, VARCHAR and later TEXT are
                    // always decoded as Latin-1, whereas SQL Server uses the code page the
                    // collation names.
                    reader.ReadBytes(5);
                    var unicode = token == 0xE7 || token == 0xEF;
                    var isMax = maxLength == 0xFFFF;
                    type = new SqlType(SqlTypeKind.String, isMax ? -1 : unicode ? maxLength / 2 : maxLength);
                    var bytes = isMax ? ReadPartial(reader) : ReadShortBytes(reader);
                    if (bytes == null) return null;
                    return unicode ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
                }
                case 0xA5: case 0xAD: // VARBINARY, BINARY
                {
                    var maxLength = reader.ReadUInt16();
                    type = new SqlType(SqlTypeKind.Binary, maxLength == 0xFFFF ? -1 : maxLength);
                    return maxLength == 0xFFFF ? ReadPartial(reader) : ReadShortBytes(reader);
                }
                case 0xF1: // XML
                {
                    // XML typed by a schema collection throws here, whereas SQL Server accepts it.
                    if (reader.ReadByte() != 0)
                        throw new NotSupportedException("XML parameters with a schema collection are not supported");
                    type = new SqlType(SqlTypeKind.Xml, -1);
                    var bytes = ReadPartial(reader);
                    return bytes == null ? null : Encoding.Unicode.GetString(bytes);
                }
                case 0x63: case 0x23: case 0x22: // NTEXT, TEXT, IMAGE (long statements come as NTEXT)
                {
                    reader.ReadInt32();
                    if (token != 0x22) reader.ReadBytes(5);
                    // TEXT and NTEXT become NVarCharMax and IMAGE max binary here, whereas SQL
                    // Server keeps the legacy types.
                    type = token == 0x22 ? new SqlType(SqlTypeKind.Binary, -1) : SqlType.NVarCharMax;
                    var length = reader.ReadInt32();
                    if (length < 0) return null;
                    var bytes = reader.ReadBytes(length);
                    return token == 0x63 ? Encoding.Unicode.GetString(bytes) : token == 0x23 ? (object)Encoding.Latin1.GetString(bytes) : bytes;
                }
                // Any other type, such as sql_variant, user-defined or table-valued parameters,
                // throws here, whereas SQL Server accepts them.
                default:
                    throw new NotSupportedException(string.Format("Parameter type 0x{0:X2} is not supported", token));
            }
        }

        private static SqlType NVarChar()
        {
            return new SqlType(SqlTypeKind.String, 4000);
        }

        private static byte[] ReadShortBytes(BinaryReader reader)
        {
            var length = reader.ReadUInt16();
            return length == 0xFFFF ? null : reader.ReadBytes(length);
        }

        private static byte[] ReadPartial(BinaryReader reader)
        {
            var total = reader.ReadUInt64();
            if (total == ulong.MaxValue)
                return null;
            var result = new MemoryStream();
            while (true)
            {
                var chunk = reader.ReadInt32();
                if (chunk == 0)
                    return result.ToArray();
                var bytes = reader.ReadBytes(chunk);
                result.Write(bytes, 0, bytes.Length);
            }
        }

        private static DateTime ReadDateTime(BinaryReader reader, int length)
        {
            if (length == 4)
                return new DateTime(1900, 1, 1).AddDays(reader.ReadUInt16()).AddMinutes(reader.ReadUInt16());
            var days = reader.ReadInt32();
            var ticks = reader.ReadUInt32();
            return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3));
        }

        private static DateTime ReadDate(BinaryReader reader)
        {
            var bytes = reader.ReadBytes(3);
            return new DateTime(1, 1, 1).AddDays(bytes[0] | (bytes[1] << 8) | (bytes[2] << 16));
        }
    }
}
