/*
 * Stand-in for SQL Server (part of the SQL Server replacement): one TDS message as the client sent
 * it, with the packet type, the status of its first packet and the joined payload.
 */
namespace Torderel.SqlServerReplacement
{
    public sealed class TdsMessage
    {
        public const byte SqlBatch = 0x01;
        public const byte Rpc = 0x03;
        public const byte Attention = 0x06;
        public const byte TransactionManager = 0x0E;
        public const byte Login7 = 0x10;
        public const byte PreLogin = 0x12;
        public const byte TabularResult = 0x04;

        public TdsMessage(byte type, byte status, byte[] payload)
        {
            Type = type;
            Status = status;
            Payload = payload;
        }

        public byte Type { get; }
        public byte Status { get; }
        public byte[] Payload { get; }

        public bool ResetsConnection
        {
            get { return (Status & (TdsPacketStream.StatusResetConnection | TdsPacketStream.StatusResetConnectionSkipTran)) != 0; }
        }
    }
}
