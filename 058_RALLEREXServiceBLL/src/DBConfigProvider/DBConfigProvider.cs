/*
 * Two database providers built on the shared provider bases. DB2DataSource adds only its DB type
 * to ODBCDataSource. SqlServerDataSource supplies the SQL Server ODBC driver and URI and maps the
 * Windows-authentication flag in two places. TransferToTDPConfigXML lets the base build the XML
 * and then rewrites its Authentication element. ConfigExtension adds integrated security to the
 * connection string when WinAuth parses as true.
 */
using RALLEREXService.Common;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;

namespace RALLEREXService.BLL.DBConfigProvider
{
    public class DB2DataSource : ODBCDataSource
    {
        public override DBProviderType DBType
        {
            get
            {
                return DBProviderType.DB2;
            }
        }
    }

    public class SqlServerDataSource : DBProviderBLL
    {
        public override string TransferToTDPConfigXML(ScriptConnectionInfo connInfo)
        {
            // The base call comes first because the Authentication element is read from XmlTdp
            // after it returns.
            base.TransferToTDPConfigXML(connInfo);
            var authValue = GetElement(XmlTdp, "Authentication");

            if (authValue != null)
            {
                bool boolVal = false;
                // An IsWinAuth that does not parse as a boolean leaves boolVal false, which gives
                // "SqlServer". The element is changed only if it already exists.
                bool.TryParse(connInfo.IsWinAuth, out boolVal);
                authValue.Value = boolVal ? "Integrated" : "SqlServer";
            }

            return XmlTdp == null ? string.Empty : XmlTdp.ToString();
        }

        public override DBProviderType DBType
        {
            get
            {
                return DBProviderType.SqlServer;
            }
        }
        public override string ProviderType
        {
            get
            {
                return "ODBC" + HubBitVersion;
            }
        }
        public override string ConnectionType
        {
            get
            {
                return "SQL Server";
            }
        }

        protected override string URI
        {
            get
            {
                // Server and DBName come from the base class; TDS_Version=8.0 is passed to the
                // driver as written.
                return string.Format(@"odbc:DRIVER={0};server={1};database={2};TDS_Version=8.0;", Driver, Server, DBName);
            }
        }

        protected override string Driver
        {
            get
            {
                var driver = base.Driver;
                if (!string.IsNullOrEmpty(driver))
                {
                    return driver;
                }
                return "SQL Server";
            }
        }

        // @odbcExtra="Extended Properties='odbcExtra=Integrated Security=SSPI'"
        // need space at the beginning of ' odbcExtra', otherwise in service this extension will be joined with server name
        protected override string ConfigExtension
        {
            get
            {
                string winAuthExtraPart = string.Empty;
                // A WinAuth value that is null or not "true"/"false" counts as false.
                bool isWinAuth;
                if (bool.TryParse(WinAuth, out isWinAuth) && isWinAuth)
                {
                    winAuthExtraPart = " odbcExtra='Integrated Security = SSPI'";
                }
                return winAuthExtraPart;
            }            
        }
    }
}
