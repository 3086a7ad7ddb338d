/*
 * Stand-in for SQL Server (part of the SQL Server replacement): writes the tokens of a tabular
 * result message: ENVCHANGE, LOGINACK, ERROR, COLMETADATA, ROW, RETURNSTATUS and the DONE family.
 * Columns go out as the nullable TDS types that SqlClient reads into the matching .NET types
 * (INTN, BITN, DECIMALN, FLTN, DATETIMN, GUID, NVARCHAR, VARBINARY, and the "max" forms in
 * partial length-prefixed chunks).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Torderel.SqlServerReplacement
{
    public sealed class TdsTokenWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneInTransaction = 0x04, DoneCount = 0x10, DoneAttention = 0x20;
        public const ushort CommandSelect = 0xC1, CommandInsert = 0xC3, CommandDelete = 0xC4, CommandUpdate = 0xC5;
        public const byte TokenDone = 0xFD, TokenDoneProc = 0xFE, TokenDoneInProc = 0xFF;

        /// <summary>Latin1_General_CI_AS, code page 1252.</summary>
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly MemoryStream _buffer = new MemoryStream();
        private readonly BinaryWriter _writer;

        public TdsTokenWriter()
        {
            _writer = new BinaryWriter(_buffer, Encoding.Unicode);
        }

        public byte[] ToArray()
        {
            _writer.Flush();
            return _buffer.ToArray();
        }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            var body = new MemoryStream();
            body.WriteByte(type);
            WriteBVarChar(body, newValue);
            WriteBVarChar(body, oldValue);
            EnvChange(body.ToArray());
        }

        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            var body = new MemoryStream();
            body.WriteByte(type);
            body.WriteByte((byte)newValue.Length);
            body.Write(newValue, 0, newValue.Length);
            body.WriteByte((byte)oldValue.Length);
            body.Write(oldValue, 0, oldValue.Length);
            EnvChange(body.ToArray());
        }

        public void SqlCollation()
        {
            EnvChange(7, Collation, new byte[0]);
        }

        public void LoginAck(string programName)
        {
            var body = new MemoryStream();
            body.WriteByte(1);
            // The TDS version here and the server version written after the program name are fixed
            // bytes, whereas SQL Server reports those of the running instance.
            body.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
            WriteBVarChar(body, programName);
            body.Write(new byte[] { 16, 0, 0x07, 0xD0 }, 0, 4);
            _writer.Write((byte)0xAD);
            _writer.Write((ushort)body.Length);
            _writer.Write(body.ToArray());
        }

        public void Error(int number, byte state, byte severity, string message, string serverName)
        {
            var body = new MemoryStream();
            var w = new BinaryWriter(body, Encoding.Unicode);
            w.Write(number);
            w.Write(state);
            w.Write(severity);
            w.Write((ushort)message.Length);
            w.Write(Encoding.Unicode.GetBytes(message));
            w.Flush();
            WriteBVarChar(body, serverName);
            // The procedure name is always empty and the line number always 1, whereas SQL Server
            // sends the procedure and line that raised the error.
            WriteBVarChar(body, "");
            w.Write(1);
            w.Flush();
            _writer.Write((byte)0xAA);
            _writer.Write((ushort)body.Length);
            _writer.Write(body.ToArray());
        }

        public void Done(byte token, ushort status, ushort command, long rowCount)
        {
            _writer.Write(token);
            _writer.Write(status);
            _writer.Write(command);
            _writer.Write(rowCount);
        }

        public void ReturnStatus(int value)
        {
            _writer.Write((byte)0x79);
            _writer.Write(value);
        }

        public void ColumnMetadata(IList<ResultColumn> columns)
        {
            _writer.Write((byte)0x81);
            _writer.Write((ushort)columns.Count);
            foreach (var column in columns)
            {
                // UserType 0 and flags 0x0001 go out for every column, whereas SQL Server sets the
                // flags, such as nullability and identity, per column.
                _writer.Write(0);
                _writer.Write((ushort)0x0001);
                WriteTypeInfo(column.Type);
                var name = column.Name ?? "";
                _writer.Write((byte)name.Length);
                _writer.Write(Encoding.Unicode.GetBytes(name));
            }
        }

        public void Row(IList<ResultColumn> columns, object[] values)
        {
            _writer.Write((byte)0xD1);
            for (var i = 0; i < columns.Count; i++)
                WriteValue(columns[i].Type, values[i]);
        }

        private void WriteTypeInfo(SqlType type)
        {
            switch (type.Kind)
            {
                case SqlTypeKind.TinyInt: _writer.Write((byte)0x26); _writer.Write((byte)1); break;
                case SqlTypeKind.SmallInt: _writer.Write((byte)0x26); _writer.Write((byte)2); break;
                case SqlTypeKind.Int: _writer.Write((byte)0x26); _writer.Write((byte)4); break;
                case SqlTypeKind.BigInt: _writer.Write((byte)0x26); _writer.Write((byte)8); break;
                case SqlTypeKind.Bit: _writer.Write((byte)0x68); _writer.Write((byte)1); break;
                case SqlTypeKind.Decimal:
                    // Precision is always 38 here rather than the declared precision that SQL
                    // Server sends.
                    _writer.Write((byte)0x6A); _writer.Write((byte)17); _writer.Write((byte)38); _writer.Write(type.Scale); break;
                case SqlTypeKind.Real: _writer.Write((byte)0x6D); _writer.Write((byte)4); break;
                case SqlTypeKind.Float: _writer.Write((byte)0x6D); _writer.Write((byte)8); break;
                case SqlTypeKind.DateTime:
                // Date columns go out as DATETIMN with a time part, whereas SQL Server sends a
                // date column as DATEN.
                case SqlTypeKind.Date: _writer.Write((byte)0x6F); _writer.Write((byte)8); break;
                case SqlTypeKind.Guid: _writer.Write((byte)0x24); _writer.Write((byte)16); break;
                // Any non-max binary or string column is described with length 8000 rather than
                // its declared length.
                case SqlTypeKind.Binary:
                    _writer.Write((byte)0xA5); _writer.Write(type.Length < 0 ? (ushort)0xFFFF : (ushort)8000); break;
                // Every other kind, Xml included, is described as NVARCHAR, whereas SQL Server
                // sends XML columns with the XML type.
                default:
                    _writer.Write((byte)0xE7);
                    _writer.Write(type.Length < 0 ? (ushort)0xFFFF : (ushort)8000);
                    _writer.Write(Collation);
                    break;
            }
        }

        private void WriteValue(SqlType type, object value)
        {
            var isMax = type.Length < 0 && (type.Kind == SqlTypeKind.String || type.Kind == SqlTypeKind.Xml || type.Kind == SqlTypeKind.Binary);
            if (value == null || value is DBNull)
            {
                if (isMax)
                    _writer.Write(ulong.MaxValue);
                else if (type.Kind == SqlTypeKind.String || type.Kind == SqlTypeKind.Binary)
                    _writer.Write((ushort)0xFFFF);
                else
                    _writer.Write((byte)0);
                return;
            }
            value = type.Convert(value);
            switch (type.Kind)
            {
                case SqlTypeKind.TinyInt: _writer.Write((byte)1); _writer.Write((byte)value); break;
                case SqlTypeKind.SmallInt: _writer.Write((byte)2); _writer.Write((short)value); break;
                case SqlTypeKind.Int: _writer.Write((byte)4); _writer.Write((int)value); break;
                case SqlTypeKind.BigInt: _writer.Write((byte)8); _writer.Write((long)value); break;
                case SqlTypeKind.Bit: _writer.Write((byte)1); _writer.Write((bool)value ? (byte)1 : (byte)0); break;
                case SqlTypeKind.Real: _writer.Write((byte)4); _writer.Write((float)value); break;
                case SqlTypeKind.Float: _writer.Write((byte)8); _writer.Write((double)value); break;
                case SqlTypeKind.Decimal: WriteDecimal((decimal)value, type.Scale); break;
                case SqlTypeKind.DateTime:
                case SqlTypeKind.Date:
                    var date = (DateTime)value;
                    var days = (int)(date.Date - new DateTime(1900, 1, 1)).TotalDays;
                    var ticks = (uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3);
                    _writer.Write((byte)8); _writer.Write(days); _writer.Write(ticks); break;
                case SqlTypeKind.Guid: _writer.Write((byte)16); _writer.Write(((Guid)value).ToByteArray()); break;
                case SqlTypeKind.Binary: WriteBytes((byte[])value, isMax); break;
                default: WriteBytes(Encoding.Unicode.GetBytes((string)value), isMax); break;
            }
        }

        private void WriteBytes(byte[] bytes, bool isMax)
        {
            if (!isMax)
            {
                _writer.Write((ushort)bytes.Length);
                _writer.Write(bytes);
                return;
            }
            _writer.Write((ulong)bytes.Length);
            if (bytes.Length > 0)
            {
                _writer.Write(bytes.Length);
                _writer.Write(bytes);
            }
            _writer.Write(0);
        }

        private void WriteDecimal(decimal value, byte scale)
        {
            var scaled = decimal.Round(value * (decimal)Math.Pow(10, scale));
            var bits = decimal.GetBits(scaled);
            _writer.Write((byte)17);
            _writer.Write(scaled >= 0 ? (byte)1 : (byte)0);
            _writer.Write(bits[0]);
            _writer.Write(bits[1]);
            _writer.Write(bits[2]);
            _writer.Write(0);
        }

        private void EnvChange(byte[] body)
        {
            _writer.Write((byte)0xE3);
            _writer.Write((ushort)body.Length);
            _writer.Write(body);
        }

        private static void WriteBVarChar(Stream stream, string value)
        {
            stream.WriteByte((byte)value.Length);
            var bytes = Encoding.Unicode.GetBytes(value);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
