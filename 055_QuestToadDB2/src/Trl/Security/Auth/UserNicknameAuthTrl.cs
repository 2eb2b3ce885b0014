/*
 * Lists the table-level privileges a given grantee holds on nicknames, for DB2 LUW only, with a
 * constant 'Nickname' TYPE value in every row. Init registers the query and makes the TYPE column
 * of the shared schema array nullable. Done formats the fetched table through ProcessDone before
 * the base handler runs. Show binds a grid or, for copying, supplies an empty formatted table or a
 * copy of the results.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	public sealed class UserNicknameAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlHelpTopic
	{

		/// <summary>
		/// Row-value equality binds the first marker as grantee type and the second as grantee
		/// name. Tabs.Type = 'N' restricts the join to nicknames.
		/// </summary>
		private const string StrNicknameAuth = @"SELECT Auth.TabSchema as Schema, Auth.TabName as Name, Auth.Grantor, Auth.Grantee,
  'Nickname' as Type,
  Auth.SELECTAUTH, Auth.INSERTAUTH,  Auth.UPDATEAUTH,
  Auth.DELETEAUTH, Auth.CONTROLAUTH, Auth.ALTERAUTH,
  Auth.INDEXAUTH
FROM SYSCAT.TABAUTH Auth, SYSCAT.TABLES Tabs
WHERE (Auth.GranteeType, Auth.Grantee) = (?, ?) and
  Auth.TabName = Tabs.TabName and Auth.TabSchema = Tabs.TabSchema and Tabs.Type = 'N'
ORDER BY Schema, Name, Grantor
FOR FETCH ONLY with UR";

		private static Sql _sqlNicknameAuth;

		public static void Init()
		{
			_sqlNicknameAuth = new Sql(typeof(UserNicknameAuthTrl), "ShowPrivilegesOnNickname", "Show Privileges On Nickname", StrNicknameAuth, "DB2", "8.1");
			// This alters a column object inside the static NicknameAuthColumns array, so every
			// empty copy table built afterwards has a nullable TYPE column.
			InitLuwColumns(NicknameAuthColumns);
		}

		/// <summary>
		/// Stops at the first column named TYPE; an array without one is left unchanged.
		/// </summary>
		private static void InitLuwColumns(FastColumn[] columns)
		{
			foreach (FastColumn col in columns)
			{
				if (col.ColumnName != "TYPE")
					continue;
				col.AllowDBNull = true;
				break;
			}
		}

		public UserNicknameAuthTrl(string trl, IConnection conn): base(trl, conn)
		{
			Sql = _sqlNicknameAuth;
			Name = GlobalString.Nicknames;
		}

		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);
			base.Done(sender, args);
		}

		/// <summary>
		/// Static initializers complete before Init reads this array, so it being declared after
		/// Init does not matter.
		/// </summary>
		private static readonly FastColumn[] NicknameAuthColumns = new FastColumn[]
			                                                           {
				                                                           new FastColumn("SCHEMA", typeof (string)),
				                                                           new FastColumn("NAME", typeof (string)),
				                                                           new FastColumn("GRANTOR", typeof (string)),
				                                                           new FastColumn("GRANTEE", typeof (string)),
				                                                           new FastColumn("TYPE", typeof (string)),
				                                                           new FastColumn("SELECTAUTH", typeof (string)),
				                                                           new FastColumn("INSERTAUTH", typeof (string)),
				                                                           new FastColumn("UPDATEAUTH", typeof (string)),
				                                                           new FastColumn("DELETEAUTH", typeof (string)),
				                                                           new FastColumn("CONTROLAUTH", typeof (string)),
				                                                           new FastColumn("ALTERAUTH", typeof (string)),
				                                                           new FastColumn("INDEXAUTH", typeof (string))
			                                                           };

		private void ProcessDone(FastTable table)
		{
			SetColumnCaptions(new Dictionary<string, string>
				{
					{"GRANTOR", DB2Captions.Grantor},
					{"NAME", DB2Captions.Name},
					{"TYPE", DB2Captions.Type},
					{"SELECTAUTH", DB2Captions.Select},
					{"INSERTAUTH", DB2Captions.Insert},
					{"UPDATEAUTH", DB2Captions.Update},
					{"DELETEAUTH", DB2Captions.Delete},
					{"ALTERAUTH", DB2Captions.Alter},
					{"INDEXAUTH", DB2Captions.Index},
					{"SCHEMA", DB2Captions.Schema},
					{"CONTROLAUTH", DB2Captions.Control}
				});
			// Condensing keys on NAME and runs before ReplaceGrant, so it sees the flags as
			// fetched.
			DBUtil.CondenseGrants(table, true, true, "NAME");
			table.AcceptChanges();
			TrlUtil.HideColumn(table, "GRANTEE");
			DBUtil.ReplaceGrant(table,
				"SELECTAUTH", "INSERTAUTH", "UPDATEAUTH",
				"ALTERAUTH", "DELETEAUTH", "CONTROLAUTH", "INDEXAUTH");
		}

		public override Control Show(Control previous)
		{
			return Show(previous, false);
		}

		public Control Show(Control previous, bool copy)
		{
			BaseGridViewControl dovGrid = previous as BaseGridViewControl ?? new BaseGridViewControl();

			dovGrid.Grid.AllowOpenInReportDesigner = false;
			dovGrid.Grid.AllowOpenInTableBrowser = false;
			dovGrid.Grid.ShowNavigatorPanel = SettingOverride.Off;
			dovGrid.Grid.ColumnAutoWidth = false;

			// Not copying binds the grid to this object. Copying before a fetch gives an empty
			// NicknameAuthColumns table formatted like live results; copying after a fetch gives
			// FastTable.Copy().
			if (!copy)
				dovGrid.Trl = this;
			else if (IsNew)
			{
				var table = new FastTable();
				table.Columns.AddRange(NicknameAuthColumns);
				ProcessDone(table);
				dovGrid.Grid.DataSource = table;
			}
			else
				dovGrid.Grid.DataSource = FastTable.Copy();

			return dovGrid;
		}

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
