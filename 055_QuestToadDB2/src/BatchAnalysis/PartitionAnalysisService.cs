/*
 * Gathers partitioning details for each table that PartitionedTablesListTrl returns for a schema
 * and judges whether rows are evenly spread over the partitions. For each table it loads the table
 * model through the DB2 scripter factory and rebuilds the partition list with per-column low and
 * high bounds. It then runs one count query per partition, built from those bounds, plus one count
 * for the whole table. Order matters: partition counts need the keys built first, and the warning
 * check needs both counts. Queries go through ExecuteQuery, which commits or rolls back and always
 * releases the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Data.DB2.Admin;
using Quest.FastData;
using Quest.Toad.DB2.ScriptGeneration;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Wizards.PartitioningWizard;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.BatchAnalysis
{
    public class PartitionAnalysisService
    {
        public IConnection Connection { get; set; }
        public PartitionAnalysisService(IConnection connection)
        {
            Connection = connection;
        }
        
        public List<PartitionsAnalysisTableInfo> FindPartitionInfoForSchema(string schema)
        {
            List<PartitionsAnalysisTableInfo> result = new List<PartitionsAnalysisTableInfo>();
            
            PartitionedTablesListTrl tablesListTrl = new PartitionedTablesListTrl(Connection, schema);
            TrlCollection tables = tablesListTrl.GetTrls();
            
            foreach (ITrl tableTrl in tables)
            {
                // The cast assumes each Trl from the list is a TableTrl; any other type throws
                // InvalidCastException and ends the whole schema scan.
                PartitionsAnalysisTableInfo tableInfo = FindPartitionInfoForTable((TableTrl)tableTrl);
                result.Add(tableInfo);
            }
            
            return result;
        }

        private PartitionsAnalysisTableInfo FindPartitionInfoForTable(TableTrl tableTrl)
        {
            CNS2Table_UDB cnsTable = LoadTableInfo(tableTrl);
            TablePartitions partitions = GetTablePartitions(cnsTable, tableTrl);
            // Partition row counts are written in place onto the objects in partitions; the ref
            // argument is not reassigned.
            LoadPartitionsDataDistribution(tableTrl, ref partitions);

            PartitionsAnalysisTableInfo tableInfo = new PartitionsAnalysisTableInfo();
            tableInfo.Name = tableTrl.Name;
            tableInfo.Schema = tableTrl.Parser.Schema;
            tableInfo.Trl = tableTrl;
            tableInfo.Partitions = partitions;
            // Total and per-partition counts come from separate uncommitted-read queries, so rows
            // changed in between can make them disagree.
            tableInfo.RowCount = LoadTableRowCount(tableTrl);
            tableInfo.IsPartitionsWarning = DetectPartitionDataDistributionWarning(tableInfo);

            return tableInfo;
        }

        private bool DetectPartitionDataDistributionWarning(PartitionsAnalysisTableInfo info)
        {
            // An empty table is never flagged; without this check the share computed below would
            // divide by zero.
            if (info.RowCount == 0) return false;
            
            // Expected share of rows per partition, in percent; for example, 4 partitions give 25.
            // With no partitions the loop never runs and the result is false.
            double rowCountOnPartitionShouldBe = 100.0 / info.Partitions.Partitions.Count;
            
            foreach (TablePartition partition in info.Partitions.Partitions)
            {
                // Example: 1000 rows over 4 partitions. A partition with 400 rows has share 40 and
                // diff 15, and 100 / 25 * 15 = 60, which is over 50 and flags the table. A
                // partition with 300 rows gives share 30, diff 5 and 20 percent, so no flag.
                double partitionTableShare = 100.0 / info.RowCount * partition.RowCount;
                double diff = Math.Abs(partitionTableShare - rowCountOnPartitionShouldBe);
                double difPercetange = 100.0 / rowCountOnPartitionShouldBe * diff;
                // The first partition that is off by more than half its expected share ends the
                // scan with true.
                if (difPercetange > 50)
                {
                    return true;
                }
            }

            return false;
        }

        private TablePartitions GetTablePartitions(CNS2Table_UDB cnsTable, TableTrl tableTrl)
        {
            TablePartitions partitions = new TablePartitions(tableTrl);

            // Without a model or partitioning columns, the TablePartitions is returned as the
            // constructor left it, with no key bounds added.
            if (cnsTable != null && cnsTable.Partitioning.Columns.Count > 0)
            {

                partitions.Partitions.Clear();

                int counter = 0; // used to assign a unique index for each display row, for sorting

                foreach (var part in cnsTable.Partitioning.Partitions.Values)
                {
                    var newPart = partitions.AddPartition(
                        counter++,
                        part.LowInclusive, 
                        part.HighInclusive, 
                        part.Tablespace, 
                        (part.TablespaceLob != null) ? part.TablespaceLob.ToString() : null, 
                        (part.IndexTablespace != null) ? part.IndexTablespace.ToString() : null);

                    newPart.PartitionName = part.Name;

                    // The i-th comma-separated piece of each bound is paired with the i-th
                    // partitioning column. Each split must therefore yield at least as many pieces
                    // as there are columns, or the indexing throws.
                    string[] lStrings = part.LowValue.Split(',');
                    string[] hStrings = part.HighValue.Split(',');

                    for (int i = 0; i < cnsTable.Partitioning.Columns.Values.Count; i++)
                    {
                        var column = cnsTable.Partitioning.Columns.Values[i];
                        // Holds the matching table column's NotNullable flag, and falls back to
                        // false when no table column has the partitioning column's name.
                        bool? nullable = null;
                        foreach (CNS2Column_UDB cns2Column_udb in cnsTable.Columns)
                        {
                            if (column.Name == cns2Column_udb.Name)
                            {
                                nullable = cns2Column_udb.NotNullable;
                                break;
                            }
                        }
                        if (!nullable.HasValue) nullable = false;

                        TablePartitionKey key = new TablePartitionKey(column.Name, lStrings[i], hStrings[i],
                            column.NullsFirst, nullable.Value);
                        newPart.PartitionKeys.Add(key);
                    }
                }
            }

            return partitions;
        }

        private CNS2Table_UDB LoadTableInfo(TableTrl tableTrl)
        {
            DB2Scripter.Factory factory = new DB2Scripter.Factory();
            NodeId id = CNSScripterAdapter.GetCnsIdentifier(tableTrl);
            
            // The connection without a transaction is rolled back before use and released in the
            // finally block, even when GetNode fails.
            var db = Connection.DbWithoutTransaction();
            Connection.RollbackConnection(db);
            
            try
            {
                factory.SetConnection(db);
                // A null node casts to null, which GetTablePartitions handles; a node of another
                // type throws.
                return (CNS2Table_UDB) factory.GetNode(id);
            }
            finally
            {
                Connection.Release(db);
            }
        }

        private void LoadPartitionsDataDistribution(TableTrl tableTrl, ref TablePartitions _tablePartitions)
        {
            foreach (TablePartition partition in _tablePartitions.Partitions)
            {
                string partitionRowCountQuery = PartitionRowCountQuery(tableTrl, partition);
                FastTable rowDataTable = ExecuteQuery(partitionRowCountQuery);

                // A partition keeps its previous RowCount when the result is not exactly one row.
                if (rowDataTable.Rows.Count == 1)
                {
                    long rc = Convert.ToInt64(rowDataTable.Rows[0][0]);
                    partition.RowCount = rc;
                }
            }
        }
        
        private long LoadTableRowCount(TableTrl tableTrl)
        {
            // Identifiers go through QuoteName. With ur reads uncommitted rows, and for fetch only
            // marks the cursor read-only.
            string sql = $"select count(1) from {QuoteName(tableTrl.Parser.Schema)}.{QuoteName(tableTrl.Parser.DatabaseObject)} for fetch only with ur";
            FastTable rowDataTable = ExecuteQuery(sql);
            if (rowDataTable.Rows.Count == 1)
            {
                return Convert.ToInt64(rowDataTable.Rows[0][0]);
            }
            // Unlike a missing per-partition count, a missing total is an error, and it aborts the
            // analysis of the whole schema.
            throw new InvalidOperationException($"Unable to get table rowcount");
        }

        private FastTable ExecuteQuery(string sqlStatement)
        {
            ScriptEngine scriptEngine;

            var db = Connection.Db();
            Quest.Toad.Db.CommandResult commandResult;
            try
            {
                scriptEngine = new ScriptEngine(Connection, db);
                commandResult = scriptEngine.ExecuteStatement(sqlStatement);
                // A failed statement is rolled back and its exception rethrown, while success is
                // committed. Either way, the finally block releases db before the result is read.
                if (commandResult.Exception != null)
                {
                    Connection.RollbackConnection(db);
                    throw commandResult.Exception;
                }
                Connection.CommitConnection(db);
            }
            finally
            {
                Connection.Release(db);
            }

            FastTable table = (FastTable)commandResult.Result;
            return table;
        }

        private string PartitionRowCountQuery(TableTrl tableTrl, TablePartition partition)
        {
            string where = string.Empty;

            // Each key contributes a lower-bound test and an upper-bound test, and the keys are
            // ANDed together. Example: a non-null key C with bounds 10 and 20, both inclusive,
            // yields "C" >= 10 and "C" <= 20, wrapped in parentheses after where.
            foreach (TablePartitionKey key in partition.PartitionKeys)
            {
                // is this a range of values?
                string sStart = CompareStart(key, partition.StartInclusive);
                string sEnd = CompareEnd(key, partition.EndInclusive);
                string keyCondition;
                // When one side is empty (MINVALUE, MAXVALUE or an equal-bounds key), the other
                // side is used alone, so no dangling and is produced.
                if (!string.IsNullOrEmpty(sStart) && !string.IsNullOrEmpty(sEnd))
                {
                    keyCondition = sStart + " and " + sEnd;
                }
                else
                {
                    keyCondition = sStart + sEnd;
                }

                // now add this to the where clause
                if (!string.IsNullOrEmpty(keyCondition))
                {
                    if (!string.IsNullOrEmpty(where))
                    {
                        where += string.Format("{0} and ({1}) ", Environment.NewLine, keyCondition);
                    }
                    else
                    {
                        where += string.Format("{0} ({1}) ", Environment.NewLine, keyCondition);
                    }
                }
            }

            // When no key yields a condition, the query has no where clause and counts the whole
            // table.
            if (!string.IsNullOrEmpty(where))
            {
                where = "( " + where + " )";
            }

            if (!string.IsNullOrEmpty(where))
            {
                where = "\n where " + where;
            }

            string sqlStatement =
                $"select count(1) from {QuoteName(tableTrl.Parser.Schema)}.{QuoteName(tableTrl.Parser.DatabaseObject)} {where} for fetch only with ur";
            return sqlStatement;
        }

        /// <summary>
        /// Wraps a name in double quotes and doubles any embedded quotes, so a"b becomes "a""b".
        /// </summary>
        private static string QuoteName(object name)
        {
            return "\"" + Convert.ToString(name).Replace("\"", "\"\"") + "\"";
        }
        
        /// <summary>
        /// Builds the lower-bound test for one key, inserting the bound value as the key's literal
        /// text.
        /// </summary>
        private static string CompareStart(TablePartitionKey key, bool inclusive)
        {
            string sTest = string.Empty;
            string sNull = string.Empty;
            string sName = QuoteName(key.ColumnName);

            // if the value is MINVALUE, we avoid this comparison as invalid
            if (string.Compare(key.StartValue.Trim(), "MINVALUE", true) != 0)
            {
                // check for no range between values (eg. "= Value1")
                if (key.StartValue.CompareTo(key.EndValue) == 0)
                {
                    // Equal bounds mean a single-value key, so an equality test replaces the range
                    // and CompareEnd adds no upper test.
                    sTest = string.Format("{0} = {1}", sName, key.StartValue);
                }
                else
                {
                    sTest = sName + (inclusive ? " >= " : " > ") + key.StartValue;
                }

                //build the NULL string
                if (!key.NotNull && !key.NullsFirst)
                {
                    // When nulls are not sorted first, a nullable column's nulls pass the lower
                    // bound, so is null is ORed in. A MINVALUE start adds no null test.
                    sNull = sName + " is null ";
                }
            }

            if (!string.IsNullOrEmpty(sTest) && !string.IsNullOrEmpty(sNull))
            {
                sTest = " ( " + sNull + " or " + sTest + " ) ";
            }
            else
            {
                sTest = sNull + sTest;
            }

            return sTest;
        }

        private static string CompareEnd(TablePartitionKey key, bool inclusive)
        {
            string sTest = string.Empty;
            string sNull = string.Empty;
            string sName = QuoteName(key.ColumnName);

            // if the value is MAXVALUE, we avoid this comparison as invalid
            if (string.Compare(key.EndValue.Trim(), "MAXVALUE", true) != 0)
            {
                // only when there is a range between values
                if (key.StartValue.CompareTo(key.EndValue) != 0)
                {
                    // The upper test is added only for a real range, because an equal-bounds key
                    // is already matched exactly by CompareStart.
                    sTest = sTest + sName + (inclusive ? " <= " : " < ") + key.EndValue;
                }

                //build the NULL string
                if (!key.NotNull && key.NullsFirst)
                {
                    // Mirrors CompareStart: when nulls sort first, a nullable column's nulls go
                    // with the upper bound, unless the end is MAXVALUE.
                    sNull = sName + " is null ";
                }
            }

            if (!string.IsNullOrEmpty(sTest) && !string.IsNullOrEmpty(sNull))
            {
                sTest = " ( " + sNull + " or " + sTest + " ) ";
            }
            else
            {
                sTest = sNull + sTest;
            }

            return sTest;
        }
    }
}
