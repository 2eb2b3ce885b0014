/*
 * Builds a DB2 z/OS RUNSTATS script from the compared pairs, using for each pair its first node
 * or, if that is null, its second. TreeOfObjectsForUtilitie groups the pairs' tables and indexes
 * by tablespace id, and GenerateFinalScript walks that lookup in two passes. The first pass covers
 * tablespaces that will be both dropped and created and emits TABLE (ALL) and optionally INDEX
 * (ALL). The second pass lists the tables and indexes of each remaining tablespace. Implicit
 * tablespaces produce comment lines instead of statements, and fallbacks keep the result
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Base;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    internal sealed class RunstatsZosUtil : CommonZosUtil<ILookup<NodeId, ICNSNode>>
    {
        public RunstatsZosUtil(IList<ICNSPair> pairsList) : base(pairsList, ScriptActionType.Runstats)
        {
            Trace.TraceInformation("Runstats z/OS utilitie");
        }

        public override ILookup<NodeId, ICNSNode> TreeOfObjectsForUtilitie()
        {
            // The same node selection is used throughout: NodeFirst, else NodeSecond.
            var tables = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Table>().ToList();
            // A table maps to its own TablespaceId. An index maps to the tablespace of its table,
            // looked up among the pairs' tables, or to null if that table is not among them. Two
            // tables sharing a FullID make SingleOrDefault throw.
            Func<ICNSNode, NodeId> getTS = n =>
            {
                switch (n.ItemType)
                {
                    case SQLObject.PrimaryTable:
                        return ((CNS2Table)n).TablespaceId;
                    case SQLObject.DB2Index:
                        var index = (CNS2Index)n;
                        var table = tables.SingleOrDefault(t => t.FullID.Equals(index.Table));
                        return table?.TablespaceId;
                    default:
                        return null;
                }
            };
            var indexes = Pairs.Select(p => p.NodeFirst ?? p.NodeSecond).OfType<CNS2Index>();
            var tableHandler = tables.Select(t => new { TS = getTS(t), Node = (ICNSNode)t });
            var indexHandler = indexes.Select(i => new { TS = getTS(i), Node = (ICNSNode)i });
            var all = tableHandler.Concat(indexHandler);
            // ToLookup accepts a null key, so objects without a resolvable tablespace collect
            // under null instead of being dropped.
            return all.ToLookup(i => i.TS, i => i.Node);
        }

        /// <summary>
        /// With needQuote false the name is returned unchanged; otherwise CNSTextHelper.QuoteDouble
        /// formats it.
        /// </summary>
        string FormatNameSchemaForRunstat(bool needQuote, string name)
        {
            if (!needQuote)
                return name;
            return CNSTextHelper.QuoteDouble(name);
        }

        string GenerateHead(bool quote, string owner, string name)
        {
            // For example, quote false with owner DB1 and name TS1 gives RUNSTATS TABLESPACE
            // DB1.TS1.
            return string.Format("RUNSTATS TABLESPACE {0}.{1}", FormatNameSchemaForRunstat(quote, owner), FormatNameSchemaForRunstat(quote, name));
        }

        public override string GenerateFinalScript()
        {
            var objectsByTablespace = TreeOfObjectsForUtilitie();
            // Quoting is on only when the QuoteName option is exactly DoubleQuote.
            bool quoteName = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuoteName) == QuotingTypeInd.DoubleQuote;
            bool genIndexes = RootManager.PLSettings.GetBoolean(PlOptionIdx.AddRunstatsStatementForIndex);
            var sb = new StringBuilder();

            // Pairs whose FullID equals a tablespace key are cast to tablespace pairs. Only those
            // that will be both dropped and created get a full-tablespace RUNSTATS.
            var toRunstat = Pairs.Join(objectsByTablespace, p => p.FullID, g => g.Key, (p, g) => (CNS2PairTablespace)p).Where(
                    ts => ts.WillDropped && ts.WillCreated).ToList();

            // Matched tablespaces whose node is a z/OS tablespace flagged Implicit get a comment
            // instead of a statement in the second pass.
            var spaceToIgnore = Pairs.Join(objectsByTablespace, p => p.FullID, g => g.Key, (p, g) => (CNS2PairTablespace)p)
                .Where(ts => (ts.NodeFirst ?? ts.NodeSecond) is CNS2Tablespace_ZOS && (ts.NodeFirst ?? ts.NodeSecond).Implicit).ToList();

            // A null option contributes nothing to the concatenation. The two newlines end each
            // statement and leave a blank line before the next one.
            string runstatsParamString = RootManager.PLSettings.GetOption(PlOptionIdx.RunstatsParameter)?.ToString() + Environment.NewLine + Environment.NewLine;
            foreach (var ts in toRunstat)
            {
                // When no statistics are needed, only implicit tablespaces leave a trace: a
                // comment naming the first z/OS table stored there. Others are skipped silently.
                if (!ts.RunStatsNeeded)
                {
                    if ((ts.NodeFirst ?? ts.NodeSecond).Implicit)
                    {
                        var node = Pairs.Where(u => (u.NodeFirst ?? u.NodeSecond) is CNS2Table_ZOS
                                                    && ((CNS2Table_ZOS)(u.NodeFirst ?? u.NodeSecond)).TablespaceId.Equals(ts.FullID)).FirstOrDefault();
                        if (node != null)
                        {
                            sb.Append(string.Format("-- RUNSTATS for table {0}.{1} stored in an implicit tablespace can not be generated{2}{2}"
                                , FormatNameSchemaForRunstat(true, node.FullID.Owner), FormatNameSchemaForRunstat(true, node.FullID.Name), Environment.NewLine));
                        }
                    }
                    continue;
                }
                else
                {
                    sb.Append(GenerateHead(quoteName, ts.FullID.Owner, ts.FullID.Name));

                    // The literal contains a tab, which indents each clause under the head line.
                    sb.Append(Environment.NewLine + "	TABLE (ALL)");
                    if (genIndexes)
                    {
                        sb.Append(Environment.NewLine + "	INDEX (ALL)");
                    }
                    sb.Append(runstatsParamString);
                }
            }

            // The null group is left for the standalone RUNSTATS INDEX statement after this loop.
            foreach (var handler in objectsByTablespace.Where(h => h.Key != null))
            {
                // Tablespaces from the first pass are skipped here even when that pass emitted
                // nothing for them.
                if (toRunstat.Exists(ts => ts.FullID.Equals(handler.Key)))
                    continue;

                // This comment starts with a newline, unlike the first-pass variant.
                if (spaceToIgnore.Exists(ts => ts.FullID.Equals(handler.Key)))
                {
                    var node = Pairs.Where(u => (u.NodeFirst ?? u.NodeSecond) is CNS2Table_ZOS
                                                && ((CNS2Table_ZOS)(u.NodeFirst ?? u.NodeSecond)).TablespaceId.Equals(handler.Key)).FirstOrDefault();
                    if (node != null)
                    {
                        sb.Append(string.Format(Environment.NewLine + "-- RUNSTATS for table {0}.{1} stored in an implicit tablespace can not be generated{2}{2}"
                            , FormatNameSchemaForRunstat(true, node.FullID.Owner), FormatNameSchemaForRunstat(true, node.FullID.Name), Environment.NewLine));
                    }
                    continue;
                }
                // Only z/OS table pairs whose selected table lies in an implicit tablespace are
                // checked. If either side's TablespaceId equals the key, a comment replaces the
                // statement.
                bool ignoreTablespace = false;
                foreach (var pair in Pairs)
                {
                    if (!(pair is CNS2PairTable_ZOS)
                        || !((CNS2Table_ZOS)(((CNS2PairTable_ZOS)pair).NodeFirst ?? ((CNS2PairTable_ZOS)pair).NodeSecond)).TablespaceImplicit)
                        continue;
                    var tablePair = pair as CNS2PairTable_ZOS;
                    if (tablePair.NodeFirst != null && tablePair.NodeFirst.TablespaceId != null
                        && tablePair.NodeFirst.TablespaceId.Equals(handler.Key))
                    {
                        sb.Append(string.Format("-- RUNSTATS for implicit tablespace {0}.{1} can not be generated{2}{2}"
                            , FormatNameSchemaForRunstat(true, handler.Key.Owner), FormatNameSchemaForRunstat(true, handler.Key.Name), Environment.NewLine));
                        ignoreTablespace = true;
                        break;
                    }
                    if (tablePair.NodeSecond != null && tablePair.NodeSecond.TablespaceId != null
                        && tablePair.NodeSecond.TablespaceId.Equals(handler.Key))
                    {
                        sb.Append(string.Format("-- RUNSTATS for implicit tablespace {0}.{1} can not be generated{2}{2}"
                            , FormatNameSchemaForRunstat(true, handler.Key.Owner), FormatNameSchemaForRunstat(true, handler.Key.Name), Environment.NewLine));
                        ignoreTablespace = true;
                        break;
                    }
                }
                if (ignoreTablespace)
                    continue;

                // Auxiliary tables and tables in implicit tablespaces are left out. Each remaining
                // table becomes its own newline-tab TABLE (...) clause.
                string[] tables = handler.Where(n => n is CNS2Table && n is CNS2Table_ZOS && (((CNS2Table)n) as CNS2Table).Type != CNS2Table.TypeInd.Auxilary
                    && !((CNS2Table_ZOS)n).TablespaceImplicit).Select(t => Environment.NewLine + "	TABLE (" + CNSTextHelper.QuoteDouble(t.FullID) + ")").ToArray();

                // With index generation off, the empty array suppresses the INDEX clause below.
                string[] indexes = genIndexes ? handler.Where(n => n is CNS2Index).Select(t => CNSTextHelper.QuoteDouble(t.FullID)).ToArray() : new string[0];
                // A key with an empty name cannot form a valid head, so the implicitly stored
                // tables of the group are listed in a comment instead.
                if (string.IsNullOrEmpty(handler.Key.Name))
                {
                    sb.Append("-- RUNSTATS for table(s) "
                        + string.Join(", ", handler.Where(n => n is CNS2Table && ((CNS2Table_ZOS)n).TablespaceImplicit).Select(t => CNSTextHelper.QuoteDouble(t.FullID)).ToArray())
                        + " stored in an implicit tablespace can not be generated" + Environment.NewLine + Environment.NewLine);
                    continue;
                }

                sb.Append(GenerateHead(quoteName, handler.Key.Owner, handler.Key.Name));

                // If no table qualified, the head is followed directly by the INDEX clause or by
                // the parameter text.
                sb.Append(string.Join("", tables));
                if (indexes.Any())
                {
                    sb.Append(Environment.NewLine + "	INDEX (" + string.Join(", ", indexes) + ")");
                }
                sb.Append(runstatsParamString);
            }

            // An ILookup returns an empty sequence for a missing key, so objectsByTablespace[null] is safe when
            // every object has a tablespace.
            if (genIndexes && objectsByTablespace[null].Any(n => n.ItemType == SQLObject.DB2Index))
            {
                // Every object under the null key is listed, tables with a null TablespaceId
                // included, although only the presence of an index triggers the statement.
                sb.Append("RUNSTATS INDEX (" + string.Join(", ", objectsByTablespace[null].Select(n => CNSTextHelper.QuoteDouble(n.FullID)).ToArray()) + ")" + runstatsParamString);
            }

            // This fallback applies only when nothing was written, there is exactly one pair and
            // index statements are off. A single index pair implementing IScriptRunStats then
            // supplies its own script.
            if (sb.Length == 0 && Pairs.Count == 1 && !genIndexes)
            {
                var pair = Pairs[0];
                if (pair is CNS2PairIndex && pair is IScriptRunStats)
                {
                    sb.Append((pair as IScriptRunStats).ScriptRunStats());
                }
            }

            // A generic comment guarantees the returned script is never empty.
            if (sb.Length == 0)
                sb.Append("-- RUNSTATS for table(s) stored in an implicit tablespace can not be generated" + Environment.NewLine + Environment.NewLine);

            return sb.ToString();
        }
    }
}
