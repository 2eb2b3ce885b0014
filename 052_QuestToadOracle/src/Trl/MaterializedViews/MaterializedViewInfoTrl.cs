using System;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Cache;
using Quest.Toad.Trl;
using Quest.Toad.Dov;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Devart.Data.Oracle;
using Quest.Toad.Oracle.Doe.MaterializedView;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Common.Enums;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
	public sealed class MaterializedViewInfoTrl : SqlTrl, ITrlShowExtended, ITrlShow
	{
		/// <summary>
		/// The QueryDone handler and the Degree and Instances getters share these names. The query
		/// texts use the same names as aliases for their blank placeholders, so renaming one side
		/// breaks the link.
		/// </summary>
		private const string DEGREE = "Degree";
		private const string INSTANCES = "Instances";
		private const string PARALLEL_CONST = "Parallel";

		/// <summary>
		/// Every instance uses this one object. The constructor assigns it as Sql, and Init fills
		/// it with the per-version, per-privilege query texts.
		/// </summary>
		private static Sql MViewInfo = new Sql(typeof(MaterializedViewInfoTrl), 
			"MViewInfo", "Get information for a materialized view");

		/// <summary>
		/// This query joins DBA_MVIEWS and DBA_SNAPSHOTS on owner and name (:f1, :f2), and
		/// outer-joins the table and its indexes of that owner. If the materialized view has more than one index,
		/// the query returns one row per index, and the property getters read only row 0.
		/// </summary>
		private static string GetMViewInfoDBA92 = " SELECT M.UPDATABLE \"Updatable\",  M.REFRESH_METHOD \"Refresh Type\",  M.REFRESH_MODE \"Refresh Mode\",  S.NEXT \"Next Refresh\",  S.REFRESH_METHOD \"With\",  M.REWRITE_ENABLED \"Query Rewrite\",  S.CAN_USE_LOG \"Can Use Log\",  T.TABLESPACE_NAME \"Tablespace\", T.PARTITIONED \"Partitioned\",  DECODE (M.MASTER_ROLLBACK_SEG, NULL, 'YES', 'NO') \"Default Rollback segment\",  DECODE (to_char(M.LAST_REFRESH_DATE, 'mm-dd-yyyy'), '00-00-0000', to_date(null), M.LAST_REFRESH_DATE) \"Refresh Date\",  M.BUILD_MODE \"Build Mode\", M.USE_NO_INDEX \"Use No Index\",  T.BUFFER_POOL \"Buffer Pool\", T.CACHE \"Cache\",  T.COMPRESSION \"Compression\",  T.FREELISTS \"FreeLists\", T.FREELIST_GROUPS \"FreeList Groups\",  T.INI_TRANS \"Ini Trans\", T.INITIAL_EXTENT \"Initial Extent\",  T.LOGGING \"Logging\", T.MAX_EXTENTS \"Max Extents\",  T.MAX_TRANS \"Max Trans\", T.MIN_EXTENTS \"Min Extents\",  T.NEXT_EXTENT \"Next Extent\", T.PCT_FREE \"Pct Free\",  T.PCT_USED \"Pct Used\", T.PCT_INCREASE \"Pct Increase\",  M.UNKNOWN_PREBUILT \"Prebuilt\", T.ROW_MOVEMENT \"Row Movement\",  I.PCT_FREE \"Index Pct Free\", I.PCT_INCREASE \"Index Pct Increase\",  I.INITIAL_EXTENT \"Index Initial Extent\", I.NEXT_EXTENT \"Index Next Extent\",  I.INI_TRANS \"Index Ini Trans\", I.MAX_TRANS \"Index Max Trans\",  I.MIN_EXTENTS \"Index Min Extents\", I.MAX_EXTENTS \"Index Max Extents\",  I.FREELISTS \"Index Freelists\", I.FREELIST_GROUPS \"Index Freelist Groups\",  I.TABLESPACE_NAME \"Index Tablespace\", I.BUFFER_POOL \"Index Buffer Pool\" , ' ' \"Degree\", ' ' \"Instances\", ' ' \"Parallel\"  FROM SYS.DBA_MVIEWS M, SYS.DBA_SNAPSHOTS S, SYS.DBA_TABLES T, SYS.DBA_INDEXES I WHERE M.OWNER = :f1 AND M.MVIEW_NAME = :f2 AND T.TABLE_NAME (+) = M.MVIEW_NAME AND T.OWNER (+) = M.OWNER AND I.TABLE_NAME (+) = T.TABLE_NAME AND I.TABLE_OWNER (+) = T.OWNER AND S.OWNER = :f1 AND S.NAME = :f2";

		/// <summary>
		/// Same columns as GetMViewInfoDBA92, but it reads the SYS.ALL_* views. Init registers it
		/// for NONDBA connections.
		/// </summary>
		private static string GetMViewInfoUser92 = " SELECT M.UPDATABLE \"Updatable\",  M.REFRESH_METHOD \"Refresh Type\",  M.REFRESH_MODE \"Refresh Mode\",  S.NEXT \"Next Refresh\",  S.REFRESH_METHOD \"With\",  M.REWRITE_ENABLED \"Query Rewrite\",  S.CAN_USE_LOG \"Can Use Log\",  T.TABLESPACE_NAME \"Tablespace\", T.PARTITIONED \"Partitioned\",  DECODE (M.MASTER_ROLLBACK_SEG, NULL, 'YES', 'NO') \"Default Rollback segment\",  DECODE (to_char(M.LAST_REFRESH_DATE, 'mm-dd-yyyy'), '00-00-0000', to_date(null), M.LAST_REFRESH_DATE) \"Refresh Date\",  M.BUILD_MODE \"Build Mode\", M.USE_NO_INDEX \"Use No Index\",  T.BUFFER_POOL \"Buffer Pool\", T.CACHE \"Cache\",  T.COMPRESSION \"Compression\",  T.FREELISTS \"FreeLists\", T.FREELIST_GROUPS \"FreeList Groups\",  T.INI_TRANS \"Ini Trans\", T.INITIAL_EXTENT \"Initial Extent\",  T.LOGGING \"Logging\", T.MAX_EXTENTS \"Max Extents\",  T.MAX_TRANS \"Max Trans\", T.MIN_EXTENTS \"Min Extents\",  T.NEXT_EXTENT \"Next Extent\", T.PCT_FREE \"Pct Free\",  T.PCT_USED \"Pct Used\", T.PCT_INCREASE \"Pct Increase\",  M.UNKNOWN_PREBUILT \"Prebuilt\", T.ROW_MOVEMENT \"Row Movement\",  I.PCT_FREE \"Index Pct Free\", I.PCT_INCREASE \"Index Pct Increase\",  I.INITIAL_EXTENT \"Index Initial Extent\", I.NEXT_EXTENT \"Index Next Extent\",  I.INI_TRANS \"Index Ini Trans\", I.MAX_TRANS \"Index Max Trans\",  I.MIN_EXTENTS \"Index Min Extents\", I.MAX_EXTENTS \"Index Max Extents\",  I.FREELISTS \"Index Freelists\", I.FREELIST_GROUPS \"Index Freelist Groups\",  I.TABLESPACE_NAME \"Index Tablespace\", I.BUFFER_POOL \"Index Buffer Pool\" , ' ' \"Degree\", ' ' \"Instances\", ' ' \"Parallel\"  FROM SYS.ALL_MVIEWS M, SYS.ALL_SNAPSHOTS S, SYS.ALL_TABLES T, SYS.ALL_INDEXES I WHERE M.OWNER = :f1 AND M.MVIEW_NAME = :f2 AND T.TABLE_NAME (+) = M.MVIEW_NAME AND T.OWNER (+) = M.OWNER AND I.TABLE_NAME (+) = T.TABLE_NAME AND I.TABLE_OWNER (+) = T.OWNER AND S.OWNER = :f1 AND S.NAME = :f2";

		/// <summary>
		/// Differs from the 9.2 DBA text only by selecting NULL for Compression, so Compress
		/// returns Default in this version band.
		/// </summary>
		private static string GetMViewInfoDBA90 = " SELECT M.UPDATABLE \"Updatable\",  M.REFRESH_METHOD \"Refresh Type\",  M.REFRESH_MODE \"Refresh Mode\",  S.NEXT \"Next Refresh\",  S.REFRESH_METHOD \"With\",  M.REWRITE_ENABLED \"Query Rewrite\",  S.CAN_USE_LOG \"Can Use Log\",  T.TABLESPACE_NAME \"Tablespace\", T.PARTITIONED \"Partitioned\",  DECODE (M.MASTER_ROLLBACK_SEG, NULL, 'YES', 'NO') \"Default Rollback segment\",  DECODE (to_char(M.LAST_REFRESH_DATE, 'mm-dd-yyyy'), '00-00-0000', to_date(null), M.LAST_REFRESH_DATE) \"Refresh Date\",  M.BUILD_MODE \"Build Mode\", M.USE_NO_INDEX \"Use No Index\",  T.BUFFER_POOL \"Buffer Pool\", T.CACHE \"Cache\",  NULL \"Compression\",  T.FREELISTS \"FreeLists\", T.FREELIST_GROUPS \"FreeList Groups\",  T.INI_TRANS \"Ini Trans\", T.INITIAL_EXTENT \"Initial Extent\",  T.LOGGING \"Logging\", T.MAX_EXTENTS \"Max Extents\",  T.MAX_TRANS \"Max Trans\", T.MIN_EXTENTS \"Min Extents\",  T.NEXT_EXTENT \"Next Extent\", T.PCT_FREE \"Pct Free\",  T.PCT_USED \"Pct Used\", T.PCT_INCREASE \"Pct Increase\",  M.UNKNOWN_PREBUILT \"Prebuilt\", T.ROW_MOVEMENT \"Row Movement\",  I.PCT_FREE \"Index Pct Free\", I.PCT_INCREASE \"Index Pct Increase\",  I.INITIAL_EXTENT \"Index Initial Extent\", I.NEXT_EXTENT \"Index Next Extent\",  I.INI_TRANS \"Index Ini Trans\", I.MAX_TRANS \"Index Max Trans\",  I.MIN_EXTENTS \"Index Min Extents\", I.MAX_EXTENTS \"Index Max Extents\",  I.FREELISTS \"Index Freelists\", I.FREELIST_GROUPS \"Index Freelist Groups\",  I.TABLESPACE_NAME \"Index Tablespace\", I.BUFFER_POOL \"Index Buffer Pool\" , ' ' \"Degree\", ' ' \"Instances\", ' ' \"Parallel\"  FROM SYS.DBA_MVIEWS M, SYS.DBA_SNAPSHOTS S, SYS.DBA_TABLES T, SYS.DBA_INDEXES I WHERE M.OWNER = :f1 AND M.MVIEW_NAME = :f2 AND T.TABLE_NAME (+) = M.MVIEW_NAME AND T.OWNER (+) = M.OWNER AND I.TABLE_NAME (+) = T.TABLE_NAME AND I.TABLE_OWNER (+) = T.OWNER AND S.OWNER = :f1 AND S.NAME = :f2";

		/// <summary>
		/// ALL_* counterpart of GetMViewInfoDBA90, with the same NULL Compression column.
		/// </summary>
		private static string GetMViewInfoUser90 = " SELECT M.UPDATABLE \"Updatable\",  M.REFRESH_METHOD \"Refresh Type\",  M.REFRESH_MODE \"Refresh Mode\",  S.NEXT \"Next Refresh\",  S.REFRESH_METHOD \"With\",  M.REWRITE_ENABLED \"Query Rewrite\",  S.CAN_USE_LOG \"Can Use Log\",  T.TABLESPACE_NAME \"Tablespace\", T.PARTITIONED \"Partitioned\",  DECODE (M.MASTER_ROLLBACK_SEG, NULL, 'YES', 'NO') \"Default Rollback segment\",  DECODE (to_char(M.LAST_REFRESH_DATE, 'mm-dd-yyyy'), '00-00-0000', to_date(null), M.LAST_REFRESH_DATE) \"Refresh Date\",  M.BUILD_MODE \"Build Mode\", M.USE_NO_INDEX \"Use No Index\",  T.BUFFER_POOL \"Buffer Pool\", T.CACHE \"Cache\",  NULL \"Compression\",  T.FREELISTS \"FreeLists\", T.FREELIST_GROUPS \"FreeList Groups\",  T.INI_TRANS \"Ini Trans\", T.INITIAL_EXTENT \"Initial Extent\",  T.LOGGING \"Logging\", T.MAX_EXTENTS \"Max Extents\",  T.MAX_TRANS \"Max Trans\", T.MIN_EXTENTS \"Min Extents\",  T.NEXT_EXTENT \"Next Extent\", T.PCT_FREE \"Pct Free\",  T.PCT_USED \"Pct Used\", T.PCT_INCREASE \"Pct Increase\",  M.UNKNOWN_PREBUILT \"Prebuilt\", T.ROW_MOVEMENT \"Row Movement\",  I.PCT_FREE \"Index Pct Free\", I.PCT_INCREASE \"Index Pct Increase\",  I.INITIAL_EXTENT \"Index Initial Extent\", I.NEXT_EXTENT \"Index Next Extent\",  I.INI_TRANS \"Index Ini Trans\", I.MAX_TRANS \"Index Max Trans\",  I.MIN_EXTENTS \"Index Min Extents\", I.MAX_EXTENTS \"Index Max Extents\",  I.FREELISTS \"Index Freelists\", I.FREELIST_GROUPS \"Index Freelist Groups\",  I.TABLESPACE_NAME \"Index Tablespace\", I.BUFFER_POOL \"Index Buffer Pool\" , ' ' \"Degree\", ' ' \"Instances\", ' ' \"Parallel\"  FROM SYS.ALL_MVIEWS M, SYS.ALL_SNAPSHOTS S, SYS.ALL_TABLES T, SYS.ALL_INDEXES I WHERE M.OWNER = :f1 AND M.MVIEW_NAME = :f2 AND T.TABLE_NAME (+) = M.MVIEW_NAME AND T.OWNER (+) = M.OWNER AND I.TABLE_NAME (+) = T.TABLE_NAME AND I.TABLE_OWNER (+) = T.OWNER AND S.OWNER = :f1 AND S.NAME = :f2";

		/// <summary>
		/// Also selects NULL for Use No Index and Prebuilt. It returns LAST_REFRESH_DATE without
		/// the DECODE of a 00-00-0000 date, so UsingIndex is false here and Date sees the raw
		/// value.
		/// </summary>
		private static string GetMViewInfoDBA8i = " SELECT M.UPDATABLE \"Updatable\",  M.REFRESH_METHOD \"Refresh Type\",  M.REFRESH_MODE \"Refresh Mode\",  S.NEXT \"Next Refresh\",  S.REFRESH_METHOD \"With\",  M.REWRITE_ENABLED \"Query Rewrite\",  S.CAN_USE_LOG \"Can Use Log\",  T.TABLESPACE_NAME \"Tablespace\", T.PARTITIONED \"Partitioned\",  DECODE (M.MASTER_ROLLBACK_SEG, NULL, 'YES', 'NO') \"Default Rollback segment\",  M.LAST_REFRESH_DATE \"Refresh Date\",  M.BUILD_MODE \"Build Mode\", NULL \"Use No Index\",  T.BUFFER_POOL \"Buffer Pool\", T.CACHE \"Cache\",  NULL \"Compression\",  T.FREELISTS \"FreeLists\", T.FREELIST_GROUPS \"FreeList Groups\",  T.INI_TRANS \"Ini Trans\", T.INITIAL_EXTENT \"Initial Extent\",  T.LOGGING \"Logging\", T.MAX_EXTENTS \"Max Extents\",  T.MAX_TRANS \"Max Trans\", T.MIN_EXTENTS \"Min Extents\",  T.NEXT_EXTENT \"Next Extent\", T.PCT_FREE \"Pct Free\",  T.PCT_USED \"Pct Used\", T.PCT_INCREASE \"Pct Increase\",  NULL \"Prebuilt\", T.ROW_MOVEMENT \"Row Movement\",  I.PCT_FREE \"Index Pct Free\", I.PCT_INCREASE \"Index Pct Increase\",  I.INITIAL_EXTENT \"Index Initial Extent\", I.NEXT_EXTENT \"Index Next Extent\",  I.INI_TRANS \"Index Ini Trans\", I.MAX_TRANS \"Index Max Trans\",  I.MIN_EXTENTS \"Index Min Extents\", I.MAX_EXTENTS \"Index Max Extents\",  I.FREELISTS \"Index Freelists\", I.FREELIST_GROUPS \"Index Freelist Groups\",  I.TABLESPACE_NAME \"Index Tablespace\", I.BUFFER_POOL \"Index Buffer Pool\" , ' ' \"Degree\", ' ' \"Instances\", ' ' \"Parallel\"  FROM SYS.DBA_MVIEWS M, SYS.DBA_SNAPSHOTS S, SYS.DBA_TABLES T, SYS.DBA_INDEXES I WHERE M.OWNER = :f1 AND M.MVIEW_NAME = :f2 AND T.TABLE_NAME (+) = M.MVIEW_NAME AND T.OWNER (+) = M.OWNER AND I.TABLE_NAME (+) = T.TABLE_NAME AND I.TABLE_OWNER (+) = T.OWNER AND S.OWNER = :f1 AND S.NAME = :f2";

		/// <summary>
		/// ALL_* counterpart of GetMViewInfoDBA8i, with the same NULL columns.
		/// </summary>
		private static string GetMViewInfoUser8i = " SELECT M.UPDATABLE \"Updatable\",  M.REFRESH_METHOD \"Refresh Type\",  M.REFRESH_MODE \"Refresh Mode\",  S.NEXT \"Next Refresh\",  S.REFRESH_METHOD \"With\",  M.REWRITE_ENABLED \"Query Rewrite\",  S.CAN_USE_LOG \"Can Use Log\",  T.TABLESPACE_NAME \"Tablespace\", T.PARTITIONED \"Partitioned\",  DECODE (M.MASTER_ROLLBACK_SEG, NULL, 'YES', 'NO') \"Default Rollback segment\",  M.LAST_REFRESH_DATE \"Refresh Date\",  M.BUILD_MODE \"Build Mode\", NULL \"Use No Index\",  T.BUFFER_POOL \"Buffer Pool\", T.CACHE \"Cache\",  NULL \"Compression\",  T.FREELISTS \"FreeLists\", T.FREELIST_GROUPS \"FreeList Groups\",  T.INI_TRANS \"Ini Trans\", T.INITIAL_EXTENT \"Initial Extent\",  T.LOGGING \"Logging\", T.MAX_EXTENTS \"Max Extents\",  T.MAX_TRANS \"Max Trans\", T.MIN_EXTENTS \"Min Extents\",  T.NEXT_EXTENT \"Next Extent\", T.PCT_FREE \"Pct Free\",  T.PCT_USED \"Pct Used\", T.PCT_INCREASE \"Pct Increase\",  NULL \"Prebuilt\", T.ROW_MOVEMENT \"Row Movement\",  I.PCT_FREE \"Index Pct Free\", I.PCT_INCREASE \"Index Pct Increase\",  I.INITIAL_EXTENT \"Index Initial Extent\", I.NEXT_EXTENT \"Index Next Extent\",  I.INI_TRANS \"Index Ini Trans\", I.MAX_TRANS \"Index Max Trans\",  I.MIN_EXTENTS \"Index Min Extents\", I.MAX_EXTENTS \"Index Max Extents\",  I.FREELISTS \"Index Freelists\", I.FREELIST_GROUPS \"Index Freelist Groups\",  I.TABLESPACE_NAME \"Index Tablespace\", I.BUFFER_POOL \"Index Buffer Pool\" , ' ' \"Degree\", ' ' \"Instances\", ' ' \"Parallel\"  FROM SYS.ALL_MVIEWS M, SYS.ALL_SNAPSHOTS S, SYS.ALL_TABLES T, SYS.ALL_INDEXES I WHERE M.OWNER = :f1 AND M.MVIEW_NAME = :f2 AND T.TABLE_NAME (+) = M.MVIEW_NAME AND T.OWNER (+) = M.OWNER AND I.TABLE_NAME (+) = T.TABLE_NAME AND I.TABLE_OWNER (+) = T.OWNER AND S.OWNER = :f1 AND S.NAME = :f2";

		/// <summary>
		/// The query itself runs later through the base class. QueryDone is hooked here so the
		/// parallel columns get filled once it finishes.
		/// </summary>
		public MaterializedViewInfoTrl(string uri, IConnection conn) : base(uri, conn)
		{
			Sql = MViewInfo;
			TrlParser logParser = new TrlParser(uri);
			// TrlParser splits the URI into schema and object name. The schema goes first and the
			// name second, matching how every registered text uses :f1 for the owner and :f2 for
			// the view name, each twice.
			Parameters = new object[] { logParser.Schema, logParser.DatabaseObject };
			// Change the Name of the node.
			Name = Global.GetString("Properties");
			QueryDone += MaterializedViewInfoTrl_QueryDone;
		}

		/// <summary>
		/// Merges the degree and instances reported by a child parallel-details node into row 0 and
		/// derives the Parallel flag. The writes sit inside one BeginLoadData/EndLoadData block
		/// that ends with AcceptChanges.
		/// </summary>
		private void MaterializedViewInfoTrl_QueryDone(Object sender, EventArgs e)
		{
			// The child node's location is this node's location plus /PARALLEL DETAILS, on the
			// same connection. Only its Degree and Instances strings are used.
			MaterializedViewParallelDetailsTrl 
				MVParallelDetailsTrl = new MaterializedViewParallelDetailsTrl (this.Location + "/PARALLEL DETAILS",
				this.Connection);

			// Opens the load block that EndLoadData closes at the end of this handler.
			FastTable.BeginLoadData();

			FastColumn column;
			
			// Every query text selects blank placeholders aliased Degree, Instances and Parallel,
			// so these columns normally exist already and are overwritten. The Add branch covers a
			// result that lacks them.
			if (FastTable.Columns.Contains(DEGREE))
			{
				column = FastTable.Columns[DEGREE];
			}
			else
			{
				column = new FastColumn(DEGREE);
				FastTable.Columns.Add(column);
			}
			// Only row 0 is written, the same row every getter reads. When the query returned one
			// row per index, later rows keep the blank placeholder.
			FastTable.Rows[0][column] = MVParallelDetailsTrl.Degree;

			if (FastTable.Columns.Contains(INSTANCES))
			{
				column = FastTable.Columns[INSTANCES];
			}
			else
			{
				column = new FastColumn(INSTANCES);
				FastTable.Columns.Add(column);
			}
			FastTable.Rows[0][column] = MVParallelDetailsTrl.Instances;

			// The Parallel column is found or added here, but it is written only after the degree
			// has been parsed below.
			if (FastTable.Columns.Contains(PARALLEL_CONST))
			{
				column = FastTable.Columns[PARALLEL_CONST];
			}
			else
			{
				column = new FastColumn(PARALLEL_CONST);
				FastTable.Columns.Add(column);
			}

		    // TryParse leaves 0 on failure, so a non-numeric or empty degree yields NO. A degree
		    // of 4 gives YES; a degree of 1 gives NO.
		    int outDegree;
			Int32.TryParse(MVParallelDetailsTrl.Degree, out outDegree);
            int outInstances;
            Int32.TryParse(MVParallelDetailsTrl.Instances, out outInstances);
		    // The YES/NO text depends on the degree alone.
		    FastTable.Rows[0][column] = outDegree > 1 ? "YES" : "NO";
			
			// Accepting the changes makes the merged values part of the loaded row.
			FastTable.AcceptChanges();
			FastTable.EndLoadData();
		}

		/// <summary>
		/// Each pair registers a DBA text, which reads SYS.DBA_* views, and a NONDBA text, which
		/// reads SYS.ALL_* views, for the same server version.
		/// </summary>
		public static void Init()
		{
			MViewInfo.Add(GetMViewInfoDBA92, "Oracle", "9.2.0.3", "DBA");
			MViewInfo.Add(GetMViewInfoUser92, "Oracle", "9.2.0.3", "NONDBA");

			MViewInfo.Add(GetMViewInfoDBA90, "Oracle", "9.0", "DBA");
			MViewInfo.Add(GetMViewInfoUser90, "Oracle", "9.0", "NONDBA");

			// The 8.1 texts select NULL for Compression, Use No Index and Prebuilt.
			MViewInfo.Add(GetMViewInfoDBA8i, "Oracle", "8.1", "DBA");
			MViewInfo.Add(GetMViewInfoUser8i, "Oracle", "8.1", "NONDBA");
		}

		/// <summary>
		/// Reuses the previous control when it is already a BasePropertyViewControl; otherwise it
		/// creates one. Either way, the view is pointed at this node so it reads this node's
		/// properties.
		/// </summary>
		public Control Show(Control previous)
		{
			BasePropertyViewControl view = previous as BasePropertyViewControl;
			if (view == null)
			{
				view = new BasePropertyViewControl();
			}
			view.Trl = this;
			return view;
		}

		/// <summary>
		/// The parameterless interface form passes null, so this path always creates a new view.
		/// </summary>
		Control ITrlShow.Show()
		{
			return Show(null);
		}

		/// <summary>
		/// Wraps the query result in a DBObjectLiveCache tied to this node instead of keeping the
		/// raw data.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}
		#region Properties

		/// <summary>
		/// Gets build mode.
		/// </summary>
		public MaterializedViewBuildModeEnum BuildMode
		{
			// Defaults to Immediate when row 0 or its Build Mode value is missing. The text is
			// upper-cased before comparing, so deferred maps to Deferred, and any other text,
			// IMMEDIATE included, stays Immediate.
			get 
			{ 
				MaterializedViewBuildModeEnum value = MaterializedViewBuildModeEnum.Immediate;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Build Mode"] as string;

					if (strValue != null)
					{
						if (strValue.ToUpper().Equals("DEFERRED"))
						{
							value = MaterializedViewBuildModeEnum.Deferred;
						}
						else if (strValue.ToUpper().Equals("PREBUILT"))
						{
							value = MaterializedViewBuildModeEnum.Prebuilt;
						}
					} // strValue != null
				} // if
				return value;
			}
		}

		/// <summary>
		/// Gets mode with clause: rowid, primary key or null
		/// </summary>
		public MaterializedViewWithClauseEnum WithClause
		{
			// Returns None only when row 0 is null. Otherwise, the With value is cast to string,
			// and DefineWithClause chooses Rowid or PrimaryKey.
			get 
			{
				return FastTable.Rows[0] != null ? DefineWithClause((string)FastTable.Rows[0]["With"]) : MaterializedViewWithClauseEnum.None;
			}
		}

		
		/// <summary>
		/// Gets refresh type
		/// </summary>
		public MaterializedViewRefreshTypeEnum RefreshType
		{
			// Matches NEVER, FAST, FORCE and COMPLETE ignoring case. A missing value or any other
			// text yields Default.
			get 
			{
				MaterializedViewRefreshTypeEnum value = MaterializedViewRefreshTypeEnum.Default;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Refresh Type"] as string;

					if (strValue != null)
					{
						if (String.Compare(strValue, "NEVER", true) == 0)
						{
							value = MaterializedViewRefreshTypeEnum.Never;
						}
						else if (String.Compare(strValue, "FAST", true) == 0)
						{
							value = MaterializedViewRefreshTypeEnum.Fast;
						}
						else if (String.Compare(strValue, "FORCE", true) == 0)
						{
							value = MaterializedViewRefreshTypeEnum.Force;
						}
						else if (String.Compare(strValue, "COMPLETE", true) == 0)
						{
							value = MaterializedViewRefreshTypeEnum.Complete;
						}
					} // strValue != null
				} // if
				return value;
			}
		}


		/// <summary>
		/// Gets refresh mode
		/// </summary>
		public MaterializedViewRefreshModeEnum RefreshMode
		{
			// DEMAND maps to OnDemand and COMMIT to OnCommit, ignoring case. A missing value or
			// any other text leaves Never.
			get 
			{ 
				MaterializedViewRefreshModeEnum value = MaterializedViewRefreshModeEnum.Never;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Refresh Mode"] as string;

					if (strValue != null)
					{
						if (String.Compare(strValue, "DEMAND", true) == 0)
						{
							value = MaterializedViewRefreshModeEnum.OnDemand;
						}
						else if (String.Compare(strValue, "COMMIT", true) == 0)
						{
							value = MaterializedViewRefreshModeEnum.OnCommit;
						}
					} // strValue != null
				} // if
				return value;
			}
		}

		
		/// <summary>
		/// Gets whether can use log.
		/// </summary>
		public bool CanUseLog
		{
			// True only for YES in any case. The value is not trimmed, so padding around it gives
			// false.
			get 
			{ 
				bool value = false;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Can Use Log"] as string;

					if (strValue != null)
					{
						value = String.Compare(strValue, "YES", true) == 0;
					} // strValue != null
				} // if
				return value;
			}
		}

		/// <summary>
		/// Derived from the Degree string that QueryDone stored, not from the query. An unparsable
		/// degree, such as the blank placeholder or an empty string, gives Default; 1 or less gives
		/// NoParallel; 2 or more gives Parallel.
		/// </summary>
		public EnumParallel Parallel
		{
			get
			{
				var value = EnumParallel.Default;
				int iDegree;
				// The int.TryParse result chooses between Default and the two explicit settings.
				if (Int32.TryParse(Degree, out iDegree))
				{
					value = iDegree > 1 ? EnumParallel.Parallel : EnumParallel.NoParallel;
				}

				return value;
			}
		}

		/// <summary>
		/// Reads the Degree column of row 0 as text. A missing or non-string value gives an empty
		/// string instead of null.
		/// </summary>
		public string Degree
		{
			get
			{
				string value = null;
				if (FastTable.Rows[0] != null)
				{
					value = FastTable.Rows[0][DEGREE] as string;
				} // if
				return value ?? string.Empty;
			}
		}

		/// <summary>
		/// Same rules as Degree, applied to the Instances column that QueryDone fills.
		/// </summary>
		public string Instances
		{
			get
			{
				string value = null;
				if (FastTable.Rows[0] != null)
				{
					value = FastTable.Rows[0][INSTANCES] as string;
				} // if
				return value ?? string.Empty;
			}
		}

		/// <summary>
		/// The value is trimmed first, so padded dictionary values still match. Exactly Y gives
		/// Cache, any other text gives NoCache, and a NULL value (not a string) gives Default.
		/// </summary>
		public EnumCache Cache
		{
			get
			{
				var value = EnumCache.Default;
				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Cache"] as string;

					if (strValue != null)
					{
						strValue = strValue.Trim();
						value = strValue.Equals("Y")
							? EnumCache.Cache
							: EnumCache.NoCache;
					}
				}
				return value;
			}
		}

		/// <summary>
		/// Same three-way mapping as Cache, but it matches YES. NO or other text gives NoLogging;
		/// NULL gives Default.
		/// </summary>
		public EnumLogging Logging
		{
			get
			{
				var value = EnumLogging.Default;
				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Logging"] as string;

					if (strValue != null)
					{
						strValue = strValue.Trim();
						value = strValue.Equals("YES")
							? EnumLogging.Logging
							: EnumLogging.NoLogging;
					}
				}
				return value;
			}
		}

		/// <summary>
		/// ENABLED gives Compress and any other text gives NoCompress. The 9.0 and 8.1 texts select
		/// NULL here, so on those versions the result is Default.
		/// </summary>
		public EnumCompression Compress
		{
			get
			{
				var value = EnumCompression.Default;
				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Compression"] as string;

					if (strValue != null)
					{
						value = strValue.Trim().Equals("ENABLED")
									? EnumCompression.Compress
									: EnumCompression.NoCompress;
					}
				}
				return value;
			}
		}

		/// <summary>
		/// Gets whether it is used index.
		/// </summary>
		public bool UsingIndex
		{
			// The column records the opposite sense, so the result is true only when Use No Index
			// is N. Y, other text or NULL (always NULL with the 8.1 texts) gives false.
			get 
			{ 
				bool value = false;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Use No Index"] as string;

					if (strValue != null)
					{
						strValue = strValue.Trim();
						value = strValue.Equals("N");
					} // strValue != null
				} // if
				return value;
			}
		}

		/// <summary>
		/// Gets whether it is enabled query rewrite.
		/// </summary>
		public bool EnableQueryRewrite
		{
			// True only when the trimmed value is exactly Y; the comparison is case-sensitive.
			get 
			{ 
				bool value = false;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Query Rewrite"] as string;

					if (strValue != null)
					{
						strValue = strValue.Trim();
						value = strValue.Equals("Y");
					} // strValue != null
				} // if
				return value;
			}
		}

		/// <summary>
		/// Gets whether it is updatable.
		/// </summary>
		public bool Updatable
		{
			// True only when the trimmed value is exactly Y; lowercase or NULL gives false.
			get 
			{ 
				bool value = false;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Updatable"] as string;

					if (strValue != null)
					{
						strValue = strValue.Trim();
						value = strValue.Equals("Y");
					} // strValue != null
				} // if
				return value;
			}
		}

		/// <summary>
		/// Gets whether it is default rollback segment;
		/// </summary>
		public bool DefaultRollbackSegment
		{
			// The queries DECODE MASTER_ROLLBACK_SEG to YES when it is NULL, so true means no
			// master rollback segment is recorded.
			get 
			{ 
				bool value = false;

				if (FastTable.Rows[0] != null)
				{
					var strValue = FastTable.Rows[0]["Default Rollback segment"] as string;

					if (strValue != null)
					{
						strValue = strValue.Trim();
						value = strValue.Equals("YES");
					} // strValue != null
				} // if
				return value;
			}
		}

		/// <summary>
		/// Gets rollback segment that is used by a materialized view's master table.
		/// </summary>
		public string MasterRollBackSegment
		{
			// Looks up a column named M.MASTER_ROLLBACK_SEG in row 0. It returns an empty string
			// when no string value is found there.
			get 
			{ 
				string value = null;

				if (FastTable.Rows[0] != null)
				{
					value = FastTable.Rows[0]["M.MASTER_ROLLBACK_SEG"] as string;
				} // if
				return value ?? string.Empty;
			}
		}

		/// <summary>
		/// Gets refresh date
		/// </summary>
		public string Date
		{
			// Returns an empty string unless Refresh Date holds an OracleDate. The 9.x texts turn
			// a date whose text is 00-00-0000 into NULL, which arrives here as DBNull.
			get 
				{
					var value = string.Empty;

				    if ((FastTable.Rows[0] != null) &&
						(FastTable.Rows[0]["Refresh Date"]).GetType() != typeof(DBNull))
					{
						if ((FastTable.Rows[0]["Refresh Date"]).GetType() == typeof(OracleDate))
						{
							var OracleDate = (OracleDate)(FastTable.Rows[0]["Refresh Date"]);
							try
							{
								// Formats through the shared grid settings. If reading the value
								// or formatting it throws, the catch builds the text from the date
								// parts instead.
								value = GridSettings.Instance.DateToString(OracleDate.Value);
							}
							catch
							{
								// The parts are not zero-padded and appear in year/month/day
								// hour:minute:second order, so month 7 and minute 5 appear as 7
								// and 5.
								value = string.Format("{0}/{1}/{2} {3}:{4}:{5}", OracleDate.Year, OracleDate.Month, OracleDate.Day,
													OracleDate.Hour, OracleDate.Minute, OracleDate.Second);
							}
						}
					}

					return value;
				}
		}

		/// <summary>
		/// Gets next refresh
		/// </summary>
		public string Next
		{
			// Returns the Next Refresh text of row 0, or an empty string when it is missing or not
			// a string.
			get 
			{ 
				string value = null;

				if (FastTable.Rows[0] != null)
				{
					value = FastTable.Rows[0]["Next Refresh"] as string;
				} // if
				return value ?? string.Empty;
			}
		}
		#endregion

		#region Private helpers

		/// <summary>
		/// Exact, case-sensitive match: only ROWID gives Rowid. Every other string, including an
		/// empty one or lowercase rowid, gives PrimaryKey.
		/// </summary>
		private static MaterializedViewWithClauseEnum DefineWithClause(string withClause)
		{
			MaterializedViewWithClauseEnum value = withClause.Equals("ROWID") ? MaterializedViewWithClauseEnum.Rowid : MaterializedViewWithClauseEnum.PrimaryKey;
			return value;
		}
		#endregion
	}
}
