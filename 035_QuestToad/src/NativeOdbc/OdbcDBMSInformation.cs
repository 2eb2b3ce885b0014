using System.Text;

namespace Quest.Toad.NativeOdbc
{
    /// <summary>
    /// Reports the product name and version for a connection; the name and version are cached after
    /// the first read.
    /// </summary>
    public sealed class OdbcDBMSInformation
    {
        #region instance variables

        private readonly OdbcHandle _connectionHandle;
        private string dbmsName;
        private string dbmsVersion;

        #endregion

        #region constructors

        public OdbcDBMSInformation(OdbcHandle connectionHandle)
        {
            _connectionHandle = connectionHandle;
        }

        #endregion

        #region properties

        /// <summary>
        /// Specifies the type of database that this instance of the ODBC driver was designed for.
        /// </summary>
        public string DatabaseName
        {
            get 
            { 
                // The database name is not cached, because the current database can change on the
                // connection, so each access queries the driver again.
                lock (this)
                {
                    return OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DATABASE_NAME);
                }
            }
        }

        /// <summary>
        /// Specifies the name of the DDBMS product that this instance of the ODBC driver has been optimized for.
        /// </summary>
        public string DBMSName
        {
            get 
            { 
                lock (this)
                {
                    if (dbmsName == null)
                        dbmsName = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DBMS_NAME);
                    return dbmsName;
                }
            }
        }

        /// <summary>
        /// Specifies the version of the DBMS that this instance of the ODBC driver has been optimized for.
        /// </summary>
        public string DBMSVersion
        {
            get 
            {
                lock (this)
                {
                    if (dbmsVersion == null)
                        dbmsVersion = OdbcDriverManager.GetStringData(_connectionHandle, OdbcAPI.GETINFOFLAGS.SQL_DBMS_VER);
                    return dbmsVersion;
                }
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();         
            sb.Append("DatabaseException Name:");
            sb.AppendLine(DatabaseName);
            sb.Append("DBMSName: ");
            sb.AppendLine(DBMSName);
            sb.Append("DBMSVersion: ");
            sb.AppendLine(DBMSVersion);
            return sb.ToString();
        }

        #endregion
    }
}
