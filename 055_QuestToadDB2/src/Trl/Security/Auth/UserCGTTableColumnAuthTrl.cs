/*
 * Lists the column-level update and reference privileges that one grantee holds on tables whose
 * catalog type is 'G', with one row per catalog privilege row. Init must build the shared Sql
 * before the constructor assigns it. Done relabels the result and rewrites its flag columns, and
 * the copy form of Show either copies the loaded table or builds an empty processed one.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.FastData;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	/// <summary>
	/// Represents the CGT Table Column Authorities.
	/// <remarks>Implements the <see cref="ITrlShow"/> interface.</remarks>
	/// </summary>
	public sealed class UserCGTTableColumnAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow
	{
		private readonly static FastColumn[] CGTTableColumnAuthColumns = new FastColumn[] 
		{
			new FastColumn("NAME", typeof(string)),
			new FastColumn("UPDATEAUTH", typeof(string)),
			new FastColumn("REFAUTH", typeof(string)),
			new FastColumn("TABSCHEMA", typeof(string)),
			new FastColumn("TABNAME", typeof(string)),
			new FastColumn("GRANTOR", typeof(string)),
		};
        
        /// <summary>
        /// The CASE joins PrivType and Grantable into one key. For example, 'U' plus 'G' gives
        /// UpdateAuth 'G' and RefAuth 'N', while 'R' plus 'N' gives RefAuth 'Y'. No grouping is
        /// done, so a column holding both privileges comes back as two rows.
        /// </summary>
        const string StrCGTTableColumnGrantsLuw = @"Select Cols.ColName as Name, 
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
  Tabs.Type = 'G' and Cols.GranteeType = ? and Cols.Grantee = ?
FOR FETCH ONLY with UR";

		private static Sql _sqlUserCGTTableColumnAuth;
		/// <summary>
		/// Static method used to load Sql.
		/// </summary>
		public static void Init()
		{
			_sqlUserCGTTableColumnAuth = new Sql(typeof(UserCGTTableColumnAuthTrl), "EditUserCGTTableColumnPrivileges", "Edit User MQ Table Column Privileges", StrCGTTableColumnGrantsLuw, "DB2", "8.1");
		}

		/// <summary>
		/// Constructs a UserCGTTableColumnAuthTrl object.
		/// </summary>
		/// <param name="trl">Full tiered result location.</param>
		/// <param name="conn">Current Connection.</param>
		public UserCGTTableColumnAuthTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlUserCGTTableColumnAuth;
			Name = GlobalString.CGTTableColumnGrantsByUser;
		}
		
		protected override void Done(object sender, EventArgs args)
		{
			FastTable table = FastTable;
			// With no result table, this returns before base.Done, so the base completion step is
			// skipped as well.
			if (table == null)
			{
				return;
			}
			ProcessDone(table);
			base.Done(sender, args);
		}

		/// <summary>
		/// Unlike the table-level nodes, this step only renames captions and rewrites flags; it
		/// does not condense or hide anything. Being static, it can also run on the empty table
		/// built in Show.
		/// </summary>
		private static void ProcessDone(FastTable table)
		{
			FastUtil.RenameCaption(table, "NAME", DB2Captions.ColumnName);
			FastUtil.RenameCaption(table, "REFAUTH", DB2Captions.Reference);
			FastUtil.RenameCaption(table, "UPDATEAUTH", DB2Captions.Update);
			string[] values = new string[] { "UPDATEAUTH", "REFAUTH" };
			DBUtil.ReplaceGrant(table, values);
		}

		#region ITrlShow Members
		
		public override Control Show(Control previous)
		{
			return Show(previous, false);
		}

		public Control Show(Control previous, bool copy)
		{
			BaseGridViewControl control = (previous is BaseGridViewControl) ? (BaseGridViewControl)previous : new BaseGridViewControl();
			if (!copy)
				control.Trl = this;
			else if (IsNew)
			{
				FastTable ft = new FastTable();
				ft.Columns.AddRange(CGTTableColumnAuthColumns);
				ProcessDone(ft);
				control.Grid.DataSource = ft;
			}
			else
				control.Grid.DataSource = FastTable.Copy();
			return control;
		}
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#endregion
	}
}
