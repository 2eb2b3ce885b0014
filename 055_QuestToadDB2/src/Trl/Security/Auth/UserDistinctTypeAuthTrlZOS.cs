/*
 * Lists the distinct types on DB2 for z/OS on which a grantee holds usage authority. Init builds a
 * static Sql object for DB2ZOS 8.1, and the constructor assigns it, so Init must run first. Done
 * passes the loaded table through ProcessDone before the base completion. ProcessDone also
 * prepares the empty table built for a new object in copy mode. Show reuses or creates a grid and
 * either binds it to this object or gives it a separate table.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	internal sealed class UserDistinctTypeAuthTrlZOS : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		#region SQL
		/// <summary>
		/// OBTYPE 'D' limits the rows to distinct types. Rows are ordered by QUALIFIER, NAME and
		/// GRANTOR, and each row keeps its own grantor.
		/// </summary>
		private const string StrDistinctTypeAuthZos = @"SELECT
		  SYSIBM.RTRIM(QUALIFIER) as QUALIFIER,
		  SYSIBM.RTRIM(NAME) as NAME,   
    SYSIBM.RTRIM(GRANTOR) as GRANTOR,
    SYSIBM.RTRIM(GRANTEE) as GRANTEE,
		  USEAUTH
		FROM SYSIBM.SYSRESAUTH 
		WHERE GRANTEETYPE = ? AND GRANTEE = ? AND OBTYPE = 'D'
  ORDER BY QUALIFIER, NAME, GRANTOR								
		FOR FETCH ONLY WITH UR";

		#endregion

		/// <summary>
		/// Set only by Init and shared by every instance.
		/// </summary>
		private static Sql _sqlDistinctTypeAuth;

		public static void Init()
		{
			_sqlDistinctTypeAuth = new Sql(typeof(UserDistinctTypeAuthTrlZOS),
				"ShowPrivilegesOnDistinctType", "Show Privileges", 
				StrDistinctTypeAuthZos, "DB2ZOS", "8.1");
		}

		/// <summary>
		/// Initializes <see cref="UserDistinctTypeAuthTrlZOS"/>
		/// </summary>
		public UserDistinctTypeAuthTrlZOS(string trl, IConnection conn)
			: base(trl, conn)
		{
			Sql = _sqlDistinctTypeAuth;
			Name = Common.GlobalString.DistinctTypes;
		}

		/// <summary>
		/// Mirrors the five columns of the query, so an empty table for a new object matches a
		/// loaded one.
		/// </summary>
		private static readonly FastColumn[] DistinctTypeColumns = new FastColumn[] 
		{
			new FastColumn("QUALIFIER", typeof(string)),
			new FastColumn("NAME", typeof(string)),
			new FastColumn("GRANTOR", typeof(string)),
			new FastColumn("GRANTEE", typeof(string)),
			new FastColumn("USEAUTH", typeof(string))
		};

		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);

			base.Done(sender, args);
		}

		private void ProcessDone(FastTable table)
		{
			// AcceptChanges commits the edits CondenseGrants made, before any column is hidden.
			DB.DBUtil.CondenseGrants(table, true, true, "NAME");
			table.AcceptChanges();

			// GRANTEE is the filter parameter and is the same in every row.
			TrlUtil.HideColumn(table, "GRANTEE");
			SetColumnCaptions(new Dictionary<string, string>{
				{"GRANTOR", DB.DB2Captions.Grantor},
				{"QUALIFIER", DB.DB2Captions.Schema},
				{"NAME", DB.DB2Captions.Name},
				{"USEAUTH", DB.DB2Captions.Usage}
				});
			// Only USEAUTH holds an authority value; QUALIFIER, NAME and GRANTOR keep their text.
			string[] columnNames = {"USEAUTH"};
			DB.DBUtil.ReplaceGrant(table, columnNames);
		}

		/// <summary>
		/// Display UI of primary table and return new parent control
		/// </summary>
		public override Control Show(Control previous)
		{
			return Show(previous, false);
		}

		/// <summary>
		/// Displays UI of primary table of TRL and returns new parent control  
		/// </summary>
		/// <param name="previous">Parent control</param>
		/// <param name="copy">Is copy</param>
		/// <returns>Value of type <see cref="BaseGridViewControl"/></returns>
		public Control Show(Control previous, bool copy)
		{
			// A null or non-grid previous control yields a new grid.
			BaseGridViewControl control =
				previous is BaseGridViewControl ?
				(BaseGridViewControl)previous :
				new BaseGridViewControl();

			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = SettingOverride.False;
			control.Grid.ColumnAutoWidth = false;

			// Binding through Trl shows this object's own data; the copy branch shows a separate
			// table.
			if (!copy)
			{
				control.Trl = this;
			}
			else
			{
				// A new object builds an empty table with the fixed schema and runs ProcessDone on
				// it; otherwise the grid is given FastTable.Copy().
				if (IsNew)
				{
					FastTable table = new FastTable();

					table.Columns.AddRange(DistinctTypeColumns);

					ProcessDone(table);

					control.Grid.DataSource = table;
				}
				else
				{
					control.Grid.DataSource = FastTable.Copy();
				}
			}
			return control;
		}

		/// <summary>
		/// Passing null always builds a fresh grid control.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		public string HelpTopic
		{
			get {return "1003";}
		}

		public string HelpFile
		{
			get {return("Toad.chm");}
		}
	}
}
