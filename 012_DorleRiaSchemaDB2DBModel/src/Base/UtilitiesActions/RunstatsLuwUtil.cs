/*
 * Produces a DB2 LUW RUNSTATS script for the compared pairs, taking each pair's first node or,
 * when that is null, its second. TreeOfObjectsForUtilitie returns the tables and the indexes whose
 * table is not among them, and fills IndexWithTables with the indexes whose table is present.
 * ProcessRunstats then emits text per node, so that list must be filled before any table is
 * processed. Table statements either follow the module's Runstats settings or replay the table's
 * stored statistics profile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

using Quest.Toad.Settings;

using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    public sealed class RunstatsLuwUtil : LuwUtilitieModel<IList<CNS2Node>>
    {
        public RunstatsLuwUtil(IList<ICNSPair> pairsList)
            : base(pairsList, ScriptActionType.RunstatsLuw)
        {
            Trace.TraceInformation("Runstat LUW utilitie");
        }

        /// <summary>
        /// Indexes in the pairs whose table is also in the pairs; rebuilt on each
        /// TreeOfObjectsForUtilitie call and read when a table's INDEXES clause is written.
        /// </summary>
        private List<CNS2Index> IndexWithTables { get; set; }

        public override IList<CNS2Node> TreeOfObjectsForUtilitie()
        {
            // Example: pairs holding table T1, index I1 on T1 and I2 on T2, with T2 absent, give
            // IndexWithTables [I1] and a result of [T1, I2], so I1 is covered by T1's statement
            // instead of its own.
            IEnumerable<CNS2Index> listOfIndexes = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Index>();
            IEnumerable<CNS2Table> listOfTablesForRunstats = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>();

            IndexWithTables = new List<CNS2Index>();
            foreach (var tab in listOfTablesForRunstats)
            {
                IndexWithTables.AddRange(listOfIndexes.Where(ind => (tab != null) && tab.FullID.Equals(ind.Table)));
            }

            var otherIndexes = listOfIndexes.ToList();
            foreach (var ind in IndexWithTables)
            {
                // What remains are indexes whose table has no pair of its own; they get index-only
                // statements.
                otherIndexes.Remove(ind);
            }

            // Tables come first, then the leftover indexes, which sets the order of statements in
            // the script.
            var res = listOfTablesForRunstats.Cast<CNS2Node>().ToList();
            foreach (var ind in otherIndexes)
            {
                res.Add(ind);
            }
            
            return res;
        }

        public override string GenerateFinalScript()
        {
            StringBuilder sb = new StringBuilder();

            // Calling TreeOfObjectsForUtilitie here also refreshes IndexWithTables before
            // ProcessRunstats reads it.
            foreach (CNS2Node node in TreeOfObjectsForUtilitie())
            {
                sb.Append(ProcessRunstats(node));
            }

            return sb.ToString();
        }

        private string ProcessRunstatsForIndexOnly(CNS2Index indexNode)
        {
            if (indexNode == null)
            {
                Trace.TraceError("List of indexes is null, Exception");
                return string.Empty;
            }

            // Stringbuilder for Final Result
            StringBuilder sb = new StringBuilder();
            var node = indexNode as CNS2Index_UDB;
            // Anything other than a UDB index with a known table and schema yields an empty
            // string, so it adds nothing to the script.
            if ((node != null) && (node.Table != null) && (node.ParentSchema != null))
            {
                var table = node.Table.Name;
                var tableOwner = node.Table.Owner;
                var indexName = node.NameQuoted;
                var indexSchema = node.ParentSchema.NameQuoted;

                // The table's owner and name are wrapped in double quotes here, while the index
                // uses its already quoted names.
                sb.Append(string.Format("RUNSTATS ON TABLE \"{0}\".\"{1}\"", tableOwner, table));
                sb.Append("\r\n\tFOR INDEX");
                sb.Append(string.Format("\r\n\t{0}.{1}", indexSchema, indexName));
                sb.Append("\r\n\tALLOW READ ACCESS");
                sb.Append(RootManager.StatementDelimiter);
            }

            return sb.ToString();
        }

        private string ProcessRunstats(CNS2Node node)
        {
            if (node == null)
            {
                throw new NullReferenceException();
            }

            if (node is CNS2Index)
            {
                return ProcessRunstatsForIndexOnly(node as CNS2Index);
            }

            if (node is CNS2Table)
            {
                CNS2Table tableDb = node as CNS2Table;

                // Stringbuilder for Final Result
                StringBuilder sb = new StringBuilder();
                var schemaName = tableDb.ParentSchema.NameQuoted;
                var tableName = tableDb.NameQuoted;
                var table = tableDb as CNS2Table_UDB;
                if (table == null)
                {
                    Trace.TraceError("Table is null");
                    throw new NullReferenceException();
                }

                // External tables get no statement at all.
                if (table.Type == CNS2Table.TypeInd.External)
                {
                    return string.Empty;
                }

                if (string.IsNullOrEmpty(table.Statistics_Profile)) // if no profile
                {
                    sb.Append(string.Format("RUNSTATS ON TABLE {0}.{1}", schemaName, tableName));
                    // Each option is a DB2LUW module setting converted to a boolean, and each adds
                    // its clause only when true.
                    if (Convert.ToBoolean(ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncKeyCols")))
                    {
                        sb.Append("\r\n\tON KEY COLUMNS");
                    }

                    if (Convert.ToBoolean(ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncDistr")))
                    {
                        sb.Append("\r\n\tWITH DISTRIBUTION");
                    }

                    if (Convert.ToBoolean(ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncIx")))
                    {
                        if (Convert.ToBoolean(ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.IncIxDtld")))
                        {
                            sb.Append("\r\n  AND DETAILED INDEXES ");
                        }
                        else
                        {
                            sb.Append("\r\n  AND INDEXES ");
                        }

                        // With no matched indexes at all the clause reads INDEXES ALL; otherwise
                        // only this table's matched indexes are listed, for example T1 with I1 and
                        // I2 in schema S gives S.I1, a comma, then S.I2 on the next line.
                        if (IndexWithTables.Count() == 0)
                        {
                            sb.Append("ALL");
                        }
                        else
                        {
                            // If none of the matched indexes belong to this table, the list is
                            // empty and the clause reads "INDEXES ALL".
                            var indList = IndexWithTables.Where(index => tableDb.FullID.Equals(index.Table)).Aggregate(string.Empty, (current, index) => string.IsNullOrEmpty(current) ? string.Format("\r\n\t{0}.{1}", index.ParentSchema.NameQuoted, index.NameQuoted) : string.Format("{0},\r\n\t{1}.{2}", current, index.ParentSchema.NameQuoted, index.NameQuoted));
                            
                            sb.Append(string.IsNullOrEmpty(indList) ? "ALL" : indList);
                        }
                    }

                    int shrLevel = Convert.ToInt32(ModuleSettings.GetSetting("DB2LUW", "RunstatsSettings.ShrLevel"));
                    // A share level of 0 allows writes during the statistics run; any other value
                    // allows reads only.
                    if (shrLevel == 0)
                    {
                        sb.Append("\r\n\tALLOW WRITE ACCESS");
                    }
                    else
                    {
                        sb.Append("\r\n\tALLOW READ ACCESS");
                    }

                    sb.Append(RootManager.StatementDelimiter);
                }
                else
                {
                    // Finds the pair whose first node is this table; SingleOrDefault throws if
                    // more than one pair has it as first node.
                    var pairTable = Pairs.Where(p => p.NodeFirst == table).SingleOrDefault();
                    var tableSec = pairTable == null ? null : pairTable.NodeSecond;

                    if ((pairTable != null) && (pairTable.NodeFirst != null) && (pairTable.NodeSecond != null))
                    {
                        sb.Append("-- Set Runstats Profile - the statement below may have to be modified before execution\r\n");
                        // A column pair with only a second node marks a column missing from the
                        // first side, which the stored profile may still name.
                        bool colMemberRemoved = (pairTable as CNS2PairTable_UDB).Columns.Cast<CNS2PairColumn>().Any(t => t.NodeFirst == null && t.NodeSecond != null);
                        if (colMemberRemoved)
                        {
                            sb.Append("\r\n-- WARNING: you might need to alter the following RUNSTATS statement as columns have been removed");
                        }
                    }

                    string profile = table.Statistics_Profile;

                    if (tableSec == null)
                    {
                        sb.Append(profile);
                    }
                    else
                    {
                        // The profile text names the second table, so its schema.table text is
                        // replaced with the first table's names; with no second table it is used
                        // as is.
                        sb.Append(profile.Replace(string.Format("{0}.{1}", tableSec.ParentSchema.NameQuoted, tableSec.NameQuoted), string.Format("{0}.{1}", schemaName, tableName)));
                    }
                    
                    // The profile statement only records the profile, and the following RUNSTATS
                    // statement then collects statistics using it.
                    sb.Append("\r\nSET PROFILE ONLY");
                    sb.Append(RootManager.StatementDelimiter);

                    sb.Append(string.Format("RUNSTATS ON TABLE {0}.{1}\r\n  USE PROFILE", schemaName, tableName));
                    sb.Append(RootManager.StatementDelimiter);
                }

                return sb.ToString();
            }

            // Nodes that are neither indexes nor tables are rejected.
            throw new InvalidCastException();
        }
    }
}
