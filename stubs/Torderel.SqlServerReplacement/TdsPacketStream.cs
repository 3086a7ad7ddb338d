/*
 * Stand-in for SQL Server (part of the SQL Server replacement): reads and writes TDS messages on
 * one client connection. A message is one or more packets with an 8-byte header (type, status,
 * big-endian length, SPID, packet number, window); the last packet carries the end-of-message bit.
 * Outgoing messages are cut into packets of the size agreed at login.
 */
using System;
using System.IO;

namespace Torderel.SqlServerReplacement
{
    public sealed class TdsPacketStream
    {
        public const byte StatusEndOfMessage = 0x01;
        public const byte StatusResetConnection = 0x08;
        public const byte StatusResetConnectionSkipTran = 0x10;

        private readonly Stream _stream;

        public TdsPacketStream(Stream stream)
        {
            _stream = stream;
            PacketSize = 4096;
        }

        public int PacketSize { get; set; }

        /// <summary>Reads one whole message; null when the client has closed the connection.</summary>
        public TdsMessage ReadMessage()
        {
            var payload = new MemoryStream();
            var header = new byte[8];
            byte type = 0, firstStatus = 0;
            var first = true;
            while (true)
            {
                if (!ReadExactly(header, 8))
                    return null;
                var length = (header[2] << 8) | header[3];
                if (length < 8)
                    throw new InvalidDataException("TDS packet shorter than its header");
                var body = new byte[length - 8];
                if (!ReadExactly(body, body.Length))
                    return null;
                if (first)
                {
                    type = header[0];
                    firstStatus = header[1];
                    first = false;
                }
                payload.Write(body, 0, body.Length);
                if ((header[1] & StatusEndOfMessage) != 0)
                    return new TdsMessage(type, firstStatus, payload.ToArray());
            }
        }

        public void WriteMessage(byte type, byte[] payload)
        {
            var chunk = PacketSize - 8;
            var offset = 0;
            byte packetNumber = 1;
            do
            {
                var size = Math.Min(chunk, payload.Length - offset);
                var last = offset + size >= payload.Length;
                var packet = new byte[size + 8];
                packet[0] = type;
                packet[1] = last ? StatusEndOfMessage : (byte)0;
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetNumber++;
                Buffer.BlockCopy(payload, offset, packet, 8, size);
                _stream.Write(packet, 0, packet.Length);
                offset += size;
            }
            while (offset < payload.Length);
            _stream.Flush();
        }

        private bool ReadExactly(byte[] buffer, int count)
        {
            var read = 0;
            while (read < count)
            {
                var n = _stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }
    }
}
