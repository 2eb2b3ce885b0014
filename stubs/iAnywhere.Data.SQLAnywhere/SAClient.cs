// Stand-in for the SAP SQL Anywhere / IQ ADO.NET client (iAnywhere.Data.SQLAnywhere, not served): the client objects work as ADO.NET
// objects (their common part in Sap.Data.Client); opening a connection fails as the real client fails when no SQL Anywhere server answers.
using System;
using System.Data;
using Sap.Data.Client;

namespace iAnywhere.Data.SQLAnywhere
{
    public enum SADbType
    {
        BigInt, Binary, Bit, Char, Date, DateTime, Decimal, Double, Image, Integer, Money, NChar, NVarChar, Numeric,
        Real, SmallDateTime, SmallInt, SmallMoney, Text, Time, TimeStamp, TinyInt, UniqueIdentifier, UnsignedBigInt,
        UnsignedInt, UnsignedSmallInt, VarBinary, VarChar, Xml
    }

    public enum SAMessageType { Action, Info, Status, Warning, Error }

    public enum SABulkCopyOptions { Default = 0, KeepIdentity = 1, TableLock = 2, UseInternalTransaction = 4 }

    public sealed class SAConnection : ClientConnection<SACommand>
    {
        public SAConnection() : this(string.Empty) { }
        public SAConnection(string connectionString) : base("ENG", connectionString) { }

        /// <summary>
        /// Never raised in this stub, unlike the real client, which raises it for warnings and
        /// informational messages that the server sends.
        /// </summary>
        public event SAInfoMessageEventHandler InfoMessage;

        /// <summary>Changes a user's password on the server named by the connect string (needs the server).</summary>
        public static void ChangePassword(string connectionString, string newPassword)
        {
            new SAConnection(connectionString).Open();
        }

        public override void Open()
        {
            // No SQL Anywhere server can be reached: the client reports the network failure it reports for a host that does not answer.
            throw new SAException("Database server not found: no SQL Anywhere server \"" + DataSource + "\" answers.", -100);
        }
    }

    public sealed class SACommand : ClientCommand<SAConnection, SAParameter, SATransaction, SADataReader>
    {
        public SACommand() : this(string.Empty) { }
        public SACommand(string commandText) : this(commandText, null) { }
        public SACommand(string commandText, SAConnection connection) : base(commandText, connection) { }
    }

    public sealed class SATransaction : ClientTransaction
    {
        internal SATransaction(SAConnection connection, IsolationLevel level) : base(connection, level) { }
    }

    public sealed class SAParameter : ClientParameter
    {
        public SAParameter() { }
        public SAParameter(string name, SADbType type, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
            : base(name, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value) { SADbType = type; }

        public SADbType SADbType { get; set; }
    }

    public sealed class SADataReader : ClientDataReader
    {
        public SADataReader(DataTable table) : base(table) { }
        public DateTimeOffset GetDateTimeOffset(int i) { object v = GetValue(i); return v is DateTimeOffset ? (DateTimeOffset)v : new DateTimeOffset(Convert.ToDateTime(v)); }
        public TimeSpan GetTimeSpan(int i) { object v = GetValue(i); return v is TimeSpan ? (TimeSpan)v : TimeSpan.Parse(Convert.ToString(v)); }
        public ushort GetUInt16(int i) { return Convert.ToUInt16(GetValue(i)); }
        public uint GetUInt32(int i) { return Convert.ToUInt32(GetValue(i)); }
        public ulong GetUInt64(int i) { return Convert.ToUInt64(GetValue(i)); }
    }

    public sealed class SADataAdapter : ClientDataAdapter<SACommand> { }

    public sealed class SACommandBuilder : ClientCommandBuilder<SACommand>
    {
        public SACommandBuilder(SADataAdapter adapter) { DataAdapter = adapter; }
    }

    public sealed class SAError : ClientError
    {
        public SAError(string message, int messageNumber) : base(message, messageNumber) { }
        public int NativeError { get { return MessageNumber; } }
    }

    [Serializable]
    public sealed class SAException : ClientException<SAError>
    {
        public SAException(string message, int number) : base(new SAError(message, number)) { }
        public int NativeError { get { return Errors.Count > 0 ? Errors[0].NativeError : 0; } }
    }

    public sealed class SAInfoMessageEventArgs : ClientInfoMessageEventArgs<SAError>
    {
        public SAInfoMessageEventArgs(SAMessageType type, string message) : base(new SAError(message, 0)) { MessageType = type; }
        public SAMessageType MessageType { get; private set; }
    }

    public delegate void SAInfoMessageEventHandler(object sender, SAInfoMessageEventArgs e);

    public sealed class SABulkCopy : ClientBulkCopy
    {
        /// <summary>
        /// The options and transaction are ignored in this stub, unlike the real client's
        /// SABulkCopy, which applies them to the copy.
        /// </summary>
        public SABulkCopy(SAConnection connection, SABulkCopyOptions options, SATransaction transaction) : base(connection) { }
    }
}
