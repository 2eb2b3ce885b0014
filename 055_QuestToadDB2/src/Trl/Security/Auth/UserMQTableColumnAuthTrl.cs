/*
 * Lists the column-level update and reference privileges a given grantee holds on materialized
 * query tables, one row per catalog grant. Init registers a DB2 LUW query and a DB2 for z/OS
 * query. Done formats the fetched table through ProcessDone, but returns without calling the base
 * handler when there is no table. Show binds a grid to this object or, for copying, fills it with
 * an empty schema table or a copy of the results.
 */
using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	public sealed class UserMQTableColumnAuthTrl : BaseAuthTrl,ITrlShowCopy
	{

		/// <summary>
		/// PrivType and Grantable are concatenated and mapped to a flag. For example, 'U' with
		/// Grantable 'G' gives UpdateAuth 'G', and 'U' with 'N' gives 'Y'. Any reference row gives
		/// UpdateAuth 'N', so a column granted both update and reference appears as two rows.
		/// </summary>
		private const string StrMQTableColumnGrantsLuw = @"Select Cols.ColName as Name, 
  Case Cols.PrivType || Cols.Grantable
    when 'UG' then 'G'
    when 'UN' then 'Y'
    else 'N'
  end as UpdateAuth,	 
  Case Cols.PrivType || Cols.Grantable
    when 'RG' then 'G'
    when 'RN' then 'Y'
    else 'N'
  end as RefAuth,
  Cols.TabSchema, Cols.TabName, Cols.Grantor
From Syscat.Colauth Cols, Syscat.Tables Tabs
Where Cols.TabName = Tabs.TabName and Cols.TabSchema = Tabs.TabSchema and
  Tabs.Type = 'S' and Cols.GranteeType = ? and Cols.Grantee = ?
FOR FETCH ONLY with UR";

		/// <summary>
		/// The z/OS variant takes its flag values from the SysTabAuth row with the same Timestamp;
		/// a blank Privilege marks an update grant and 'R' marks a reference grant. The fixed
		/// GranteeType &lt;&gt; 'P' test applies on top of the bound grantee type.
		/// </summary>
		private const string StrMQTableColumnGrantsZos = @"Select Cols.ColName as Name,
  Case Cols.Privilege
    when ' ' then Auth.UpdateAuth
    else 'N'
  end as UpdateAuth,
  Case Cols.Privilege
    when 'R' then Auth.ReferencesAuth
    else 'N'
  end as RefAuth,
  Cols.Creator, Cols.TName as TabName, Cols.Grantor  
From Sysibm.SysColAuth Cols, Sysibm.SysTables Tabs, Sysibm.SysTabAuth Auth
Where Cols.Timestamp = Auth.Timestamp and
  Cols.Creator = Tabs.Creator and Cols.TName = Tabs.Name and
  Cols.GranteeType <> 'P' and Tabs.Type = 'M' and
  Cols.GranteeType = ? and
  Cols.Grantee = ?
FOR FETCH ONLY with UR";

		private static Sql _sqlUserMQTableColumnAuth;

		public static void Init()
		{
			_sqlUserMQTableColumnAuth = new Sql(typeof(UserMQTableColumnAuthTrl), "EditUserMQTableColumnPrivileges", "Edit User MQ Table Column Privileges", StrMQTableColumnGrantsLuw, "DB2", "8.1");
			_sqlUserMQTableColumnAuth.Add(StrMQTableColumnGrantsZos, "DB2ZOS", "8.1");
		}

		public UserMQTableColumnAuthTrl(string trl, IConnection conn): base(trl, conn)
		{
			Sql = _sqlUserMQTableColumnAuth;
			Name = GlobalString.MQTableColumnGrantsByUser;
		}

		protected override void Done(object sender, EventArgs args)
		{
			FastTable table = FastTable;
			// When there is no fetched table, nothing is formatted and base.Done is skipped.
			if (table == null)
				return;

			ProcessDone(table); 

			base.Done(sender, args);
		}

		/// <summary>
		/// The LUW shape for the empty copy table; the z/OS array differs only in having CREATOR
		/// where this one has TABSCHEMA.
		/// </summary>
		private static readonly FastColumn[] MQTableColumnAuthColumns = new[]
			                                                                {
				                                                                new FastColumn("NAME", typeof (string)),
				                                                                new FastColumn("UPDATEAUTH", typeof (string)),
				                                                                new FastColumn("REFAUTH", typeof (string)),
				                                                                new FastColumn("TABSCHEMA", typeof(string)),
				                                                                new FastColumn("TABNAME", typeof(string)),
				                                                                new FastColumn("GRANTOR", typeof (string))
			                                                                };

		private static readonly FastColumn[] MQTableColumnAuthColumnsZos = new[]
		                                                                {
			                                                                new FastColumn("NAME", typeof (string)),
			                                                                new FastColumn("UPDATEAUTH", typeof (string)),
			                                                                new FastColumn("REFAUTH", typeof (string)),
			                                                                new FastColumn("CREATOR", typeof(string)),
			                                                                new FastColumn("TABNAME", typeof(string)),
			                                                                new FastColumn("GRANTOR", typeof (string))
		                                                                };

		/// <summary>
		/// Static because it touches only the table passed in. Just three columns are renamed, and
		/// ReplaceGrant rewrites the two flag columns.
		/// </summary>
		private static void ProcessDone(FastTable table)
		{
			FastUtil.RenameCaption(table, "NAME", DB2Captions.ColumnName);
			FastUtil.RenameCaption(table, "REFAUTH", DB2Captions.Reference);
			FastUtil.RenameCaption(table, "UPDATEAUTH", DB2Captions.Update);

			DBUtil.ReplaceGrant(table,
					"UPDATEAUTH", "REFAUTH");
		}

		public override Control Show(Control previous)
		{
			// Delegates as a non-copy, so the grid is bound to this object.
			return Show(previous, false);
		}


		public Control Show(Control previous, bool copy)
		{
			var dovGrid = previous as BaseGridViewControl ?? new BaseGridViewControl();

			// No grid settings are changed here. Copying before a fetch gives an empty schema
			// table formatted like live results; copying after a fetch gives FastTable.Copy().
			if (!copy)
				dovGrid.Trl = this;
			else if (IsNew)
			{
				var table = new FastTable();
				table.Columns.AddRange(Connection.Type == "DB2ZOS" ? MQTableColumnAuthColumnsZos : MQTableColumnAuthColumns);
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
	}
}
