/*
 * Lists the collection authorities a grantee holds on DB2 for z/OS. Init builds a static Sql
 * object once, and the constructor assigns it to the instance, so Init must run before any
 * instance is built. The query takes two positional parameters, grantee type and grantee. Done
 * post-processes the loaded FastTable before the base completion runs. ProcessDone is shared by
 * the load path and the copy path, so an empty table for a new object gets the same captions,
 * hidden column and grant replacement as a loaded one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.WarehouseSql;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Exceptions;
using Quest.Toad.Grid;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
	internal sealed class UserCollectionAuthTrl : BaseAuthTrl, ITrlShowCopy, ITrlShowExtended, ITrlShow, ITrlHelpTopic
	{
		/// <summary>
		/// Shared by every instance and set only by Init; it stays null until Init has run.
		/// </summary>
		private static Sql _sqlCollectionAuthZos;

		/// <summary>
		/// Splits USEAUTH into two columns by QUALIFIER. For example, a row with QUALIFIER
		/// 'PACKADM' and USEAUTH 'Y' becomes CREATE ' ' and PACKADM 'Y'. Any other qualifier with
		/// 'Y' becomes CREATE 'Y' and PACKADM ' '. OBTYPE 'C' limits the rows to collections, and
		/// rows are ordered by NAME, then GRANTOR.
		/// </summary>
		private const string StrCollectionAuthZos =
		@"SELECT
					SYSIBM.RTRIM(NAME) as NAME,
					SYSIBM.RTRIM(GRANTOR) as GRANTOR,
					SYSIBM.RTRIM(GRANTEE) as GRANTEE,
          CASE QUALIFIER 
            WHEN 'PACKADM' 
              THEN ' '
            ELSE USEAUTH 
          END AS CREATE,
          CASE QUALIFIER
            WHEN 'PACKADM'
              THEN USEAUTH
            ELSE ' '
          END AS PACKADM
				FROM SYSIBM.SYSRESAUTH 
				WHERE GRANTEETYPE = ? AND GRANTEE = ? AND OBTYPE = 'C'
        ORDER BY NAME, GRANTOR
				FOR FETCH ONLY with UR";

		/// <summary>
		/// Initialize queries
		/// </summary>
		public static void Init()
		{
			// Registered only for provider DB2ZOS at version 8.1.
			_sqlCollectionAuthZos = new Sql(
				typeof(UserCollectionAuthTrl),
				"Collection Authorities",
				"Collection Authorities",
				StrCollectionAuthZos,
				"DB2ZOS", "8.1");
		}

		/// <summary>
		/// Initializes <see cref="UserCollectionAuthTrl"/>
		/// </summary>
		public UserCollectionAuthTrl(string trl, IConnection conn) : base(trl, conn)
		{
			Sql = _sqlCollectionAuthZos;
			Name = Common.GlobalString.Collection;
		}

		/// <summary>
		/// Mirrors the five aliases of the query, so an empty table built from it matches a loaded
		/// one.
		/// </summary>
		private static readonly FastColumn[] CollectionAuthColumns = new FastColumn[] 
		{
			new FastColumn("NAME", typeof(string)),
			new FastColumn("GRANTOR", typeof(string)),
			new FastColumn("GRANTEE", typeof(string)),
			new FastColumn("CREATE", typeof(string)),
			new FastColumn("PACKADM", typeof(string))
		};

		protected override void Done(object sender, EventArgs args)
		{
			ProcessDone(FastTable);

			base.Done (sender, args);
		}

		private void ProcessDone(FastTable table)
		{
			// The two flags and the NAME column are passed as they stand. AcceptChanges then
			// commits whatever row edits CondenseGrants made, so no changes stay pending.
			DB.DBUtil.CondenseGrants(table, true, true, "NAME");
			table.AcceptChanges();

			// Every row carries the same GRANTEE because the query filters on it, so the column
			// adds nothing to the view.
			TrlUtil.HideColumn(table, "GRANTEE");

			SetColumnCaptions(new Dictionary<string, string>{
				{"GRANTOR", DB.DB2Captions.Grantor},
				{"NAME", DB.DB2Captions.Name},
				{"CREATE", DB.DB2Captions.CreateIn},
				{"PACKADM", DB.DB2Captions.PackageAdministration}
			});

			// Only the two authority columns are passed; NAME and GRANTOR keep their text.
			string[] columnNames = {
        "PACKADM",
				"CREATE"};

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
			// A null or non-grid previous control yields a new grid, because `is` is false for
			// null.
			BaseGridViewControl control =
				previous is BaseGridViewControl ?
				(BaseGridViewControl)previous :
				new BaseGridViewControl();

			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = SettingOverride.False;
			control.Grid.ColumnAutoWidth = false;

			// When not copying, the grid binds to this object through Trl; when copying, it gets a
			// table of its own.
			if (!copy)
			{
				control.Trl = this;
			}
			else
			{
				// A new object has nothing to load, so an empty table with the fixed schema goes
				// through ProcessDone to get the same layout.
				if (IsNew)
				{
					FastTable table = new FastTable();

					table.Columns.AddRange(CollectionAuthColumns);

					ProcessDone(table);

					control.Grid.DataSource = table;
				}
				else
				{
					// The grid is given FastTable.Copy() rather than FastTable itself.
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
