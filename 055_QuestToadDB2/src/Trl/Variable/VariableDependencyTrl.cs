/*
 * Builds the dependency lists for a DB2 global variable from catalog queries: one list of the
 * objects that use the variable and one of the objects it uses. The variable's schema and name are
 * parsed from the location string and passed to every query. Init must run before any list is
 * generated, because the static Sql fields stay null until then. On z/OS connections two used-by
 * queries run against SYSIBM.SYSDEPENDENCIES. On other connections three used-by queries and, for
 * DB2 only, two uses queries run against SYSCAT views. QueryDone renames each result's columns to
 * one shared set of captions.
 */
namespace Quest.Toad.DB2.Trl.Variable
{
	using FastData;

	using Quest.Toad.Db;
	using Quest.Toad.DB2.DB;
	using Quest.Toad.Trl;

	/// <summary>
	/// Dependency node for one variable; the base class decides when GenerateDependUsedBy and
	/// GenerateDependUses are called, and each query result comes back through QueryDone.
	/// </summary>
	internal class VariableDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		/// <summary>
		/// Statement registrations shared by all instances and assigned only in Init; a generate
		/// call made before Init passes null here.
		/// </summary>
		private static Sql sqlUsedBySimpleObjectsZos;
		private static Sql sqlUsedByProcedureZos;
		private static Sql sqlUsedByProcedure;
		private static Sql sqlUsedByPackage;
		private static Sql sqlUsedByTrigger;
		private static Sql sqlUsesDataType;
        private static Sql sqlUsesRoutine;

		/// <summary>
		/// Always schema then name, matching the placeholder order of all seven queries
		/// (BSCHEMA/BNAME or VARSCHEMA/VARNAME).
		/// </summary>
		private readonly object[] _parameters;

		public VariableDependencyTrl(string trl, IConnection connection)
			: base(trl, connection)
		{
			this.HelpFile = "Toad.chm";
			this.HelpTopic = "1003";
			TrlParser parser = new TrlParser(trl);

			// One array is built per instance and reused by every query this node starts.
			this._parameters = new object[2] {parser.Schema,parser.DatabaseObject};

			this.Description = "Variable " + parser.Schema + "." + parser.DatabaseObject;
		}

		public static void Init()
		{
			// Each registration pairs a key, a caption and the SQL text with a connection type and
			// a version string; the z/OS entries use "DB2ZOS" and "11.1", the LUW entries use
			// "DB2" and "9.5".
			sqlUsedBySimpleObjectsZos = new Sql(typeof(VariableDependencyTrl), "UsedBySimpleObjectsZos", "Used by Simple Objects", _sqlUsedBySimpleObjectsZos, "DB2ZOS", "11.1");
			sqlUsedByProcedureZos     = new Sql(typeof(VariableDependencyTrl), "UsedByProcedureZos", "Used by Procedure",              _sqlUsedByProcedureZos, "DB2ZOS", "11.1");
			sqlUsedByProcedure        = new Sql(typeof(VariableDependencyTrl), "UsedByProcedure", "Used by Procedure",                 _sqlUsedByProcedure, "DB2", "9.5");
			sqlUsedByPackage          = new Sql(typeof(VariableDependencyTrl), "UsedByPackage", "Used by Package",                     _sqlUsedByPackage, "DB2", "9.5");
			sqlUsedByTrigger          = new Sql(typeof(VariableDependencyTrl), "UsedByTrigger", "Used by Trigger",                     _sqlUsedByTrigger, "DB2", "9.5");
			sqlUsesDataType           = new Sql(typeof(VariableDependencyTrl), "UsesDataType", "Uses datatype",                        _sqlUsesDataType, "DB2", "9.5");
			sqlUsesRoutine            = new Sql(typeof(VariableDependencyTrl), "UsesRoutine", "Uses routine",                          _sqlUsesRoutine, "DB2", "9.5");
		}

		public int ImageIndex => 317;

		public int SelectedImageIndex => this.ImageIndex;

		public int StateImageIndex => -1;

		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection collection = new TrlCollection();

            // z/OS has no package or trigger query here; procedures and the remaining dependent
            // object kinds come from SYSIBM.SYSDEPENDENCIES.
            if (Connection.Type == Constants.DB2ZOS)
            {
                // The SQL1/SQL2/SQL3 suffixes give each query's node its own location under
                // USEDBY.
                collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", this.Connection, sqlUsedByProcedureZos, this._parameters, new QueryDoneProcessing(this.QueryDone)));
                collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", this.Connection, sqlUsedBySimpleObjectsZos, this._parameters, new QueryDoneProcessing(this.QueryDone)));
            }
            else
            {
                collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", this.Connection, sqlUsedByProcedure, this._parameters, new QueryDoneProcessing(this.QueryDone)));
                collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", this.Connection, sqlUsedByPackage, this._parameters, new QueryDoneProcessing(this.QueryDone)));
                collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL3", this.Connection, sqlUsedByTrigger, this._parameters, new QueryDoneProcessing(this.QueryDone)));
            }
			return collection;
		}

		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection collection = new TrlCollection();

			// Only a DB2 connection gets uses queries; z/OS and any other type return an empty
			// collection.
			if (this.Connection.Type == Constants.DB2)
			{
				collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", this.Connection, sqlUsesDataType, this._parameters, new QueryDoneProcessing(this.QueryDone)));
				collection.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL2", this.Connection, sqlUsesRoutine, this._parameters, new QueryDoneProcessing(this.QueryDone)));
			}
			return collection;
		}

		/// <summary>
		/// Normalizes a finished result so all dependency grids show the same columns: SCHEMA,
		/// NAME, OBJECT TYPE and, where present, SPECIFIC NAME.
		/// </summary>
		public void QueryDone(object sender, System.EventArgs e)
		{
			FastTable table = TrlUtil.GetDataTable(sender);
			if (table == null)
			{
				return;
			}
			TrlUtil.SetColumnName(table, "SCHEMA", "SCHEMA", DB2Captions.Schema);
			// Only the z/OS simple-objects query returns OWNER; renaming it to SCHEMA lines it up
			// with the other results.
			if (table.Columns.Contains("OWNER"))
			{
				TrlUtil.SetColumnName(table, "OWNER", "SCHEMA", DB2Captions.Owner);
			}
			TrlUtil.SetColumnName(table, "NAME", "NAME", DB2Captions.Name);
			TrlUtil.SetColumnName(table, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
            // SPECIFICNAME comes from the z/OS queries and the LUW procedure query. The uses
            // queries already alias "SPECIFIC NAME", so they skip this block.
            if (table.Columns.Contains("SPECIFICNAME"))
            {
                TrlUtil.SetColumnName(table, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
                TrlUtil.BuildNameWithSpecificID(table, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
            }
            // Must follow the TYPE rename above, because it reads the column by its new name
            // "OBJECT TYPE".
            TranslateDB2ObjectTypeName(table, "OBJECT TYPE");		
		}
        
        /// <summary>
        /// Excludes DTYPE 'O' and 'F', which the procedure query reports. The empty SPECIFICNAME
        /// cast keeps the column set equal to that query's.
        /// </summary>
        private static string _sqlUsedBySimpleObjectsZos = @"SELECT 
              DEP.DSCHEMA OWNER, 
              DEP.DNAME NAME,
              cast('' as varchar(128)) as SPECIFICNAME,
              CASE    
                WHEN DTYPE = 'V' THEN 'View'
                WHEN DTYPE = 'X' THEN 'RowPermissions'
                WHEN DTYPE = 'B' THEN 'Trigger'
                WHEN DTYPE = 'Y' THEN 'Masks'
              ELSE DTYPE END TYPE
            FROM SYSIBM.SYSDEPENDENCIES DEP
            WHERE
              BTYPE = 'H' 
              AND DTYPE <> 'O' AND DTYPE <> 'F'
              AND DEP.BSCHEMA = ? 
              AND DEP.BNAME = ?;";


        /// <summary>
        /// Joins routines on schema and name to get the routine type, specific name and version.
        /// </summary>
        private static string _sqlUsedByProcedureZos = @"SELECT 
              DEP.DSCHEMA SCHEMA, 
              DEP.DNAME NAME,
              SYSIBM.rtrim(R.SPECIFICNAME) as SPECIFICNAME,
              R.ROUTINETYPE as TYPE,
              R.VERSION as VERSION
            FROM 
              SYSIBM.SYSDEPENDENCIES DEP
              INNER JOIN SYSIBM.SYSROUTINES R ON (DEP.DSCHEMA = R.SCHEMA AND DEP.DNAME = R.NAME)
            WHERE
              BTYPE = 'H' 
              AND (DTYPE = 'O' OR DTYPE = 'F') 
              AND DEP.BSCHEMA = ? 
              AND DEP.BNAME = ?;";



        /********************************************LUW 9.5 statements ******************************************/
        private static string _sqlUsesDataType = " select vd.BSCHEMA as SCHEMA, cast(vd.BNAME as varchar(254)) as NAME,"
			+ " cast('' as varchar(128)) as \"SPECIFIC NAME\", "
			+ " case dt.METATYPE"
			+ " when 'R' then 'Structured Type' "
			+ " when 'T' then 'Distinct Type' "
			+ " when 'F' then 'Row Type' "
			+ " when 'C' then 'Cursor Type' "
			+ " when 'A' then 'Array Type' "
			+ " else ''"
			+ " end as \"OBJECT TYPE\" "
			+ " from syscat.VARIABLEDEP vd, syscat.datatypes dt where"
			+ " vd.VARSCHEMA = ? and vd.VARNAME = ? and BTYPE = 'R' and "
			+ " vd.BSCHEMA = dt.TYPESCHEMA and vd.BNAME = dt.TYPENAME "
			+ " order by 4, 1, 2 asc "
			+ " for fetch only with UR";

		/// <summary>
		/// The routine is matched by schema and specific name, which together are unique, so
		/// overloads each resolve to one row.
		/// </summary>
		private static string _sqlUsesRoutine = @"SELECT
      SYSIBM.RTRIM(vd.BSCHEMA) as SCHEMA, cast(rt.ROUTINENAME as varchar(254)) as NAME,
      cast(vd.BNAME as varchar(254)) as ""SPECIFIC NAME"",
      vd.BTYPE AS ""OBJECT TYPE""
      FROM SYSCAT.VARIABLEDEP vd, SYSCAT.ROUTINES rt
      WHERE vd.VARSCHEMA = ?
      AND vd.VARNAME = ?
      AND vd.BTYPE = 'F'
      AND vd.BSCHEMA = rt.ROUTINESCHEMA
      AND vd.BNAME = rt.SPECIFICNAME
      ";

		/// <summary>
		/// Returns no specific name, so QueryDone skips BuildNameWithSpecificID for package rows,
		/// and the type is the literal 'Package'.
		/// </summary>
		private static string _sqlUsedByPackage = @"select 
                    pkgname NAME,
                    pkgschema SCHEMA,
                    'Package' TYPE
                    from SYSCAT.PACKAGEDEP
                    where  BSCHEMA=? and bname=?
                    and btype='v'
                    for fetch only with ur";

		/// <summary>
		/// Same shape as the package query, with each row labelled 'Trigger'.
		/// </summary>
		private static string _sqlUsedByTrigger = @"select 
                trigschema schema,
                trigname name,
                'Trigger' type
                from SYSCAT.TRIGDEP
                where BTYPE='v'
                and BSCHEMA=? and BNAME=?
                for fetch only with ur";

		/// <summary>
		/// Rows whose ROUTINEMODULENAME is set are excluded. Routine type 'F' shows as Function,
		/// 'P' as Procedure, and any other value as an empty string.
		/// </summary>
		private static string _sqlUsedByProcedure = @"select 
                r.ROUTINESCHEMA SCHEMA,
                r.ROUTINENAME NAME,
                 case r.routinetype 
                    WHEN 'F' then 'Function'
                    WHEN 'P' then 'Procedure'
                    ELSE '' end as TYPE,
                rd.SPECIFICNAME

                from Syscat.RoutineDep rd, syscat.routines r
                where rd.ROUTINEMODULENAME is null --NO SYSCATALOGS
                and r.ROUTINESCHEMA = rd.ROUTINESCHEMA
                and r.SPECIFICNAME = rd.SPECIFICNAME
                and rd.BTYPE='v'
                and rd.BSCHEMA=? and rd.BNAME=?
                for fetch only with ur";
	}
}
