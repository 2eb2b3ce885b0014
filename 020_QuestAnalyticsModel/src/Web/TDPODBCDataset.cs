/*
 * Configures a dataset taken from an ODBC table or query. After the base configuration, it names
 * the first step and the object after the table. It then attaches a data source holding the table
 * name and query string, and marks the fact valid but not refreshed.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model.Web
{
    public class TDPODBCDataset : TDPDatasetBase
    {
        private String _dsnName;
        private String _userName;
        private String _password;
        private String _databaseName;
        private String _tableName;
        private String _queryString;

        public string DSNName
        {
            get { return _dsnName; }
            set { _dsnName = value; }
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

        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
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
        /// All fields start empty, including the column list, so the base configuration creates no
        /// fact columns until columns are supplied.
        /// </summary>
        public TDPODBCDataset()
        {
            DSNName = "";
            UserName = "";
            Password = "";
            DatabaseName = "";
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
            // Only the table name and query string reach the data source here; DSNName, UserName,
            // Password and DatabaseName are not copied onto it.
            ds.Name = "ODBC_" + datasetfact.Name;            
            ds.ObjectName = _tdpDataset.TableName;
            ds.QueryString = _tdpDataset.QueryString;
            datasetfact.ObjectName = _tdpDataset.TableName;
            datasetfact.DataSource = ds;
            datasetfact.ConfiguredStatus = ConfiguredStatus.AllStepsValid;
            datasetfact.RefreshStatus = RefreshStatus.NotRefreshed;
        }
    }
}
