/*
 * Lists the table-level privileges a given grantee holds on materialized query tables and prepares
 * them for a grants grid. Init registers one shared Sql object that carries a DB2 LUW query and a
 * DB2 for z/OS query, and each instance points its Sql at it. When the fetch finishes, Done runs
 * ProcessDone to caption, condense and reformat the result, then calls the base handler. The Show
 * overloads either bind this object to a grid or, for copying, give the grid an empty formatted
 * table or a copy of the fetched data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	public sealed class UserMQTableAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
	{

        /// <summary>
        /// The Parameters CTE turns the two markers into one row so both arms filter on the same
        /// pair: the first is bound as grantee type, the second as grantee name. The second arm
        /// adds tables on which the grantee has only column grants and reports every table
        /// authority there as 'N'. A table with both kinds of grant from one grantor therefore
        /// yields two rows, because their flags differ.
        /// </summary>
        private const string StrMQTableAuth = @"With Parameters (UorG, Grantee) as
  (select cast(? as char), cast(? as varchar(128)) from SYSIBM.SYSDUMMY1)
SELECT Auth.TabSchema as Schema, Auth.TabName as Name, Auth.Grantor, Auth.Grantee,
  Auth.SELECTAUTH, Auth.INSERTAUTH, Auth.UPDATEAUTH,
  Auth.DELETEAUTH, Auth.CONTROLAUTH, Auth.ALTERAUTH,
  Auth.REFAUTH, Auth.INDEXAUTH
FROM SYSCAT.TABAUTH Auth, SYSCAT.TABLES Tabs
WHERE (Auth.GranteeType, Auth.Grantee) in (SELECT * from Parameters) and
  Auth.TabName = Tabs.TabName and Auth.TabSchema = Tabs.TabSchema and Tabs.Type = 'S'
UNION
SELECT DISTINCT Cols.TabSchema as Schema, Cols.TabName as Name, Cols.Grantor, Cols.Grantee,
  cast('N' as Char) as SelectAuth, cast('N' as Char) as InsertAuth, cast('N' as Char) as UpdateAuth,
  cast('N' as Char) as DeleteAuth, cast('N' as Char) as ControlAuth, cast('N' as Char) as AlterAuth,
  cast('N' as Char) as RefAuth, cast('N' as Char) as IndexAuth
FROM SYSCAT.COLAUTH Cols, SYSCAT.TABLES Tabs2
WHERE (Cols.GranteeType, Cols.Grantee) in (SELECT * from Parameters) and
  Cols.TabName = Tabs2.TabName and Cols.TabSchema = Tabs2.TabSchema and Tabs2.Type = 'S'
ORDER BY Schema, Name, Grantor
FOR FETCH ONLY with UR";

		/// <summary>
		/// The z/OS result has CREATOR in place of SCHEMA and TRIGGERAUTH in place of CONTROLAUTH.
		/// When UpdateCols or RefCols is '*', that authority is reported as a blank instead of the
		/// stored flag.
		/// </summary>
		private const string StrMQTableAuthZos = @"SELECT SYSIBM.RTRIM(Auth.TCreator) as Creator, Auth.TTName as Name,
  SYSIBM.RTRIM(Auth.Grantor) as Grantor, SYSIBM.RTRIM(Auth.Grantee) as Grantee,
  Auth.SelectAuth, Auth.INSERTAUTH,
  CASE Auth.UpdateCols
    WHEN '*' THEN ' '
    ELSE Auth.UpdateAuth
  END AS UpdateAuth,
  Auth.DeleteAuth,
  Auth.AlterAuth,
  CASE Auth.RefCols
    WHEN '*' THEN ' '
    ELSE Auth.ReferencesAuth
  END AS RefAuth,
  Auth.IndexAuth,
  Auth.TriggerAuth
  FROM SYSIBM.SYSTABAUTH Auth, SYSIBM.SYSTABLES Tabs
  WHERE Auth.TCreator = Tabs.Creator and
    Auth.TTName = Tabs.Name and
    Tabs.Type = 'M'
    and Auth.GranteeTYpe = ?
    and Auth.Grantee = ?
  ORDER BY Creator, Name, Grantor
  FOR FETCH ONLY WITH UR";   

		/// <summary>
		/// Shared by every instance and null until Init runs, so Init must be called before any
		/// instance is constructed.
		/// </summary>
		private static Sql _sqlMQTableAuth;

		public static void Init()
		{
			// The LUW text is keyed "DB2" and the z/OS text "DB2ZOS", the same strings that
			// ProcessDone and Show test Connection.Type against.
			_sqlMQTableAuth = new Sql(typeof (UserMQTableAuthTrl), "ShowPrivilegesOnMQTable", "Show Privileges On MQ Table", StrMQTableAuth, "DB2", "8.1");
			_sqlMQTableAuth.Add(StrMQTableAuthZos, "DB2ZOS", "8.1");
		}

		public UserMQTableAuthTrl(string trl, IConnection conn): base(trl, conn)
		{
			Sql = _sqlMQTableAuth;
			Name = GlobalString.MQTables;
		}

		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);
			base.Done(sender, args);
		}

		/// <summary>
		/// The LUW result shape, in select-list order; it is used only to build the empty table on
		/// the copy path.
		/// </summary>
		private static readonly FastColumn[] MQTableAuthColumns = new[]
			                                                          {
				                                                          new FastColumn("SCHEMA", typeof (string)),
				                                                          new FastColumn("NAME", typeof (string)),
				                                                          new FastColumn("GRANTOR", typeof (string)),
				                                                          new FastColumn("GRANTEE", typeof (string)),
				                                                          new FastColumn("SELECTAUTH", typeof (string)),
				                                                          new FastColumn("INSERTAUTH", typeof (string)),
				                                                          new FastColumn("UPDATEAUTH", typeof (string)),
				                                                          new FastColumn("DELETEAUTH", typeof (string)),
				                                                          new FastColumn("CONTROLAUTH", typeof (string)),
				                                                          new FastColumn("ALTERAUTH", typeof (string)),
				                                                          new FastColumn("REFAUTH", typeof (string)),
				                                                          new FastColumn("INDEXAUTH", typeof (string))
			                                                          };

		private static readonly FastColumn[] MQTableAuthColumnsZos = new[]
		                                                            {
			                                                            new FastColumn("CREATOR", typeof (string)),
			                                                            new FastColumn("NAME", typeof (string)),
			                                                            new FastColumn("GRANTOR", typeof (string)),
			                                                            new FastColumn("GRANTEE", typeof (string)),
			                                                            new FastColumn("SELECTAUTH", typeof (string)),
			                                                            new FastColumn("INSERTAUTH", typeof (string)),
			                                                            new FastColumn("UPDATEAUTH", typeof (string)),
			                                                            new FastColumn("DELETEAUTH", typeof (string)),
			                                                            new FastColumn("ALTERAUTH", typeof (string)),
			                                                            new FastColumn("REFAUTH", typeof (string)),
			                                                            new FastColumn("INDEXAUTH", typeof (string)),
			                                                            new FastColumn("TRIGGERAUTH", typeof(string))
		                                                            };

		/// <summary>
		/// Works on whatever table it is given, either the fetched FastTable or an empty schema
		/// table, so both get the same captions and hidden column.
		/// </summary>
		private void ProcessDone(FastTable table)
		{
			// One caption map serves both shapes: SCHEMA and CONTROLAUTH occur only in the LUW
			// result, and CREATOR and TRIGGERAUTH only in the z/OS result.
			TrlUtil.SetColumnCaptions(table, new Dictionary<string, string>
				{
					{"GRANTOR", DB2Captions.Grantor},
					{"NAME", DB2Captions.Name},
					{"SELECTAUTH", DB2Captions.Select},
					{"INSERTAUTH", DB2Captions.Insert},
					{"UPDATEAUTH", DB2Captions.Update},
					{"DELETEAUTH", DB2Captions.Delete},
					{"ALTERAUTH", DB2Captions.Alter},
					{"INDEXAUTH", DB2Captions.Index},
					{"REFAUTH", DB2Captions.Reference},
					{"SCHEMA", DB2Captions.Schema},
					{"CONTROLAUTH", DB2Captions.Control},
					{"CREATOR", DB2Captions.Creator},			
					{"TRIGGERAUTH", DB2Captions.Trigger},

				});

			// Condensing keys on NAME and runs on the flags as fetched, before ReplaceGrant
			// rewrites them.
			DBUtil.CondenseGrants(table, true, true, "NAME");
			table.AcceptChanges();
			TrlUtil.HideColumn(table, "GRANTEE");

			// The ReplaceGrant list follows the connection type, so it names only columns of that
			// shape. Any other type throws, on the fetch path and the copy path alike.
			switch (Connection.Type)
			{
				case "DB2":
					DBUtil.ReplaceGrant(table,
										"SELECTAUTH", "INSERTAUTH", "UPDATEAUTH",
										"ALTERAUTH", "DELETEAUTH", "CONTROLAUTH", "INDEXAUTH", "REFAUTH");
					break;
				case "DB2ZOS":
					DBUtil.ReplaceGrant(table,
										 "SELECTAUTH", "INSERTAUTH", "UPDATEAUTH",
										 "ALTERAUTH", "DELETEAUTH", "INDEXAUTH", "REFAUTH", "TRIGGERAUTH");
					break;
				default:
					throw new BaseException("Invalid DB2 provider type");
			}
		}

		/// <summary>
		/// Reuses the previous control only if it is already a TableGrantsViewControl. Unlike the
		/// two-argument overload, it leaves the grid settings untouched.
		/// </summary>
		public override Control Show(Control previous)
		{
			var dovGrid = previous as TableGrantsViewControl ?? new TableGrantsViewControl();

			dovGrid.Trl = this;

			return dovGrid;
		}

		public Control Show(Control previous, bool copy)
		{
			var dovGrid = previous as BaseGridViewControl ?? new BaseGridViewControl();

			dovGrid.Grid.AllowOpenInReportDesigner = false;
			dovGrid.Grid.AllowOpenInTableBrowser = false;
			dovGrid.Grid.ShowNavigatorPanel = SettingOverride.Off;
			dovGrid.Grid.ColumnAutoWidth = false;

			// Copying before any fetch (IsNew) gives an empty table for the connection type,
			// formatted so its headings match live results. Copying after a fetch gives
			// FastTable.Copy() instead of the live table.
			if (!copy)
				dovGrid.Trl = this;
			else if (IsNew)
			{
				var table = new FastTable();
				table.Columns.AddRange(Connection.Type == "DB2ZOS" ? MQTableAuthColumnsZos : MQTableAuthColumns);
				ProcessDone(table);
				dovGrid.Grid.DataSource = table;
			}
			else
				dovGrid.Grid.DataSource = FastTable.Copy();

			return dovGrid;
		}

		/// <summary>
		/// Passing null means nothing is reused, so a new TableGrantsViewControl is created every
		/// time.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		public string HelpTopic
		{
			get { return "1003"; }
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}
	}
}
