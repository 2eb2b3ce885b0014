/*
 * Lists the objects a DB2 column mask depends on, for display as a dependency tree node. Init
 * fills the static Sql queries that every instance shares, so it has to run before
 * GenerateDependUses. The constructor turns the TRL into a schema-and-name parameter pair.
 * GenerateDependUses picks one pair of queries by connection type and merges their result
 * collections. Each result set is passed to QueryDone, which captions its columns and translates
 * the object type values. The "used by" side is always empty.
 */
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.Mask
{
	/// <summary>
	/// Implementation for the "uses" collection of a specific mask.
	/// </summary>
	internal sealed class MaskDependencyTrl : DB2DependencyTrl, ITrlImages
	{
		/// <summary>
		/// Holds schema then name, matching the "SCHEMA = ? AND NAME = ?" placeholder order in
		/// every query below.
		/// </summary>
		private readonly object[] parameters;
		
		/// <summary>
		/// These are static, so all instances share them; they stay null until Init assigns them.
		/// </summary>
		private static Sql sqlUsesMaskDep = null;
		private static Sql sqlUsesMaskDepZos = null;
		private static Sql sqlUsesVariable = null;
		private static Sql sqlUsesFunction = null;
		
		/// <summary>
		/// The null checks build each query once, apart from sqlUsesVariable, which is rebuilt on
		/// every call. Each Sql is tagged with a platform string ("DB2" or "DB2ZOS") and a version
		/// string.
		/// </summary>
		public static void Init()
		{
			if (sqlUsesMaskDep == null)
			{
				// get views or tables that use the mask
				sqlUsesMaskDep = new Sql(typeof(MaskDependencyTrl), "MaskDepUses",
					"MaskDep Uses",
					"SELECT T.TYPE AS \"OBJECT TYPE\", SYSIBM.RTRIM(C.CONTROLSCHEMA) AS BSCHEMA, SYSIBM.RTRIM(C.CONTROLNAME) AS BNAME, 'T' AS BTYPE, " +
					"SYSIBM.RTRIM(C.TABSCHEMA) AS SCHEMA, SYSIBM.RTRIM(C.TABNAME) AS NAME, " +
					"SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER, 0 AS DPARCOUNT, 0 AS BPARCOUNT, " +
					"CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME " +
					"FROM SYSCAT.CONTROLS C INNER JOIN SYSCAT.TABLES T ON T.TABSCHEMA = C.TABSCHEMA " +
					"AND T.TABNAME = C.TABNAME WHERE CONTROLTYPE LIKE 'C' AND CONTROLSCHEMA = ? AND CONTROLNAME = ? " +
					"FOR READ ONLY WITH UR",
					"DB2", "10.0");
			}
			if (sqlUsesMaskDepZos == null)
			{
				// get views or tables that use the mask
				sqlUsesMaskDepZos = new Sql(typeof(MaskDependencyTrl), "MasDepUses",
					"MaskDep Uses",

		@"
SELECT 
  case
    when t.TYPE = 'C' then 'C'
    else 'T'
  end as ""OBJECT TYPE"",
  c.CONTROL_TYPE, SYSIBM.RTRIM(c.SCHEMA) AS DSCHEMA, SYSIBM.RTRIM(c.NAME) AS DNAME,
  SYSIBM.RTRIM(c.TBSCHEMA) AS SCHEMA, SYSIBM.RTRIM(c.TBNAME) AS NAME,
  SMALLINT(0) AS MUTUAL, '' AS DVER, '' AS BVER,
  0 AS DPARCOUNT, 0 AS BPARCOUNT, CAST(NULL AS CHAR(1)) AS DROUTINENAME, CAST(NULL AS CHAR(1)) AS BROUTINENAME
FROM SYSIBM.SYSCONTROLS c
inner join sysibm.systables t on t.creator = c.TBSCHEMA and t.name = c.tbname
WHERE  c.CONTROL_TYPE LIKE 'M' AND
c.SCHEMA = ? AND c.NAME = ? FOR READ ONLY WITH UR",
					"DB2ZOS", "10.0");
			}

			// This query is tagged DB2ZOS and is run in the non-DB2 branch of GenerateDependUses.
			sqlUsesVariable = new Sql(typeof(MaskDependencyTrl), "UsesVariable",
				"Uses Variable",

@"
SELECT 
  DEP.BSCHEMA SCHEMA, 
  DEP.BNAME NAME,
  'Variable' as ""OBJECT TYPE""
FROM SYSIBM.SYSDEPENDENCIES DEP
WHERE
  BTYPE = 'H' AND DTYPE = 'Y'
  AND DEP.DSCHEMA = ? 
  AND DEP.DNAME = ?;
",
				"DB2ZOS", "11.1");

			if (sqlUsesFunction == null)
			{
				sqlUsesFunction = new Sql(typeof(MaskDependencyTrl), "UsesFunction",
					"Uses Function",

@"
      SELECT     
      'Function' as ""OBJECT TYPE"",
      CD.BSCHEMA AS SCHEMA,
      CAST(R.ROUTINENAME as varchar(254)) as NAME,
      R.SPECIFICNAME AS ""SPECIFIC NAME""
      FROM SYSCAT.CONTROLDEP CD
      INNER JOIN SYSCAT.ROUTINES R ON  R.ROUTINESCHEMA = CD.BSCHEMA AND R.SPECIFICNAME = CD.BNAME
      WHERE 
        CD.DTYPE='2' AND
        CD.DSCHEMA= ? AND CD.DNAME= ? ;",
					"DB2", "10.0");
			}

		}

		/// <summary>
		/// For a mask M in schema S the parameters are { S, M } and the description reads "Mask
		/// S.M".
		/// </summary>
		public MaskDependencyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
			HelpFile = "Toad.chm";
			HelpTopic = "1003";
			TrlParser parser = new TrlParser(trl);
			parameters = new object[] { parser.Schema, parser.DatabaseObject };
			Description = "Mask " + parser.Schema + "." + parser.DatabaseObject;
		}

		/// <summary>
		/// No "used by" queries are defined for masks, so this returns an empty collection.
		/// </summary>
		protected override TrlCollection GenerateDependUsedBy()
		{
			TrlCollection tc = new TrlCollection();
			return tc;
		}

		protected override TrlCollection GenerateDependUses()
		{
			TrlCollection tc = new TrlCollection();
			// A connection type of exactly "DB2" uses the SYSCAT queries; any other type uses the
			// DB2ZOS-tagged SYSIBM queries.
			if (Connection.Type == "DB2")
			{
				// The SQL1 and SQL2 suffixes give the two child results separate locations under
				// the same USES path.
				tc.AddRange(TrlUtil.CreateDependencyCollection(
					Location + "/USES/SQL1", Connection, sqlUsesMaskDep, parameters, QueryDone));
				tc.AddRange(TrlUtil.CreateDependencyCollection(
					Location + "/USES/SQL2", Connection, sqlUsesFunction, parameters, QueryDone));
			}
			else
			{
				tc.AddRange(TrlUtil.CreateDependencyCollection(
					Location + "/USES/SQL1", Connection, sqlUsesMaskDepZos, parameters, QueryDone));
				tc.AddRange(TrlUtil.CreateDependencyCollection(
					Location + "/USES/SQL2", Connection, sqlUsesVariable, parameters, QueryDone));
			}

			return tc;
		}

		/// <summary>
		/// This runs once per result set. It returns early when the sender yields no table, then
		/// captions the shared SCHEMA, NAME and OBJECT TYPE columns.
		/// </summary>
		public void QueryDone(object sender, System.EventArgs e)
		{
			FastData.FastTable dt = TrlUtil.GetDataTable(sender);
			if (dt == null)
				return;
			TrlUtil.SetColumnCaption(dt, "SCHEMA", DB2Captions.Schema);
			TrlUtil.SetColumnCaption(dt, "NAME", DB2Captions.Name);
			TrlUtil.SetColumnCaption(dt, "OBJECT TYPE", DB2Captions.ObjectType);
			TranslateDB2ObjectTypeName(dt, "OBJECT TYPE");
			dt.AcceptChanges();
			dt.AcceptChanges();
		}

		#region ITrlImages Members

		public int ImageIndex { get { return 754; } }
		/// <summary>
		/// Reusing ImageIndex keeps the node's icon the same when it is selected.
		/// </summary>
		public int SelectedImageIndex { get { return ImageIndex; } }
		public int StateImageIndex { get { return -1; } }

		#endregion
	}
}
