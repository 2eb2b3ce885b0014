/*
 * Builds the dependency view for a single DB2 synonym. Init fills the static catalog queries, the
 * constructor captures the synonym's schema and name as query parameters, and GenerateDependUses
 * and GenerateDependUsedBy pair each query with those parameters into dependency collections. When
 * a query finishes, UsesQueryDone or UsedByQueryDone renames and captions its result columns. Init
 * must run before either generate method, because both read the static Sql fields.
 */
using System.Data;

using Quest.Toad.Db;
using Quest.FastData;
using Quest.Toad.Properties;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Synonym
{
	/// <summary>
	/// Dependency Trl for Synonyms.  Inherits base for table links
	/// </summary>
	sealed class SynonymDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		/// <summary>
		/// These queries are shared by every instance and stay null until Init runs.
		/// </summary>
		private static Sql sqlUsesTable;
		private static Sql sqlUsedByPackage;
		private static Sql sqlUsedByPlan;
		private static Sql sqlUsedByProcedure;
		private static Sql sqlUsedByTrigger;
		private static Sql sqlUsedByNativeSQLProcedure;

		/// <summary>
		/// Holds schema then name, matching the order of the two ? markers in every query below.
		/// </summary>
		readonly object[] parameters;

		/// <summary>
		/// Initialize static data
		/// </summary>
		public static new void Init()
		{
			// All six queries are assigned together, so checking one is enough to keep repeated
			// Init calls from rebuilding them.
			if (sqlUsesTable == null)
			{
				// Joins the synonym row to systables to get the target object's TYPE, then orders
				// by that type, creator and name.
				sqlUsesTable = new Sql(typeof(SynonymDependencyTrl), "UsesTable", "Uses Table",
					"SELECT SYSIBM.RTRIM(s.tbcreator) as CREATOR, SYSIBM.RTRIM(s.tbname) as NAME, "
					+ " T.Type as TYPE "
					+ " FROM sysibm.syssynonyms s, sysibm.systables t "
					+ " WHERE s.creator = ? and s.name = ? "
					+ " AND s.tbcreator = t.creator AND s.tbname = t.name "
					+ " order by 3, 1, 2 "
					+ " FOR FETCH ONLY", "DB2ZOS", "8.1");

				// Matching collection, name and consistency token against syspackage keeps only
				// dependencies that belong to an existing package version.
				sqlUsedByPackage = new Sql(typeof(SynonymDependencyTrl), "UsedByPackage", "Used By Package",
					" SELECT SYSIBM.RTRIM(dcollid) as objcreator, SYSIBM.RTRIM(dname) as objname, 'Package' as objtype "
					+ " FROM sysibm.syspackdep, sysibm.syspackage "
					+ " WHERE bqualifier = ? and bname = ? "
					+ " and btype = 'S' AND collid = dcollid "
					+ " AND name = dname "
					+ " AND contoken = dcontoken "
					+ " order by 3, 1, 2 for fetch only with ur", "DB2ZOS", "8.1");

				// Plans have no creator here, so the 'n/a' literal keeps the same three columns as
				// the other used-by queries, which UsedByQueryDone relies on.
				sqlUsedByPlan = new Sql(typeof(SynonymDependencyTrl), "UsedByPlan", "Used By Plan", " SELECT 'n/a' as objcreator, SYSIBM.RTRIM(dname) as objname, 'Plan' as objtype "
					+ "FROM sysibm.sysplandep "
					+ " WHERE bcreator = ? and bname = ? AND btype = 'S' "
					+ " order by 3, 1, 2 for fetch only with ur", "DB2ZOS", "8.1");

				// Finds SQL procedures whose external name is a package that depends on the
				// synonym; DISTINCT removes repeats caused by the joins to the options and
				// parameter tables.
				sqlUsedByProcedure = new Sql(typeof(SynonymDependencyTrl), "UsedByProcedure", "Used By Procedure", " SELECT DISTINCT SYSIBM.RTRIM(p.schema) as objcreator, SYSIBM.RTRIM(p.name) as objname, 'Procedure' as objtype "
					+ "FROM sysibm.sysroutines P "
					+ "join sysibm.sysroutines_opts O on p.schema = o.schema and p.name = o.routinename "
					+ " LEFT OUTER JOIN sysibm.sysparms PP on p.schema = pp.schema and p.specificname = pp.specificname "
					+ " and pp.routinetype = 'P' "
					+ " WHERE (P.EXTERNAL_NAME) IN "
					+ "(SELECT SYSIBM.RTRIM(D.DNAME) FROM SYSIBM.SYSPACKDEP D "
					+ "WHERE D.BTYPE IN ('S') "
					+ " AND D.BQUALIFIER = ? and D.BNAME = ? "
					+ "AND P.LANGUAGE ='SQL' "
					+ " AND P.ROUTINETYPE = 'P') "
					+ " order by 3, 1, 2 for fetch only with ur", "DB2ZOS", "8.1");

				// Follows the synonym's dependent consistency tokens to packages and then to
				// native routines (origin 'N'); objname joins name and specific name with a dot.
				sqlUsedByNativeSQLProcedure = new Sql(typeof(SynonymDependencyTrl), "UsedByNativeSQLProcedure", "Used By Native SQL Procedure", " select SYSIBM.RTRIM(r.Owner) as objcreator, SYSIBM.RTRIM(r.Name) || '.' || SYSIBM.RTRIM(r.SpecificName) as objname, "
					+ "'Procedure' as objtype from Sysibm.SysRoutines r "
					+ " where r.origin = 'N' "
					+ "and (r.collid, r.specificname, r.version) in "
					+ " ( select p.collid, p.name, p.version from sysibm.syspackage p "
					+ " where (p.contoken) in "
					+ " ( select d.dcontoken from sysibm.syspackdep d "
					+ " where D.BQualifier = ? and D.BName = ? and D.BType = 'S' ) ) "
					+ " order by 3, 1, 2 for fetch only with UR", "DB2ZOS", "9.1");

				// Trigger packages are package dependencies with DTYPE 'T', so the collection id
				// is reported as the schema.
				sqlUsedByTrigger = new Sql(typeof(SynonymDependencyTrl), "UsedByTrigger", "Used By Trigger", " SELECT SYSIBM.RTRIM(DCOLLID) as objcreator, SYSIBM.RTRIM(DNAME) as objname, 'Trigger' as objtype "
					+ "FROM SYSIBM.SYSPACKDEP "
					+ " WHERE BQUALIFIER = ? and bname = ? "
					+ " AND BTYPE = 'S' AND DTYPE = 'T' "
					+ " order by 3, 1, 2 for fetch only with ur", "DB2ZOS", "8.1");
			}
		}

		/// <summary>
		/// Constructs the Trl object for a particular synonym
		/// </summary>
		/// <param name="trl">Trl to use for a synonym</param>
		/// <param name="conn">Connection to use for queries</param>
		public SynonymDependencyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			// Uses the base class parser, while the parameters below come from a fresh parser
			// built from the same string.
			Description = Global.GetString("{0} {1}.{2}", GlobalString.Synonym, Parser.Schema, Parser.DatabaseObject);
			TrlParser parser = new TrlParser(trl);

			parameters = new object[] { parser.Schema, parser.DatabaseObject };
		}

		/// <summary>
		/// Extra Dependency collections. Override in derived class.
		/// </summary>
		/// <returns></returns>
		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection coll = new TrlCollection();

			// Each collection gets its own SQL1 to SQL5 suffix so the used-by locations stay
			// distinct.
			coll.AddRange(TrlUtil.CreateDependencyCollection(
									Location + "/USEDBY/SQL1",
									                 Connection,
									                 sqlUsedByPackage,
									                 parameters,
									                 new QueryDoneProcessing(UsedByQueryDone))
				);
			coll.AddRange(TrlUtil.CreateDependencyCollection(
									Location + "/USEDBY/SQL2",
									                 Connection,
									                 sqlUsedByPlan,
									                 parameters,
									                 new QueryDoneProcessing(UsedByQueryDone))
				);
			coll.AddRange(TrlUtil.CreateDependencyCollection(
									Location + "/USEDBY/SQL3",
									                 Connection,
									                 sqlUsedByProcedure,
									                 parameters,
									                 new QueryDoneProcessing(UsedByQueryDone))
				);
			coll.AddRange(TrlUtil.CreateDependencyCollection(
									Location + "/USEDBY/SQL4",
									                 Connection,
									                 sqlUsedByTrigger,
									                 parameters,
									                 new QueryDoneProcessing(UsedByQueryDone))
				);

			// add DB2 Version 9 SQL 
			if (Connection.Version.Major >= 9)
			{
				// Added only when the server's major version is 9 or later, matching the 9.1 level
				// this query is registered for.
				coll.AddRange(TrlUtil.CreateDependencyCollection(
									Location + "/USEDBY/SQL5",
									                 Connection,
									                 sqlUsedByNativeSQLProcedure,
									                 parameters,
									                 new QueryDoneProcessing(UsedByQueryDone))
					);
			}

			return coll;
		}

		/// <summary>
		/// Override in derived class
		/// </summary>
		/// <returns></returns>
		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection coll = new TrlCollection();

			// The uses side has one query, so it is the only place the synonym's target table
			// appears.
			coll.AddRange(TrlUtil.CreateDependencyCollection(
									Location + "/USES/SQL1",
									                 Connection,
									                 sqlUsesTable,
									                 parameters,
									                 new QueryDoneProcessing(UsesQueryDone)));
			return coll;
		}

		/// <summary>
		/// Handles the uses query done event.
		/// </summary>
		/// <param name="sender">The SQLTrl object.</param>
		/// <param name="e"></param>
		public void UsesQueryDone(object sender, System.EventArgs e)
		{
			FastTable ft = TrlUtil.GetDataTable(sender);
			// With no result table there is nothing to relabel.
			if (ft == null)
				return;

			// TYPE must be renamed before the translation call, which looks the column up by its
			// new name.
			TrlUtil.SetColumnName(ft, "TYPE", "OBJECT TYPE", DB2Captions.ObjectType);
			TrlUtil.SetColumnName(ft, "CREATOR", "SCHEMA", DB2Captions.Owner);
			TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
			TranslateDB2ObjectTypeName(ft, "OBJECT TYPE");
		}

		/// <summary>
		/// Handles Used By query done event
		/// </summary>
		/// <remarks>Used to set the headers correctly</remarks>
		/// <param name="sender">Pointer to the Sql generated by this Trl, may be null.</param>
		/// <param name="e">Awaiting.</param>
		public static void UsedByQueryDone(object sender, System.EventArgs e)
		{
			FastTable ft = TrlUtil.GetDataTable(sender);
			if (ft == null)
				return;

			// DB2 folds the unquoted lower-case aliases in the queries to upper case, so the
			// lookups use OBJCREATOR, OBJNAME and OBJTYPE.
			TrlUtil.SetColumnName(ft, "OBJCREATOR", "SCHEMA", DB2Captions.Owner);
			TrlUtil.SetColumnName(ft, "OBJNAME", "NAME", DB2Captions.Name);
			TrlUtil.SetColumnName(ft, "OBJTYPE", "OBJECT TYPE", DB2Captions.ObjectType);
		}

		/// <summary>
		/// Image index to display next to name
		/// </summary>
		public int ImageIndex
		{
			get { return (int)Common.DB2Images.Synonym; }
		}

		/// <summary>
		/// Image index to display next to name when trl is selected
		/// </summary>
		public int SelectedImageIndex
		{
			// Returns the same index so the icon does not change when the node is selected.
			get { return ImageIndex; }
		}

		/// <summary>
		/// Image index for the knob
		/// </summary>
		public int StateImageIndex
		{
			get { return -1; }
		}
	}
}
