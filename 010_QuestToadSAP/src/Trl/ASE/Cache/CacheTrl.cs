/*
 * Represents one named cache. It keeps the cache name and the ASECacheData from its list row,
 * shows an info tab and a bind-info tab, and can be cloned. It builds the drop statement from the
 * cache name, which the Name setter cannot change.
 */
using System;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.BindObject;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Trl.ASE.Cache
{
    public sealed class CacheTrl : ObjectTrl, ICloneable, ITrlDrop
    {
        private readonly string _cacheName;

        /// <summary>
        /// Null when the passed object is not an ASECacheData. Its Type holds the raw status
        /// bitmask that CacheListTrl reads.
        /// </summary>
        private ASECacheData _cacheDate;

        /// <summary>
        /// The cache name goes into the first slot of CreateNewStringTrl, where database-scoped
        /// nodes put the database.
        /// </summary>
        public CacheTrl(global::Quest.Toad.Db.IConnection conn, string cacheName, object cacheData)
            : base(TrlStrings.CreateNewStringTrl(typeof(CacheTrl), cacheName, null, null, cacheData, conn), conn)
        {
            _cacheName = cacheName;
            _cacheDate = cacheData as ASECacheData;
        }

        public string CacheName
        {
            get { return _cacheName; }
        }

        public ASECacheData AseCacheDate
        {
            get { return _cacheDate; }
        }

        #region Implementation of ITrl

        public override string Description
        {
            get { return Name; }
        }

        public override string Name
        {
            get { return CacheName; }
            // Assignments are ignored, so Name always equals the name given at construction.
            set { ; }
        }

        public override TrlCollection GetTrls()
        {
            TrlCollection collection = new TrlCollection();
            // The Add order sets the tab order: information first, then bindings.
            collection.Add(CacheInfoTab.CreateTrl(this, Connection));
            collection.Add(CacheBindInfoTab.CreateTrl(this, Connection));
            return collection;
        }


        public override bool InSchema
        {
            get { return false; }
        }

        #endregion

        #region ITrlParent Members

        public override string ParentDescription
        {
            get { return null; }
        }

        #endregion

        #region BackgroundObject Members

        public override string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members

        public override int ImageIndex
        {
            get { return 480; }
        }

        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // The copy shares the same ASECacheData instance and connection; only the node itself
            // is new.
            return new CacheTrl(Connection, _cacheName, _cacheDate);
        }

        #endregion

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            AseSqlBuilder strBuilder = new AseSqlBuilder(Connection);
            strBuilder.Batch = false;
            // Name here is the cache name, as the override above returns.
            strBuilder.DropCache(Name);
            return strBuilder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Nothing else is dropped along with the cache.
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Holds row data for one cache: Name and the numeric status, which CacheListTrl stores in
    /// Type.
    /// </summary>
    public class ASECacheData
    {
        public string Name { get; set; }
        public int Type { get; set; }
    }
}
