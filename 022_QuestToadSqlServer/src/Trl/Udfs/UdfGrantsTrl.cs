/*
 * Shows the permissions on a UDF as a grid. Init registers per-platform queries, and the
 * constructor binds them to the database, function name and owner. When the query completes,
 * QueryDone_EventHandler reshapes the table. It gives localized captions, hides the raw Privilege
 * and PermissionState columns and adds a readable privilege string plus Grant, With Grant and Deny
 * checkboxes filled for each row. It then starts the live cache listening for changes.
 * EncapsulateData wraps results in the listener cache that this handler expects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Db;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Trl.CommonTrl;
using Quest.Toad.Sys;
using Quest.Toad.Trl;
using Global = Quest.Toad.Util.Global;
using IConnection = Quest.Toad.Db.IConnection;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Dov;

namespace Quest.Toad.SqlServer.Trl.Udfs
{
    sealed internal class UdfGrantsTrl : SSShowTrl, ITrlWithDatabaseAsSchema
    {
        private static Sql udfGrantsSql;

        static public void Init()
        {
            udfGrantsSql = new Sql(typeof(UdfGrantsTrl), "UdfGrants", "List UDF Grants");
            udfGrantsSql.AddSqlServer(Query.Udfs.UdfGrants2K, "8.0");
            udfGrantsSql.AddSqlServer(Query.Udfs.UdfGrants2005, "9.0");
            udfGrantsSql.AddPDW(Query.Udfs.PDWUdfGrants2005);
            udfGrantsSql.AddAzureAll(Query.Udfs.AzureUdfGrants1_0);
        }

		public UdfGrantsTrl(string trl, IConnection conn) : base(trl, conn, new ShowTrlCallback(CreateControl))
        {
		    HelpFile = "TS20.chm";
			HelpTopic = "UDFs\\UDFs.htm";
            Name = SqlServer.Common.Strings.displayPermissions;
            Sql = udfGrantsSql;
            Parameters = new object[] {new SqlParameter("@DatabaseName", Parser.Schema),
										   new SqlParameter("@Name", Parser.DatabaseObject),
										   new SqlParameter("@Owner", Parser.Extra[1])};
            QueryDone += new EventHandler(QueryDone_EventHandler);
        }

        private void QueryDone_EventHandler(object sender, EventArgs e)
        {
            FastTable fastTable = FastTable;
            // Nothing is reshaped when there is no table or it has no columns.
            if (null != fastTable && fastTable.Columns.Count > 0)
            {
                // The column and row changes are bracketed by BeginLoadData and EndLoadData.
                fastTable.BeginLoadData();
                FastUtil.RenameCaption(fastTable, "Grantor", Global.GetString("Grantor"));
                FastUtil.RenameCaption(fastTable, "Grantee", Global.GetString("Grantee"));

                FastUtil.HideColumn(fastTable, "GranteeType");
                FastUtil.HideColumn(fastTable, "Privilege");
                // The pre-increment inserts the readable column just after the hidden raw one,
                // keeping its place in the column order.
                int column = fastTable.Columns.IndexOf("Privilege");
                fastTable.Columns.Insert(++column, new FastColumn("PrivilegeStr", typeof(string)));
                FastUtil.RenameCaption(fastTable, "PrivilegeStr", Global.GetString("Privilege"));

                FastUtil.HideColumn(fastTable, "PermissionState");
                column = fastTable.Columns.IndexOf("PermissionState");
                // With PermissionState at index 5, for example, Grant goes to 6, With Grant to 7
                // and Deny to 8.
                fastTable.Columns.Insert(++column, new FastColumn("Grant", typeof(bool)));
                FastUtil.RenameCaption(fastTable, "Grant", Global.GetString("Grant"));
                fastTable.Columns.Insert(++column, new FastColumn("With Grant", typeof(bool)));
                FastUtil.RenameCaption(fastTable, "With Grant", Global.GetString("With Grant"));
                fastTable.Columns.Insert(++column, new FastColumn("Deny", typeof(bool)));
                FastUtil.RenameCaption(fastTable, "Deny", Global.GetString("Deny"));

                // Each row's new cells are derived from its raw Privilege and PermissionState
                // strings.
                foreach (FastRow fastRow in fastTable.Rows)
                {
                    fastRow["PrivilegeStr"] =
                        SqlServer.Common.Utils.GetPermissionName((string)fastRow["Privilege"], this);
                    fastRow["Grant"] = Utils.GetGrantState((string)fastRow["PermissionState"]);
                    fastRow["With Grant"] = Utils.GetWithGrantState((string)fastRow["PermissionState"]);
                    fastRow["Deny"] = Utils.GetDenyState((string)fastRow["PermissionState"]);
                }
                // Listening starts only when the cached data is a listener cache, as
                // EncapsulateData produces.
                var cache = GetLiveCache() as DBObjectLiveCacheWithListener;
                if (cache != null)
                {
                    var lsOfPaths = Utils.CommonListenPaths(Connection);
                    cache.StartListen(lsOfPaths.ToArray(), Location);
                }

                fastTable.EndLoadData();
            }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCacheWithListener(this, data);
        }

        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // Reuses or creates the grid control through CheckControl, then binds it to this trl.
            BaseGridViewControl found = BaseGridViewControl.CheckControl(trl, oldControl);
            found.Trl = trl;
            return found;
        }
    }
}
