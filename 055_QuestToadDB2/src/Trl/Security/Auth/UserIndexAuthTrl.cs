using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Quest.FastData;
using Quest.Toad.DB2.WarehouseSql;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	/// <summary>
	/// This class is used to handle index authorities.
	/// </summary>
	public sealed class UserIndexAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		#region SQL

		#region db2
		/// <summary>
		/// Only for Linux/Unix/Windows. No grantee column is selected, and rows from different
		/// grantors are not merged, so one index can show several rows.
		/// </summary>
		private const string StrIndexAuth = @"
SELECT
    IndSchema as Schema,
    IndNAME as Name,
    GRANTOR,
    CONTROLAUTH
FROM syscat.IndexAuth
WHERE GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY IndSchema, IndName, GRANTOR
FOR FETCH ONLY WITH UR";
		#endregion

		// Sql object for Index Authorities which is used internally by TRL 
		private static Sql _sqlIndexAuth;
		#endregion

		/// <summary>
		/// The names in upper case match the query aliases Schema and Name only if column lookup
		/// ignores case.
		/// </summary>
		private static readonly FastColumn[] IndexColumns = new FastColumn[] 
		{
			new FastColumn("SCHEMA", typeof(string)),
			new FastColumn("NAME", typeof(string)),
			new FastColumn("GRANTOR", typeof(string)),
			new FastColumn("CONTROLAUTH", typeof(string))
		};

		public static void Init()
		{
			// Registered only for provider DB2, so there is no mainframe query.
			_sqlIndexAuth = new Sql(typeof(UserIndexAuthTrl),"ShowPrivilegesOnIndex",
				"Show Privileges", StrIndexAuth, "DB2", "8.1");
		}

		/// <summary>
		/// Initializes <see cref="UserIndexAuthTrl"/>
		/// </summary>
		public UserIndexAuthTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Sql = _sqlIndexAuth;
            Name = Global.GetString("Indexes");
		}

		/// <summary>
		/// Required once IndexAuths are done loading
		/// </summary>
		/// <param name="sender">Sender object</param>
		/// <param name="args">Event arguments</param>
		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);

			base.Done (sender, args);
		}

        private void ProcessDone(FastTable table)
        {
            // Sets the captions without condensing rows, unlike the mainframe lists, so each
            // grantor keeps its own row.
            SetColumnCaptions(new Dictionary<string, string>{
                {"GRANTOR", DB2Captions.Grantor},
                {"SCHEMA", DB2Captions.Schema},
                {"NAME", DB2Captions.Name},
                {"CONTROLAUTH", DB2Captions.Control}
            });

            string[] columnNames = {"CONTROLAUTH"};
            DB.DBUtil.ReplaceGrant(table, columnNames);
        }

		/// <summary>
		/// Display UI of primary table in Privileges control 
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
            // Reuses a grid passed in as previous so that repeated calls keep one control.
            BaseGridViewControl control =
            previous is BaseGridViewControl ?
            (BaseGridViewControl)previous :
            new BaseGridViewControl();

            control.Grid.AllowOpenInReportDesigner = false;
            control.Grid.AllowOpenInTableBrowser = false;
            control.Grid.ShowNavigatorPanel = SettingOverride.False;
            control.Grid.ColumnAutoWidth = false;

            if (!copy)
            {
                control.Trl = this;
            }
            else
            {
                // An IsNew object has no fetched rows; an empty table with the index columns and
                // captions is shown instead.
                if (IsNew)
                {
                    FastTable table = new FastTable();

                    table.Columns.AddRange(IndexColumns);

                    ProcessDone(table);
                    
                    control.Grid.DataSource = table;
                }
                else
                {
                    // A copy keeps grid edits from reaching the table this object holds.
                    control.Grid.DataSource = FastTable.Copy();
                }
            }
            return control;
        }

		Control ITrlShow.Show()
		{
			return Show(null);
		}

		#region BaseTrl Members

		public string HelpTopic
		{
			get {return "1003";}
		}
		public string HelpFile
		{
			get {return("Toad.chm");}
		}
		#endregion

	}
}
