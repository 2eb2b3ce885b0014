/*
 * Shows the permissions granted to or by one database principal as a grid. Init must run first to
 * register the queries, and the constructor sends the database and principal name as parameters.
 * After the query, QueryDone_EventHandler hides the raw privilege and state codes, inserts
 * readable columns beside them, and starts change listening on the live cache that EncapsulateData
 * creates.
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
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl
{
    #region Declaration of PrincipalGrantsTrl

    internal sealed class PrincipalGrantsTrl : SSShowTrl, ITrlWithDatabaseAsSchema
    {

        #region Declaration of Objects

        /// <summary>
        /// Query set shared by all instances; it stays null until Init has run.
        /// </summary>
        private static Sql _sql;

        #endregion
        #region Init Method

        /// <summary>
        /// Only one SQL Server variant is registered, tagged "9.0", plus a PDW variant and one
        /// Azure variant used for all Azure editions.
        /// </summary>
        public static void Init()
        {
            _sql = new Sql(typeof(PrincipalGrantsTrl), "PrincipalGrants", "List Principal Grants");
            _sql.AddSqlServer(CommonQueries.PrincipalGrants2005, "9.0");
            _sql.AddPDW(CommonQueries.PDWPrincipalGrants2005);
            _sql.AddAzureAll(CommonQueries.AzurePrincipalGrants1_0);
        }

        #endregion
        #region Constructors

        public PrincipalGrantsTrl(string trl, IConnection conn, string helpFile, string helpTopic) : base(trl, conn, CreateControl)
        {
            HelpFile = helpFile;
            HelpTopic = helpTopic;
            Name = Strings.displayPermissions;
            Sql = _sql;
            
            // @DatabaseName takes Parser.Schema and @Name takes Parser.DatabaseObject.
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema), new SqlParameter("@Name", Parser.DatabaseObject) };

            QueryDone += this.QueryDone_EventHandler;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Does nothing when no table or no columns came back, and column and row changes run
        /// between BeginLoadData and EndLoadData. Readable columns go right after their hidden
        /// codes because i is incremented before each insert. For example, if PermissionState is at
        /// index 5, Grant, With Grant and Deny land at 6, 7 and 8.
        /// </summary>
        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            FastTable ft = FastTable;
            if (ft != null && ft.Columns.Count > 0)
            {
                ft.BeginLoadData();
                FastUtil.RenameCaption(ft, "Grantor", Global.GetString("Grantor"));
                FastUtil.RenameCaption(ft, "Grantee", Global.GetString("Grantee"));
                FastUtil.HideColumn(ft, "GranteeType");
                FastUtil.HideColumn(ft, "Privilege");
                int i = ft.Columns.IndexOf("Privilege");
                ft.Columns.Insert(++i, new FastColumn("PrivilegeStr",typeof(string)));
                FastUtil.RenameCaption(ft,"PrivilegeStr", Global.GetString("Privilege"));
                FastUtil.HideColumn(ft, "PermissionState");
                i = ft.Columns.IndexOf("PermissionState");
                ft.Columns.Insert(++i,new FastColumn("Grant",typeof(bool)));
                FastUtil.RenameCaption(ft, "Grant", Global.GetString("Grant"));
                ft.Columns.Insert(++i, new FastColumn("With Grant", typeof(bool)));
                FastUtil.RenameCaption(ft, "With Grant", Global.GetString("With Grant"));
                ft.Columns.Insert(++i, new FastColumn("Deny", typeof(bool)));
                FastUtil.RenameCaption(ft, "Deny", Global.GetString("Deny"));
                foreach (FastRow row in ft.Rows)
                {
                    // The privilege name is resolved with this TRL as context rather than an
                    // object type.
                    row["PrivilegeStr"] = Utils.GetPermissionName((string) row["Privilege"], this); 
                    row["Grant"] = Utils.GetGrantState((string)row["PermissionState"]);
                    row["With Grant"] = Utils.GetWithGrantState((string)row["PermissionState"]);
                    row["Deny"] = Utils.GetDenyState((string)row["PermissionState"]);
                }
                // Listening starts only when the data was wrapped by EncapsulateData below.
                DBObjectLiveCacheWithListener cache = GetLiveCache() as DBObjectLiveCacheWithListener;
                if (cache != null)
                {
                    List<string> listenPath = Utils.CommonListenPaths(Connection);
                    cache.StartListen(listenPath.ToArray(), Location); 
                }
                ft.EndLoadData();
            }
        }

        /// <summary>
        /// Wraps query results in a listener-capable live cache, which the cast in
        /// QueryDone_EventHandler needs.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCacheWithListener(this, data);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Reuses oldControl when BaseGridViewControl.CheckControl accepts it, then binds the grid
        /// to this TRL.
        /// </summary>
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl ctl = BaseGridViewControl.CheckControl(trl, oldControl);
            ctl.Trl = trl;
            return ctl;
        }
        
        #endregion
    }

    #endregion
}
