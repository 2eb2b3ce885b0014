using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Clusters
{
	#region Class ClusterListTrl

	/// <summary>
	/// Lists the clusters of a schema.
	/// </summary>
	public sealed class ClusterListTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ClusterListTrl class for the schema
		/// given in the location.
		/// </summary>
		/// <param name="location">Trl location.</param>
		/// <param name="conn">Db connection to use.</param>
		public ClusterListTrl(string location, IConnection conn)
			: base(location, conn)
		{
			// The schema is taken from the location itself, so the same location string fixes both
			// the bind parameter and the description.
			TrlParser parser = new TrlParser(location);
			Sql = ListClusters;
			// The single element binds to :f1 in the cluster query and limits the rows to this
			// schema's owner.
			Parameters = new object[] { parser.Schema };
			Description = Global.GetString("Clusters {0}", new object[] { parser.Schema });
			((BaseTrl)this).Name = Global.GetString("Clusters");
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The same query text is registered twice, differing only in the dictionary view
			// prefix. The "DBA" variant reads SYS.DBA_CLUSTERS and the "NONDBA" variant reads
			// SYS.ALL_CLUSTERS.
			ListClusters.Add(string.Format(clustersSql, "DBA"), "Oracle", "8.1", "DBA");
			ListClusters.Add(string.Format(clustersSql, "ALL"), "Oracle", "8.1", "NONDBA");
		}

		/// <summary>
		/// Creates the trl for a cluster row.
		/// </summary>
		/// <param name="row">Row of the cluster list.</param>
		/// <returns>Trl of the cluster.</returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// The cluster name is encoded before it is appended, so characters in the name are not
			// read as trl path separators. For example, location "…/SCOTT" with cluster C1 gives
			// "…/SCOTT/C1".
			return new ClusterTrl(Location + "/" + TrlParser.Encode(row["CLUSTER_NAME"]), Connection);
		}

		private static readonly Sql ListClusters =
			new Sql(typeof(ClusterListTrl), "ListClusters",
			"List available clusters for a specific schema.");

		/// <summary>
		/// {0} is filled with "DBA" or "ALL" by Init. "order by 1, 2" sorts by owner and then by
		/// cluster name.
		/// </summary>
		private static string clustersSql = "select OWNER, CLUSTER_NAME, TABLESPACE_NAME, PCT_FREE, PCT_USED, KEY_SIZE, INI_TRANS, MAX_TRANS, INITIAL_EXTENT, NEXT_EXTENT, MIN_EXTENTS, MAX_EXTENTS, PCT_INCREASE, FREELISTS, FREELIST_GROUPS, AVG_BLOCKS_PER_KEY, CLUSTER_TYPE, FUNCTION, HASHKEYS, DEGREE, INSTANCES, CACHE, BUFFER_POOL, SINGLE_TABLE, DEPENDENCIES from   SYS.{0}_CLUSTERS where owner = :f1 order by 1, 2";
	}

	#endregion

	#region Class ClusterTrl

	/// <summary>
	/// Trl of a single cluster.
	/// </summary>
	public sealed class ClusterTrl : ObjectTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the ClusterTrl class with an already parsed trl.
		/// </summary>
		/// <param name="trl">Trl location.</param>
		/// <param name="parser">Parser of the trl.</param>
		/// <param name="conn">Db connection to use.</param>
		public ClusterTrl(string trl, TrlParser parser, IConnection conn)
			: base(trl, conn)
		{
			// The object name comes from the parsed trl, not from a query, so building this node
			// needs no database round trip.
			Name = parser.DatabaseObject;
			Description = Global.GetString("Cluster {0}", new object[] { Name });
		}

		/// <summary>
		/// Initializes a new instance of the ClusterTrl class.
		/// </summary>
		/// <param name="trl">Trl location.</param>
		/// <param name="conn">Db connection to use.</param>
		public ClusterTrl(string trl, IConnection conn)
			: this(trl, new TrlParser(trl), conn)
		{
		}

		#endregion

		/// <summary>
		/// A cluster has no child trls.
		/// </summary>
		/// <returns>null</returns>
		public override TrlCollection GetTrls()
		{
			// Returning null instead of an empty collection marks the node as a leaf, so callers
			// must check for null.
			return null;
		}
	}

	#endregion

	#region Class SchemasWithClustersListTrl

	/// <summary>
	/// Lists the schemas that own clusters.
	/// </summary>
	public sealed class SchemasWithClustersListTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the SchemasWithClustersListTrl class.
		/// </summary>
		/// <param name="location">Trl location.</param>
		/// <param name="conn">Db connection to use.</param>
		public SchemasWithClustersListTrl(string location, IConnection conn)
			: base(location, conn)
		{
			// No Parameters are set, because this query has no bind variables and lists every
			// owner visible through the chosen view.
			Sql = ListSchemasWithClusters;
			Description = Global.GetString("Schemas with clusters");
			((BaseTrl)this).Name = Global.GetString("Schemas");
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// These follow the same DBA/NONDBA split as the cluster list, filling {0} with the
			// view prefix.
			ListSchemasWithClusters.Add(string.Format(schemasWithClusters, "DBA"), "Oracle", "8.1", "DBA");
			ListSchemasWithClusters.Add(string.Format(schemasWithClusters, "ALL"), "Oracle", "8.1", "NONDBA");
		}

		/// <summary>
		/// Creates the trl for a schema row.
		/// </summary>
		/// <param name="row">Row of the schema list.</param>
		/// <returns>Trl for the schema.</returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			return new ClusterListTrl(Location + "/" + TrlParser.Encode(row["OWNER"]), Connection);
		}

		private static readonly Sql ListSchemasWithClusters =
			new Sql(typeof(SchemasWithClustersListTrl), "ListSchemasWithClusters",
			"List available clusters for a specific schema.");

		/// <summary>
		/// DISTINCT gives each owner one row even when that owner has several clusters.
		/// </summary>
		private static string schemasWithClusters = "select DISTINCT OWNER from SYS.{0}_CLUSTERS order by 1";
	}

	#endregion
}
