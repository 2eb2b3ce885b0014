/*
 * Generic ODBC provider whose uri names a DSN taken from the server value; driver, port and other
 * attributes keep their base behavior.
 */
using RALLEREXService.Entity.Artifact;


namespace RALLEREXService.BLL.DBConfigProvider
{
    public class ODBCDataSource : DBProviderBLL
    {
        public override DBProviderType DBType
        {
            get { return DBProviderType.ODBC; }
        }

        public override string ProviderType
        {
            get { return "ODBC" + HubBitVersion; }
        }

        public override string ConnectionType
        {
            get
            { return "Generic ODBC"; }
        }

        protected override string URI
        {
            get { return string.Format("odbc:DSN={0};", DNSFromServer); }
        }

        private string DNSFromServer
        {
            get
            {
                if (string.IsNullOrEmpty(Server))
                {
                    return string.Empty;
                }
                // Only the text before the first colon is kept: "SalesDsn:9000" gives
                // "odbc:DSN=SalesDsn;". A server with no colon is used whole, and an empty server
                // gives "odbc:DSN=;".
                var iOdbcExt = Server.IndexOf(":");
                if (iOdbcExt < 0)
                {
                    return Server;
                }
                return Server.Substring(0, iOdbcExt);
            }
        }
    }
}
