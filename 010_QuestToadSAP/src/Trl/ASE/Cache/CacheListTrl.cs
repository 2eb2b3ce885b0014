/*
 * Lists the server's named data caches and defines the statement for one cache's details. Init
 * fills two static Sql objects. The constructor selects ListCaches, and CreateTrl turns its rows
 * into CacheTrl nodes. The public CacheInformation takes a cache name and adds configured and
 * running sizes. Both queries derive a readable cache type from the status bitmask with the same
 * CASE expression. The list hangs under Server Objects and offers the cache type as an extra
 * column.
 */
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Cache
{
    public sealed class CacheListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
    {
        static readonly Sql ListCaches = new Sql(typeof(CacheListTrl), "Caches", "List of server caches");

        static public void Init()
        {
            // The CASE tests bits in order, and the first match wins. Status 18 (bits 2 and 16)
            // gives "Mixed, HK Ignore". Status 3 (bits 1 and 2) gives "Mixed", because bit 2 is
            // tested before bit 1. Status 5 (bits 1 and 4) gives "Log Only". A status with none of
            // the listed bits gives NULL. The doubled quotes are verbatim-string escapes, so the
            // server receives double-quoted literals.
            ListCaches.Add(@"select 
                        name,status ,cache_type =  
                                        case  when (status & 2 = 2) and (status & 16 = 16) 
                                                then ""Mixed, HK Ignore""
                                            when (status & 2 = 2) and (status & 16 != 16) 
                                                then ""Mixed""
                                            when (status & 4 = 4) 
                                        then ""Log Only""
                                            when (status & 1 = 1)
                                                then ""Default""
                                            when (status & 65536 = 65536)
                                                then ""In-Memory""
                                            else NULL
                                        end 
                        from master.dbo.sysconfigures 
                        where parent = 19 and config = parent
                        order by name asc", "ASE", "11.0.0");

            // runningSize comes from the syscurconfigs row with the same config number and a
            // comment equal to the cache name; the scalar subquery yields NULL when there is no
            // such row. The placeholder at the end takes the cache name.
            CacheInformation.Add(@"SELECT sc.name, sc.status, sc.value configuredSize, (SELECT sc2.value FROM master.dbo.syscurconfigs sc2 WHERE sc2.config = sc.config AND sc2.comment = sc.name) runningSize,
                           cache_type =  (case  when (sc.status & 2 = 2) and (sc.status & 16 = 16) 
                                                then ""Mixed, HK Ignore""
                                            when (sc.status & 2 = 2) and (sc.status & 16 != 16) 
                                                then ""Mixed""
                                            when (sc.status & 4 = 4) 
                                                then ""Log Only""
                                            when (sc.status & 1 = 1)
                                                then ""Default""
                                            when (sc.status & 65536 = 65536)
                                                then ""In-Memory""
                                            else NULL end) FROM master.dbo.sysconfigures sc WHERE parent = 19 AND config = parent AND name = {{StringQuote(?)}}", "ASE", "11.0.0");
        }

        /// <summary>
        /// Declared after Init, but as a static field initializer it exists before Init can run, so
        /// the Add call in Init always has an object.
        /// </summary>
        public static readonly Sql CacheInformation = new Sql(typeof(CacheListTrl), "Cache information", "Cache information");
        
        public CacheListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(CacheListTrl), null, null, null, null, conn), conn)
        {
            Sql = ListCaches;
        }

        /// <summary>
        /// Column 1 is the raw status bitmask, not the cache_type text, so ASECacheData.Type stores
        /// a number such as 18 rather than "Mixed, HK Ignore". A null status leaves Type at 0.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            string cacheName = string.Empty;
            int cacheType = 0;
            if(row[0] != null) cacheName = row[0].ToString();
            if(row[1] != null) cacheType = System.Convert.ToInt32(row[1]);

            ASECacheData cacheData = new ASECacheData();
            cacheData.Name = cacheName;
            cacheData.Type = cacheType;

            CacheTrl trl = new CacheTrl(Connection, cacheName, cacheData);
            return trl;
        }

        public override string Description
        {
            get { return global::Quest.Toad.Util.Global.GetString("List of Caches"); }
        }

        public override string Name
        {
            get { return global::Quest.Toad.Util.Global.GetString("Cache"); }
        }

        public bool InSchema
        {
            get { return false; }
        }

        protected override object EncapsulateData(object data)
        {
            return new global::Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }

        #region ITrlParent Members

        public string ParentDescription
        {
            get { return global::Quest.Toad.Util.Global.GetString("Server Objects"); }
        }

        #endregion

        #region BackgroundObject Members

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            get { return 480; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region Implementation of ITrlExtraColumnsAvailable (ex. Cache Type column )

        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Key "2" is the position of cache_type in the list query. CreateTrl itself does
                // not read that column.
                System.Collections.Generic.List<TrlExtraColumn> list = new System.Collections.Generic.List<TrlExtraColumn>
                {
                    (new SimpleExtraColumn(Quest.Toad.Util.Global.GetString("Cache_Type"), "2", true))
                };
                return list;
            }
        }
        #endregion

    }
}
