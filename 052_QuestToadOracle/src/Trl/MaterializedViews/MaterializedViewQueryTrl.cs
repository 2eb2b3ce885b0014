/*
 * Fetches the defining query text of one materialized view and shows it read-only in a
 * MaterializedViewQueryControl. Init registers 9.0 variants that read the MVIEW dictionary views
 * and 8.1 variants that read the SNAPSHOT ones, all aliasing the column as Text. The constructor
 * binds owner and name.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Trl.MaterializedViews
{
    public sealed class MaterializedViewQueryTrl : SqlTrl, ITrlShowExtended
    {
        private static readonly Sql MViewQuery = new Sql(typeof(MaterializedViewQueryTrl), "MViewQuery", "Gets a materialized view query");
        private static string GetMViewQueryDBA9i = "SELECT QUERY Text FROM SYS.DBA_MVIEWS WHERE OWNER = :f1 AND MVIEW_NAME = :f2";
        private static string GetMViewQueryNonDBA9i = "SELECT QUERY Text FROM SYS.ALL_MVIEWS WHERE OWNER = :f1 AND MVIEW_NAME = :f2";
        private static string GetMViewQueryDBA8i = "SELECT QUERY Text FROM SYS.DBA_SNAPSHOTS WHERE OWNER = :f1 AND NAME = :f2";
        private static string GetMViewQueryNonDBA8i = "SELECT QUERY Text FROM SYS.ALL_SNAPSHOTS WHERE OWNER = :f1 AND NAME = :f2";

        public MaterializedViewQueryTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            Sql = MViewQuery;
            var trlParser = new TrlParser(uri);
            Parameters = new object[] { trlParser.Schema, trlParser.DatabaseObject };
            Name = Global.GetString("Materialized View Query");
        }

        public static void Init()
        {
            MViewQuery.Add(GetMViewQueryDBA9i, "Oracle", "9.0", "DBA");
            MViewQuery.Add(GetMViewQueryNonDBA9i, "Oracle", "9.0", "NONDBA");
            MViewQuery.Add(GetMViewQueryDBA8i, "Oracle", "8.1", "DBA");
            MViewQuery.Add(GetMViewQueryNonDBA8i, "Oracle", "8.1", "NONDBA");
        }
        /// <summary>
        /// Wraps the fetched data in a DBObjectLiveCache tied to this node.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new Toad.Cache.DBObjectLiveCache(this, data);
        }
        public Control Show(Control previous)
        {
            // An earlier control of the same type is reused, and anything else, including null,
            // gets a new control. Either way the query is loaded and editing is turned off.
            var ctrl = previous as Oracle.Doe.MaterializedView.MaterializedViewQueryControl ?? new Doe.MaterializedView.MaterializedViewQueryControl();
            ctrl.LoadQuery(this);
            ctrl.ReadOnly = true;
            return ctrl;
        }
        /// <summary>
        /// The interface form passes null, so it always builds a fresh control.
        /// </summary>
        Control ITrlShow.Show()
        {
            return Show(null);
        }
    }
}
