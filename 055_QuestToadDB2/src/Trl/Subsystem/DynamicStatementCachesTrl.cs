/*
 * Lists each table named DSN_STATEMENT_CACHE_TABLE found in SYSIBM.SYSTABLES, with its creator and
 * CARDF, and shows the list in a DynStmtCacheViewControlZos. The query is built in the first
 * constructor call and then shared by all instances. For filtering, this trl always reports
 * exactly one trl, a fresh copy at the same location, and ignores the filter info. Show
 * invalidates the cache on every call, so each display reloads the list.
 */
using Quest.Toad.DB2.DB;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Filter;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Filter;
using Quest.Toad.Trl;
using Quest.FastData;
using System;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Trl.Subsystem
{
    public sealed class DynamicStatementCachesTrl : DB2BaseSqlTrl, ITrlFilter, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {
        /// <summary>
        /// Static and created once by the first constructor; later instances reuse it.
        /// </summary>
        private static Sql m_DynCacheSql;
        
        /// <summary>
        /// The constructor looks up the DynStmtCacheFilterInfoZOS stored for this trl in the
        /// settings' filter context, or makes a new one when none is stored, and gives it this
        /// trl's connection.
        /// </summary>
        public DynamicStatementCachesTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            if (m_DynCacheSql == null)
            {
                m_DynCacheSql = new Sql(typeof(DynamicStatementCachesTrl),
                    "GetDynamicStatementCaches", "Get the list of dynamic statement caches per sqlid",
                    "SELECT CREATOR, NAME, CARDF FROM SYSIBM.SYSTABLES " +
                    "WHERE NAME = 'DSN_STATEMENT_CACHE_TABLE' ORDER BY CREATOR, NAME FOR FETCH ONLY WITH UR", "DB2ZOS", "8.0");
            }

            this.Sql = m_DynCacheSql;
            this.Name = DB.DB2Captions.DynamicStatementCache;

            // Make sure the filter is set correctly
            DynStmtCacheFilterInfoZOS filterInfo = Global.Settings.FilterContext[this] as DynStmtCacheFilterInfoZOS;
            if (filterInfo == null)
            {
                filterInfo = new DynStmtCacheFilterInfoZOS();
            }
            filterInfo.Connection = this.Connection;
        }

        /// <summary>
        /// TrimEnd drops trailing blanks from the creator, so ABC followed by padding becomes ABC.
        /// </summary>
        internal string CacheCreator(FastRow row)
        {
            return row["CREATOR"].ToString().TrimEnd();
        }

        /// <summary>
        /// Reuses previous when it is already the right control type. Unlike Show, it neither
        /// invalidates the cache nor attaches a SimpleExtensible.
        /// </summary>
        protected override Control GetControl(Control previous)
        {
            DynStmtCacheViewControlZos ctrl = previous as DynStmtCacheViewControlZos;
            if (ctrl == null)
            {
                ctrl = new DynStmtCacheViewControlZos();
            }

            ctrl.Trl = this;
            return ctrl;
        }

        protected override void SetColumnCaptions(FastTable table)
        {
            TrlUtil.SetColumnCaption(table, "CREATOR", DB2Captions.Creator);
            TrlUtil.SetColumnCaption(table, "NAME", DB2Captions.Name);
            TrlUtil.SetColumnCaption(table, "ROWS", DB2Captions.Rows);
        }

        public override string Description
        {
            get { return Global.GetString("z/OS Subsystem Dynamic Statement Cache"); }
        }

        #region Filtering support

        public Type FilterInfoType
        {
            get
            {
                return typeof(DynStmtCacheFilterInfoZOS);
            }
        }

        /// <summary>
        /// The filter info is not read, so the result is always a single new trl built from this
        /// location and connection.
        /// </summary>
        public Quest.Toad.Trl.TrlCollection GetFilteredTrls(Quest.Toad.Filter.FilterInfo info)
        {
            return new TrlCollection(new ITrl[] { new DynamicStatementCachesTrl(this.Location, this.Connection) } );
        }

        /// <summary>
        /// offset and maxCount are ignored as well, so every page gets the same single trl.
        /// </summary>
        public Quest.Toad.Trl.TrlCollection GetFilteredTrls(Quest.Toad.Filter.FilterInfo info, int offset, int maxCount)
        {
            return new TrlCollection(new ITrl[] { new DynamicStatementCachesTrl(this.Location, this.Connection)});
        }

        /// <summary>
        /// Returns 0 once this trl is disposed and 1 otherwise, in step with the single trl that
        /// GetFilteredTrls returns.
        /// </summary>
        public int GetFilteredTrlCount(Quest.Toad.Filter.FilterInfo info)
        {
            if (this.Disposed)
            {
                return 0;
            }
            return 1;
        }
        #endregion Filtering support

        #region ITrlShow

        /// <summary>
        /// Show the trl. Recreates the Dynamic Statement Caches dataset.
        /// </summary>
        /// <param name="previous">Existing UI</param>
        public override Control Show(Control previous)
        {
            // Invalidating first means each show reloads the cache list rather than reusing
            // earlier results.
            this.InvalidateCache();
            DynStmtCacheViewControlZos ctrl = previous as DynStmtCacheViewControlZos;
            if (ctrl == null)
            {
                ctrl = new DynStmtCacheViewControlZos();
                // A SimpleExtensible is attached only when a new control is built here; a reused
                // control is assumed to have one already.
                if (ctrl != previous)
                {
                    new ActionManagement.SimpleExtensible(ctrl, this.Connection);
                }
            }

            if (ctrl != null)
                ctrl.Trl = this;
            return ctrl;
        }
        #endregion ITrlShow

        #region Interface: ITrlShow

        /// <summary>
        /// This version of Show is simple and does not need access to the previous control
        /// </summary>
        /// <returns>The control to display</returns>
        public Control Show()
        {
            return this.Show(null);
        }
        #endregion Interface: ITrlShow
        #region Interface: ITrlHelpTopic

        /// <summary>
        /// Both the help topic and help file are fixed and do not depend on the connection.
        /// </summary>
        public string HelpTopic
        {
            get
            {
                return "172";
            }
        }

        public string HelpFile
        {
            get
            {
                return "TS90.chm";
            }
        }
        #endregion Interface: ITrlHelpTopic
    }
}
