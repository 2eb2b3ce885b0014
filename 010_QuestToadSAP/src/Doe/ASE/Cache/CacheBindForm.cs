/*
 * Lets the user choose a data cache to bind a table or index to, and turns that choice into an SQL
 * batch. Initialize fills the combo box with the connection's caches, filtered by cache type and
 * by the database's single-user flag. It then looks up the cache already bound to the object and
 * preselects it. The selection handler keeps the label showing the chosen cache name. GetScript
 * checks that a cache is chosen, then builds a batch that switches to the object's database and
 * binds the object to that cache.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Doe;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.SAP.Doe.ASE.Cache
{
    public partial class CacheBindForm : SybaseBaseDoeForm
    {
        public CacheBindForm()
        {
            InitializeComponent();

            DatabaseType = Global.GetString("Cache");
        }    

        protected override void Initialize()
        {
            var cacheListTrl = new CacheListTrl(Connection);
            var databaseListTrl = new DatabaseListTrl(Connection);
            var singleUser = false;

            // Parser.Schema holds the database name. The matching database's SingleUser flag
            // decides whether type 36 caches are offered. If no database matches, singleUser stays
            // false.
            var databaseTrl = databaseListTrl.GetTrls().Find(param => param.Name == Trl.Parser.Schema);

            if (databaseTrl != null)
                singleUser = (databaseTrl as DatabaseTrl).SingleUser;

            SetCacheList(cacheListTrl, singleUser);

            // Starts on the first listed cache. The bound-cache lookup below may replace this
            // choice.
            cbCacheList.SelectedIndex = 0;

            if (!IsCreate || !IsCreateLike)
            {   
                //查询绑定的cache
                FastTable table = null;

                string versionSql = string.Empty;
                // The object type picks the bound-cache query. Any other type returns here and
                // keeps the first cache selected.
                if (Trl is TableTrl)
                {
                    versionSql = GlobalSql.SqlListTableBindCaches.Version(Connection, false).Sql;
                }
                else if (Trl is IndexTrl)
                {
                    versionSql = GlobalSql.SqlListIndexBindCaches.Version(Connection, false).Sql;
                }
                else
                    return;

                string databaseName = Trl.Parser.Schema;//database
                string sql = string.Empty;
                if (Trl is TableTrl)
                {//TABLE 表时需要owner
                    // The table query's placeholders are database, owner (Parser.Extra[0]) and
                    // name. The index query takes only database and name.
                    sql = string.Format(versionSql, databaseName, Trl.Parser.Extra[0], Trl.Name);
                }
                else if (Trl is IndexTrl)
                {
                    sql = string.Format(versionSql, databaseName, Trl.Name);
                }

                FastTable boundCaches = new FastTable();
                Connection.Adapter(sql).Fill(boundCaches);

                // table is always null here, so it becomes a copy of the schema of boundCaches, and the
                // rows are then added to it.
                if (table == null)
                {
                    table = boundCaches.Clone();
                }

                foreach (FastRow row in boundCaches.Rows)
                {
                    table.AddRow(row.ItemArray);
                }

                // Only the first row's "name" column is used. With no rows, the selection and the
                // label stay as they were.
                if(table.Rows.Count != 0)
                {
                    string cacheName = table.Rows[0]["name"].ToString();
                    cbCacheList.SelectItemByName(cacheName);
                    label2.Text = cacheName + "(from database)";
                }

            }
        }    

        private void SetCacheList(CacheListTrl cacheList, bool singleDB)
        {
            foreach (CacheTrl trl in cacheList.GetTrls())
            {
                // Caches of type 0x30020 are never listed. Type 36 caches are listed only for the
                // syslogs table of a single-user database. Every other type is always listed.
                if (trl.AseCacheDate.Type != 0x30020)
                {
                    if (trl.AseCacheDate.Type == 36)
                    {
                        if (singleDB && Trl is TableTrl && Trl.Name.ToLower() == "syslogs")
                            cbCacheList.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 480));
                    }
                    else
                        cbCacheList.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(trl.Name, trl, 480));
                }
            }
        }

        /// <summary>
        /// Limits this form to tables and indexes.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return trl is TableTrl || trl is IndexTrl;
        }

        void CheckForErrors(ScriptInfo script)
        {
            // An empty combo text adds an error tied to the combo on this page, which makes
            // GetScript return without SQL.
            if(string.IsNullOrEmpty(cbCacheList.Text))
            {
                var info = new ScriptError(Global.GetString("Missing Cache"), Global.GetString("You need to select a cache"), doePageControl1, cbCacheList, null);
                script.Errors.Add(info);
            }
        }

        public override ScriptInfo GetScript()
        {
            var result = new ScriptInfo();
            CheckForErrors(result);
            
            var notificationInfo = new NotificationInfo(ObjectActivity.Unknown, Trl);          
            // When errors exist, the notification carries only guidance text and no SQL.
            if (result.Errors.Count > 0)
            {
                notificationInfo.Append(Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Global.GetString("-- Select items in the error list to the left"));
                result.NotificationInfo.Add(notificationInfo);
                return result;
            }
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };

            // A case-insensitive "index" parser type selects the index bind. Every other type uses
            // the table bind. Both run after a use of the object's database.
            if (Trl.Parser.Type.Equals("index", StringComparison.CurrentCultureIgnoreCase))
            {
                builder.Use(Trl.Parser.Schema).BindCacheIndex(Trl, cbCacheList.Text);
            }
            else
            {
                builder.Use(Trl.Parser.Schema).BindCache(Trl, cbCacheList.Text);
            }

            notificationInfo.Append(builder.ToString());
            result.NotificationInfo.Add(notificationInfo);
            return result;
        }

        private void cbCacheList_SelectedIndexChanged(object sender, EventArgs e)
        {
            var cacheTrl = cbCacheList.SelectedTrl;
            // Uses the same "(from database)" suffix as the text set when the bound cache is
            // loaded.
            label2.Text = cacheTrl.Name + "(from database)";
        }

    }
}
