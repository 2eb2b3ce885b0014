/*
 * Shows the permissions granted on one object, either a database object or a server-level object,
 * as a grid, and lets callers pull permission records for a given object out of the loaded rows.
 * The constructor chooses server or database mode and fills the query parameters.
 * QueryDone_EventHandler then adds readable columns beside the raw code columns and starts change
 * listening on the live cache that EncapsulateData creates. GetPermissions reads the table
 * afterwards, including a column only that handler fills.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    #region Declaration of ObjectPermissionsTrl

    internal sealed class ObjectPermissionsTrl : SSShowTrl
    {

        #region Declaration of Objects

        /// <summary>
        /// Query set shared by all instances; it stays null until Init has run.
        /// </summary>
        private static Sql _sql;

        #endregion
        #region Init Method

        /// <summary>
        /// Registers SQL Server variants tagged "8.0", "9.0" and "12.0", a PDW variant, and one
        /// Azure variant used for all Azure editions.
        /// </summary>
        public static void Init()
        {
            _sql = new Sql(typeof(ObjectPermissionsTrl), "ObjectPermissions", "List object permissions");
            _sql.AddSqlServer(CommonQueries.ObjectPermissions2K, "8.0");
            _sql.AddSqlServer(CommonQueries.ObjectPermissions2005, "9.0");
            _sql.AddSqlServer(CommonQueries.ObjectPermissions2012, "12.0");
            _sql.AddPDW(CommonQueries.PDWObjectPermissions2005);
            _sql.AddAzureAll(CommonQueries.AzureObjectPermissions1_0);
            
        }

        #endregion
        #region Constructors

        public ObjectPermissionsTrl(string trl, IConnection conn, string helpFile, string helpTopic)
            : base(trl, conn, CreateControl)
        {
            HelpFile = helpFile;
            HelpTopic = helpTopic;
            Name = Strings.displayObjPermissions;
            Sql = _sql;
            // Database objects send "D", with the database from Parser.Schema and the name from
            // Parser.DatabaseObject. Server objects send "S", use database "master" and take the
            // name from Parser.Schema, because for those TRLs the schema part carries the
            // server-level name.
            string serverOrDb = "D";
            string dbname = Parser.Schema;
            string objName = Parser.DatabaseObject;
            if (IsServerObject)
            {
                serverOrDb = "S";
                dbname = "master";
                objName = Parser.Schema;
            }

            Parameters = new object[] { new SqlParameter("@DatabaseName", dbname), new SqlParameter("@ServerOrDb", serverOrDb), new SqlParameter("@Name", objName) };

            QueryDone += this.QueryDone_EventHandler;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// True only for the four Parser.Type values listed; every other type is handled as a
        /// database object.
        /// </summary>
        private bool IsServerObject
        {
            get
            {
                return Parser.Type == "LOGIN" || Parser.Type == "ENDPOINT" || Parser.Type == "SERVERROLE" ||
                       Parser.Type == "SERVER";
            }
        }

        /// <summary>
        /// Does nothing when no table or no columns came back. Each hidden raw code column gets a
        /// readable column inserted right after it because i is incremented before each insert. For
        /// example, if PermissionState is at index 6, Grant, With Grant and Deny land at 7, 8 and
        /// 9.
        /// </summary>
        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            FastTable ft = FastTable;
            if (ft != null && ft.Columns.Count > 0)
            {
                FastUtil.HideColumn(ft, "ObjectType");
                int i = ft.Columns.IndexOf("ObjectType");
                ft.Columns.Insert(++i,new FastColumn("ObjectTypeDescr",typeof(string)));

                FastUtil.RenameCaption(ft, "ObjectTypeDescr", Global.GetString("Type"));
                // Only connections of type "SqlServer" with a major version below 9 label
                // SchemaName as Owner. Every other connection, including SQL Server 9 and later,
                // labels it Schema.
                if (Connection.Type == "SqlServer" && Connection.Version.Major < 9)
                    FastUtil.RenameCaption(ft, "SchemaName", Global.GetString("Owner"));
                else
                    FastUtil.RenameCaption(ft, "SchemaName", Global.GetString("Schema"));
                FastUtil.RenameCaption(ft, "ObjectName", Global.GetString("Name"));

                FastUtil.RenameCaption(ft, "ColumnName", Global.GetString("Column Name"));
                FastUtil.RenameCaption(ft, "Grantor", Global.GetString("Grantor"));
                FastUtil.HideColumn(ft, "Privilege");
                i = ft.Columns.IndexOf("Privilege");
                ft.Columns.Insert(++i, new FastColumn("PrivilegeDescr", typeof(string)));
                FastUtil.RenameCaption(ft, "PrivilegeDescr", Global.GetString("Privilege"));
                FastUtil.HideColumn(ft, "PermissionState");
                i = ft.Columns.IndexOf("PermissionState");
                ft.Columns.Insert(++i, new FastColumn("Grant", typeof(bool)));
                FastUtil.RenameCaption(ft, "Grant", Global.GetString("Grant"));
                ft.Columns.Insert(++i, new FastColumn("With Grant", typeof(bool)));
                FastUtil.RenameCaption(ft, "With Grant", Global.GetString("With Grant"));
                ft.Columns.Insert(++i, new FastColumn("Deny", typeof(bool)));
                FastUtil.RenameCaption(ft, "Deny", Global.GetString("Deny"));
                // Schema and column values are hidden for server-level objects.
                if (IsServerObject)
                {
                    FastUtil.HideColumn(ft, "SchemaName");
                    FastUtil.HideColumn(ft, "ColumnName");
                }
                // Fills the inserted columns from the raw codes. The privilege name depends on
                // both the privilege code and the converted object type.
                foreach (FastRow row in ft.Rows)
                {
                    string objectType = (string)row["ObjectType"];

                    row["ObjectTypeDescr"] = Utils.GetObjectTypeLocalizedName(objectType);
                    row["PrivilegeDescr"] = Utils.GetPermissionName((string)row["Privilege"],
                                                                    DoeUtils.ConvertStringToToadObjectType(objectType));
                    row["Grant"] = Utils.GetGrantState((string)row["PermissionState"]);
                    row["With Grant"] = Utils.GetWithGrantState((string)row["PermissionState"]);
                    row["Deny"] = Utils.GetDenyState((string)row["PermissionState"]);
                }

                // Listening starts only when the cached data is a DBObjectLiveCacheWithListener,
                // which EncapsulateData produces. The listen paths come from the connection.
                DBObjectLiveCacheWithListener cache = GetLiveCache() as DBObjectLiveCacheWithListener;
                if (cache != null)
                {
                    List<string> listenPath = Utils.CommonListenPaths(Connection);
                    cache.StartListen(listenPath.ToArray(), Location);
                }
            }
        }

        #endregion

        #region Constructors

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }
        #endregion
        #region Overriden methods

        /// <summary>
        /// Wraps query results in a listener-capable live cache, which the cast in
        /// QueryDone_EventHandler needs.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCacheWithListener(this, data);
        }

        #endregion

        #region public methods
        /// <summary>
        /// Returns records from rows that match the type, schema and name exactly, using ordinary
        /// string equality, and returns an empty list when nothing matches. PrivilegeDescr is read
        /// here, so QueryDone_EventHandler must already have filled it. "G" sets only Grant, "W"
        /// only WithGrant and "D" only Deny; any other code leaves all three false.
        /// </summary>
        public List<PermissionRecord> GetPermissions(ToadObjectType objectType, string owner, string objectName)
        {
            List<PermissionRecord> lResult = new List<PermissionRecord>();
            foreach (FastRow row in FastTable.Rows)
            {
                ToadObjectType t = DoeUtils.ConvertStringToToadObjectType((string)row["ObjectType"]);
                string ownerSchema = (string) row["SchemaName"];
                string objname = (string)row["ObjectName"];
                if (t == objectType && ownerSchema == owner && objname == objectName)
                {
                    string perm = (string)row["PermissionState"];
                    PermissionRecord rec = new PermissionRecord
                                               {
                                                   ColumnName = (string)row["ColumnName"],
                                                   Deny = perm == "D",
                                                   Grant = perm == "G",
                                                   WithGrant = perm == "W",
                                                   Grantor = (string)row["Grantor"],
                                                   Privilege = (string)row["PrivilegeDescr"],
                                                   PrivilegeAcronym = (string)row["Privilege"]
                                               };
                    lResult.Add(rec);
                }
            }
            return lResult;
        }

        #endregion

        #region structure
        /// <summary>
        /// One permission row as GetPermissions returns it; Privilege holds the display name and
        /// PrivilegeAcronym the raw code.
        /// </summary>
        public struct PermissionRecord
        {
            public string Grantor;
            public bool Grant, WithGrant, Deny;
            public string Privilege, PrivilegeAcronym, ColumnName;
        }
        #endregion
    }

    #endregion
}
