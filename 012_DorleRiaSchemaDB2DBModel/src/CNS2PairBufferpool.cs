/*
 * Generates DB2 buffer pool scripts for a compared pair of objects: CREATE BUFFERPOOL text for the
 * UDB variant, an -ALTER BUFFERPOOL command for the ZOS variant, and one ALTER statement per
 * changed attribute when both sides exist. Each script method resets the shared builder with
 * InitBuilder, reads the target (and, for alters, the source) object for the builder's direction,
 * appends text and returns BuiltScript. ScriptAlter hands over to the base implementation when
 * RecreateNeedToAlter reports that the object must be recreated, and otherwise dispatches on the
 * target's runtime type. GetItems lists the pair's parts, and Size maps a buffer pool name to a
 * page size string.
 */
using System;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    ///   Class implements a buffer pool pair object.
    /// </summary>
    public class CNS2PairBufferpool : CNS2TopPair<CNS2Bufferpool, CNS2PairDatabase>
    {
        protected override string ScriptCreate_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // The cast expects a UDB buffer pool for this direction. A null target yields an empty
            // script.
            var cns2Bufferpool = (CNS2Bufferpool_UDB)GetTarget(iSB.Direction);
            if (cns2Bufferpool == null)
                return string.Empty;

            // The version is taken from whichever direction has a source object. If there is none
            // for SchemaDirection, the opposite direction is used. It decides below whether
            // EXTENDED STORAGE is written.
            ICNSVersion sourceServerVersion;
            if (GetSource(iSB.SchemaDirection) != null)
                sourceServerVersion = GetSourceServerVersion(iSB.SchemaDirection);
            else
                sourceServerVersion = GetSourceServerVersion(!iSB.SchemaDirection);

            var quotedStr = Quote(cns2Bufferpool.Name);

            iSB.Append($"CREATE BUFFERPOOL {quotedStr}\r\n");
            // The IMMEDIATE/DEFERRED line is left out entirely when that property is marked hidden
            // for this object.
            if (!cns2Bufferpool.HiddenProperty(PropertyToHideInd.Bufferpool_CreateImmediate))
                iSB.Append($"  {(cns2Bufferpool.CreateImmediate ? "IMMEDIATE" : "DEFERRED")}\r\n");

            // Sorting changes the object's own list in place, so group names come out in ascending
            // order here and in later uses of the list.
            cns2Bufferpool.PartitionGroups.Sort();
            // With no partition groups the pool targets all database partitions. Otherwise each
            // quoted group name goes on its own line, with a comma after every name but the last.
            if (cns2Bufferpool.PartitionGroups.Count == 0)
                iSB.Append($"  ALL DBPARTITIONNUMS\r\n");
            else
            {
                iSB.Append($"  DATABASE PARTITION GROUP\r\n");
                for (var i = 0; i < cns2Bufferpool.PartitionGroups.Count; i++)
                {
                    iSB.Append($"    {Quote(cns2Bufferpool.PartitionGroups[i])}");
                    if (i < cns2Bufferpool.PartitionGroups.Count - 1)
                        iSB.Append(",");
                    iSB.Append("\r\n");
                }
            }

            iSB.Append("  SIZE");
            // NPages of -2 and the Automatic flag both produce SIZE AUTOMATIC. Any other value,
            // such as 1000, is written as SIZE 1000.
            if (cns2Bufferpool.NPages == -2 || cns2Bufferpool.Automatic)
                iSB.Append(" AUTOMATIC");
            else
                iSB.Append(" " + cns2Bufferpool.NPages);
            iSB.Append("\r\n");

            // NUMBLOCKPAGES is always written. BLOCKSIZE follows only when the block page count is
            // positive.
            iSB.Append($"  NUMBLOCKPAGES {cns2Bufferpool.NumBlockPages}\r\n");
            if (cns2Bufferpool.NumBlockPages > 0)
                iSB.Append($"  BLOCKSIZE {cns2Bufferpool.BlockSize}\r\n");

            // Keys[i] and Values[i] pair each partition number with its size. For example, entries
            // {1: 500, 2: 800} become "1 SIZE 500," and "2 SIZE 800" inside the EXCEPT list.
            if (cns2Bufferpool.DBPartitions.Count > 0)
            {
                iSB.Append($"  EXCEPT ON DBPARTITIONNUM (\r\n");
                for (int i = 0; i < cns2Bufferpool.DBPartitions.Count; i++)
                {
                    iSB.Append($"    {cns2Bufferpool.DBPartitions.Keys[i]} SIZE {cns2Bufferpool.DBPartitions.Values[i]}");
                    if (i < cns2Bufferpool.DBPartitions.Count - 1)
                        iSB.Append(",");
                    iSB.Append("\r\n");
                }
                iSB.Append($"    )\r\n");
            }

            // No line break follows PAGESIZE, so the optional EXTENDED STORAGE clause starts its
            // own line and the delimiter ends the statement.
            if (cns2Bufferpool.PageSize > 0)
                iSB.Append($"  PAGESIZE {cns2Bufferpool.PageSize.IntToKbMb(true)}");
            // The EXTENDED STORAGE clause is emitted only when the source server's major version
            // is below 9.
            if (sourceServerVersion.Major < 9)
                iSB.Append($"\r\n  {(cns2Bufferpool.UseExtStorage ? string.Empty : "NOT ")}EXTENDED STORAGE");

            iSB.Append(StatementDelimiter);

            return iSB.BuiltScript;
        }

        protected override string ScriptCreate_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // The ZOS variant writes a command rather than a CREATE. Each threshold is in
            // parentheses, VDWQT takes two values, PGSTEAL maps the flag to LRU or FIFO, and PGFIX
            // maps to YES or NO.
            var cns2Bufferpool = (CNS2Bufferpool_ZOS)GetTarget(iSB.Direction);
            if (cns2Bufferpool == null)
                return string.Empty;

            iSB.Append($"-ALTER BUFFERPOOL ({cns2Bufferpool.NameQuoted})\r\n");
            iSB.Append($"  VPSIZE ({cns2Bufferpool.VPSIZE})\r\n");
            iSB.Append($"  VPSEQT ({cns2Bufferpool.VPSEQT})\r\n");
            iSB.Append($"  VPPSEQT ({cns2Bufferpool.VPPSEQT})\r\n");
            iSB.Append($"  VPXPSEQT ({cns2Bufferpool.VPXPSEQT})\r\n");
            iSB.Append($"  VDWQT ({cns2Bufferpool.VDWQT_1}, {cns2Bufferpool.VDWQT_2})\r\n");
            iSB.Append($"  PGSTEAL ({(cns2Bufferpool.PGSTEAL_LRU ? "LRU" : "FIFO")})\r\n");
            iSB.Append($"  PGFIX ({(cns2Bufferpool.PGFIX ? "YES" : "NO")})\r\n");

            iSB.Append(StatementDelimiter);

            return iSB.BuiltScript;
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            if (GetTarget(iSB.Direction) == null)
                return string.Empty;

            // When the differences require recreation, the base implementation produces the script
            // instead of per-attribute ALTERs.
            if (RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);

            // Any target that is not a UDB buffer pool is sent to the ZOS path.
            if (GetTarget(iSB.Direction) is CNS2Bufferpool_UDB)
                return ScriptAlter_UDB(iSB);
            return ScriptAlter_ZOS(iSB);
        }

        /// <summary>
        /// Compares source b1 with target b2 and appends a separate ALTER statement for each
        /// differing attribute, always naming the pool by the source's quoted name.
        /// </summary>
        private string ScriptAlter_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            var b1 = (CNS2Bufferpool_UDB) GetSource(iSB.Direction);
            var b2 = (CNS2Bufferpool_UDB) GetTarget(iSB.Direction);

            var hasAlter_DBPARTITIONS = false;
            // The checkpoint lets the speculative ALTER header appended next be withdrawn by
            // Rollback when no partition size differs.
            iSB.Checkpoint();
            var createImmediateHidden = b2.HiddenProperty(PropertyToHideInd.Bufferpool_CreateImmediate);
            iSB.Append(
                $"ALTER BUFFERPOOL {b1.NameQuoted}{(createImmediateHidden ? string.Empty : "\r\n")}  {(createImmediateHidden ? string.Empty : (b2.CreateImmediate ? "IMMEDIATE" : "DEFERRED"))}");

            // Only partitions present on both sides with different sizes are altered. Each one
            // after the first starts a new statement with the header repeated, so every ALTER
            // carries one DBPARTITIONNUM clause.
            foreach (int dbp in b2.DBPartitions.Keys)
                if (b1.DBPartitions.ContainsKey(dbp) && b2.DBPartitions[dbp] != b1.DBPartitions[dbp])
                {
                    if (hasAlter_DBPARTITIONS)
                    {
                        iSB.Append(StatementDelimiter);
                        iSB.Append(
                            $"ALTER BUFFERPOOL {b1.NameQuoted}{(createImmediateHidden ? string.Empty : "\r\n")}  {(createImmediateHidden ? string.Empty : (b2.CreateImmediate ? "IMMEDIATE" : "DEFERRED"))}");
                    }

                    iSB.Append($"\r\n  DBPARTITIONNUM {dbp} SIZE {b2.DBPartitions[dbp]}");
                    hasAlter_DBPARTITIONS = true;
                }

            if (hasAlter_DBPARTITIONS)
                iSB.Append(StatementDelimiter);
            if (!hasAlter_DBPARTITIONS)
                iSB.Rollback();

            // Groups present in the target but not in the source are added. Groups found only in
            // the source produce no statement.
            for (var i = 0; i < b2.PartitionGroups.Count; i++)
                if (!b1.PartitionGroups.Contains(b2.PartitionGroups[i]))
                {
                    iSB.Append($"ALTER BUFFERPOOL {b1.NameQuoted}");
                    iSB.Append($"\r\n  ADD DATABASE PARTITION GROUP {b2.PartitionGroups[i]}");
                    iSB.Append(StatementDelimiter);
                }

            // Here the version check uses the source object's connection rather than the pair's
            // version lookup.
            if (b1.Connection.ServerVersion.Major < 9 && b1.UseExtStorage != b2.UseExtStorage)
            {
                iSB.Append($"ALTER BUFFERPOOL {b1.NameQuoted}");
                iSB.Append($"\r\n  {(b2.UseExtStorage ? string.Empty : "NOT ")}EXTENDED STORAGE");
                iSB.Append(StatementDelimiter);
            }

            // When the Automatic flag changes, SIZE switches mode. Turning it off writes the page
            // count only when NPages is greater than 1 or exactly -1.
            if (b1.Automatic != b2.Automatic)
            {
                iSB.Append(
                    $"ALTER BUFFERPOOL {b1.NameQuoted} {(createImmediateHidden || b2.Automatic ? string.Empty : b2.CreateImmediate ? "\r\n  IMMEDIATE" : "\r\n  DEFERRED")}");
                iSB.Append("\r\n  SIZE");
                if (!b2.Automatic)
                {
                    if (b2.NPages > 1 || b2.NPages == -1)
                        iSB.Append(" " + b2.NPages);
                }
                else
                    iSB.Append(" AUTOMATIC");

                iSB.Append(StatementDelimiter);
            }
            else
            {
                // With Automatic unchanged, a size change is scripted only when the page counts
                // differ and the target is not automatic.
                if (b1.NPages != b2.NPages && !b2.Automatic)
                {
                    iSB.Append(
                        $"ALTER BUFFERPOOL {b1.NameQuoted} {(createImmediateHidden || b2.Automatic ? string.Empty : b2.CreateImmediate ? "\r\n  IMMEDIATE" : "\r\n  DEFERRED")}");
                    iSB.Append("\r\n  SIZE");
                    iSB.Append(" " + b2.NPages);

                    iSB.Append(StatementDelimiter);
                }
            }

            if (b1.NumBlockPages != b2.NumBlockPages)
            {
                iSB.Append($"ALTER BUFFERPOOL {b1.NameQuoted}");
                iSB.Append($"\r\n  NUMBLOCKPAGES {b2.NumBlockPages}");
                iSB.Append(StatementDelimiter);
            }

            // A new block size is scripted only when it falls between 2 and 256. For example, 512
            // is skipped.
            if (b1.BlockSize != b2.BlockSize && b2.BlockSize >= 2 && b2.BlockSize <= 256)
            {
                iSB.Append($"ALTER BUFFERPOOL {b1.NameQuoted}");
                iSB.Append($"\r\n  BLOCKSIZE {b2.BlockSize}");
                iSB.Append(StatementDelimiter);
            }

            return iSB.BuiltScript;
        }

        static private string ScriptAlter_ZOS(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            return string.Empty;
        }

        /// <summary>
        ///   Method returns a collection of object's parts.
        /// </summary>
        /// <returns> Items list. </returns>
        public override ICNSItemsList GetItems()
        {
            var result = base.GetItems();

            // Permissions are listed here only when the Show_NonTopObjAttrib setting is off.
            // References in both directions are always added.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.Show_NonTopObjAttrib))
                result.Add(Permissions);

            result.Add(ReferencesTo);
            result.Add(ReferencedBy);

            return result;
        }

        public override SQLObject ItemType => SQLObject.Bufferpool;

        /// <summary>
        /// For real bufferpools returns related size value ("4K"/"8K"/"16K"/"32K").
        /// </summary>
        public static string Size(string bufferPool)
        {
            // Checks run in order: a name without "K" maps to "4K". Otherwise the first of "8K",
            // "16K" or "32K" found wins. A name such as "BP4K" matches none of them and throws
            // NotSupportedException.
            if (!bufferPool.Contains("K"))
                return "4K";
            if (bufferPool.Contains("8K"))
                return "8K";
            if (bufferPool.Contains("16K"))
                return "16K";
            if (bufferPool.Contains("32K"))
                return "32K";

            throw new NotSupportedException("Incorrectly declared bufferpool.");
        }
    }
}
