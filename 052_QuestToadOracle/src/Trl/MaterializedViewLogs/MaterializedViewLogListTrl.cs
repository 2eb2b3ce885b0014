/*
 * Lists the master tables in one schema that have materialized view logs. Each master table
 * appears once because of DISTINCT MASTER, and every row becomes a MaterializedViewLogTrl child.
 * The list can be filtered through MaterializedViewLogFilterInfo. The SQL texts carry
 * {{Count(...)}} and {{Filter}} markers around the select list, the WHERE clause and the ORDER BY.
 * The node also supplies an image index and returns null for help and folder details.
 */
using System;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Oracle.Filter;

using Quest.FastData;

using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.MaterializedViewLogs {
	/// <summary>
	/// Description of MaterializedViewLogListTrl.
	/// </summary>
	public sealed class MaterializedViewLogListTrl : FilteredSqlTrl, ITrlType, ITrlImages, ITrlHelpTopic
	{
		/// <summary>
		/// Names the filter settings type that this list works with.
		/// </summary>
		public override Type FilterInfoType
		{
			get { return typeof(MaterializedViewLogFilterInfo); }
		}
		
		public MaterializedViewLogListTrl(string location, IConnection conn) : base(location, conn) {
			TrlParser trlParser = new TrlParser(location);
			
			Sql = ListMaterializedViewLogs;
			// Only :f1 (LOG_OWNER) is bound, because the list covers a whole schema rather than
			// one object.
			Parameters = new object[] { trlParser.Schema };
			
			Description = Global.GetString("Materialized View Logs {0}", trlParser.Schema);
			Name = Global.GetString("Materialized View Logs");
		}
		
		private static Sql ListMaterializedViewLogs = new Sql(typeof(MaterializedViewLogListTrl), "ListMaterializedViewLogs",
			"List materialized view logs for this instance");
		
		private static string GetMViewLogDBA9i =
#region GetMViewLogDBA9i
@"SELECT
	{{Count(SurroundStart)}}
	DISTINCT MASTER
	{{Count(SurroundEnd)}}
FROM SYS.DBA_MVIEW_LOGS
WHERE LOG_OWNER = :f1 {{Filter}}
{{Count(Start)}}
ORDER BY MASTER
{{Count(End)}}";
#endregion

		private static string GetMViewLog9i = 
#region GetMViewLog9i
@"SELECT
	{{Count(SurroundStart)}}
	DISTINCT MASTER
	{{Count(SurroundEnd)}}
FROM SYS.ALL_MVIEW_LOGS
WHERE LOG_OWNER = :f1 {{Filter}}
{{Count(Start)}}
ORDER BY MASTER
{{Count(End)}}";
#endregion

		private static string GetMViewLogDBA8i =
#region GetMViewLogDBA8i
@"SELECT
	{{Count(SurroundStart)}}
	DISTINCT MASTER
	{{Count(SurroundEnd)}}
FROM SYS.DBA_SNAPSHOT_LOGS
WHERE LOG_OWNER = :f1 {{Filter}}
{{Count(Start)}}
ORDER BY MASTER
{{Count(End)}}";
#endregion		
		
		private static string GetMViewLog8i =
#region GetMViewLog8i
@"SELECT
	{{Count(SurroundStart)}}
	DISTINCT MASTER
	{{Count(SurroundEnd)}}
FROM SYS.ALL_SNAPSHOT_LOGS
WHERE LOG_OWNER = :f1 {{Filter}}
{{Count(Start)}}
ORDER BY MASTER
{{Count(End)}}";
#endregion		
		
		/// <summary>
		/// The 9.0 texts read the MVIEW_LOGS views and the 8.1 texts read the SNAPSHOT_LOGS views,
		/// each in a DBA and a non-DBA form.
		/// </summary>
		public static void Init() {
			ListMaterializedViewLogs.Add(GetMViewLogDBA9i, "Oracle", "9.0", "DBA");
			ListMaterializedViewLogs.Add(GetMViewLog9i, "Oracle", "9.0", "NONDBA");
			ListMaterializedViewLogs.Add(GetMViewLogDBA8i, "Oracle", "8.1", "DBA");
			ListMaterializedViewLogs.Add(GetMViewLog8i,  "Oracle", "8.1", "NONDBA");
		}


		protected override ITrl CreateTrl(FastRow row)
		{
			// row[0] is MASTER. It is encoded before being appended as the last path segment. For
			// example, schema location ".../SCOTT" and master EMP give ".../SCOTT/EMP", which
			// MaterializedViewLogTrl later parses back into schema and object.
			return new MaterializedViewLogTrl(this.Location + @"/" + TrlParser.Encode(row[0]), this.Connection);
		}

		public bool InSchema
		{
			get { return true; }
		}

		public string ParentDescription
		{
			get { return null; }
		}

		public string SubFolder
		{
			get { return null; }
		}

		public int ImageIndex
		{
			// The same materialized view log image is used in the list and in each child node.
			get { return (int)DBTypeResources.MaterializedViewLog; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			// -1 sets no state image.
			get { return -1; }
		}

		public string HelpTopic
		{
			get { return null; }
		}
		
		public string HelpFile
		{
			get { return null; }
		}
	}
}
