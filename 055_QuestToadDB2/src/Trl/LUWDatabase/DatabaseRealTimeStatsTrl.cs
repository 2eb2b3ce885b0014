/*
 * Provides a tree node for a table's real-time statistics, shown in a RealTimeStatsControl. Its
 * cached data is wrapped in a DBObjectLiveCache, and it supplies no background data. Each call to
 * Show drops the cache, so every display loads fresh data.
 */
using DevExpress.XtraEditors;
using Quest.Toad.ActionManagement;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Trl.LUWDatabase
{
    public sealed class DatabaseRealTimeStatsTrl : BackgroundCachedTrl, ITrlHelpTopic, ITrlShowExtended, ITrlShow
    {
        public DatabaseRealTimeStatsTrl(string trl, IConnection conn) : base(trl, conn) { Name = DB2Captions.RealTimeStats; }

        protected override object EncapsulateData(object data)
        {
            return new global::Quest.Toad.Cache.DBObjectLiveCache(this, data);
        }
        public override string Description { get { return Global.GetString("LUW Database Real Time Statistics for Table"); } set { } }
        public string HelpTopic { get { return "14"; } }
        public string HelpFile { get { return "TS90.chm"; } }

        /// <summary>
        /// Reuses the previous control when it is a RealTimeStatsControl. Only a newly built
        /// control gets a SimpleExtensible attached for this connection, and in both cases the
        /// control is bound to this trl.
        /// </summary>
        public System.Windows.Forms.Control Show(System.Windows.Forms.Control previous)
        {
            // Clears the cached statistics on every display, so switching back to this node
            // re-reads them.
            InvalidateCache();
            var grid = previous as RealTimeStatsControl;

            if (grid == null)
            {
                grid = new RealTimeStatsControl();
                var container = grid as System.Windows.Forms.ContainerControl;
                if (!ReferenceEquals(grid, previous) && container != null && grid != null)
                {
                    new SimpleExtensible(container, Connection);
                }        
            }

            if(grid != null)
            {
                grid.Trl = this;
            }
            return grid;
        }

        public System.Windows.Forms.Control Show()
        {
            return Show(null);
        }


        /// <summary>
        /// Returns null, so the background mechanism of the base class receives no data from this
        /// node.
        /// </summary>
        protected override object BackgroundData
        {
            get { return null; }
        }
    }
}
