/*
 * Base class for ODBC browser list nodes whose children come from cached data. Subclasses supply
 * GetTrls, and this class adds paging, filtering, counting and an optional extra column on top of
 * it. The in-memory cache is backed by a persistent copy stored under the node's Location, loaded
 * on a miss and written on every CacheData call. Counts read the cached FastTable or DataTable
 * directly and report zero while the live cache is still processing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Util.Iterators;
using Quest.Toad.Cache;
using Quest.Toad.Cache.Persistent;
using Quest.Toad.Filter;
using Quest.Toad.LiveCache;
using Quest.Toad.UserFunctions;
using System.Data.OleDb;
using Quest.Toad.Odbc.LiveCache;
using Quest.Toad.Util.Precompiled;

namespace Quest.Toad.Odbc.Trl
{
	public abstract class OdbcCachedTrl : CachedTrl, ITrlFilter, ITrlListExtended, ITrlExtraColumnsAvailable
	{
	    public abstract TrlCollection GetTrls ();

		public OdbcCachedTrl(string trl) : this (trl, null)
		{
		}

		public OdbcCachedTrl(string trl, IConnection conn) : base (trl, conn)
		{
		}

		public OdbcCachedTrl(ITrlParser parser) : this (parser, null)
		{
		}

		public OdbcCachedTrl(ITrlParser parser, IConnection conn) : base (parser, conn)
		{
		}


		protected override object EncapsulateData(object data)
		{
			return new TableListCache(this, data);
		}
		/// <summary>
		/// The extra column is offered only when the connection names one and the browser settings
		/// mark it visible. SetExtraColumns is still called on any assignable child, with an empty
		/// list when the column is hidden.
		/// </summary>
		protected virtual void AssignExtraColumn(ITrl trl, string extraColumnValue)
		{
			ITrlExtraColumnsAssignable assignable = trl as ITrlExtraColumnsAssignable;
			if (assignable != null)
			{
				string extraColumnInfoName = ((OdbcToadConnection)this.Connection).ExtraColumnInfoName;
				List<TrlExtraColumnValue> extraColumnValues = new List<TrlExtraColumnValue>();
				ITrlExtraColumnsAvailable iTrlExtraColumnsAvailable = this as ITrlExtraColumnsAvailable;
				if (iTrlExtraColumnsAvailable != null)
				{
					string name = OdbcUtil.ToDisplayName(extraColumnInfoName);
					if (BrowserSettings.Instance.ExtraColumnsVisibilityCheck(iTrlExtraColumnsAvailable, name))
					{
						extraColumnValues.Add(new TrlExtraColumnValue(new SimpleExtraColumn(name, "", true), extraColumnValue));
					}
				}
				assignable.SetExtraColumns(extraColumnValues);
			}
		}

		public virtual List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> availableColumns = new List<TrlExtraColumn>();
				string extraColumnInfoName = ((OdbcToadConnection)this.Connection).ExtraColumnInfoName;
				if (!string.IsNullOrEmpty(extraColumnInfoName))
				{
					string name = OdbcUtil.ToDisplayName(extraColumnInfoName);
					availableColumns.Add(new SimpleExtraColumn(name, "1", true));
				}
				return availableColumns;
			}
		}

		/// <summary>
		/// Each call rebuilds the full list through GetTrls and copies the slice from offset up to
		/// offset + maxCount, cut short at the end. With five children, offset 3 and maxCount 10,
		/// it returns children 3 and 4.
		/// </summary>
		public virtual TrlCollection GetTrls(int offset, int maxCount)
		{
			TrlCollection countrl = new TrlCollection();
			TrlCollection trls = GetTrls();
			for (int i = offset; i < (offset + maxCount) && i < trls.Count; i++)
			{
				countrl.Add(trls[i]);
			}
			return countrl;
		}

		public virtual int GetTrlCount()
		{
			if (this.Processing)
				return 0;

			try
			{
				// Data may be a FastTable or a DataTable. Anything else, or any exception while
				// reading it, counts as zero.
				FastTable ft = Data as FastTable;
				if (ft != null)
					return ft.Rows.Count;
				DataTable dt = Data as DataTable;
				if (dt != null)
					return dt.Rows.Count;
			}
			catch {}
			return 0;
		}

		public virtual Type FilterInfoType
		{
			get
			{
				return typeof(SimpleFilterInfo);
			}
		}

		public virtual TrlCollection GetFilteredTrls(FilterInfo info)
		{
			TrlCollection trls = GetTrls();

			if(info != null &&  !info.Unfiltered)
			{
				foreach(ITrl trl in new IterIsolate(trls))
					if(!info.IncludeTrl(trl))
						trls.Remove(trl);
			}

			return trls;
		}

		/// <summary>
		/// Offset counts only children that pass the filter, and null entries are skipped. Children
		/// whose ITrlType has a SubFolder are moved to the front, in order. With four passing
		/// children a, folder F, c, d, offset 1 and maxCount 3: a is skipped, F goes to index 0,
		/// then c and d follow, giving F, c, d.
		/// </summary>
		public virtual TrlCollection GetFilteredTrls(FilterInfo info, int offset, int maxCount)
		{
			TrlCollection trls = GetTrls();
			TrlCollection ret = new TrlCollection();
			bool isFiltered = (info != null) && !info.Unfiltered;
			int folderIndex = 0;

			for (int i=0; ret.Count<maxCount && i<trls.Count; i++) 
			{
				ITrl trl = trls[i];
				if (trl!=null)
				{
					if (isFiltered && !info.IncludeTrl(trl))
					{
					}
					else if (offset>0)
					{
						offset--;
					}
					else if (((trl as ITrlType) != null) && (((ITrlType) trl).SubFolder != null))
					{
						ret.Insert(folderIndex++, trl);
					}
					else
					{
						ret.Add(trl);
					}
				}
			}
			
			return ret;
		}

		public virtual int GetFilteredTrlCount(FilterInfo info)
		{
			if (Disposed)
				return 0;

			return GetFilteredTrls(info).Count;
		}

		public virtual bool Processing 
		{
			get { return GetLiveCache().Processing != LiveCacheProcessing.Done; }
		}

		private bool backgroundProcessing = false;
		public virtual bool BackgroundProcessing
		{
			get { return backgroundProcessing; }
			set { backgroundProcessing = value; }
		}

		/// <summary>
		/// Same two-level lookup as in OdbcCachedObjectTrl. A miss falls back to the persistent
		/// copy, which is pushed into memory with base.CacheData so it is not written back.
		/// </summary>
		protected override object GetCacheData(bool filtered)
		{
			object data = base.GetCacheData(filtered);
			if (data==null)
			{
				data = GetPersistentData(this);
				if (data!=null)
					base.CacheData(data);
			}
			return data;
		}

		public override void CacheData(object data)
		{
			base.CacheData(data);
			CachePersistentData(this, data);
		}

		internal static void CachePersistentData(ITrl trl, object data)
		{
			if (data==null)
				return;
			try
			{
				OdbcPersistentCache.CachePersistentData(trl.Location, data);
			}
			catch { } // Ignore errors; caching isn't critical, it's a convienence
		}

		internal static object GetPersistentData(ITrl trl)
		{
			return OdbcPersistentCache.GetPersistentData(trl.Location);
		}

		public override void InvalidateCache()
		{
			OdbcPersistentCache.DeleteCacheFile(Location);
			base.InvalidateCache();
		}
	}
}
