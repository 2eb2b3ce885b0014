/*
 * Lists the objects that a DB2 LUW package depends on, as a grid. The query is registered for LUW
 * only, and Init must run before an instance is built. The constructor passes schema, name and the
 * hex package token taken from the location. UsesQueryDone then renames columns, turns type codes
 * into labels and builds display names. Show creates a grid view with some grid actions disabled.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Res = Quest.Toad.DB2.DB.DB2Captions;

namespace Quest.Toad.DB2.Trl.Package
{
	public sealed class PackageUsesTrl : ShowListTrl
	{
		private static Sql sqlUses;

		#region Init

		public static void Init()
		{
			sqlUses = new Sql(typeof(PackageUsesTrl), "ShowDependency",
				"Show dependency of a Package on other objects",
				strUses,
				"DB2", "8.1");
		}

		/// <summary>
		/// The Param row holds schema, name and the 16-character hex token. The first branch lists
		/// non-routine dependencies. The second joins routine dependencies (BTYPE 'F') to
		/// SYSCAT.ROUTINES to get the routine name, its specific name and a Function, Procedure or
		/// Method label. Rows are sorted by type, then schema, then name.
		/// </summary>
		private static string strUses =
			@"
      with Param (SCHEMA, NAME, UNIQUEID) as
        (
          values(cast(? as varchar(128)), cast(? as varchar(128)),
                 cast(? as character(16)))
        ) 
			  select BSCHEMA as SCHEMA, cast(BNAME as varchar(254)) as NAME,
            cast('' as varchar(128)) as SPECIFICNAME, BTYPE as TYPE
			    from SYSCAT.PACKAGEDEP 
			    where (PKGSCHEMA, PKGNAME, HEX(UNIQUE_ID)) in 
                (select SCHEMA, NAME, UNIQUEID from Param) and BTYPE <> 'F'
        union
        select BSCHEMA as SCHEMA, cast(r.RoutineName as varchar(254)) as NAME,
            BNAME as SPECIFICNAME, 
            (case (r.RoutineType) 
              when 'F' then 'Function' 
              when 'P' then 'Procedure'
              when 'M' then 'Method' end) as TYPE  
 			    from SYSCAT.PACKAGEDEP, SYSCAT.ROUTINES r 
			    where (PKGSCHEMA, PKGNAME, HEX(UNIQUE_ID)) in 
                (select SCHEMA, NAME, UNIQUEID from Param) and BTYPE = 'F' and
                BSCHEMA = r.ROUTINESCHEMA and BNAME = r.SPECIFICNAME
			    order by 4, 1, 2 for fetch only with UR"
			;

		#endregion


		public PackageUsesTrl(string trl, IConnection conn) :
			base(trl, conn)
		{
			Sql = sqlUses;
			Name = Util.Global.GetString("Uses");
			// Same token handling as the SQL view: strip "X'", keep at most 16 characters, and use
			// a default when no extra segment exists.
			string tokenString = "0000000000000000";
			if (Parser.Extra.Length >= 1)
			{
				tokenString = Parser.Extra[0];
			}
			if (tokenString.StartsWith("X'"))
			{
				tokenString = tokenString.Substring(2);
			}
			if (tokenString.Length > 16)
			{
				tokenString = tokenString.Substring(0, 16);
			}

			// The token stays text because the query compares it with HEX(UNIQUE_ID).
			Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, tokenString };
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			QueryDone += new EventHandler(UsesQueryDone);
			CreateTrlCallback = new CreateTrlCallback(SimpleGridViewControl.CreateDependencyTrl);
		}

		/// <summary>
		/// Renames must run before the value mapping and the name building, because those steps
		/// look up columns by the new names "OBJECT TYPE" and "SPECIFIC NAME".
		/// </summary>
		static public void UsesQueryDone(object sender, System.EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
				return;
			// rename columns so as to obtain all captions starting with uppercase
            FastUtil.RenameCaption(table, "SCHEMA", Res.Schema);
            FastUtil.RenameCaption(table, "NAME", Res.Name);

			// rename some columns basing on their value
			TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", Res.ObjectType);
            TrlUtil.SetColumnName(table, "SPECIFICNAME", "SPECIFIC NAME", Res.SpecificName);

			//+DB2-1030 replace types' values to proper labels
			foreach (FastRow row in table.Rows)
			{
				// Maps each code to the label at the same index. For example, "V" becomes "View"
				// and "m" becomes "Module".
				DBUtil.ReplaceRowValue(row, "OBJECT TYPE",
									   new string[] { "A", "B", "D", "I", "M", "N", "O", "P", "R", "S", "T", "U", "V", "W", "m" },
									   new string[] { "Alias", "Trigger", "Server", "Index", "Function Mapping", "Nickname", "Subtables/Subviews", "Page Size", "Structured Type", "MQ Table", "Table", "Typed Table", "View", "Typed View", "Module" }
					);
			}
			//-DB2-1030 replace types' values to proper labels

			// build the final name (depends on caption's values)
			TrlUtil.BuildNameWithSpecificID(table, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");

			// accept changes
			table.AcceptChanges();

			// hide columns we no longer need
			FastUtil.HideColumn(table, "SPECIFIC NAME");
		}

		public override System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
		{
			// Builds or reuses a simple grid view and turns off the report designer, table browser
			// and navigator panel for it.
			SimpleGridViewControl control = (SimpleGridViewControl)SimpleGridViewControl.CreateControl(this, previous);
			control.Grid.AllowOpenInReportDesigner = false;
			control.Grid.AllowOpenInTableBrowser = false;
			control.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
			return control;
		}
	}
}
