/*
 * Builds a reorg rebuild script for the selected tables and indexes and opens it, unrun, in a new
 * editor document; it also decides whether the command's menu item is enabled. Each table gets a
 * use, checkpoint and reorg rebuild batch. When the database's select into/bulkcopy/pllsort option
 * is off, that batch is bracketed by turning the option on and back off. Each index gets the same
 * batches, with its parent table and index name. Every statement is followed by the connection's
 * batch terminator.
 */
using DevExpress.XtraBars;
using Quest.Toad.ActionManagement;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.SAP.Doe.ASE.Database;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Actions
{
    /// <summary>
    /// Summary description for ReorgActions.
    /// </summary>
    public static class ReorgActions
    {
        public static void ReorgRebuild(object sender, ITrl[] trls)
        {
            AseSqlBuilder sb = new AseSqlBuilder(Global.CurrentConnection)
            {
                Batch = true
            };

            sb.AppendLine("/** Reorg Rebuild **/");
            sb.AppendLine("/** Syntax: reorg rebuild tablename [index_name] **/");
            sb.AppendLine("");

            foreach (ITrl trl in trls)
            {
                if (trl is TableTrl)
                {
                    // Reads the options of the database named by Parser.Schema to learn whether
                    // select into/bulkcopy/pllsort is already on.
                    DatabaseOptionTrl db = DatabaseOptionTrl.CreateTrl(
                        new DatabaseTrl(trl.Connection, trl.Parser.Schema, null, null), trl.Connection) as DatabaseOptionTrl;

                    DatabaseOption dbOption = new DatabaseOption();
                    dbOption.SetData(db, null);

                    if (!dbOption.SelectIntoBulkCopy)
                    {
                        sb.
                            AppendLine("use master").
                            AppendLine(trl.Connection.BatchTerminator).
                            AppendLine(string.Format("sp_dboption {0},'select into/bulkcopy/pllsort', true", trl.Parser.Schema)).
                            AppendLine(trl.Connection.BatchTerminator);
                    }

                    sb.AppendLine(string.Format("use {0}", trl.Parser.Schema)).AppendLine(trl.Connection.BatchTerminator);
                    sb.AppendLine("checkpoint").AppendLine(trl.Connection.BatchTerminator);
                    string tableName = TrlScheme.ObjectName(trl);
                    sb.AppendLine(string.Format("reorg rebuild {0}", tableName)).AppendLine(trl.Connection.BatchTerminator);

                    // The option is turned back off only when it was switched on above, which
                    // leaves the database option as it was found.
                    if (!dbOption.SelectIntoBulkCopy)
                    {
                        sb.
                            AppendLine("use master").
                            AppendLine(trl.Connection.BatchTerminator).
                            AppendLine(string.Format("sp_dboption {0},'select into/bulkcopy/pllsort', false", trl.Parser.Schema)).
                            AppendLine(trl.Connection.BatchTerminator);
                    }
                }
                if (trl is IndexTrl)
                {
                    sb.AppendLine(string.Format("use {0}", trl.Parser.Schema)).AppendLine(trl.Connection.BatchTerminator);
                    sb.AppendLine("checkpoint").AppendLine(trl.Connection.BatchTerminator);
                    
                    IndexTrl indexTrl = (IndexTrl)trl;
                    // The parent table is rebuilt from IndexData so the statement names the table,
                    // followed by the index name, which is quoted only when the scheme says so.
                    TableTrl parentTableTrl = new TableTrl(trl.Parser.Schema, indexTrl.IndexData.TableName, indexTrl.IndexData.TableOwner, null, trl.Connection);

                    TrlScheme tableOwner = TrlScheme.SchemeHandler(trl.Parser.Scheme);
                    string schemaName = TrlScheme.ObjectName(parentTableTrl);
                    string indexName = tableOwner.NeedsQuoteInSql(trl.Connection, trl.Name) ? tableOwner.Quote(trl.Connection, trl.Name, true) : trl.Name;

                    sb.AppendLine(string.Format("reorg rebuild {0} {1}", schemaName, indexName)).AppendLine(trl.Connection.BatchTerminator);
                }
            }

            EditorForm ef = new EditorForm();
            ef.ReceiveSql(sb.ToString());
            Global.MainForm.AddDocument(ef);
        }

        /// <summary>
        /// Runs on idle to update the item's enabled state. The item is disabled only when exactly
        /// one object is selected and it is an index whose table uses all-pages locking. Any other
        /// selection enables it, and an item without an action entry is left unchanged.
        /// </summary>
        public static void ReorgRebuildIdleDelegate(BarItem item)
        {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);
            if (entry != null)
            {
                ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
                if ((trls != null) && (trls.Length == 1))
                {
                    if (trls[0] is IndexTrl)
                    {
                        IndexTrl trl = (IndexTrl)trls[0];
                        var indexData = new SybaseTrlParser(trl).ExtraData<IndexData>();

                        if (indexData.TableIsAllPagesLocking) item.Enabled = false;
                        else item.Enabled = true;
                    }
                    else item.Enabled = true;
                }
                else item.Enabled = true;
            }
        }
    }
}
