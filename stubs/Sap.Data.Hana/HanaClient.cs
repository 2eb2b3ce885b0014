// Stand-in for the SAP HANA ADO.NET client (Sap.Data.Hana, not served): the client objects work as ADO.NET
// objects (their common part in Sap.Data.Client); opening a connection fails as the real client fails when no HANA server answers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Sap.Data.Client;

namespace Sap.Data.Hana
{
    public enum HanaDbType
    {
        AlphaNum, BigInt, Blob, Boolean, Clob, Date, Decimal, Double, Integer, NClob, NVarChar, Real, SecondDate,
        ShortText, SmallDecimal, SmallInt, Text, Time, TimeStamp, TinyInt, VarBinary, VarChar
    }

    public enum HanaBulkCopyOptions { Default = 0, KeepIdentity = 1, TableLock = 2, UseInternalTransaction = 4 }

    public sealed class HanaConnection : ClientConnection<HanaCommand>
    {
        public HanaConnection() : this(string.Empty) { }
        public HanaConnection(string connectionString) : base("Server", connectionString) { }

        /// <summary>
        /// This stub never raises InfoMessage; the real client raises it for messages the server
        /// sends.
        /// </summary>
        public event HanaInfoMessageEventHandler InfoMessage;

        /// <summary>Changes a user's password on the server named by the connect string (needs the server).</summary>
        public static void ChangePassword(string connectionString, string newPassword)
        {
            // newPassword is ignored in this stub, and the Open call always throws, so no password
            // is changed.
            new HanaConnection(connectionString).Open();
        }

        public override void Open()
        {
            // No HANA server can be reached: the client reports the network failure it reports for a host that does not answer.
            throw new HanaException("Connection failed (RTE:[89006] System call 'connect' failed): no HANA server answers at " + DataSource + ".", -10709);
        }
    }

    public sealed class HanaCommand : ClientCommand<HanaConnection, HanaParameter, HanaTransaction, HanaDataReader>
    {
        public HanaCommand() : this(string.Empty) { }
        public HanaCommand(string commandText) : this(commandText, null) { }
        public HanaCommand(string commandText, HanaConnection connection) : base(commandText, connection) { }
    }

    public sealed class HanaTransaction : ClientTransaction
    {
        internal HanaTransaction(HanaConnection connection, IsolationLevel level) : base(connection, level) { }
    }

    public sealed class HanaParameter : ClientParameter
    {
        public HanaParameter() { }
        public HanaParameter(string name, HanaDbType type, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
            : base(name, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value) { HanaDbType = type; }

        public HanaDbType HanaDbType { get; set; }
    }

    public sealed class HanaDataReader : ClientDataReader
    {
        public HanaDataReader(DataTable table) : base(table) { }
        public HanaDecimal GetHanaDecimal(int i) { return new HanaDecimal(GetDecimal(i)); }
    }

    public sealed class HanaDataAdapter : ClientDataAdapter<HanaCommand> { }

    public sealed class HanaCommandBuilder : ClientCommandBuilder<HanaCommand>
    {
        public HanaCommandBuilder(HanaDataAdapter adapter) { DataAdapter = adapter; }
    }

    public sealed class HanaError : ClientError
    {
        public HanaError(string message, int messageNumber) : base(message, messageNumber) { }
        public int NativeError { get { return MessageNumber; } }
        public string Source { get; set; }
    }

    [Serializable]
    public sealed class HanaException : ClientException<HanaError>
    {
        public HanaException(string message, int number) : base(new HanaError(message, number)) { }
        public int NativeError { get { return Errors.Count > 0 ? Errors[0].NativeError : 0; } }
    }

    public sealed class HanaInfoMessageEventArgs : ClientInfoMessageEventArgs<HanaError>
    {
        public HanaInfoMessageEventArgs(string message) : base(new HanaError(message, 0)) { }
    }

    public delegate void HanaInfoMessageEventHandler(object sender, HanaInfoMessageEventArgs e);

    public sealed class HanaBulkCopy : ClientBulkCopy
    {
        /// <summary>
        /// The options and transaction arguments are ignored in this stub, unlike the real
        /// HanaBulkCopy, which applies them to the copy.
        /// </summary>
        public HanaBulkCopy(HanaConnection connection, HanaBulkCopyOptions options, HanaTransaction transaction) : base(connection) { }
        public HanaBulkCopyColumnMappingCollection ColumnMappings { get; } = new HanaBulkCopyColumnMappingCollection();
    }

    public sealed class HanaBulkCopyColumnMappingCollection : List<KeyValuePair<int, int>>
    {
        public void Add(int sourceColumn, int destinationColumn) { Add(new KeyValuePair<int, int>(sourceColumn, destinationColumn)); }
    }

    /// <summary>An exact numeric of HANA (DECIMAL, up to 38 digits; decimal holds what the parts read).</summary>
    public struct HanaDecimal
    {
        private readonly decimal value;
        public HanaDecimal(decimal value) { this.value = value; }
        public decimal ToDecimal() { return value; }
        public override string ToString() { return value.ToString(CultureInfo.InvariantCulture); }
    }
}
