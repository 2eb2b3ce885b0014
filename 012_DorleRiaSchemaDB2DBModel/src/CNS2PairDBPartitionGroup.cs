/*
 * Produces DB2 CREATE and ALTER DATABASE PARTITION GROUP statements for a compared pair of
 * partition-group nodes, and lists the child items the pair exposes. ScriptCreate renders the
 * target node's partition list. ScriptAlter either hands over to the base class when
 * RecreateNeedToAlter is true, or compares the source and target partition lists to build ADD and
 * DROP clauses. Each script method resets the shared IScriptBuilder with InitBuilder, appends to
 * it, and returns its BuiltScript.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairDBPartitionGroup : CNS2TopPair<CNS2DBPartitionGroup_UDB, CNS2PairDatabase>
    {
        #region Script creation

        /// <summary>
        /// Only the target node is rendered, and a null target for the builder's direction yields
        /// an empty string. Comment statements from PrintComment follow the delimited CREATE.
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            CNS2DBPartitionGroup_UDB obj = GetTarget(iSB.Direction);
            if (obj == null)
            {
                return String.Empty;
            }

            // CREATE DATABASE PARTITION GROUP group-name ON   ALL DBPARTITIONNUMS
            // CREATE DATABASE PARTITION GROUP "COMPARE.GROUP.7" ON DBPARTITIONNUMS (0) 
            string sName = Quote(obj.FullID.Name);
            iSB.Append(String.Format("CREATE DATABASE PARTITION GROUP {0}\r\n", sName));
            // A null or empty partition list means the group spans every partition, so no number
            // list is written.
            if (obj.Partitions == null || obj.Partitions.Count == 0)
            {
                iSB.Append("ON ALL DBPARTITIONNUMS");
            }
            else
            {
                // One partition stays inline, so [0] gives "ON DBPARTITIONNUMS ( 0 )". With
                // several partitions each number goes on its own indented line, so [0, 1] gives
                // "(\r\n    0,\r\n    1 )".
                iSB.Append("ON DBPARTITIONNUMS (" + (obj.Partitions.Count > 1 ? "\r\n    " : " "));
                for (int i = 0; i < obj.Partitions.Count; i++)
                {
                    iSB.Append(String.Format("{0}", obj.Partitions[i]));
                    if (i < obj.Partitions.Count - 1)
                    {
                        iSB.Append(",\r\n    ");
                    }
                }
                iSB.Append(" )");
            }

            iSB.Append(StatementDelimiter);

            // some remarks
            iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// The RecreateNeedToAlter check runs before InitBuilder and before the null-node check, so
        /// the base implementation receives the builder as it was passed in.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            if (RecreateNeedToAlter(iSB.Direction))
            {
                return base.ScriptAlter(iSB);
            }
            iSB.InitBuilder();

            if (NodeFirst == null || NodeSecond == null)
            {
                return String.Empty;
            }

            // ALTER DATABASE PARTITION GROUP group-name 
            // { ADD | DROP } DBPARTITIONNUM ( db-partition-number1 [ , ... ] )

            CNS2DBPartitionGroup_UDB nFirst = GetSource(iSB.Direction);
            CNS2DBPartitionGroup_UDB nSecond = GetTarget(iSB.Direction);

            System.Text.StringBuilder sParts = new System.Text.StringBuilder();

            // drop first, add second
            List<CNS2DBPartitionGroup_UDB.DBPartitionNum> dropParts = new List<CNS2DBPartitionGroup_UDB.DBPartitionNum>(nFirst.Partitions);
            // dropParts starts as a copy of the source partitions. Each target partition found in
            // it is removed, and each one not found goes to addParts, so dropParts ends up holding
            // only source-only numbers. For example, source {0, 1, 2} and target {1, 3} give
            // addParts {3} and dropParts {0, 2}.
            List<CNS2DBPartitionGroup_UDB.DBPartitionNum> addParts = new List<CNS2DBPartitionGroup_UDB.DBPartitionNum>();

            // identify parts to drop and parts to add
            for (int i = 0; i < nSecond.Partitions.Count; i++)
            {
                // IndexOf uses the equality defined for DBPartitionNum, and RemoveAt consumes only
                // one match. So if a number appears twice in the target but once in the source,
                // its second occurrence lands in addParts.
                int ix = dropParts.IndexOf(nSecond.Partitions[i]);
                // If second's partition wasn't found in first, add it
                if (ix < 0)
                {
                    addParts.Add(nSecond.Partitions[i]);
                    continue;
                }
                // Remove this partition from the 'DROP' list
                dropParts.RemoveAt(ix);
            }

            // parts are added clauses
            if (0 < addParts.Count)
            {
                for (int a = 0; a < addParts.Count; a++)
                {
                    CNS2DBPartitionGroup_UDB.DBPartitionNum dbPartNum = addParts[a];
                    sParts.AppendFormat("\r\n  ADD DBPARTITIONNUM ({0})", dbPartNum);
                    // A negative LikePartitionNum means no LIKE clause. For example, partition 3
                    // with LikePartitionNum 0 becomes "ADD DBPARTITIONNUM (3) LIKE DBPARTITIONNUM
                    // 0".
                    if (dbPartNum.LikePartitionNum >= 0)
                    {
                        sParts.AppendFormat(" LIKE DBPARTITIONNUM {0}", dbPartNum.LikePartitionNum);
                    }
                    if (dbPartNum.WithoutSpaces)
                    {
                        sParts.Append(" WITHOUT TABLESPACES");
                    }
                }
            }
            // parts are dropped clauses 
            if (0 < dropParts.Count)
            {
                for (int d = 0; d < dropParts.Count; d++)
                {
                    // All ADD clauses come before all DROP clauses inside the single ALTER
                    // statement.
                    sParts.AppendFormat("\r\n  DROP DBPARTITIONNUM ({0})", dropParts[d]);
                }
            }

            // if any change is found, print it
            if (0 < sParts.Length)
            {
                // The ALTER uses the source node's quoted name. When no clause was collected, only
                // comment statements can appear in the script.
                iSB.AppendFormat(null, "ALTER DATABASE PARTITION GROUP {0}", nFirst.NameQuoted);
                iSB.Append(sParts.ToString());
                iSB.Append(StatementDelimiter);
            }

            // some remarks
            if (NodeFirst.Comments != NodeSecond.Comments)
            {
                // Comment statements are written only when the two nodes' Comments differ, whether
                // or not an ALTER was written.
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }

        #endregion Script creation

        #region Metadata support

        /// <summary>
        /// Permissions are listed only while the SkipPermissions option is off. ReferencesTo and
        /// ReferencedBy are always appended after the base items.
        /// </summary>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList ils = base.GetItems();
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.SkipPermissions))
            {
                ils.Add(this.Permissions);
            }
            ils.Add(this.ReferencesTo);
            ils.Add(this.ReferencedBy);

            return ils;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.DBPartitionGroup; }
        }

        #endregion Metadata support

    }
}
