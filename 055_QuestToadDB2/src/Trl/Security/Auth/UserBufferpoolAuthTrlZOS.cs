using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	/// <summary>
	/// Represents the DB2 Bufferpool Authorities. Implements the <see cref="ITrlShow"/> interface.
	/// </summary>
	internal sealed class UserBufferpoolAuthTrlZOS : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		private readonly static FastColumn[] BufferpoolAuthColumns = new FastColumn[] 
		{
			new FastColumn("NAME", typeof(string)),
			new FastColumn("GRANTOR", typeof(string)),
			new FastColumn("GRANTEE", typeof(string)),
			new FastColumn("USEOFAUTH", typeof(string))
		};

		/// <summary>
		/// OBTYPE 'B' limits the rows to buffer pool resource grants; uncommitted read keeps the
		/// catalog query from waiting on locks.
		/// </summary>
		private const string StrBufferpoolAuthZos = @"SELECT
 SYSIBM.RTRIM(NAME) as NAME,
 SYSIBM.RTRIM(GRANTOR) as GRANTOR,
 SYSIBM.RTRIM(GRANTEE) as GRANTEE,
 USEAUTH AS USEOFAUTH
FROM SYSIBM.SYSRESAUTH
WHERE GRANTEETYPE = ? AND GRANTEE = ? AND OBTYPE = 'B'
ORDER BY NAME, GRANTOR
FOR FETCH ONLY with UR";


		private static Sql _sqlBufferpoolAuthzos;

		/// <summary>
		/// Static method used to load references to ISqls.
		/// </summary>
		public static void Init()
		{
			// The query is registered for z/OS only, from version 8.1 on.
			_sqlBufferpoolAuthzos = new Sql(typeof(UserBufferpoolAuthTrlZOS), "Bufferpool Authorities", "Bufferpool Authorities", StrBufferpoolAuthZos, "DB2ZOS", "8.1");
		}

		/// <summary>
		/// Constructs a UserBufferpoolAuthTrlZOS object.
		/// </summary>
		/// <param name="trl">Full tiered result location.</param>
		/// <param name="conn">Current Connection.</param>
		public UserBufferpoolAuthTrlZOS(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlBufferpoolAuthzos;
			Name = GlobalString.BufferPool;
		}

		protected override void Done(object sender, EventArgs args)
		{
			// Rows are condensed and captioned before the base class sees the finished table.
			ProcessDone(FastTable);
			base.Done(sender, args);
		}

		private void ProcessDone(FastTable table)
		{
			// Condense all of a users grants for a given object into one row.
			DBUtil.CondenseGrants(
				table, 
				true, 
				true, 
				"NAME");

				// Changes are accepted after condensing so the merged rows do not count as edits
				// in the grid.
				table.AcceptChanges();
				// Every row has the same grantee, who is already the parent node, so that column
				// is hidden.
				TrlUtil.HideColumn(table, "GRANTEE");
				
				SetColumnCaptions(new Dictionary<string, string>()
					{
						{"GRANTOR",    DB2Captions.Grantor},
						{"NAME",       DB2Captions.Name},
						{"USEOFAUTH",  DB2Captions.Use}
					});
				
				
				string[] values = new string[] { "USEOFAUTH" };
				// Runs after captions are set and only on the privilege column; the grant flag
				// codes are replaced for display.
				DBUtil.ReplaceGrant(table, values);
		}

		#region ITrlShow Members
		
		public override Control Show(Control previous)
		{
			return Show(previous, false);
		}

		public Control Show( Control previous, bool copy )
		{
			BaseGridViewControl control = (previous is BaseGridViewControl) ? (BaseGridViewControl)previous : new BaseGridViewControl();
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = SettingOverride.False;
			control.Grid.ColumnAutoWidth = false;
			if (!copy)
				control.Trl = this;
			else if (IsNew)
			{
				FastTable ft = new FastTable();
				ft.Columns.AddRange(BufferpoolAuthColumns);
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

		#region ITrlHelpTopic Members

		/// <summary>
		/// The help topic to use for the help file.
		/// </summary>
		public string HelpTopic
		{
			get { return "1003"; }
		}

		/// <summary>
		/// The help file to use for help functions.
		/// </summary>
		public string HelpFile
		{
			get { return "Toad.chm"; }
		}

		#endregion
		
	}
}
