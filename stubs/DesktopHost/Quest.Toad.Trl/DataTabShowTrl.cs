// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.Filter;
using System.Windows.Forms;

namespace Quest.Toad.Trl
{
    /// <summary>The Data tab of a table or view: its rows through a data adapter.</summary>
    public partial class DataTabShowTrl : ShowTrl
    {
        public DataTabShowTrl(string location, IConnection conn) : base(location, conn) { }
        public DataTabShowTrl(string location, IConnection conn, string helpFile, string helpTopic) : base(location, conn) { HelpFile = helpFile; HelpTopic = helpTopic; }

        public string HelpFile { get; set; }
        public string HelpTopic { get; set; }

        public int ReadRows { get; set; } = 1000;

        /// <summary>The host's data grid of the rows, unless the plug-in shows the tab itself.</summary>
        public override Control Show(Control previous)
        {
            if (ShowCallback != null) return base.Show(previous);
            var c = previous as Quest.Toad.Dov.TableDataViewControl ?? new Quest.Toad.Dov.TableDataViewControl();
            c.Trl = this;
            return c;
        }

        /// <summary>The statement made into a row count (countOnly) or left as it is.</summary>
        protected string PrepareCountAndExtraColumns(string sql, bool countOnly)
        {
            return countOnly ? "SELECT COUNT(*) FROM (" + sql + ") cnt" : sql;
        }

        protected new virtual ToadDataAdapter CreateAdapter(IDbConnection connection, FilterInfo filterInfo, bool countOnly) { return null; }

        /// <summary>Fills a table through the adapter the plug-in creates.</summary>
        protected override object GenerateData
        {
            get
            {
                var conn = (Connection)Connection;
                IDbConnection db = conn.Db(ConnectionType.Data);
                try
                {
                    ToadDataAdapter adapter = CreateAdapter(db, null, false);
                    if (adapter == null) return new Quest.FastData.FastTable();
                    var ds = new DataSet();
                    adapter.DbDataAdapter.Fill(ds);
                    var table = ds.Tables.Count > 0 ? new Quest.FastData.FastTable(ds.Tables[0]) : new Quest.FastData.FastTable();
                    CacheData(table);
                    OnQueryDone(this);
                    return table;
                }
                catch (Exception ex)
                {
                    Exception = ex;
                    return new Quest.FastData.FastTable();
                }
                finally { conn.Release(db); }
            }
        }
    }
}
