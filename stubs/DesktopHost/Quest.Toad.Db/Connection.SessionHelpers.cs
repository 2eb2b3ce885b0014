// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Quest.FastData;
using Quest.FastData.RowRead;

namespace Quest.Toad.Db
{
    public partial class Connection
    {
        private readonly List<string> _sqlCategory = new List<string>();
        private readonly List<string> _startupScripts = new List<string>();
        private readonly string _uniqueId = Guid.NewGuid().ToString("N");

        public const string OracleODBCDriverName = "OracleODBCDriverName";
        public const string OracleODBCDriver64BitSuffix = "OracleODBCDriver64BitSuffix";

        public List<string> SqlCategory { get { return _sqlCategory; } }
        public string UniqueID { get { return _uniqueId; } }
        /// <summary>Rows already imported before a bulk import failed.</summary>
        protected int alreadyImported;
        /// <summary>Whether an import shrinks its block size when it runs out of memory.</summary>
        protected bool OptimizeBlockSize { get; set; }

        /// <summary>A script run on each new session of the connection.</summary>
        protected void AddStartupScript(string script) { if (!string.IsNullOrEmpty(script)) _startupScripts.Add(script); }
        public IList<string> StartupScripts { get { return _startupScripts; } }


        /// <summary>The ODBC drivers installed on this machine (none known here).</summary>
        protected static string[] GetDSNDriverNames() { return new string[0]; }
        protected static bool IsODBCDriverInstalledSameBits(string driver) { return Array.IndexOf(GetDSNDriverNames(), driver) >= 0; }
        protected static bool Is64bitODBCDriverInstalled(string driver) { return Environment.Is64BitProcess && IsODBCDriverInstalledSameBits(driver); }
        protected static bool Is32bitODBCDriverInstalled(string driver) { return !Environment.Is64BitProcess && IsODBCDriverInstalledSameBits(driver); }
        /// <summary>The culture settings of the operating system, for the support bundle.</summary>
        protected string OSCultureInfo() { return "Culture: " + CultureInfo.CurrentCulture.Name + ", UI culture: " + CultureInfo.CurrentUICulture.Name; }
        /// <summary>The display format the grid settings give a data type (none: the type's own).</summary>
        protected string GetDataTypeFormatString(string dataTypeName) { return null; }

        /// <summary>Called around a command that runs for a while (the UI may show it as busy).</summary>
        public void StartExecutingCommand(IDbCommand command) { }
        public void DoneExecutingCommand(IDbCommand command) { }
        /// <summary>Keeps a lost session from being restarted automatically.</summary>
        public void SuppressRestartOnConnectionLost(IDbConnection connection) { }

        /// <summary>Reads rows of a data reader one at a time.</summary>
        public DataReaderRowReader CreateRowReader(IDataReader reader, FastReadOptions options) { return new DataReaderRowReader(reader); }
        /// <summary>Loads rows of a data reader into a table.</summary>
        public DataReaderTableLoader CreateTableLoader(IDataReader reader, FastReadOptions options) { return new DataReaderTableLoader(reader); }
    }
}
