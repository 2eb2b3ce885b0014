// Stand-in for the SAP ASE ADO.NET client (Sybase.Data.AseClient, not served): the client objects work as ADO.NET
// objects (their common part in Sap.Data.Client); opening a connection fails as the real client fails when no ASE server answers.
using System;
using System.Data;
using System.Globalization;
using Sap.Data.Client;

namespace Sybase.Data.AseClient
{
    public enum AseDbType
    {
        BigInt, Binary, Bit, Char, Date, DateTime, Decimal, Double, Image, Integer, Money, NChar, NVarChar, Numeric,
        Real, SmallDateTime, SmallInt, SmallMoney, Text, Time, TimeStamp, TinyInt, UnsignedBigInt, UnsignedInt,
        UnsignedSmallInt, VarBinary, VarChar, UniChar, UniVarChar, Unitext, BigDateTime
    }

    public sealed class AseConnection : ClientConnection<AseCommand>
    {
        public AseConnection() : this(string.Empty) { }
        public AseConnection(string connectionString) : base("Data Source", connectionString) { }

        public event AseInfoMessageEventHandler InfoMessage;
        /// <summary>Raised around each client call when tracing is on (method entered / left).</summary>
        public event TraceEnterEventHandler TraceEnter;
        public event TraceExitEventHandler TraceExit;

        /// <summary>Changes a login's password on the server named by the connect string (needs the server).</summary>
        public static void ChangePassword(string connectionString, string newPassword)
        {
            new AseConnection(connectionString).Open();
        }

        public override void Open()
        {
            // No ASE server can be reached: the client reports the network failure it reports for a host that does not answer.
            throw new AseException("Client unable to establish a connection: no ASE server answers at " + DataSource + ".", 30012);
        }
    }

    public sealed class AseCommand : ClientCommand<AseConnection, AseParameter, AseTransaction, AseDataReader>
    {
        public AseCommand() : this(string.Empty) { }
        public AseCommand(string commandText) : this(commandText, null) { }
        public AseCommand(string commandText, AseConnection connection) : base(commandText, connection) { }
        /// <summary>Whether parameters are bound by name (true) or by position.</summary>
        public bool NamedParameters { get; set; } = true;
    }

    public sealed class AseTransaction : ClientTransaction
    {
        internal AseTransaction(AseConnection connection, IsolationLevel level) : base(connection, level) { }
    }

    public sealed class AseParameter : ClientParameter
    {
        public AseParameter() { }
        public AseParameter(string name, AseDbType type, int size, ParameterDirection direction, bool isNullable, byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, object value)
            : base(name, size, direction, isNullable, precision, scale, sourceColumn, sourceVersion, value) { AseDbType = type; }

        public AseDbType AseDbType { get; set; }
    }

    public sealed class AseDataReader : ClientDataReader
    {
        public AseDataReader(DataTable table) : base(table) { }
        public AseDecimal GetAseDecimal(int i) { return new AseDecimal(GetDecimal(i)); }
    }

    public sealed class AseDataAdapter : ClientDataAdapter<AseCommand> { }

    public sealed class AseCommandBuilder : ClientCommandBuilder<AseCommand>
    {
        public AseCommandBuilder(AseDataAdapter adapter) { DataAdapter = adapter; }
    }

    public sealed class AseError : ClientError
    {
        public AseError(string message, int messageNumber) : base(message, messageNumber) { }
        /// <summary>Whether the message came from the server (not from the client library).</summary>
        public bool IsFromServer { get; set; } = true;
    }

    [Serializable]
    public sealed class AseException : ClientException<AseError>
    {
        public AseException(string message, int number) : base(new AseError(message, number)) { }
    }

    public sealed class AseInfoMessageEventArgs : ClientInfoMessageEventArgs<AseError>
    {
        public AseInfoMessageEventArgs(string message) : base(new AseError(message, 0)) { }
    }

    public delegate void AseInfoMessageEventHandler(object sender, AseInfoMessageEventArgs e);

    public sealed class AseBulkCopy : ClientBulkCopy
    {
        public AseBulkCopy(AseConnection connection) : base(connection) { }
    }

    /// <summary>An exact numeric of ASE (up to 38 digits; decimal holds what the parts read).</summary>
    public struct AseDecimal : IComparable
    {
        private readonly decimal value;
        private readonly bool notNull;
        public static readonly AseDecimal Zero = new AseDecimal(0m);
        public static readonly AseDecimal Null = new AseDecimal();

        public AseDecimal(decimal value) { this.value = value; notNull = true; }
        public AseDecimal(int precision, int scale) { value = 0m; notNull = true; Precision = precision; Scale = scale; }
        /// <summary>A value kept as its precision, scale and the 16 bytes of the decimal.</summary>
        public AseDecimal(int precision, int scale, byte[] bytes) : this(precision, scale)
        {
            if (bytes != null && bytes.Length == 16)
                value = new decimal(new[] { BitConverter.ToInt32(bytes, 0), BitConverter.ToInt32(bytes, 4), BitConverter.ToInt32(bytes, 8), BitConverter.ToInt32(bytes, 12) });
        }
        public int Precision { get; private set; }
        public int Scale { get; private set; }
        public bool IsNull { get { return !notNull; } }
        public decimal ToDecimal() { return value; }
        public double ToDouble() { return (double)value; }
        public static AseDecimal Parse(string s) { return new AseDecimal(decimal.Parse(s, NumberStyles.Any, CultureInfo.InvariantCulture)); }
        public static bool TryParse(string s, out AseDecimal result)
        {
            decimal d;
            bool ok = decimal.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            result = ok ? new AseDecimal(d) : Null;
            return ok;
        }
        public int CompareTo(object obj) { return obj is AseDecimal ? value.CompareTo(((AseDecimal)obj).value) : 1; }
        public override string ToString() { return IsNull ? string.Empty : value.ToString(CultureInfo.InvariantCulture); }
    }

    public delegate void TraceEnterEventHandler(AseConnection connection, object source, string method, object[] parameters);
    public delegate void TraceExitEventHandler(AseConnection connection, object source, string method, object returnValue);
}
