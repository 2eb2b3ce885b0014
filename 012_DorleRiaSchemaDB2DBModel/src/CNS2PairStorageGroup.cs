/*
 * Generates DB2 storage group DDL for two server families. CNS2PairStorageGroup_LUW diffs storage
 * path sets into DROP and ADD clauses, writes numeric settings with a forced decimal point, and
 * queries the source connection for tablespaces to rebalance after the paths change.
 * CNS2PairStorageGroup handles the z/OS form: it diffs VOLUMES lists, adds SMS class clauses only
 * for server major version 9 or later, and appends permission scripts. Both use a checkpoint or a
 * length snapshot so that an ALTER with no clauses is not emitted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Q = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Diffs and creates LUW storage groups, whose storage paths, OVERHEAD, DEVICE READ RATE, DATA
    /// TAG and default flag are compared between the source and target nodes.
    /// </summary>
    public class CNS2PairStorageGroup_LUW : CNS2TopPair<CNS2StorageGroup_LUW, CNSPair>
    {
        private enum BlockInd { Header, StoragePaths, Overhead, DeviceReadRate, DataTag, DefaultFlag, rnScriptEnd, Comment }

        /// <summary>
        /// A freshly constructed NumberFormatInfo is culture-independent, so Overhead and
        /// DeviceReadRate format with "." whatever the thread culture is.
        /// </summary>
        static readonly NumberFormatInfo fi = new NumberFormatInfo();
        static CNS2PairStorageGroup_LUW()
        {
            fi.CurrencyDecimalSeparator = ".";
        }

        public override string ScriptAlter(Q.IScriptBuilder iSB)
        {
            var changed = false;
            CNS2StorageGroup_LUW iSource = GetSource(iSB.Direction);
            CNS2StorageGroup_LUW iTarget = GetTarget(iSB.Direction);

            var sb = new StringBuilder(); sb.AppendFormat("ALTER STOGROUP {0}", Quote(iSource.Name));
            var b = sb.Length;

            // Copies are sorted and trimmed so the nodes' own path lists stay untouched.
            var sourcePaths = new List<string>(iSource.StoragePaths); sourcePaths.Sort();
            var targetPaths = new List<string>(iTarget.StoragePaths); targetPaths.Sort();

            //clear matching ones and list what needs to be added and removed
            for (int si = 0; si < sourcePaths.Count; si++)
            {
                for (int ti = 0; ti < targetPaths.Count; ti++)
                {
                    if (sourcePaths[si] == targetPaths[ti])
                    {
                        // Each match removes one occurrence from both lists, and si-- re-examines
                        // the entry that shifted into this index; for example, source [a,b] and
                        // target [b,c] leave [a] to drop and [c] to add.
                        sourcePaths.RemoveAt(si--);
                        targetPaths.RemoveAt(ti);
                        break;
                    }
                }
            }

            var listToAdd = targetPaths;
            var listToRemove = sourcePaths;

            //removed, those in sources that dont appear in target (each on its own line)
            for (int i = 0; i < listToRemove.Count; i++)
            {
                // The first path starts the DROP clause, later ones go on continuation lines, and
                // a comma follows every path except the last; for example, two paths give "DROP
                // 'a'," and then "'b'".
                sb.AppendFormat((i == 0 ? "\r\n  DROP" : "\r\n      ") + " '{0}'" + (i == listToRemove.Count - 1 ? string.Empty : ","), listToRemove[i]);
                // Only path changes set this flag, so only they trigger the tablespace rebalance
                // below.
                changed = true;
            }

            //added, those in target that dont appear in source (each on its own line)
            for (int i = 0; i < listToAdd.Count; i++)
            {
                sb.AppendFormat((i == 0 ? "\r\n  ADD" : "\r\n     ") + " '{0}'" + (i == listToAdd.Count - 1 ? string.Empty : ","), listToAdd[i]);
                changed = true;
            }

            if (iSource.Overhead != iTarget.Overhead) { sb.AppendFormat("\r\n  OVERHEAD {0}", AddSeparatorIfNeeded(iTarget.Overhead.ToString(fi))); }
            if (iSource.DeviceReadRate != iTarget.DeviceReadRate) { sb.AppendFormat("\r\n  DEVICE READ RATE {0}", AddSeparatorIfNeeded(iTarget.DeviceReadRate.ToString(fi))); }
            // A DataTag of zero or less is scripted as NONE.
            if (iSource.DataTag != iTarget.DataTag) { sb.AppendFormat("\r\n  DATA TAG {0}", iTarget.DataTag > 0 ? iTarget.DataTag.ToString() : "NONE"); }
            // Only a switch to default is scripted; losing the default flag emits nothing.
            if (iSource.Default != iTarget.Default && iTarget.Default) { sb.Append("\r\n  SET AS DEFAULT"); }
            if (sb.Length > b) { iSB.Append(sb.ToString()); iSB.Append(StatementDelimiter); }

            if (iSource.Comments != iTarget.Comments) { iSB.Append(PrintComment(iSB)); }

            if (changed)
            {
                // Tablespaces in the target-named group are read through the source node's
                // connection, and each one is rebalanced after a COMMIT; if no rows come back,
                // nothing is added.
                var sql = "\r\nselect tbspace\r\nfrom syscat.tablespaces\r\nwhere sgname = @sgname;\r\n";
                var sparam = new SortedList { { "@sgname", iTarget.Name } };
                var reader = iSource.Connection.ExecuteReader(ref sql, sparam);
                if (reader.Read())
                {
                    iSB.Append(string.Format("COMMIT{0}", StatementDelimiter));
                    do
                    {
                        iSB.Append(string.Format("  ALTER TABLESPACE {0} REBALANCE{1}", reader[0].ToString(), StatementDelimiter));
                    } while (reader.Read());
                }
                reader.Close();
                reader.Dispose();
            }

            return iSB.BuiltScript;
        }


        public override string ScriptCreate(Q.IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2StorageGroup_LUW iTarget = GetTarget(iSB.Direction);
            if (iTarget == null) { return string.Empty; }

            iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE STOGROUP {0}", Quote(iTarget.Name));

            var sb = new StringBuilder();
            // Paths after the first go on their own indented lines, with ", " after every path
            // except the last.
            for (int i = 0; i < iTarget.StoragePaths.Count; i++)
                sb.AppendFormat((i == 0 ? "\r\n  ON" : "\r\n    ") + " '{0}'" + (i == iTarget.StoragePaths.Count - 1 ? string.Empty : ", "), iTarget.StoragePaths[i]);

            iSB.AppendFormat(BlockInd.StoragePaths.ToString(), sb.ToString());

            if (iTarget.Overhead > 0)
                iSB.AppendFormat(BlockInd.Overhead.ToString(), "\r\n  OVERHEAD {0}", AddSeparatorIfNeeded(iTarget.Overhead.ToString(fi)));

            if (iTarget.DeviceReadRate > 0)
                iSB.AppendFormat(BlockInd.DeviceReadRate.ToString(), "\r\n  DEVICE READ RATE {0}", AddSeparatorIfNeeded(iTarget.DeviceReadRate.ToString(fi)));

            if (iTarget.DataTag > 0)
                iSB.AppendFormat(BlockInd.DataTag.ToString(), "\r\n  DATA TAG {0}", iTarget.DataTag.ToString());

            if (iTarget.Default)
                iSB.Append(BlockInd.DefaultFlag.ToString(), "\r\n  SET AS DEFAULT");

            iSB.Append(BlockInd.rnScriptEnd.ToString(), StatementDelimiter);
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Checks if decimal point is included in this value: if yes returns it as is, otherwise appends a decimal point.
        /// DB2 needs this info otherwise it fails(eg. 5.2E,0 does not work)
        /// </summary>
        /// <returns>string</returns>
        private string AddSeparatorIfNeeded(string input)
        {
            // An exponent marker counts as already valid, so "5" becomes "5." while "5.2" and
            // "1E+20" pass through unchanged.
            if (input.Contains(".") || input.Contains("E") || input.Contains("e"))
                return input;
            else
                return input + ".";
        }

        public override Q.SQLObject ItemType => Q.SQLObject.StorageGroup;
    }

    public class CNS2PairStorageGroup : CNS2TopPair
    {
        /// <summary>
        /// Block names used as keys when appending to the script builder.
        /// </summary>
        private enum BlockInd { SetSQLID, SetSchema, ResetSQLID, ResetSchema, Header, Catalog, DataClass, MgmtClass, StorageClass, Volumes }

        protected override string ScriptCreate_ZOS(Q.IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2StorageGroup_ZOS iTarget = (CNS2StorageGroup_ZOS)GetTarget(iSB.Direction);
            if (iTarget == null) { return string.Empty; }

            // The server version comes from the source side when a source node exists, and
            // otherwise from the opposite schema direction.
            var iServerVersion = (GetSource(iSB.SchemaDirection)!=null) ? GetSourceServerVersion(iSB.SchemaDirection) : GetSourceServerVersion(!iSB.SchemaDirection);
            Q.NodeId iid = iTarget.FullID;
            // A storage group named SYSDEFLT is never created in CompareAndGenerate or
            // Synchronization mode; the builder is rolled back and an empty script is returned.
            if (iid.Name == "SYSDEFLT")
                if (RootManager.ManageMode == Q.ManageModeInd.CompareAndGenerate || RootManager.ManageMode == Q.ManageModeInd.Synchronization)
                {
                    iSB.Rollback();
                    return string.Empty;
                }

            var name = Quote(iid.Name);

            iSB.AppendFormat(BlockInd.Header.ToString(), "CREATE STOGROUP {0}", name);
            // Sorting gives the VOLUMES list a stable alphabetical order in the script.
            iTarget.Volumes.Sort();
            iSB.Append(BlockInd.Volumes.ToString(), "\r\n  VOLUMES ( " + PrintList(iTarget.Volumes, 4, "'") + " )");
            iSB.Append(BlockInd.Catalog.ToString(), "\r\n  VCAT " + iTarget.VCatalog);
            // DATACLAS, MGMTCLAS and STORCLAS are written only for major version 9 or later, and
            // only when they are non-empty.
            if (iServerVersion.Major >= 9)
            {
                if (!string.IsNullOrEmpty(iTarget.DataClas))
                    iSB.Append(BlockInd.DataClass.ToString(), "\r\n  DATACLAS " + iTarget.DataClas);
                if (!string.IsNullOrEmpty(iTarget.MgmtClas))
                    iSB.Append(BlockInd.MgmtClass.ToString(), "\r\n  MGMTCLAS " + iTarget.MgmtClas);
                if (!string.IsNullOrEmpty(iTarget.StorageClas))
                    iSB.Append(BlockInd.StorageClass.ToString(), "\r\n  STORCLAS " + iTarget.StorageClas);
            }
            iSB.Append(StatementDelimiter);
            // Permission scripts are skipped in ForColumns generation mode.
            if (iSB.GenerationMode != Q.ScriptGenerationMode.ForColumns)
                ScriptPermissions(iSB, true, false);

            return iSB.BuiltScript;
        }

        public override string ScriptAlter(Q.IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            var iTarget = GetTarget(iSB.Direction);
            if (iTarget == null) { return String.Empty; }

            // When the pair needs to be recreated, the base ScriptAlter produces the script
            // instead of the ALTER built here.
            if (this.RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);
            if (NodeFirst == null || NodeSecond == null) { return string.Empty; }

            CNS2StorageGroup_ZOS iSource = (CNS2StorageGroup_ZOS)GetSource(iSB.Direction);
            CNS2StorageGroup_ZOS iTargetAlter = (CNS2StorageGroup_ZOS)GetTarget(iSB.Direction);

            // brk records whether any clause was added after the header; without one, the header
            // and delimiter are rolled back to cpoint.
            var cpoint = iSB.Checkpoint();
            bool brk = false;

            iSB.Append(String.Format("ALTER STOGROUP {0}", iSource.ScriptFullName()));

            iTargetAlter.Volumes.Sort();
            iSource.Volumes.Sort();

            List<string> toDel = new List<string>();
            List<string> toAdd = new List<string>();
            toDel.AddRange(iSource.Volumes);

            // toDel starts as all source volumes, and each target volume found there removes one
            // occurrence, while volumes not found go to toAdd; source [V1,V2] and target [V2,V3]
            // give ADD V3 and REMOVE V1. Because the loop runs backwards, toAdd is in descending
            // order.
            for (int i = iTargetAlter.Volumes.Count - 1; i >= 0; i--)
            {
                if (!toDel.Contains(iTargetAlter.Volumes[i]))
                    toAdd.Add(iTargetAlter.Volumes[i]);
                else
                    toDel.Remove(iTargetAlter.Volumes[i]);
            }
            if (toAdd.Count > 0)
            {
                iSB.Append("\r\n  ADD VOLUMES ( " + PrintList(toAdd, 4, "'") + " )");
                brk = true;
            }
            if (toDel.Count > 0)
            {
                iSB.Append("\r\n  REMOVE VOLUMES ( " + PrintList(toDel, 4, "'") + " )");
                brk = true;
            }

            if (GetSourceServerVersion(iSB.SchemaDirection).Major >= 9)
            {
                // A class that is cleared on the target emits nothing; only a non-empty, differing
                // value is scripted.
                if (!String.IsNullOrEmpty(iTargetAlter.DataClas) && iSource.DataClas != iTargetAlter.DataClas)
                {
                    iSB.Append("\r\n  DATACLAS " + iTargetAlter.DataClas);
                    brk = true;
                }
                if (!String.IsNullOrEmpty(iTargetAlter.MgmtClas) && iSource.MgmtClas != iTargetAlter.MgmtClas)
                {
                    iSB.Append("\r\n  MGMTCLAS " + iTargetAlter.MgmtClas);
                    brk = true;
                }
                if (!String.IsNullOrEmpty(iTargetAlter.StorageClas) && iSource.StorageClas != iTargetAlter.StorageClas)
                {
                    iSB.Append("\r\n  STORCLAS " + iTargetAlter.StorageClas);
                    brk = true;
                }
            }

            iSB.Append(StatementDelimiter);
            if (!brk)
            {
                iSB.Checkpoint();
                iSB.Rollback(cpoint);
            }
            // Permission changes are scripted even when the ALTER itself was discarded.
            ScriptPermissions(iSB, true, true);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Empty lists give an empty string, and one item stays inline; for more items, each one
        /// goes on its own line with nIndentation spaces, so ['A','B'] with 4 gives "\r\n
        /// 'A',\r\n    'B'".
        /// </summary>
        private static string PrintList(IList iList, int nIndentation, string sQuote)
        {
            if (iList.Count == 0) { return string.Empty; }
            if (iList.Count == 1) { return Quote(iList[0], sQuote); }

            var sb = new StringBuilder(); var sbFormat = new string(' ', nIndentation);
            for (int i = 0; i < iList.Count; i++)
            {
                sb.Append("\r\n"); sb.Append(sbFormat); sb.Append(Quote(iList[i], sQuote)); if (i < iList.Count - 1) { sb.Append(","); }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Embedded quote characters are doubled, so O'K becomes 'O''K'. A null value gives an
        /// empty string, and a null quote returns the raw text.
        /// </summary>
        private static string Quote(object oTarget, string sQuote)
        {
            if (oTarget == null) { return string.Empty; } if (sQuote == null) { return oTarget.ToString(); }
            return sQuote + oTarget.ToString().Replace(sQuote, sQuote + sQuote) + sQuote;
        }

        public override Q.ICNSItemsList GetItems()
        {
            var iList = base.GetItems();
            // Permissions appear as a child item only when the IncludePermissions setting is off,
            // while ReferencedBy is always added.
            if (!RootManager.PLSettings.GetBoolean(Q.PlOptionIdx.IncludePermissions))
                iList.Add(Permissions);
            iList.Add(ReferencedBy);
            return iList;
        }

        public override Q.SQLObject ItemType { get { return Q.SQLObject.StorageGroup; } }
    }
}
