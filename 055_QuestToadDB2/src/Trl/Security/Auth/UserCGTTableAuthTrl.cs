/*
 * Lists the table privileges that one user, group or role holds on tables whose catalog type is
 * 'G', showing one grid row per table. The constructor picks up the static Sql that Init builds,
 * so Init must run before any instance is made. The two bind markers are filled from
 * BaseAuthTrl.Parameters: first the grantee type letter, then the grantee name. When the query
 * completes, Done runs the result through ProcessDone before the base class finishes. The copy
 * form of Show fills a plain grid with either a copy of the result or, for a new object, an empty
 * table that went through the same processing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.DB2.Dov;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Grid;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    /// <summary>
    /// Represents the DB2 CGT Table Authorities.
    /// <remarks>Implements the <see cref="ITrlShow"/> interface.</remarks>
    /// </summary>
    public sealed class UserCGTTableAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Matches the query's select list, column for column. Show uses it to build an empty table
		/// with the same shape when there is no object to query yet.
		/// </summary>
		private readonly static FastColumn[] CGTTableAuthColumns = new FastColumn[] 
      {
        new FastColumn("SCHEMA", typeof(string)),
        new FastColumn("NAME", typeof(string)),
        new FastColumn("GRANTOR", typeof(string)),
        new FastColumn("GRANTEE", typeof(string)),
        new FastColumn("SELECTAUTH", typeof(string)),
        new FastColumn("INSERTAUTH", typeof(string)),
        new FastColumn("UPDATEAUTH", typeof(string)),
        new FastColumn("DELETEAUTH", typeof(string)),
        new FastColumn("CONTROLAUTH", typeof(string)),
        new FastColumn("ALTERAUTH", typeof(string)),
        new FastColumn("REFAUTH", typeof(string)),
        new FastColumn("INDEXAUTH", typeof(string)),
      };


        /// <summary>
        /// The Parameters CTE casts the two markers once so both halves of the UNION can reuse
        /// them. The first half returns table-level grants from TABAUTH. The second half returns
        /// grantors who granted only column privileges from COLAUTH, with every table-level flag
        /// forced to 'N', so those grantees still get a row per table. UNION drops rows that both
        /// halves produce identically.
        /// </summary>
        private const string StrCGTTableAuth = @"With Parameters (UorG, Grantee) as
  (select cast(? as char), cast(? as varchar(128)) from SYSIBM.SYSDUMMY1)
SELECT Auth.TabSchema as Schema, Auth.TabName as Name, Auth.Grantor, Auth.Grantee,
  Auth.SELECTAUTH, Auth.INSERTAUTH, Auth.UPDATEAUTH,
  Auth.DELETEAUTH, Auth.CONTROLAUTH, Auth.ALTERAUTH,
  Auth.REFAUTH, Auth.INDEXAUTH
FROM SYSCAT.TABAUTH Auth, SYSCAT.TABLES Tabs
WHERE (Auth.GranteeType, Auth.Grantee) in (SELECT * from Parameters) and
  Auth.TabName = Tabs.TabName and Auth.TabSchema = Tabs.TabSchema and Tabs.Type = 'G'
UNION
SELECT DISTINCT Cols.TabSchema as Schema, Cols.TabName as Name, Cols.Grantor, Cols.Grantee,
  cast('N' as Char) as SelectAuth, cast('N' as Char) as InsertAuth, cast('N' as Char) as UpdateAuth,
  cast('N' as Char) as DeleteAuth, cast('N' as Char) as ControlAuth, cast('N' as Char) as AlterAuth,
  cast('N' as Char) as RefAuth, cast('N' as Char) as IndexAuth
FROM SYSCAT.COLAUTH Cols, SYSCAT.TABLES Tabs2
WHERE (Cols.GranteeType, Cols.Grantee) in (SELECT * from Parameters) and
  Cols.TabName = Tabs2.TabName and Cols.TabSchema = Tabs2.TabSchema and Tabs2.Type = 'G'
ORDER BY Schema, Name, Grantor
FOR FETCH ONLY with UR";



		/// <summary>
		/// Stays null until Init runs; every instance shares it.
		/// </summary>
		private static Sql _sqlCGTTableAuth;

		/// <summary>
		/// Static method used to load references to ISqls.
		/// </summary>
		public static void Init()
		{
            _sqlCGTTableAuth = new Sql(typeof(UserCGTTableAuthTrl), "ShowPrivilegesOnCGTTable", "Show Privileges On MQ Table", StrCGTTableAuth, "DB2", "8.1");
		}

        /// <summary>
        /// Constructs a UserCGTTableAuthTrl object.
        /// </summary>
        /// <param name="trl">Full tiered result location.</param>
        /// <param name="conn">Current Connection.</param>
        public UserCGTTableAuthTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			// With the default Parameters, a DB2 user named for this node binds as ('U', name) and
			// a role binds as ('R', name).
			Sql = _sqlCGTTableAuth;
			Name = GlobalString.CGTTables;
		}
		
		protected override void Done(object sender, EventArgs args)
		{
			// Runs before base.Done so the table is already processed when the base class
			// completes the load.
			ProcessDone(FastTable);
			base.Done(sender, args);
		}

		private void ProcessDone(FastTable table)
		{
			TrlUtil.SetColumnCaptions(
				table,
				new Dictionary<string, string>
				{
					{"GRANTOR",        DB2Captions.Grantor},
					{"NAME",           DB2Captions.Name},
					{"SELECTAUTH",     DB2Captions.Select},
					{"INSERTAUTH",     DB2Captions.Insert},
					{"UPDATEAUTH",     DB2Captions.Update},
					{"DELETEAUTH",     DB2Captions.Delete},
					{"ALTERAUTH",      DB2Captions.Alter},
					{"INDEXAUTH",      DB2Captions.Index},
					{"REFAUTH",        DB2Captions.Reference},
					{"SCHEMA",         DB2Captions.Schema},
					{"CONTROLAUTH",    DB2Captions.Control},
					{"CREATOR",        DB2Captions.Creator},
					{"TRIGGERAUTH",    DB2Captions.Trigger}
                });

			// Condense all of a users grants for a given object into one row.
			DBUtil.CondenseGrants(
				table, 
				true, 
				true, 
				"NAME");

				table.AcceptChanges();

                // Every row has the same grantee, because the query filters on the bound name, so
                // the column is hidden.
                TrlUtil.HideColumn(table, "GRANTEE");
				
				// Each connection type gets its own list of flag columns to rewrite. Any type
				// other than DB2 or DB2ZOS throws, which aborts the processing.
				switch (Connection.Type)
				{
					case "DB2" :
						string[] values = new string[] 
                        { 
                            "SELECTAUTH", 
                            "INSERTAUTH", 
                            "UPDATEAUTH", 
                            "ALTERAUTH", 
                            "DELETEAUTH", 
                            "CONTROLAUTH", 
                            "INDEXAUTH", 
                            "REFAUTH" 
                        };
						DBUtil.ReplaceGrant(table, values);
						break;
					case "DB2ZOS" :
						values = new string[] 
                        {
                            "SELECTAUTH", 
                            "INSERTAUTH", 
                            "UPDATEAUTH", 
                            "ALTERAUTH", 
                            "DELETEAUTH", 
                            "INDEXAUTH", 
                            "REFAUTH", 
                            "TRIGGERAUTH" 
                        };
						DBUtil.ReplaceGrant(table, values);
						break;
					default:
						throw new Toad.Exceptions.BaseException("Invalid DB2 provider type");
				}
		}

		#region ITrlShow Members

		public override Control Show(Control previous)
		{
			// Reuses the previous control only if it is already a TableGrantsViewControl, and
			// binds this node to it so the grid loads from the query.
			TableGrantsViewControl tgv = (previous is TableGrantsViewControl) ? (TableGrantsViewControl)previous : new TableGrantsViewControl();
			tgv.Trl = this;
			return tgv;
		}

		public Control Show(Control previous, bool copy)
		{
			// Unlike the single-argument Show, this form always renders into a BaseGridViewControl
			// with report-designer, table-browser and navigator options switched off.
			BaseGridViewControl control = (previous is BaseGridViewControl) ? (BaseGridViewControl)previous : new BaseGridViewControl();
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = SettingOverride.False;
			control.Grid.ColumnAutoWidth = false;
			if (!copy)
				control.Trl = this;
			else if (IsNew)
			{
				// There is no object to read grants from yet, so an empty table of the known
				// columns is processed the same way. This keeps its captions and hidden columns
				// consistent with a loaded result.
				FastTable ft = new FastTable();
				ft.Columns.AddRange(CGTTableAuthColumns);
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
