/*
 * Lists, for one DB2 package, the objects it depends on ("uses") and the objects that depend on it
 * ("used by"), on both LUW and z/OS connections. Init fills static Sql definitions once, and some
 * of them hold both an LUW text and a z/OS text. A constructor turns the node's trl string and a
 * consistency token into positional parameter arrays. GenerateDependUses and GenerateDependUsedBy
 * choose queries by Connection.Type, pair each one with a parameter array and a callback, and
 * return the node collections. The static callbacks rename columns and replace one-letter object
 * type codes with readable names, so Init has to run before either Generate method.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.DBObj;
using Quest.Toad.UI;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Package {
	/// <summary>
	/// Dependency node for a single package; it also supplies the package icon through ITrlImages.
	/// </summary>
	internal sealed class PackageDependencyTrl : DB2DependencyTrl, ITrlImages {

		#region Fields

		/// <summary>
		/// Query definitions shared by all instances; they stay null until Init runs, and the
		/// Generate methods hand them on as they are.
		/// </summary>
		private static Toad.Db.Sql sqlUsesPackDep;
		private static Toad.Db.Sql sqlUsesFunction;
		private static Toad.Db.Sql sqlUsesTrigger;
		private static Toad.Db.Sql sqlUsesSchema;
		private static Toad.Db.Sql sqlUsedByPlan;
		private static Toad.Db.Sql sqlUsedByProcedure;
		private static Toad.Db.Sql sqlUsedByTrigger;
		private static Toad.Db.Sql sqlUsedByNativeSQLProcedure;

		/// <summary>
		/// Positional query values; their contents depend on which constructor ran, and only the
		/// byte[] constructor sets parameters3.
		/// </summary>
		private readonly Object[] parameters1;
		private readonly Object[] parameters2;
		private readonly Object[] parameters3;
		
		#endregion

		#region Static interface
		/// <summary>
		/// Initialize Packages trl class
		/// </summary>
		public static void Init()
		{
			// Only sqlUsesPackDep is tested, so a second call to Init keeps every existing
			// definition. The z/OS Add calls further down rely on the LUW objects built earlier in
			// this same block.
			if (null == sqlUsesPackDep)
			{
				//
				// Uses
				//
				// ? == pck name
				// SQL1 (LUW 8.1 and greater)
				sqlUsesPackDep = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsesPackDep", "Uses PackDep", @"
SELECT BSCHEMA as SCHEMA, cast(BNAME as varchar(254)) as NAME,
    cast('' as varchar(128)) as SPECIFICNAME, 
    coalesce((BTYPE || dt.METATYPE), BTYPE) as TYPE
FROM SYSCAT.PACKAGEDEP pd
LEFT OUTER JOIN SYSCAT.DATATYPES dt
  ON dt.TYPESCHEMA = pd.BSCHEMA
  AND dt.TYPENAME = pd.BNAME
  AND pd.BTYPE = 'R'
WHERE (PKGSCHEMA, PKGNAME, HEX(UNIQUE_ID)) in
(select cast(@Parameters1 as varchar(128)), cast(@Parameters2 as varchar(128)), cast(@Parameters3 as varchar(16)) from sysibm.sysdummy1) and BTYPE <> 'F'
ORDER BY 4, 1, 2
FOR FETCH ONLY WITH UR", "DB2", "8.1");
				//SQL1 (LUW 9.7 and greater)
				sqlUsesPackDep.Add(@"
SELECT BSCHEMA as SCHEMA, cast(BNAME as varchar(254)) as NAME,
    cast('' as varchar(128)) as SPECIFICNAME, 
    coalesce((BTYPE || m.MODULETYPE), (BTYPE || dt.METATYPE), BTYPE) as TYPE
FROM SYSCAT.PACKAGEDEP pd
LEFT OUTER JOIN SYSCAT.MODULES m
  ON m.MODULESCHEMA = pd.BSCHEMA
  AND m.MODULENAME = pd.BNAME
  AND pd.BTYPE = 'm'
LEFT OUTER JOIN SYSCAT.DATATYPES dt
  ON dt.TYPESCHEMA = pd.BSCHEMA
  AND dt.TYPENAME = pd.BNAME
  AND pd.BTYPE = 'R'
WHERE (PKGSCHEMA, PKGNAME, HEX(UNIQUE_ID)) in
(select cast(@Parameters1 as varchar(128)), cast(@Parameters2 as varchar(128)), cast(@Parameters3 as varchar(16)) from sysibm.sysdummy1) and BTYPE <> 'F'
ORDER BY 4, 1, 2
FOR FETCH ONLY WITH UR", "DB2", "9.7");
				// SQL 2 (LUW All)
				//		2. Functions
				sqlUsesFunction = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsesFunction", "Uses Function", @"
select BSCHEMA as SCHEMA, cast(r.RoutineName as varchar(254)) as NAME, 
BNAME as SPECIFICNAME,  
(case (r.RoutineType) 
when 'F' then 'Function' 
when 'P' then 'Procedure' 
when 'M' then 'Method' end) as TYPE  
   from SYSCAT.PACKAGEDEP, SYSCAT.ROUTINES r 
   where (PKGSCHEMA, PKGNAME, HEX(UNIQUE_ID)) in 
   (select cast(@Parameters1 as varchar(128)), cast(@Parameters2 as varchar(128)), cast(@Parameters3 as varchar(16)) from sysibm.sysdummy1) and BTYPE = 'F' and 
   BSCHEMA = r.ROUTINESCHEMA and BNAME = r.SPECIFICNAME 
order by 4, 1, 2 
for fetch only with UR", "DB2", "8.1");
				// SQL 3 (LUW All)
				//		3. Triggers
				sqlUsesTrigger = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsesTrigger", "Uses Trigger", " select distinct T.TRIGSCHEMA as SCHEMA, T.TRIGNAME as NAME, " +
									" cast('' as varchar(128)) as SPECIFICNAME, 'Trigger' as TYPE " +
									" from syscat.trigdep T, syscat.packagedep P " +
									" where T.BSCHEMA   = P.BSCHEMA " +
									" and T.BNAME     = P.BNAME " +
									" and T.BTYPE     = P.BTYPE " +
									" and T.BTYPE     = 'T' " +
									" and P.PKGSCHEMA = ? " +
									" and P.PKGNAME   = ? " +
									" and HEX(UNIQUE_ID) = ? " +
									" order by 4, 1, 2 " +
									" for fetch only with UR", "DB2", "8.1");
				// SQL 4 (LUW All)
				//		4. Schemas
				sqlUsesSchema = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsesSchema", "Uses Schema", " with " +
									" param (schema, name) as " +
									" ( " +
									" values (cast(? as varchar(128)), cast(? as varchar(128))) " +
									" ) " +
									" select cast(null as varchar(128)) as SCHEMA, cast(Schema as varchar(254)) as NAME, " +
									" cast('' as varchar(128)) as SPECIFICNAME, 'Schema' as TYPE " +
									" from param " +
									" order by 4, 1, 2 " +
									" for fetch only with UR", "DB2", "8.1");

				//
				// Used By
				//
                // SQL 1 (LUW 8.1 and greater)
				sqlUsedByProcedure = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsedByProcedure", "Used By Procedure", " select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type " +
									" from Syscat.Routines " +
									" where (RoutineSchema, SpecificName ) in " +
									" (select RoutineSchema, RoutineName from Syscat.RoutineDep " +
									" where BSchema = ? and BName = ? and BType = 'K' ) " +
									" and RoutineType = 'P' and Origin != 'S' and Origin != 'T' " +
									" order by 4, 1, 2 " +
									" for fetch only with UR", "DB2", "8.1");
                //SQL1 (LUW 9.0 and greater)
                sqlUsedByProcedure.Add(" select RoutineSchema as schema, cast(RoutineName as varchar(254)) as name, cast(SpecificName as varchar(128)) as specificname, 'Procedure' as Type " +
									" from Syscat.Routines " +
									" where (RoutineSchema, SpecificName ) in " +
									" (select RoutineSchema, SpecificName from Syscat.RoutineDep " +
									" where BSchema = ? and BName = ? and BType = 'K' ) " +
									" and RoutineType = 'P' and Origin != 'S' and Origin != 'T' " +
									" order by 4, 1, 2 " +
									" for fetch only with UR", "DB2", "9.0");
				// SQL 2 (LUW 9.0 and greater)
				sqlUsedByTrigger = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsedByTrigger", "Used By Trigger", @"
SELECT trigSchema as schema, cast(trigName as varchar(254)) as name, cast('' as varchar(128)) as specificname, 'Trigger' as Type 
FROM syscat.trigdep
WHERE BSchema = ? AND BName = ? AND BType = 'K' 
ORDER BY 4, 1, 2 
FOR FETCH ONLY WITH UR", "DB2", "9.0");

				//
				// z/OS version
				// 
				// Uses
				// SQL1 (All Versions)
				sqlUsesPackDep.Add(@" WITH result (Schema, Name, ""OBJECT TYPE"")  as (select cast(null as varchar(128)), cast(? as varchar(128)), 'C' " +
									" from sysibm.sysdummy1  union select SYSIBM.RTRIM(BQualifier) as BQualifier, BName, BType from sysibm.syspackdep " +
									" where DName = ? and DCollid = ? and DContoken = ? and " + 
									" BTYPE not in ('P', 'R'))  select * from result order by 3, 1, 2 asc " +
									" for fetch only with UR", "DB2ZOS", "8.1");

				//SQL1 (z/OS 910 and greater)
				sqlUsesPackDep.Add(@" WITH result (Schema, Name, ""OBJECT TYPE"", ""SPECIFIC NAME"", ""VERSION"",""DATATYPE_METATYPE"")  as (select cast(null as varchar(128)), cast(? as varchar(128)), 'C','','','' " +
									" from sysibm.sysdummy1  union select SYSIBM.RTRIM(BQualifier) as BQualifier, BName, BType, r.SPECIFICNAME, r.VERSION,dt.METATYPE  from sysibm.syspackdep pd " + 
									" left outer JOIN SYSIBM.SYSROUTINES r on pd.BNAME = r.NAME and pd.BQUALIFIER = r.\"SCHEMA\""+
								    " left outer JOIN SYSIBM.SYSDATATYPES dt on pd.BNAME = dt.NAME AND pd.BQUALIFIER = dt.SCHEMA where DName = ? and DCollid = ? and DContoken = ? and " +
									" BTYPE not in ('P', 'R'))  select * from result order by 3, 1, 2 asc " +
									" for fetch only with UR", "DB2ZOS", "9.1");

				// Used By
				// SQL1 (All Versions)
				sqlUsedByPlan = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsedByPlan", "Used By Plan", @" with target (collid, name, contoken) as " +
									" (select cast(? as varchar(128)), cast(? as varchar(128)), cast(? as char(8) for bit data) from sysibm.sysdummy1), " + 
									" plans (PkgPlan) as " +
									" (select distinct SYSIBM.RTRIM(planname) as planname from Sysibm.syspacklist " +
									" where (collid, name) in (select collid, name from target) or " +
									" (collid in (select collid from target) and name = '*') or " +
									" (collid = '*' and name in (select name from target)) )  select distinct " + 
									" SYSIBM.RTRIM(name) AS NAME, 'L' as \"OBJECT TYPE\", " +
                                    " cast('' as varchar(128)) as \"SPECIFIC NAME\" " +
                                    " from sysibm.sysplan " +
                                    " where name in (select PkgPlan from plans) " +
                                    " order by 3, 1, 2 asc " +
                                    " for fetch only with UR", "DB2ZOS", "8.1");

				// SQL2 (All Versions)
				sqlUsedByProcedure.Add(@" with target (collid, name, contoken) as " +
									" (select cast(? as varchar(128)), cast(? as varchar(128)), cast(? as char(8) for bit data) from sysibm.sysdummy1) " +
                                    " select distinct SYSIBM.RTRIM(schema) as SCHEMA, SYSIBM.RTRIM(name) as NAME, 'P' as " +
                                    "\"OBJECT TYPE\"," + 
									" SYSIBM.RTRIM(specificname) as \"SPECIFIC NAME\" " + 
									" from sysibm.sysroutines " +
									" where (collid, external_name) in (select collid, name from target) " +
									" order by 3, 1, 2 asc " +
									" for fetch only with UR", "DB2ZOS", "8.1");

				// SQL3 (All Versions)
				sqlUsedByTrigger.Add(@" with target (collid, name, contoken) as " +
									" (select cast(? as varchar(128)), cast(? as varchar(128)), cast(? as char(8) for bit data) from sysibm.sysdummy1) " +
									" select SYSIBM.RTRIM(collid) as SCHEMA, SYSIBM.RTRIM(name) as NAME, 'T' as \"OBJECT TYPE\"," +
									" cast('' as varchar(128)) as \"SPECIFIC NAME\" " +
									" from sysibm.syspackage " +
									" where (collid, name, contoken) in (select collid, name, contoken from target) and type = 'T' " +
									" order by 3, 1, 2 asc " +
									" for fetch only with UR", "DB2ZOS", "8.1");

				// SQL4 (z/OS 910 and greater)
				sqlUsedByNativeSQLProcedure = new Toad.Db.Sql(typeof(PackageDependencyTrl), "UsedByNativeSQLProcedure", "Used By Native SQL Procedure", @" select distinct SYSIBM.RTRIM(schema) as SCHEMA, SYSIBM.RTRIM(name) as NAME, SYSIBM.RTRIM (routinetype) AS ""OBJECT TYPE"", " +
																																								"SYSIBM.RTRIM(specificname) as \"SPECIFIC NAME\", SYSIBM.RTRIM(VERSION) as VERSION  " +
																																								"from sysibm.sysroutines  "+
																																								"where collid = ? and name = ? and version = ?  " + 
																																								"order by 3, 1, 2 asc  " +
																																								"for fetch only with UR", "DB2ZOS", "9.1");
			} // end if(null==sqlUsesPackDep)

		} // end function Init
		#endregion

		#region Constructors
		/// <summary>
		/// Takes the consistency token as raw bytes and binds it unchanged as the last value of
		/// parameters1 and parameters2.
		/// </summary>
		public PackageDependencyTrl(String trl, Toad.Db.IConnection conn, byte[] conToken) : base(trl, conn) {
			// base constructor may change trl value
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(trl);

			// Four values fit the z/OS uses query, where the schema is bound twice: once as the
			// synthetic collection name and once as DCollid.
			parameters1 = new Object[] { parser.Schema, parser.DatabaseObject, parser.Schema, conToken } ;
			parameters2 = new Object[] { parser.Schema, parser.DatabaseObject, conToken } ;
			parameters3 = new Object[] { parser.Schema, parser.DatabaseObject, parser.Extra[1] } ;

			PackageCommon();
		} // end constructor
		/// <summary>
		/// Takes the token from the trl's first extra field as text. If the trl has no extras, it
		/// keeps the 16-character default.
		/// </summary>
		public PackageDependencyTrl(String trl, Toad.Db.IConnection conn) : base(trl, conn) {
			// default value zero
			String conToken = "0000000000000000" ;
			// base constructor may change trl value
			if (1 <= base.Parser.Extra.Length) { conToken = base.Parser.Extra[0] ;}
			// trim hex prefix if present
			if (conToken.StartsWith("X'")) {conToken = conToken.Substring(2);}
			// limit to 16 characters
			if (16 < conToken.Length) {conToken = conToken.Substring(0, 16);}
			
			// Parsed from the trl argument, while the token above was read from base.Parser.
			Toad.Trl.TrlParser parser = new Toad.Trl.TrlParser(trl);

			// Three values, matching the LUW uses queries (schema, name, hex unique id).
			parameters1 = new Object[] { parser.Schema, parser.DatabaseObject, conToken } ;
			parameters2 = new Object[] { parser.Schema, parser.DatabaseObject } ;

			PackageCommon();
		} // end constructor
		/// <summary>
		/// Sets the node caption: "Package schema.name" when the trl has a schema, otherwise the
		/// plural form with only the object name.
		/// </summary>
		private void PackageCommon() {
			// Override DependencyTrl.Description
			if (Parser.Schema != null) {
				Description = Global.GetString("{0} {1}.{2}", GlobalString.Package, 
                                     Parser.Schema, Parser.DatabaseObject);
			} else {
				Description = Global.GetString("{0} {1}", GlobalString.Packages, Parser.DatabaseObject);
			}
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
		} // end function PackageCommon
		#endregion

		#region Private methods

		/// <summary>
		/// Node order follows the AddRange order. Each call gets a distinct Location suffix (SQL1
		/// to SQL4) and a callback that formats the fetched table.
		/// </summary>
		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection newNodes = new TrlCollection();
			
			if(Connection.Type == "DB2")
			{
				// LUW used-by results share the LUW uses callback, since these queries return the
				// same SCHEMA, NAME, SPECIFICNAME and TYPE columns.
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", Connection, sqlUsedByProcedure, parameters2, new QueryDoneProcessing(UsesQueryDone_LUW)));
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", Connection, sqlUsedByTrigger, parameters2, new QueryDoneProcessing(UsesQueryDone_LUW)));
			}
			else
			{
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL1", Connection, sqlUsedByPlan, parameters2, new QueryDoneProcessing(UsedByQueryDone_ZOS)));
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL2", Connection, sqlUsedByProcedure, parameters2, new QueryDoneProcessing(UsedByQueryDone_ZOS)));
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL3", Connection, sqlUsedByTrigger, parameters2, new QueryDoneProcessing(UsedByQueryDone_ZOS)));
				// The native SQL procedure query exists only as a z/OS 9.1 text, so it is
				// requested only when the major version is 9 or higher.
				if (Connection.Version.Major >= 9)
					newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USEDBY/SQL4", Connection, sqlUsedByNativeSQLProcedure, parameters3, new QueryDoneProcessing(UsedByQueryDone_ZOS)));

			}

			return newNodes;
		}

		/// <summary>
		/// LUW runs four uses queries; z/OS runs only the package dependency query, whose synthetic
		/// 'C' row already stands for the collection.
		/// </summary>
		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection newNodes = new TrlCollection();
			
			if(Connection.Type == "DB2")
			{
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", Connection, sqlUsesPackDep, parameters1, new QueryDoneProcessing(UsesQueryDone_LUW)));
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL2", Connection, sqlUsesFunction, parameters1, new QueryDoneProcessing(UsesQueryDone_LUW)));
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL3", Connection, sqlUsesTrigger, parameters1, new QueryDoneProcessing(UsesQueryDone_LUW)));
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL4", Connection, sqlUsesSchema, parameters1, new QueryDoneProcessing(UsesQueryDone_LUW)));
			}
			else
			{
				newNodes.AddRange(TrlUtil.CreateDependencyCollection(this.Location + "/USES/SQL1", Connection, sqlUsesPackDep, parameters1, new QueryDoneProcessing(UsesQueryDone_ZOS)));
			}

			
			return newNodes;
		}

		/// <summary>
		/// Maps LUW BTYPE codes, and the composite codes built by the LUW uses queries, to display
		/// names. Keys use the default ordinal comparer, so "m" (Module) and "M" (Function Mapping)
		/// stay separate. A code not listed here is passed to SetCellValues unchanged.
		/// </summary>
		private static readonly Dictionary<string, string> DictionaryDepObjType = new Dictionary<string, string>()
		{
			{ "A", "Alias" },
			{ "B", "Trigger" },
			{ "D", "Server" },
			{ "F", "Routine" },
			{ "G", "User Temporary Table" },
			{ "I", "Index" },
			{ "M", "Function Mapping" },
			{ "N", "Nickname" },
			{ "O", "Subtables/Subviews" },
			{ "P", "Page Size" },
			{ "Q", "Sequence" },
			{ "R", "User-defined Data Type" },
			{ "S", "MQ Table" },
			{ "T", "Table" },
			{ "U", "Typed Table" },
			{ "V", "View" },
			{ "W", "Typed View" },
			{ "Z", "XSR Object" },
			{ "m", "Module" },
			{ "n", "Database partition group" },
			{ "q", "Sequence alias" },
			{ "u", "Module alias" },
			{ "v", "Variable" },
			{ "mM", "MODULE" },
			{ "mP", "PLSQLPACKAGE" },
			{ "RA", "ARRAYTYPE" },
			{ "RC", "CURSORTYPE" },
			{ "RF", "ROWTYPE" },
			{ "RL", "ASSOCIATIVEARRAYTYPE" },
			{ "RR", "STRUCTUREDTYPE" },
			{ "RT", "DISTINCTTYPE" }
		};

		/// <summary>
		/// The order of steps matters. TYPE and SPECIFICNAME are renamed to OBJECT TYPE and
		/// SPECIFIC NAME first, because SetCellValues, BuildNameWithSpecificID and HideColumn look
		/// up those new names. A null table, for example when no data came back, ends the method
		/// without changes.
		/// </summary>
		public static void UsesQueryDone_LUW(object sender, EventArgs e)
		{
			
			FastTable dt = TrlUtil.GetDataTable(sender);

			if (dt == null)
			{
				return;
			}

			FastUtil.RenameCaption(dt, "SCHEMA", DB2Captions.Schema);
			FastUtil.RenameCaption(dt, "NAME", DB2Captions.Name);
			TrlUtil.SetColumnName(dt, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
			TrlUtil.SetColumnName(dt, "SPECIFICNAME", "SPECIFIC NAME", DB2Captions.SpecificName);
			TrlUtil.SetCellValues(dt, new Dictionary<string, IDictionary<string, string>>()
			{
				{ "OBJECT TYPE", DictionaryDepObjType }
			});
			TrlUtil.BuildNameWithSpecificID(dt, "NAME", "NAME", "SPECIFIC NAME", "OBJECT TYPE");
			// Committed before SPECIFIC NAME is hidden, so the rewritten type and name cells are
			// no longer pending edits.
			dt.AcceptChanges();
			FastUtil.HideColumn(dt, "SPECIFIC NAME");
		}
			
		/// <summary>
		/// Rewrites z/OS BTYPE letters in place. Each continue inside the switch moves on to the
		/// next row. A letter with no case, for example 'P', keeps its raw value.
		/// </summary>
		public static void UsesQueryDone_ZOS(object sender, EventArgs e) 
		{
			FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
			{
				return;
			}

			FastUtil.RenameCaption(dt, "OBJECT TYPE", DB2Captions.ObjectType);
			FastUtil.RenameCaption(dt, "NAME", DB2Captions.Name);
			FastUtil.RenameCaption(dt, "SCHEMA", DB2Captions.Owner);
					
			// The value is -1 for the z/OS 8.1 text, which has no DATATYPE_METATYPE column. In
			// that case 'U' rows stay as "U".
			int metatypeIndex = dt.Columns.IndexOf("DATATYPE_METATYPE");

			int col = dt.Columns.IndexOf("OBJECT TYPE");
			if (col != -1)
			{
				foreach (FastRow row in dt.Rows)
				{
					switch (row[col].ToString().Trim())
					{
						case "A":
							row[col] = GlobalString.Alias;
							continue;
						case "C":
							row[col] = GlobalString.Collection;
							continue;
						case "F":
							row[col] = GlobalString.Function;
							continue;
						case "G":
							// Both 'G' and 'T' are shown as Table.
							row[col] = GlobalString.Table;
							continue;
						case "I":
							row[col] = GlobalString.Index;
							continue;
						case "M":
							row[col] = GlobalString.MQTable;
							continue;
						case "O":
							row[col] = GlobalString.Procedure;
							continue;
						case "Q":
							row[col] = GlobalString.Sequence;
							continue;
						case "S":
							row[col] = GlobalString.Synonym;
							continue;
						case "T":
							row[col] = GlobalString.Table;
							continue;
						case "V":
							row[col] = GlobalString.View;
							continue;
						case "H":
							row[col] = GlobalString.Variable;
							continue;
						case "U":
							// A 'U' row is named by its METATYPE: A gives an array type, L an
							// associative array type, T a distinct type. Any other metatype leaves
							// "U".
							if (metatypeIndex != -1)
							{
								switch (row[metatypeIndex].ToString().Trim())
								{
									case "A":
										row[col] = GlobalString.ArrayType;
										continue;
									case "L":
										row[col] = GlobalString.AssociativeArrayType;
										continue;
									case "T":
										row[col] = GlobalString.DistinctType;
										continue;
								}
							}
							continue;
					}
				}
			}
		} // end function UsesQueryDone_ZOS

		/// <summary>
		/// Formats z/OS used-by tables. The SPECIFIC NAME column is hidden before type codes are
		/// rewritten; plan rows have no SCHEMA column.
		/// </summary>
		public static void UsedByQueryDone_ZOS(object sender, EventArgs e) 
		{
			FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
			{
				return;
			}

			FastUtil.RenameCaption(dt, "OBJECT TYPE", DB2Captions.ObjectType);
			FastUtil.RenameCaption(dt, "NAME", DB2Captions.Name);
			FastUtil.RenameCaption(dt, "SCHEMA", DB2Captions.Owner);

			dt.AcceptChanges();

			TrlUtil.HideColumn(dt, "SPECIFIC NAME");
					
			int col = dt.Columns.IndexOf("OBJECT TYPE");
			if (col != -1)
			{
				foreach (FastRow row in dt.Rows)
				{
					// L, P, T and F come from the literal codes in the plan, procedure and trigger
					// queries, and from routinetype in the native SQL procedure query. Any other
					// code is left as it is.
					switch (row[col].ToString().Trim())
					{
						case "L":
							row[col] = GlobalString.Plan;
							continue;
						case "P":
							row[col] = GlobalString.Procedure;
							continue;
						case "T":
							row[col] = GlobalString.Trigger;
							continue;
						case "F":
							row[col] = GlobalString.Function;
							continue;
					}
				}
			}
		} // end function UsedByQueryDone_ZOS
		#endregion

		#region ITrlImages Members

		public int ImageIndex {
			get { return (int)Common.DB2Images.Package; }
		}

		/// <summary>
		/// Reuses ImageIndex so the node keeps the package icon when selected.
		/// </summary>
		public int SelectedImageIndex {
			get { return ImageIndex; }
		}

		/// <summary>
		/// Package nodes show no state image.
		/// </summary>
		public int StateImageIndex {
			get { return (int)StateImages.None; }
		}

		#endregion
	} // end class PackageDependencyTrl
} // end namespace
