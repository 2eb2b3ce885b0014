/*
 * Tree node for one connected database. Its name joins the host, an optional service name and the
 * connection's short description. CreateTlrCollection builds the child nodes according to server
 * version, installation type and user options. Init registers the versioned grants queries that
 * CreateDatabaseGrantsTrl attaches, so Init must run before grants nodes are created.
 * DatabaseGrantsQueryDone renames columns and decodes values in the fetched grants table.
 */
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.ProviderCommon;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Trl.Parameters;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    /// <summary>
    /// Summary description for DatabaseTrl.
    /// </summary>
    public sealed class LUWDatabaseTrl : DB2ObjectTrl, ITrlType
    {
        private static Sql sqlLUWDatabaseGrants;
        private readonly string _name;

        /// <summary>
        /// Builds the display name. With host h, service s and description d, the name is "h:s -
        /// d"; without a service it is "h - d".
        /// </summary>
        public LUWDatabaseTrl(string trl, IConnection conn)
          : base(trl, conn)
        {
            string hostname = conn.ConnectOptions.HostName;
            // The service name is read only when the admin DLL can be used; otherwise it stays
            // empty and no colon is added.
            string serviceName = (DB2Utils.CanUseAdminDll)?((DB2ToadConnection) conn).ServiceName: "";
            if (!string.IsNullOrEmpty(serviceName))
                hostname = hostname + ":" + serviceName;
            _name = hostname + " - " + conn.ConnectOptions.DescriptionShort;
            // Name returns _name, so _name must be set before Description is built from it.
            Description = DB2Captions.Database + ": " + Name;
            ImageIndex = 206;
        }

        public override string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Builds the children in display order. Connection, parameter and grants nodes and the
        /// script history are added for every connection. The others depend on version checks, on
        /// the freeware check, or on the beta or DBA option together with the non-analyst check.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection trls = new TrlCollection();

            trls.Add(new ConnectionPropertyTrl(Location + "/CONNECTION", Connection));

            // The system info node needs major version 9 or later and an existing
            // registry-variables view.
            if (Connection.Version.Major >= 9)
            {
                if (((DB2ToadConnection)Connection).RegVariablesViewExists())
                {
                    trls.Add(new DBSysInfoTrl(Location + "/DBSYSINFO", Connection));
                }
            }

            trls.Add(new ShowParametersTrl(Location + "/DBMPARAMETERS", Connection));
            trls.Add(new DBParametersTrl(Location + "/DBPARAMETERS", Connection));

            // 8.1 does not have this view
            if (!Quest.Toad.Map.MapValidation.IsValidFreeware(Connection) && Connection.Version >= Constants.Versions.V97)
            {
                // Freeware connections and servers below V97 do not get this node, which matches
                // the 9.7 tag on its query.
                trls.Add(new InvalidObjectsListTrl(Location + "/INVALIDOBJECTS", Connection));
            }

            // User only features
            if (Global.IsBeta || MapValidation.CurrToadOptions.Db2LuwDba)
            {
                // Every node in this block also needs the beta build or the Db2LuwDba option, and
                // is skipped in the analysts app.
                if (!MapValidation.IsAnalystsApp())
                {
                    if (Connection.Version.Major >= 9)
                    {
                        if (((DB2ToadConnection)Connection).RegVariablesViewExists())
                        {
                            trls.Add(new DBRegistryTrl(Location + "/DBREGISTRY", Connection));
                        }
                    }

                    trls.Add(new ShowClientApplicationsTrl(Location + "/APPLICATIONS", Connection));

                    // A null active interface counts as a full install, so the utilities node is
                    // added in that case too.
                    if (DB2Utils.ActiveDB2Interface == null || DB2Utils.ActiveDB2Interface.InstallationType != DB2InstallationType.DataServerClient)
                    {
                        trls.Add(new UtilityDetailTrlV8(Location + "/UTILITIES", Connection));
                    }

                    // not available in /SAN installs DB2v9
                    if (Connection.Version.Major >= 10)
                    {
                        // Members are listed only from major version 10.
                        trls.Add(new DbInstanceInfoListTrl(Location + "/MEMBERS", Connection));
                    }

                    if (Connection.Version.Major >= 9)
                    {
                        // The table function does not exist in DB2 9.8
                        if ((Connection.Version.Major != 9) || (Connection.Version.Minor != 8))
                            trls.Add(new HadrDetailTrl(Location + "/HADR", Connection));
                        trls.Add(new DatabaseSpaceUsageTrl(Location + "/SPACEUSAGE", Connection));
                    }

                    if (Connection.Version >= Constants.Versions.V97)
                    {
                        trls.Add(new DatabaseRealTimeStatsTrl(Location + "/REALTIMESTATS", Connection));
                    }

                    trls.Add(new MonitorTrl(Location + "/MONITOR", Connection));

                    if (Connection.Version >= Constants.Versions.V97)
                    {
                        trls.Add(new DatabaseLockWaitsListTrl(Location + "/LOCKWAITS", Connection));
                    }

                    if (Connection.Version >= Constants.Versions.V95)
                    {
                        trls.Add(new DatabaseWlmStatsTrl(Location + "/WLMSTATS", Connection));
                    }

                    if (Connection.Version >= Constants.Versions.V95)
                    {
                        trls.Add(new DiagnosticLogTrl(Location + "/DIAGLOG", Connection));
                    }
                }
            }

            // Everyone gets
            trls.Add(CreateDatabaseGrantsTrl(Location + "/PRIVILEGE", Connection, Description));
            trls.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

            return trls;
        }

        /// <summary>
        /// Registers the grants query and two variants with Add. Each is tagged with its own
        /// version string, and the later ones add authority columns: SECADM from 9.1, and
        /// DATAACCESS, ACCESSCTRL, EXPLAIN, SQLADM and WLMADM from 9.7.
        /// </summary>
        public static void Init()
        {
            sqlLUWDatabaseGrants = new Sql(typeof(LUWDatabaseTrl), "ShowLUWDatabaseAuth", "Show LUW Database Auth",
                                           "SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(GRANTOR) AS GRANTOR, DBADMAUTH AS DBADM, CONNECTAUTH AS CONNECT, QUIESCECONNECTAUTH AS QUIESCE_CONNECT, LOADAUTH AS LOAD, CREATETABAUTH AS CREATETAB, IMPLSCHEMAAUTH AS IMPLICIT_SCHEMA, BINDADDAUTH AS BINDADD, NOFENCEAUTH AS CREATE_NOT_FENCED_ROUTINE, EXTERNALROUTINEAUTH AS CREATE_EXTERNAL_ROUTINE FROM SYSCAT.DBAUTH ORDER BY GRANTEE, GRANTEETYPE FOR FETCH ONLY WITH UR",
                                           "DB2", "8.1");

            sqlLUWDatabaseGrants.Add("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(GRANTOR) AS GRANTOR, DBADMAUTH AS DBADM, CONNECTAUTH AS CONNECT, QUIESCECONNECTAUTH AS QUIESCE_CONNECT, LOADAUTH AS LOAD,  CREATETABAUTH AS CREATETAB, IMPLSCHEMAAUTH AS IMPLICIT_SCHEMA, BINDADDAUTH AS BINDADD, NOFENCEAUTH AS CREATE_NOT_FENCED_ROUTINE, EXTERNALROUTINEAUTH AS CREATE_EXTERNAL_ROUTINE, SECURITYADMAUTH AS SECADM FROM SYSCAT.DBAUTH ORDER BY GRANTEE, GRANTEETYPE FOR FETCH ONLY WITH UR",
                          "DB2", "9.1");

            sqlLUWDatabaseGrants.Add("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE, GRANTEETYPE, SYSIBM.RTRIM(GRANTOR) AS GRANTOR, DBADMAUTH AS DBADM, DATAACCESSAUTH as DATAACCESS, ACCESSCTRLAUTH as ACCESSCTRL, CONNECTAUTH AS CONNECT, QUIESCECONNECTAUTH AS QUIESCE_CONNECT, LOADAUTH AS LOAD, EXPLAINAUTH AS EXPLAIN, CREATETABAUTH AS CREATETAB, IMPLSCHEMAAUTH AS IMPLICIT_SCHEMA, BINDADDAUTH AS BINDADD, NOFENCEAUTH AS CREATE_NOT_FENCED_ROUTINE, EXTERNALROUTINEAUTH AS CREATE_EXTERNAL_ROUTINE, SECURITYADMAUTH AS SECADM, SQLADMAUTH AS SQLADM, WLMADMAUTH AS WLMADM FROM SYSCAT.DBAUTH ORDER BY GRANTEE, GRANTEETYPE FOR FETCH ONLY WITH UR",
                          "DB2", "9.7");
        }

        /// <summary>
        /// Builds a grants list over the static Sql. The grid comes from CreateGrantsGridControl,
        /// child nodes from ObjectGrantsViewControl.CreateChildTrl, and the parser's DatabaseObject
        /// is passed as the only parameter.
        /// </summary>
        public static ITrl CreateDatabaseGrantsTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl grants = new ShowListTrl(uri, conn, CreateGrantsGridControl, ObjectGrantsViewControl.CreateChildTrl);
            grants.Sql = sqlLUWDatabaseGrants;
            grants.Name = DB2Captions.Grants;
            grants.Description = description;
            grants.HelpFile = "TS90.chm";
            grants.HelpTopic = "14";
            grants.Parameters = new object[] { grants.Parser.DatabaseObject };
            // The handler tidies the result table after each query completes.
            grants.QueryDone += new System.EventHandler(DatabaseGrantsQueryDone);
            return grants;
        }

        /// <summary>
        /// Reuses the object grants control setup, then turns off report designer and table browser
        /// opening and allows the navigator panel.
        /// </summary>
        public static Control CreateGrantsGridControl(ShowTrl trl, Control oldControl)
        {
            ObjectGrantsViewControl bgvc = (ObjectGrantsViewControl)ObjectGrantsViewControl.CreateControl(trl, oldControl);
            bgvc.Grid.AllowOpenInReportDesigner = false;
            bgvc.Grid.AllowOpenInTableBrowser = false;
            bgvc.Grid.ShowNavigatorPanel = SettingOverride.Allow;
            return bgvc;
        }

        /// <summary>
        /// Returns early when the sender yields no table. Otherwise it renames the three identity
        /// captions, applies ReplaceGrant to the listed authority columns, and decodes type codes
        /// row by row, for example GRANTEETYPE "G" becomes "Group".
        /// </summary>
        public static void DatabaseGrantsQueryDone(object sender, System.EventArgs e)
        {
            FastTable t = TrlUtil.GetDataTable(sender);
            if (t == null)
            {
                return;
            }
            FastUtil.RenameCaption(t, "GRANTEE", DB2Captions.Grantee);
            FastUtil.RenameCaption(t, "GRANTEETYPE", DB2Captions.GranteeType);
            FastUtil.RenameCaption(t, "GRANTOR", DB2Captions.Grantor);

            string[] cols = new string[] { "DBADMAUTH", "BINDADDAUTH", "CONNECTAUTH", "CREATETABAUTH", "EXTERNALROUTINEAUTH", "IMPLSCHEMAAUTH", "LOADAUTH", "NOFENCEAUTH", "QUIESCECONNECTAUTH", "SECURITYADMAUTH" };
            DBUtil.ReplaceGrant(t, cols);
            foreach (FastRow row in t.Rows)
            {
                DBUtil.ReplaceRowValue(row, "GRANTEETYPE", new string[] { "U", "G", "R" }, new string[] { "User", "Group", "Role" });
                DBUtil.ReplaceRowValue(row, "GRANTORTYPE", new string[] { "U", "S" }, new string[] { "User", "System" });
            }
        }

        /// <summary>
        /// Wraps fetched data in an AccessObjectCache tied to this node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new AccessObjectCache(this, data);
        }

        /// <summary>
        /// Database nodes sit above schemas, so this reports false.
        /// </summary>
        public override bool InSchema
        {
            get
            {
                return false;
            }
        }
    }
}
