/*
 * Supplies MySqlDataSource's values to DBProviderBLL. ProviderType is ODBC plus HubBitVersion. The
 * uri is built from driver, server, database and port, with a built-in driver name and port 3306
 * used when connInfo and the TDP XML give none.
 */
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;


namespace RALLEREXService.BLL.DBConfigProvider
{
    public class MySqlDataSource:DBProviderBLL
    {
        public override DBProviderType DBType
        {
            get { return DBProviderType.MySql; }
        }

        public override string ProviderType
        {
            get { return "ODBC"+HubBitVersion; }
        }

        public override string ConnectionType
        {
            get { return "MySQL"; }
        }

        protected override string URI
        {
            // Example: Host "db1", Database "sales", no drivers and no Port element give
            // "odbc:DRIVER=" plus the default driver name, followed by
            // ";server=db1;database=sales;port=3306;".
            get { return string.Format("odbc:DRIVER={0};server={1};database={2};port={3};", Driver, Server, DBName, PortNumber); }
        }

        protected override string Driver
        {
            get
            {
                var dd = base.Driver;
                if (!string.IsNullOrEmpty(dd))
                {
                    return dd;
                }
                else
                {
                    return "MySQL ODBC 5.3 Driver(Toad Intelligence Central)";
                }
            }
        }

        protected override string PortNumber
        {
            get
            {
               var pp = base.PortNumber;
               if (!string.IsNullOrEmpty(pp))
               {
                   return pp;
               }
               else
               {
                   return "3306";
               }
            }
        }

        protected override string ConfigExtension
        {
            get {
                string configExt = string.Empty;
                bool isWinAuth;
                // bool.TryParse ignores letter case, so "True" adds the integrated-security
                // attribute while "yes" or an empty value adds nothing.
                if (bool.TryParse(WinAuth, out isWinAuth) && isWinAuth)
                {
                    configExt = " odbcExtra='Integrated Security = SSPI'";
                }
                return configExt;
            }
        }
        
    }
}
