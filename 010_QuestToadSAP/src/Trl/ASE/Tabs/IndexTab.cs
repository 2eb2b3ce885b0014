/*
 * Lists a table's indexes, or one index's properties, in a grid and turns a grid row into an
 * IndexTrl. The three CreateTrl overloads share CreateControl and the QueryDone handler.
 * CreateControl gives CreateIndexTrl to the grid as its row factory, and the handler hides
 * table_name and relabels the known columns. CreateIndexTrl copies the row into an IndexData. The
 * index overload of CreateTrl later passes that IndexData's TableName and TableOwner to its query,
 * together with the index name. Because one overload accepts any SQL, the row factory copes with
 * results that lack some columns.
 */
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.ASE.Tabs
{
    public static class IndexTab
    {
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            BaseGridViewControl control = BaseGridViewControl.CheckControl(trl, oldControl, CreateIndexTrl);
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Every optional column is read only when the row's table has it and its cell is not null;
        /// otherwise each value keeps its default (false, empty, null, or -1 for status2). Flags go
        /// through bool.TryParse, which accepts only the text True or False, case ignored, and
        /// yields false on failure. A cell holding 1 or Y therefore parses as false. index_name and
        /// columns are read without the column check.
        /// </summary>
        public static ITrl CreateIndexTrl(ITrl parent, FastRow row)
        {
            string indexName = string.Empty;
            string columns = string.Empty;
            string tableName = string.Empty;

            bool constraint = false;
            bool uniqueIndex = false;
            bool clusteredIndex = false;
            bool onPrimaryKey = false;
            bool suspectIndex = false;
            bool indexIncludesIdentity = false;
            int? identityGap = null;
            bool nameNotSpecified = false;
            DateTime? createDate = null;
            // The -1 remains only when the status2 column is absent or its cell is null. When the
            // text is not a number, int.TryParse overwrites the value with 0.
            int status2 = -1;
            bool tableIsAllPagesLocking = false;
            string order = string.Empty;
            string owner = string.Empty;
            bool isLocalIndex = false;
            bool isCompressed = false;

            if (row["index_name"] != null)
            {
                indexName = row["index_name"].ToString();
            }

            if (row["columns"] != null)
            {
                columns = row["columns"].ToString();
            }

            if (row.Table.Columns.Contains("index_constraint") && row["index_constraint"] != null)
            {
                bool.TryParse(row["index_constraint"].ToString(), out constraint);
            }

            if (row.Table.Columns.Contains("unique_index") && row["unique_index"] != null)
            {
                bool.TryParse(row["unique_index"].ToString(), out uniqueIndex);
            }

            if (row.Table.Columns.Contains("clustered_index") && row["clustered_index"] != null)
            {
                bool.TryParse(row["clustered_index"].ToString(), out clusteredIndex);
            }

            if (row.Table.Columns.Contains("on_primary_key") && row["on_primary_key"] != null)
            {
                bool.TryParse(row["on_primary_key"].ToString(), out onPrimaryKey);
            }

            if (row.Table.Columns.Contains("suspect_index") && row["suspect_index"] != null)
            {
                bool.TryParse(row["suspect_index"].ToString(), out suspectIndex);
            }

            if (row.Table.Columns.Contains("includes_identity") && row["includes_identity"] != null)
            {
                bool.TryParse(row["includes_identity"].ToString(), out indexIncludesIdentity);
            }

            // Empty text leaves the gap null. Any other non-numeric text makes int.Parse throw,
            // and that is not caught here; the text 5 gives 5.
            if (row.Table.Columns.Contains("identitygap") && row["identitygap"] != null && !string.IsNullOrEmpty(row["identitygap"].ToString()))
            {
                identityGap = int.Parse(row["identitygap"].ToString());
            }

            if (row.Table.Columns.Contains("name_not_specified") && row["name_not_specified"] != null)
            {
                bool.TryParse(row["name_not_specified"].ToString(), out nameNotSpecified);
            }

            if (row.Table.Columns.Contains("create_date") && row["create_date"] != null)
            {
                // When DateTime.Parse rejects the text, which it reads with the current culture,
                // the exception is swallowed and createDate stays null. A bad date on its own
                // therefore does not stop the index from being built.
                try
                {
                    createDate = DateTime.Parse(row["create_date"].ToString());
                }
                catch
                {
                }
            }

            if (row.Table.Columns.Contains("status2") && row["status2"] != null)
            {
                int.TryParse(row["status2"].ToString(), out status2);
            }

            if (row.Table.Columns.Contains("allpages_locking") && row["allpages_locking"] != null)
            {
                bool.TryParse(row["allpages_locking"].ToString(), out tableIsAllPagesLocking);
            }

            if (row.Table.Columns.Contains("index_order") && row["index_order"] != null)
            {
                order = row["index_order"].ToString();
            }

            // table_name and owner feed both IndexData and the IndexTrl constructor, so if a
            // column is missing, both places get an empty string.
            if (row.Table.Columns.Contains("table_name") && row["table_name"] != null)
            {
                tableName = row["table_name"].ToString();
            }

            if (row.Table.Columns.Contains("owner") && row["owner"] != null)
            {
                owner = row["owner"].ToString();
            }

            if (row.Table.Columns.Contains("is_localindex") && row["is_localindex"] != null)
            {
                bool.TryParse(row["is_localindex"].ToString(), out isLocalIndex);
            }

            if (row.Table.Columns.Contains("index_compressed") && row["index_compressed"] != null)
            {
                bool.TryParse(row["index_compressed"].ToString(), out isCompressed);
            }

            // IndexData carries everything parsed from the row. The index overload of CreateTrl
            // reads its TableName and TableOwner back to query this index's properties.
            IndexData indexData = new IndexData
            {
                UniqueIndex = uniqueIndex,
                Columns = columns,
                Orders = order,
                Constraint = constraint,
                ClusteredIndex = clusteredIndex,
                OnPrimaryKey = onPrimaryKey,
                SuspectIndex = suspectIndex,
                IndexIncludesIdentity = indexIncludesIdentity,
                IdentityGap = identityGap,
                NameNotSpecified = nameNotSpecified,
                CreateDate = createDate,
                Status2 = status2,
                TableIsAllPagesLocking = tableIsAllPagesLocking,
                TableName = tableName,
                TableOwner = owner,
                IsLocalIndex = isLocalIndex,
                IsCompressed = isCompressed
            };

            // The IndexTrl takes the parent's schema and connection, so it uses the same
            // connection as the grid it came from.
            IndexTrl indexTrl = new IndexTrl(parent.Parser.Schema, indexName, owner, tableName, indexData, parent.Connection);

            // The type column is read by name, as the queries used here place it differently. A
            // trimmed "S", case ignored, marks the index as a system object.
            if (row.Table.Columns.Contains("type") && row["type"] != null && row["type"].ToString().Trim().Equals("S", StringComparison.InvariantCultureIgnoreCase))
            {
                indexTrl.SystemObject = true;
            }

            return indexTrl;
        }

        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn)
        {
            // Queries a table's indexes by the table name and the first Extra entry of its parser,
            // so that list must hold at least one item.
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/INDEXES", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Indexes");
            trl.Sql = InitSql.ListIndexesForTable;
            trl.Parameters = new object[] { tableTrl.Name, tableTrl.Parser.Extra[0] };
            return trl;
        }

        /// <summary>
        /// Lets the caller choose the query and its parameters. Location, name, control and handler
        /// are the same as in the first overload, so the result rows still reach CreateIndexTrl
        /// through the grid.
        /// </summary>
        public static ITrl CreateTrl(TableTrl tableTrl, IConnection conn, Sql sql, object[] parameters)
        {
            SybaseShowTrl trl = new SybaseShowTrl(tableTrl.Location + "/INDEXES", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Indexes");
            trl.Sql = sql;
            trl.Parameters = parameters;
            return trl;
        }

        public static ITrl CreateTrl(IndexTrl indexTrl, IConnection conn)
        {
            // The index's own properties view also uses the /INDEXES suffix and the same grid
            // control.
            SybaseShowTrl trl = new SybaseShowTrl(indexTrl.Location + "/INDEXES", conn, CreateControl);
            trl.QueryDone += new System.EventHandler(trl_QueryDone);
            trl.Name = Global.GetString("Properties");
            trl.Sql = InitSql.IndexForTable;
            // The table name and owner come from the index's IndexData, as CreateIndexTrl filled
            // it from the grid row.
            trl.Parameters = new object[] { indexTrl.IndexData.TableName, indexTrl.IndexData.TableOwner, indexTrl.Name };
            return trl;
        }
        private static void trl_QueryDone(object sender, EventArgs e)
        {
            ShowTrl trl = (ShowTrl)sender;
            // table_name is hidden rather than relabelled; every other column listed here only
            // gets a new caption.
            FastUtil.HideColumn(trl.FastTable, "table_name");
            FastUtil.RenameCaption(trl.FastTable, "index_name", Global.GetString("Name"));
            FastUtil.RenameCaption(trl.FastTable, "columns", Global.GetString("Column Name"));
            FastUtil.RenameCaption(trl.FastTable, "orders", Global.GetString("Column Order"));
            FastUtil.RenameCaption(trl.FastTable, "unique_index", Global.GetString("Unique"));
            FastUtil.RenameCaption(trl.FastTable, "clustered_index", Global.GetString("Clustered"));
            FastUtil.RenameCaption(trl.FastTable, "on_primary_key", Global.GetString("Primary Key"));
            FastUtil.RenameCaption(trl.FastTable, "suspect_index", Global.GetString("Suspect"));
            FastUtil.RenameCaption(trl.FastTable, "includes_identity", Global.GetString("Index includes identity"));
            FastUtil.RenameCaption(trl.FastTable, "identitygap", Global.GetString("Identity gap"));
            FastUtil.RenameCaption(trl.FastTable, "name_not_specified", Global.GetString("Name not specified"));
            FastUtil.RenameCaption(trl.FastTable, "create_date", Global.GetString("Create date"));
            FastUtil.RenameCaption(trl.FastTable, "index_compressed", Global.GetString("Compression"));
        }
    }
}
