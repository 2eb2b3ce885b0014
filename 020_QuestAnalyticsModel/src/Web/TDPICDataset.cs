/*
 * Configures a dataset taken from a table on an IC server. After the base configuration, it names
 * the step and object after the table. It then attaches a data source with the table name, the hub
 * database name as the schema, and the query string, and marks the fact valid but not refreshed.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model.Web
{
    public class TDPICDataset : TDPDatasetBase
    {
        private String _icServer;
        private String _port;
        private String _userName;
        private String _password;
        private String _hubDatabaseName;
        private String _tableName;
        private String _queryString;

        public string ICServer
        {
            get { return _icServer; }
            set { _icServer = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string HubDatabaseName
        {
            get { return _hubDatabaseName; }
            set { _hubDatabaseName = value; }
        }

        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        public string QueryString
        {
            get { return _queryString; }
            set { _queryString = value; }
        }

        /// <summary>
        /// Every connection field starts empty and the column list empty, so a dataset configured
        /// without setting them produces zero fact columns.
        /// </summary>
        public TDPICDataset()
        {
            ICServer = "";
            Port = "";
            UserName = "";
            Password = "";
            HubDatabaseName = "";
            TableName = "";
            QueryString = "";
            DataSetName = "";
            Columns = new List<TDPColumn>();
        }

        public override void ConfigureUsingTDPDataSet(DataSetFact datasetfact)
        {
            base.ConfigureUsingTDPDataSet(datasetfact);

            var _tdpDataset = this;

            datasetfact.Steps[0].Name = _tdpDataset.TableName;

            DataSource ds = new DataSource();
            // The data source uses the same "ODBC_" name prefix as the ODBC dataset; the server,
            // port, user name and password are not copied onto it here.
            ds.Name = "ODBC_" + datasetfact.Name;            
            ds.ObjectName = _tdpDataset.TableName;
            // The hub database name is stored as the object's schema name.
            ds.ObjectSchemaName = _tdpDataset.HubDatabaseName;
            ds.QueryString = _tdpDataset.QueryString;
            datasetfact.ObjectName = _tdpDataset.TableName;
            datasetfact.DataSource = ds;
            datasetfact.ConfiguredStatus = ConfiguredStatus.AllStepsValid;
            datasetfact.RefreshStatus = RefreshStatus.NotRefreshed;
        }
    }
}
