/*
 * Builds the Permissions tab for ASE objects. The general CreateTrl chooses the SQL and either one
 * qualified name or a repeated user or group name, depending on the object's trl type, and shows
 * the result in a plain grid. For server roles the version decides the setup: below 12.5.0 a
 * customised grid is used, otherwise a plain one. In both cases trl_QueryDone replaces the query
 * result with sp_helprotect output gathered from each database that DatabaseListTrl returns, with
 * the database name added to the front of each row.
 */
using System;
using System.Resources;
using System.Data;
using System.Windows.Forms;

using Quest.Toad.ConnectionDialogs;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Parse;
using Quest.Toad.PgSqlSyntax;
using Quest.Toad.SqlSyntax;
using Quest.Toad.Log;
using Quest.Toad.Grid;
using Quest.Toad.Highlight;
using Quest.Toad.Parse.Page;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class PermissionInfoTab
    {
		public static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			Quest.Toad.Dov.BaseGridViewControl ctl = Quest.Toad.Dov.BaseGridViewControl.CheckControl(trl, oldControl, null);
			ctl.Trl = trl;
			return ctl;
		}


		/// <summary>
		/// Chosen for server roles on servers older than 12.5.0; it builds its grid through
		/// CustomizeDataSourceGridViewControl instead of the plain grid.
		/// </summary>
		public static Control CreateControlForRoleAtLowerVersion(ShowTrl trl, Control oldControl)
		{
			BaseGridViewControl ctl = SAP.Dov.CustomizeDataSourceGridViewControl.CreateControl(trl, oldControl, null);
			ctl.Trl = trl;
			return ctl;
		}


        public static ITrl CreateTrl(ITrl objectTrl, IConnection conn)
        {
            SybaseShowTrl trl = new SybaseShowTrl(objectTrl.Location + "/PERMISSIONS", conn, CreateControl);
            trl.Name = Global.GetString("Permissions");

            trl.Sql = SQL.InitSql.PermissionInfoSql;
            // Procedures, groups and users are tested before the generic Extra check, so they
            // never reach it.
            if (objectTrl is SAP.Trl.ASE.Procedure.ProcedureTrl)
            {
                // Procedures are named as Parser.Extra[0] dot name, so dbo and p1 give dbo.p1.
                trl.Parameters = new object[] { string.Format("{0}.{1}", objectTrl.Parser.Extra[0], ((SAP.Trl.ASE.Procedure.ProcedureTrl)objectTrl).Name) };
            }
            else if (objectTrl is Trl.ASE.Group.GroupTrl)
            {
                // Groups and users share this SQL and pass their name twice, once per placeholder.
                trl.Sql = SQL.InitSql.PermissionInfoForUserSql;
                trl.Parameters = new object[] { objectTrl.Name, objectTrl.Name };
            }
            else if (objectTrl is Trl.ASE.User.UserTrl)
            {
                trl.Sql = SQL.InitSql.PermissionInfoForUserSql;
                trl.Parameters = new object[] { objectTrl.Name, objectTrl.Name };
            }
            else if (objectTrl.Parser.Extra != null && objectTrl.Parser.Extra.Length > 1 && !string.IsNullOrEmpty(objectTrl.Parser.Extra[0]))
            {
                trl.Parameters = new object[] { string.Format("{0}.{1}", objectTrl.Parser.Extra[0], objectTrl.Name) };
            }
            else
            {
                trl.Parameters = new object[] { objectTrl.Name };
            }

            return trl;
        }



		public static ITrl CreateTrl(SAP.Trl.ASE.ServerRole.ServerRoleTrl objectTrl, IConnection conn)
		{
			SybaseShowTrl trl = null;

			// A 12.0 server compares below 12.5.0 and takes the first branch.
			if (objectTrl.Connection.Version < new DatabaseVersion("12.5.0"))
			{
				// This constructor takes the role trl itself and the tag PERMISSIONINFO instead of
				// a location path.
				trl = new SybaseShowTrl(objectTrl, conn, CreateControlForRoleAtLowerVersion, "PERMISSIONINFO");
			}
			else
			{
				trl = new SybaseShowTrl(objectTrl.Location + "/SRPERMISSIONS", conn, CreateControl);
			}

			// Attached in both branches, so the role result is rebuilt after every query.
			trl.QueryDone += trl_QueryDone;
			trl.Name = Global.GetString("Permissions");

			trl.Sql = SQL.InitSql.PermissionInfoSql;
			
			// trl_QueryDone reads this role name back as Parameters[0].
			trl.Parameters = new object[] { objectTrl.Name };

			return trl;
		}

		private static void trl_QueryDone(object sender, EventArgs e)
		{
			// Runs after the query. It empties the rows, adds a leading database column, then
			// refills the table with the sp_helprotect output of each database.
			ShowTrl trl = (ShowTrl)sender;
			FastTable data = (FastTable)trl.Data;
			// Rows are cleared but columns are kept, so each added row must match the original
			// columns shifted right by one.
			data.Clear();
			data.Columns.Insert(0, new FastColumn("database", typeof(string), "database"));

			TrlCollection databases = new Trl.ASE.Database.DatabaseListTrl(trl.Connection).GetTrls();
			FastTable temp = new FastTable();
			foreach (var database in databases)
			{
				// If a database fails, the exception is caught, that database adds no rows, and
				// the loop moves on to the next one.
				try
				{
					temp = new FastTable();
					// Single quotes are doubled so the name stays inside the quoted literal; a'b
					// becomes a''b.
					string objectName = ((object[])trl.Parameters)[0].ToString().Replace("'", "''");
					// The db..procedure form runs sp_helprotect in the context of that database.
					trl.Connection.Adapter($"exec {database.Name}..sp_helprotect '{objectName}'").Fill(temp);
					foreach (FastRow row in temp)
					{
						// A row with a blank object column gets the database name in that column.
						if (string.IsNullOrEmpty(row["object"].ToString().Trim()))
						{
							row["object"] = database.Name;
						}

						// Shifts the row one slot to the right so index 0 can hold the database
						// name; a 5-value row becomes 6 values.
						var newObj = new object[row.ItemArray.Length + 1];
						Array.Copy(row.ItemArray, 0, newObj, 1, row.ItemArray.Length);
						newObj[0] = database.Name;
						data.AddRow(newObj);
					}
				}
				catch { }
			}
		}
	}
}
