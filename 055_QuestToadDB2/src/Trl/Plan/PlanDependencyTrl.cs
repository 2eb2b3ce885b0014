/*
 * Builds the "uses" and "used by" dependency lists for a DB2 for z/OS plan from catalog queries.
 * Init creates the shared static Sql statements, and it must run before any dependency list is
 * generated, because those fields stay null until it does. The constructor extracts the plan name
 * as the single query parameter. GenerateDependUses runs five queries and GenerateDependUsedBy
 * runs one, and each gets QueryDone as its completion callback. QueryDone renames captions, turns
 * one-character type codes into localized names and hides the helper SPECIFIC NAME column.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Filter;
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Filter;
using Quest.Toad.DB2.Common;

namespace Quest.Toad.DB2.Trl.Plan
{
	internal sealed class PlanDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		private readonly Object[] parameters;

		private static Sql sqlUsesPlanDep  = null;
		private static Sql sqlUsesRoutine  = null;
		private static Sql sqlUsesPackage  = null;
		private static Sql sqlUsesTrigger1 = null;
		private static Sql sqlUsesTrigger2 = null;
		private static Sql sqlUsedByCollection = null;

		public static void Init()
		{
			if (sqlUsesPlanDep == null)
			{
				// Reads the plan's direct dependencies on the listed object types. SPECIFIC NAME
				// is an empty varchar so the columns match the other queries. "order by 4, 2, 3,
				// 1" sorts by type, name, specific name and then schema.
				sqlUsesPlanDep = new Sql(typeof(PlanDependencyTrl), "UsesPlanDep", "Uses PlanDep",
					" select SYSIBM.RTRIM(bcreator) as SCHEMA, bname as NAME, cast('' as varchar(254)) as \"SPECIFIC NAME\", btype as \"OBJECT TYPE\"" +
						" from sysibm.sysplandep" + 
						" where dname = ? and " +
						" btype in ('A', 'G', 'I', 'M', 'Q', 'S', 'T', 'V') " +
						" order by 4, 2, 3, 1 asc" + 
					" for fetch only with UR",
					"DB2ZOS", "8.1");

				// Joins on schema and specific name, pairing type F with function routines and
				// type O with procedure routines. NAME holds the routine name and SPECIFIC NAME
				// the specific name, so QueryDone can combine them for functions.
				sqlUsesRoutine = new Sql(typeof(PlanDependencyTrl), "UsesRoutine", "Uses Routine",
					" select distinct SYSIBM.RTRIM(d.bcreator) as SCHEMA, cast(r.name as varchar(254)) as NAME, d.bname as \"SPECIFIC NAME\", d.btype as \"OBJECT TYPE\"" + 
						" from sysibm.sysplandep d" + 
						" join sysibm.sysroutines r" + 
						" on d.btype in ('F', 'O') and d.bcreator = r.schema and" + 
						" d.bname = r.specificname and" + 
						" ((d.btype = 'F' and r.routinetype = 'F') or" + 
						" (d.btype = 'O' and r.routinetype = 'P'))" + 
						" where d.dname = ?" + 
						" order by 4, 2, 3, 1 asc" + 
					" for fetch only with UR",
					"DB2ZOS", "8.1");

				// Lists packages reached through the plan's package list. NAME is "name.version",
				// and SPECIFIC NAME renders the consistency token as a hex literal; for example, a
				// token with hex 1A2B becomes X'1A2B'. The type is fixed as 'K', so QueryDone
				// labels these rows as Package.
				sqlUsesPackage = new Sql(typeof(PlanDependencyTrl), "UsesPackage", "Uses Package",
					" select distinct SYSIBM.RTRIM(p.collid) as SCHEMA, " +
						" cast(SYSIBM.RTRIM(p.name) || '.' || SYSIBM.RTRIM(p.version) as varchar(254)) as NAME, " + 
						" cast('X''' || HEX(p.contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'K' as \"OBJECT TYPE\"" + 
						" from sysibm.syspacklist l" + 
						" join sysibm.syspackage p" + 
						" on l.collid = p.collid and l.name = p.name" + 
						" where l.planname = ?" + 
						" order by 4, 2, 3, 1 asc" + 
					" for fetch only with UR",
					"DB2ZOS", "8.1");

				// Finds trigger packages (p.type = 'T') that the package list names explicitly,
				// with a blank location. Rows are typed 'U'.
				sqlUsesTrigger1 = new Sql(typeof(PlanDependencyTrl), "UsesTrigger1", "Uses Trigger1",
					" select distinct SYSIBM.RTRIM(p.collid) as SCHEMA, cast(SYSIBM.RTRIM(p.name) as varchar(254)) as NAME, " +
						" cast('X''' || HEX(p.contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'U' as \"OBJECT TYPE\"" + 
						" from sysibm.syspacklist l" + 
						" join sysibm.syspackage p" + 
						" on l.collid = p.collid and l.name = p.name and" + 
						" l.location = p.location and p.location = '' and p.type = 'T'" + 
						" where l.planname = ?" + 
						" order by 4, 2, 3, 1 asc" + 
					" for fetch only with UR",
					"DB2ZOS", "8.1");

				// Finds trigger packages reached through a package list entry of '*', which covers
				// every trigger package in that collection at the blank location.
				sqlUsesTrigger2 = new Sql(typeof(PlanDependencyTrl), "UsesTrigger2", "Uses Trigger2",
					" select distinct SYSIBM.RTRIM(p.collid) as SCHEMA, cast(SYSIBM.RTRIM(p.name) as varchar(254)) as NAME, " +
						" cast('X''' || HEX(p.contoken) || '''' as varchar(128)) as \"SPECIFIC NAME\", 'U' as \"OBJECT TYPE\"" + 
						" from sysibm.syspacklist l, sysibm.syspackage p" + 
						" where p.collid = l.collid and p.location = l.location and" + 
						" l.name = '*' and p.location = '' and" +  
						" l.planname = ? and p.type = 'T'" + 
						" order by 4, 2, 3, 1 asc" + 
					" for fetch only with UR",
					"DB2ZOS", "8.1");
			}

			// This has its own null guard, so it is created even when the first group already
			// exists. The query returns the distinct collections in the plan's package list, typed
			// ':' with a null schema, and has no SPECIFIC NAME column.
			if (sqlUsedByCollection == null)
			{
				sqlUsedByCollection = new Sql(typeof(PlanDependencyTrl), "UsedByCollection", "Used by Collection",
					" select distinct ':' as \"OBJECT TYPE\", cast(NULL as char(1)) as SCHEMA, SYSIBM.RTRIM(p.COLLID) as NAME" +
						" from sysibm.syspacklist p" +
						" where PLANNAME = ?" +
						" for fetch only with UR",
					"DB2ZOS", "8.1");
			}

		}

		/// <summary>
		/// Both the Description and the query parameter come from the trl string. The one-element
		/// parameters array fills the single "?" in every query.
		/// </summary>
		public PlanDependencyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			Description = Global.GetString("{0} {1}", new Object[] {GlobalString.Plan, Parser.DatabaseObject});

			TrlParser trlParser = new TrlParser(trl);

			parameters = new Object[] {trlParser.DatabaseObject};
	}

		/// <summary>
		/// Each query gets its own location suffix under USEDBY.
		/// </summary>
		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection trlColl = new TrlCollection();

			trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USEDBY/SQL1", Connection, sqlUsedByCollection, parameters, QueryDone));

			return trlColl;
		}

		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection trlColl = new TrlCollection();

			// Results are appended in this order: plan dependencies, routines, the two trigger
			// queries and then packages. Every query shares the same plan-name parameter and
			// callback.
			trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL1", Connection, sqlUsesPlanDep, parameters, QueryDone));
			trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL2", Connection, sqlUsesRoutine, parameters, QueryDone));
			trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL3", Connection, sqlUsesTrigger1, parameters, QueryDone));
			trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL4", Connection, sqlUsesTrigger2, parameters, QueryDone));
			trlColl.AddRange(TrlUtil.CreateDependencyCollection(Location + "/USES/SQL5", Connection, sqlUsesPackage, parameters, QueryDone));

			return trlColl;
		}

		/// <summary>
		/// One static callback serves all six queries, so it has to handle tables with or without
		/// the SPECIFIC NAME column. If no table can be obtained from the sender, nothing is
		/// changed.
		/// </summary>
		public static void QueryDone(object sender, EventArgs e)
		{
			FastTable data = TrlUtil.GetDataTable(sender);

			if (data == null)
				return;

			FastUtil.RenameCaption(data, "OBJECT TYPE", DB2Captions.ObjectType);
			FastUtil.RenameCaption(data, "NAME", 		DB2Captions.Name);
			FastUtil.RenameCaption(data, "SCHEMA", 		DB2Captions.Owner);

			// The lookups use the column names from the SQL. specIndex is -1 for the collection
			// query, but that query only yields ':' rows, which never use it.
			int index     = data.Columns.IndexOf("OBJECT TYPE");
			int nameIndex = data.Columns.IndexOf("NAME");
			int specIndex = data.Columns.IndexOf("SPECIFIC NAME");

			if (index >= 0)
			{
				foreach (FastRow row in data.Rows)
				{
					// The value is trimmed so padded codes still match. G and T both map to Table,
					// and unmatched codes are left as they are.
					string type = row[index].ToString().Trim();

					if (type == "A")
						row[index] = GlobalString.Alias;
					else if (type == "F")
					{
						row[index] = GlobalString.Function;
						// This runs before the column is hidden at the end, so the specific name
						// is still available to combine with the name.
						TrlUtil.BuildNameWithSpecificID(row, nameIndex, specIndex);
					}
					else if (type == "G")
						row[index] = GlobalString.Table;
					else if (type == "I")
						row[index] = GlobalString.Index;
					else if (type == "K")
					{	row[index] = GlobalString.Package;
						TrlUtil.CheckPkgVersion(row, nameIndex);
					}
					else if (type == "M")
						row[index] = GlobalString.MQTable;
					else if (type == "O")
						row[index] = GlobalString.Procedure;
					else if (type == "Q")
						row[index] = GlobalString.Sequence;
					else if (type == "S")
						row[index] = GlobalString.Synonym;
					else if (type == "T")
						row[index] = GlobalString.Table;
					else if (type == "U")
						row[index] = GlobalString.Trigger;
					else if (type == "V")
						row[index] = GlobalString.View;
					else if (type == ":")
						row[index] = GlobalString.Collection;
				}
			}

			// Commits the in-place rewrites of the type cells.
			data.AcceptChanges();
			TrlUtil.HideColumn(data, "SPECIFIC NAME");
		}

		/// <summary>
		/// Fixed image index; the selected image reuses it.
		/// </summary>
		public int ImageIndex
		{
			get { return 102; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}
	}
}
