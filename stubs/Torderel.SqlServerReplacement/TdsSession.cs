/*
 * Stand-in for SQL Server (part of the SQL Server replacement): serves one client connection.
 * Pre-login is answered without encryption (and without MARS), the LOGIN7 record is checked
 * against the logins of the settings, and then SQL batches, RPC calls (sp_executesql and plain
 * procedure calls) and transaction manager requests (begin, commit, rollback, savepoints) are
 * handed to a BatchExecutor on the session's PostgreSQL connection. Results, row counts, return
 * values and errors go back as the tokens SqlClient reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Torderel.SqlServerReplacement
{
    /// <summary>
    /// Serves one client connection. Handshake answers pre-login and checks LOGIN7 against the
    /// configured logins. Run then loops over the incoming messages and hands batches, RPC calls
    /// and transaction requests to the session's BatchExecutor. Each reply is written back as one
    /// tabular-result message.
    /// </summary>
    public sealed class TdsSession
    {
        private const string ServerName = "DMSDB";

        private readonly TcpClient _client;
        private readonly ReplacementSettings _settings;
        private readonly TdsPacketStream _stream;
        private BatchExecutor _executor;
        private long _transactionCounter;
        private byte[] _transactionDescriptor = new byte[8];

        public TdsSession(TcpClient client, ReplacementSettings settings)
        {
            _client = client;
            _settings = settings;
            _stream = new TdsPacketStream(client.GetStream());
        }

        public void Run()
        {
            try
            {
                if (!Handshake())
                    return;
                TdsMessage message;
                while ((message = _stream.ReadMessage()) != null)
                {
                    if (message.ResetsConnection)
                        _executor.Reset();
                    switch (message.Type)
                    {
                        case TdsMessage.SqlBatch: HandleBatch(message.Payload); break;
                        case TdsMessage.Rpc: HandleRpc(message.Payload); break;
                        case TdsMessage.TransactionManager: HandleTransaction(message.Payload); break;
                        case TdsMessage.Attention:
                            // A request here runs to its end before the next message is read, so
                            // an attention only gets its acknowledging DONE, while SQL Server
                            // would cancel the running request.
                            var attention = new TdsTokenWriter();
                            attention.Done(TdsTokenWriter.TokenDone, TdsTokenWriter.DoneAttention, 0, 0);
                            Send(attention);
                            break;
                        default:
                            var unknown = new TdsTokenWriter();
                            unknown.Error(50000, 1, 16, "Unsupported TDS message type " + message.Type, ServerName);
                            unknown.Done(TdsTokenWriter.TokenDone, TdsTokenWriter.DoneError, 0, 0);
                            Send(unknown);
                            break;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("Session ended: " + exception);
            }
            finally
            {
                _executor?.Dispose();
                _client.Close();
            }
        }

        #region pre-login and login

        private bool Handshake()
        {
            var preLogin = _stream.ReadMessage();
            if (preLogin == null || preLogin.Type != TdsMessage.PreLogin)
                return false;
            _stream.WriteMessage(TdsMessage.TabularResult, PreLoginResponse());

            var login = _stream.ReadMessage();
            if (login == null || login.Type != TdsMessage.Login7)
                return false;
            var data = login.Payload;
            var packetSize = BitConverter.ToInt32(data, 8);
            var user = LoginString(data, 40);
            var password = DecodePassword(data, 44);
            var database = LoginString(data, 68);

            var response = new TdsTokenWriter();
            string expected;
            if (!_settings.Logins.TryGetValue(user, out expected) || expected != password)
            {
                response.Error(18456, 1, 14, string.Format("Login failed for user '{0}'.", user), ServerName);
                response.Done(TdsTokenWriter.TokenDone, TdsTokenWriter.DoneError, 0, 0);
                Send(response);
                return false;
            }
            try
            {
                _executor = new BatchExecutor(_settings);
            }
            catch (Exception exception)
            {
                response.Error(4060, 1, 11, "Cannot open the database: " + exception.Message, ServerName);
                response.Done(TdsTokenWriter.TokenDone, TdsTokenWriter.DoneError, 0, 0);
                Send(response);
                return false;
            }
            if (packetSize < 512 || packetSize > 32767)
                packetSize = 4096;
            // Any requested database name is accepted and echoed back, and all of them use the one
            // PostgreSQL connection, whereas SQL Server fails the login with error 4060 for a
            // database it cannot open.
            response.EnvChange(1, string.IsNullOrEmpty(database) ? "DMSDB" : database, "master");
            response.SqlCollation();
            response.EnvChange(2, "us_english", "");
            response.EnvChange(4, packetSize.ToString(), "4096");
            response.LoginAck("Microsoft SQL Server");
            response.Done(TdsTokenWriter.TokenDone, 0, 0, 0);
            Send(response);
            _stream.PacketSize = packetSize;
            return true;
        }

        /// <summary>
        /// Encryption is always reported as not supported, so the client never negotiates TLS,
        /// unlike SQL Server, which can encrypt the login or the whole connection.
        /// </summary>
        private static byte[] PreLoginResponse()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS (off), terminator.
            var options = new[] { new byte[] { 16, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var result = new MemoryStream();
            var offset = options.Length * 5 + 1;
            for (var i = 0; i < options.Length; i++)
            {
                result.WriteByte((byte)i);
                result.WriteByte((byte)(offset >> 8));
                result.WriteByte((byte)offset);
                result.WriteByte(0);
                result.WriteByte((byte)options[i].Length);
                offset += options[i].Length;
            }
            result.WriteByte(0xFF);
            foreach (var option in options)
                result.Write(option, 0, option.Length);
            return result.ToArray();
        }

        private static string LoginString(byte[] data, int position)
        {
            var offset = BitConverter.ToUInt16(data, position);
            var length = BitConverter.ToUInt16(data, position + 2);
            return Encoding.Unicode.GetString(data, offset, length * 2);
        }

        /// <summary>The login record carries the password with each byte's nibbles swapped and XOR 0xA5.</summary>
        private static string DecodePassword(byte[] data, int position)
        {
            var offset = BitConverter.ToUInt16(data, position);
            var length = BitConverter.ToUInt16(data, position + 2) * 2;
            var bytes = new byte[length];
            for (var i = 0; i < length; i++)
            {
                var b = (byte)(data[offset + i] ^ 0xA5);
                bytes[i] = (byte)((b << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }

        #endregion

        #region requests

        private void HandleBatch(byte[] payload)
        {
            var start = SkipAllHeaders(payload);
            var sql = Encoding.Unicode.GetString(payload, start, payload.Length - start);
            Execute(sql, new List<Variable>(), false);
        }

        private void HandleRpc(byte[] payload)
        {
            var reader = new BinaryReader(new MemoryStream(payload), Encoding.Unicode);
            reader.BaseStream.Position = SkipAllHeaders(payload);
            string procedure;
            var nameLength = reader.ReadUInt16();
            if (nameLength == 0xFFFF)
            {
                var id = reader.ReadUInt16();
                // Only procedure id 10 is recognized; other well-known ids, such as those of
                // sp_prepare or sp_execute, turn into an EXEC of a '#'-prefixed name, whereas SQL
                // Server runs those procedures.
                procedure = id == 10 ? "sp_executesql" : "#" + id;
            }
            else
                procedure = Encoding.Unicode.GetString(reader.ReadBytes(nameLength * 2));
            reader.ReadUInt16();

            var parameters = new List<Variable>();
            try
            {
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    var name = Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
                    reader.ReadByte();
                    SqlType type;
                    var value = TdsValueReader.Read(reader, out type);
                    parameters.Add(new Variable(name, type, value));
                }
            }
            catch (NotSupportedException exception)
            {
                SendError(50000, exception.Message, true);
                return;
            }

            if (string.Equals(procedure, "sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                if (parameters.Count == 0)
                {
                    SendError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.", true);
                    return;
                }
                var sql = parameters[0].Value as string ?? "";
                // The parameter definition string in the second argument is skipped, so values
                // keep the types the client sent them with, instead of being checked and converted
                // against the declared list as SQL Server does.
                var values = parameters.GetRange(Math.Min(2, parameters.Count), Math.Max(0, parameters.Count - 2));
                Execute(sql, values, true);
            }
            else
            {
                var call = new StringBuilder("EXEC " + procedure);
                for (var i = 0; i < parameters.Count; i++)
                {
                    if (string.IsNullOrEmpty(parameters[i].Name))
                        parameters[i] = new Variable("@__p" + i, parameters[i].Type, parameters[i].Value);
                    call.Append(i == 0 ? " " : ", ").Append(parameters[i].Name);
                }
                Execute(call.ToString(), parameters, true);
            }
        }

        private void HandleTransaction(byte[] payload)
        {
            var reader = new BinaryReader(new MemoryStream(payload), Encoding.Unicode);
            reader.BaseStream.Position = SkipAllHeaders(payload);
            var request = reader.ReadUInt16();
            var response = new TdsTokenWriter();
            try
            {
                switch (request)
                {
                    // The isolation level and transaction name sent with a begin request are not
                    // read here, while SQL Server applies the requested isolation level.
                    case 5: // begin
                        _executor.BeginTransaction();
                        _transactionDescriptor = BitConverter.GetBytes(++_transactionCounter);
                        response.EnvChange(8, _transactionDescriptor, new byte[0]);
                        break;
                    case 7: // commit
                        _executor.Commit();
                        response.EnvChange(9, new byte[0], _transactionDescriptor);
                        break;
                    case 8: // rollback, to a savepoint when named
                    {
                        var name = ReadBVarChar(reader);
                        if (string.IsNullOrEmpty(name))
                        {
                            _executor.Rollback();
                            response.EnvChange(10, new byte[0], _transactionDescriptor);
                        }
                        else
                            _executor.RollbackToSavepoint(name);
                        break;
                    }
                    case 9: // save
                        _executor.Savepoint(ReadBVarChar(reader));
                        break;
                    default:
                        throw new SqlServerException(50000, "Unsupported transaction request " + request);
                }
                response.Done(TdsTokenWriter.TokenDone, 0, 0, 0);
            }
            catch (Exception exception)
            {
                var error = SqlServerException.From(exception);
                response.Error(error.Number, 1, 16, error.Message, ServerName);
                response.Done(TdsTokenWriter.TokenDone, TdsTokenWriter.DoneError, 0, 0);
            }
            Send(response);
        }

        private void Execute(string sql, List<Variable> parameters, bool isRpc)
        {
            var outputs = new List<QueryOutput>();
            SqlServerException error = null;
            try
            {
                _executor.Execute(sql, parameters, outputs);
            }
            catch (Exception exception)
            {
                error = SqlServerException.From(exception);
                if (!(exception is SqlServerException))
                    Console.Error.WriteLine("Statement failed: " + exception.Message + Environment.NewLine + sql);
            }

            var response = new TdsTokenWriter();
            var inTransaction = _executor.InTransaction ? TdsTokenWriter.DoneInTransaction : (ushort)0;
            var doneToken = isRpc ? TdsTokenWriter.TokenDoneInProc : TdsTokenWriter.TokenDone;
            for (var i = 0; i < outputs.Count; i++)
            {
                var output = outputs[i];
                if (output.Columns != null)
                {
                    response.ColumnMetadata(output.Columns);
                    foreach (var row in output.Rows)
                        response.Row(output.Columns, row);
                }
                var more = isRpc || i < outputs.Count - 1 || error != null ? TdsTokenWriter.DoneMore : (ushort)0;
                response.Done(doneToken, (ushort)(more | TdsTokenWriter.DoneCount | inTransaction), output.Command, output.RowCount);
            }
            if (error != null)
            {
                response.Error(error.Number, 1, 16, error.Message, ServerName);
                if (!isRpc)
                    response.Done(TdsTokenWriter.TokenDone, (ushort)(TdsTokenWriter.DoneError | inTransaction), 0, 0);
            }
            if (isRpc)
            {
                response.ReturnStatus(error == null ? 0 : -6);
                response.Done(TdsTokenWriter.TokenDoneProc, (ushort)((error == null ? 0 : TdsTokenWriter.DoneError) | inTransaction), 0, 0);
            }
            else if (outputs.Count == 0 && error == null)
                response.Done(TdsTokenWriter.TokenDone, inTransaction, 0, 0);
            Send(response);
        }

        #endregion

        private void SendError(int number, string message, bool isRpc)
        {
            var response = new TdsTokenWriter();
            response.Error(number, 1, 16, message, ServerName);
            response.Done(isRpc ? TdsTokenWriter.TokenDoneProc : TdsTokenWriter.TokenDone, TdsTokenWriter.DoneError, 0, 0);
            Send(response);
        }

        private void Send(TdsTokenWriter writer)
        {
            _stream.WriteMessage(TdsMessage.TabularResult, writer.ToArray());
        }

        private static int SkipAllHeaders(byte[] payload)
        {
            return payload.Length >= 4 ? BitConverter.ToInt32(payload, 0) : 0;
        }

        private static string ReadBVarChar(BinaryReader reader)
        {
            if (reader.BaseStream.Position >= reader.BaseStream.Length)
                return "";
            return Encoding.Unicode.GetString(reader.ReadBytes(reader.ReadByte() * 2));
        }
    }
}
