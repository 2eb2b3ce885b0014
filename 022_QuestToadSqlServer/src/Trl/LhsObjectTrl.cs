using System;
using System.ComponentModel;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// An object node of the object explorer tree (the left hand side): its icon and its child
    /// nodes come from the derived class, its data is kept in the node's cache.
    /// </summary>
    public abstract class LhsObjectTrl : ObjectTrl, ITrlImages, IDisposable
    {
        private EventHandlerList _events = new EventHandlerList();

        protected LhsObjectTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        protected LhsObjectTrl(ITrlParser parser, IConnection conn)
            : base(parser, conn)
        {
        }

        /// <summary>The node's event handlers (null once disposed).</summary>
        protected EventHandlerList Events
        {
            get { return _events; }
        }

        protected virtual int GetImageIndex()
        {
            return -1;
        }

        protected virtual TrlCollection GetListOfTrls()
        {
            return new TrlCollection();
        }

        public override TrlCollection GetTrls()
        {
            return GetListOfTrls() ?? new TrlCollection();
        }

        public override int ImageIndex
        {
            get { return GetImageIndex(); }
        }

        /// <summary>The node's data as kept in the live cache (what EncapsulateData wraps it in).</summary>
        protected new DBObjectLiveCache GetLiveCache()
        {
            object data = Data;
            if (_liveCache == null || !ReferenceEquals(_liveCache.Data, data))
                _liveCache = EncapsulateData(data) as DBObjectLiveCache ?? new DBObjectLiveCache(this, data);
            return _liveCache;
        }

        private DBObjectLiveCache _liveCache;

        /// <summary>Drops the cached data and tells the listeners the node changed.</summary>
        public void Update()
        {
            InvalidateCache();
            DoUpdated();
        }

        public override void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            base.Dispose();
            if (disposing && _events != null)
            {
                _events.Dispose();
                _events = null;
            }
        }
    }
}
