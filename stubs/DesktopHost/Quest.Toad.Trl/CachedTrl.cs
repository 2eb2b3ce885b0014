// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    /// <summary>A node that works its data out once (GenerateData) and keeps it until InvalidateCache.</summary>
    public abstract partial class CachedTrl : BaseTrl
    {
        private object _cache;
        private bool _cached;

        protected CachedTrl(string location) : base(location) { }
        protected CachedTrl(string location, IConnection conn) : base(location, conn) { }
        protected CachedTrl(ITrlParser parser, IConnection conn) : base(parser, conn) { }

        /// <summary>True while the data is being worked out.</summary>
        public virtual bool Processing { get; protected set; }

        /// <summary>Whether the data is worked out on a dedicated session (the work runs in line here either way).</summary>
        public bool BackgroundProcessing { get; set; }

        /// <summary>Raised when the node's data was worked out again.</summary>
        public event EventHandler Updated;
        public void DoUpdated() { Updated?.Invoke(this, EventArgs.Empty); }

        protected virtual object GenerateData { get { return null; } }

        protected virtual object EncapsulateData(object data) { return data; }

        protected virtual object GetCacheData(bool filtered)
        {
            if (_cached) return _cache;
            Processing = true;
            try
            {
                object data = GenerateData;
                CacheData(data);
                return data;
            }
            finally { Processing = false; }
        }

        public virtual void CacheData(object data)
        {
            // The node's own cache entry (see GetLiveCache) is kept beside the data.
            if (data is Quest.Toad.Cache.LiveCacheEntry) { _encapsulated = (Quest.Toad.Cache.LiveCacheEntry)data; return; }
            _cache = data;
            _cached = true;
        }

        public virtual void InvalidateCache()
        {
            _cache = null;
            _cached = false;
        }

        public override object Data { get { return GetCacheData(false); } }

        public override void Refresh() { InvalidateCache(); }

        /// <summary>True once the node was disposed (its data is no longer worked out).</summary>
        public bool Disposed { get; protected set; }

        private readonly Quest.Toad.Cache.LiveCacheEntry _liveCache = new Quest.Toad.Cache.LiveCacheEntry();
        private Quest.Toad.Cache.LiveCacheEntry _encapsulated;
        /// <summary>The state of the node's data in the live cache.</summary>
        protected Quest.Toad.Cache.LiveCacheEntry GetLiveCache()
        {
            // A node that wraps its data in its own cache entry (EncapsulateData) gets that entry.
            if (_encapsulated == null) _encapsulated = EncapsulateData(_cache) as Quest.Toad.Cache.LiveCacheEntry;
            if (_encapsulated != null) return _encapsulated;
            _liveCache.Processing = Processing ? Quest.Toad.Cache.LiveCacheProcessing.Processing : Quest.Toad.Cache.LiveCacheProcessing.Done;
            return _liveCache;
        }
        public virtual void Dispose() { Disposed = true; InvalidateCache(); }
    }
}
