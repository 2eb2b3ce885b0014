/*
 * Abstract index model shared by the UDB and CNS2Index_ZOS subclasses. It holds the index type,
 * the table id, clustering and compression flags, key columns and included columns, all
 * serializable through DataContract. Change detection runs in layers: after the base check,
 * NeedAlterTo compares type, table, clustering and the key column sequence, and NeedRecreateTo
 * adds the WithoutOverlaps flag on version 10 servers. CanOmitCreate branches on DBType to decide
 * whether creating the index can be left out. GetDifferences builds a DifferenceTree of key
 * columns, included columns and subclass partitions, pairing columns by name through
 * CollectRenamedColumnPairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// KnownType registers IndexedColumn with the DataContract serializer, since it appears only
    /// inside the column lists.
    /// </summary>
    [DataContractAttribute, KnownType(typeof (IndexedColumn))]
    public abstract class CNS2Index : CNS2NodeSubSchema, IModelDifferences
    {
        [DataMember] TypeInd m_IndType;
        /// <summary>
        /// Raw table id; Table returns it through GetMapped, while RealTable, CopyTo and
        /// CheckProperties use it unmapped.
        /// </summary>
        [DataMember] NodeId m_Table;
        [DataMember] SchemaReferenceType m_ReferenceType;
        [DataMember] bool m_bCompress;
        [DataMember] protected bool m_bClustering;
        /// <summary>
        /// Key columns in index order; NeedAlterTo compares them position by position, so order is
        /// significant.
        /// </summary>
        [DataMember] List<IndexedColumn> m_lIndexedColumns = new List<IndexedColumn>();
        /// <summary>
        /// Included columns; stays null until IncludedColumns is first read, and CopyTo carries a
        /// null list over as null.
        /// </summary>
        [DataMember] List<IndexedColumn> _includedColumn;

        protected CNS2Index()
        {
        }

        #region ICNSNode Members

        /// <summary>
        /// Base differences are checked first; the cast then requires newState to be a CNS2Index,
        /// and any other type throws InvalidCastException.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState)) return true;

            return NeedAlterTo((CNS2Index) newState);
        }


        /// <summary>
        /// PRIMARY and UNIQUE are treated as interchangeable, so switching between them alone needs
        /// no alter, while UNIQUE to UNIQUE_WHERE_NOT_NULL does. Included columns, compression and
        /// WithoutOverlaps are not compared here.
        /// </summary>
        bool NeedAlterTo(CNS2Index oTarget)
        {
            // Types must match
            if (Type != oTarget.Type
                && !(Type == TypeInd.PRIMARY && oTarget.Type == TypeInd.UNIQUE)
                && !(Type == TypeInd.UNIQUE && oTarget.Type == TypeInd.PRIMARY))
                return true;
            // The tables must match
            if (!Table.Equals(oTarget.Table)
                || (Clustering != oTarget.Clustering))
                return true;
            // Clustering state must match
            if (Clustering != oTarget.Clustering)
                return true;

            // SequenceEqual applies IndexedColumn.Equals per position, so [A,B] against [B,A]
            // counts as a change even though the columns are identical.
            if (!IndexedColumns.SequenceEqual(oTarget.IndexedColumns))
                return true;

            return false;
        }

        #endregion

        /// <summary>
        /// After the base check, WithoutOverlaps forces a recreate only when both connections
        /// report a major version of 10 or more; e.g. a version 9 source against a version 11
        /// target ignores the flag. The cast throws for non-index targets.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            var other = (CNS2Index) newState;
            //both objects are db2 v10 or later and the without overlaps setting differs
            if (Connection.ServerVersion.Major >= 10 && other.Connection.ServerVersion.Major >= 10 &&
                WithoutOverlaps != other.WithoutOverlaps) return true;
           

            return false;
        }

        /// <summary>
        /// Returns false at this level; it is virtual so subclasses can supply their own rule.
        /// </summary>
        public virtual bool NeedReorgTo(CNS2Index target)
        {
            return false;
        }

        /// <summary>
        /// SchemaCompare and IndexInfo nodes are never based on an index; any other node type falls
        /// back to the base rule.
        /// </summary>
        public override bool IsBaseFor(ICNSNode node)
        {
            if (node.ItemType == SQLObject.SchemaCompare || node.ItemType == SQLObject.IndexInfo)
                return false;
            return base.IsBaseFor(node);
        }
        
        /// <summary>
        /// Passes the stored id through GetMapped, so comparisons and GetTableId see the mapped
        /// table rather than the raw one that RealTable returns.
        /// </summary>
        [PropertyCompare]
        public NodeId Table
        {
            get { return GetMapped(m_Table, null); }
            set { m_Table = value; }
        }

        [PropertyCompare]
        public NodeId RealTable
        {
            get { return m_Table; }
        }

        public NodeId GetTableId()
        {
            return Table;
        }

        public abstract NodeId TablespaceId { get; }
        
        [PropertyCompare]
        public TypeInd Type
        {
            get { return m_IndType; }
            set { m_IndType = value; }
        }
        [PropertyCompare]
        public bool Clustering
        {
            get { return m_bClustering; }
            set { m_bClustering = value; }
        }

        [PropertyCompare]
        public bool Compress
        {
            get { return m_bCompress; }
            set { m_bCompress = value; }
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers can change the key columns
        /// directly.
        /// </summary>
        public List<IndexedColumn> IndexedColumns
        {
            get { return m_lIndexedColumns; }
        }

        /// <summary>
        /// Creates the backing List on first read, so this never returns null; GetDifferences
        /// relies on it being a List when it casts the result.
        /// </summary>
        public IList<IndexedColumn> IncludedColumns
        {
            get { return _includedColumn ?? (_includedColumn = new List<IndexedColumn>()); }
        }

        /// <summary>
        /// Serialized directly; among the members here only NeedRecreateTo and CopyTo use it.
        /// </summary>
        [DataMember]
        public bool WithoutOverlaps { get; set; }

        [PropertyCompare]
        public abstract bool Enforcing { get; set; }

        public override SQLObject ItemType
        {
            get { return SQLObject.Index; }
        }

        public override DBInd DBType
        {
            get { return DBInd.GENERIC; }
        }

        /// <summary>
        /// Default yields an empty string; Asc, Desc, Random and any undeclared value reaching the
        /// fallback all return their upper-cased ToString text, e.g. Desc gives DESC.
        /// </summary>
        internal static string OrderIndToString(OrderInd order)
        {
            switch (order)
            {
                case OrderInd.Default:
                    return string.Empty;
                case OrderInd.Asc:
                case OrderInd.Desc:
                case OrderInd.Random:
                    return order.ToString().ToUpperInvariant();
            }
            return order.ToString().ToUpperInvariant();
        }

        #region Methods

        /// <summary>
        /// Indexed columns are cloned one by one, but the included column list is copied shallowly,
        /// so both indexes share those column objects.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2Index oNodeTarget = iNodeTarget as CNS2Index;
            if (oNodeTarget == null)
                throw new ArgumentException(@"Wrong type.", "iNodeTarget");
            oNodeTarget.m_IndType = m_IndType;
            // The raw id is copied, so the target applies its own mapping when Table is read.
            oNodeTarget.m_Table = m_Table;
            oNodeTarget.m_bClustering = m_bClustering;
            oNodeTarget.m_bCompress = m_bCompress;
            oNodeTarget.m_ReferenceType = m_ReferenceType;
            // A new list of clones, so later edits to either index's key columns do not reach the
            // other.
            oNodeTarget.m_lIndexedColumns = new List<IndexedColumn>();
            foreach (IndexedColumn col in m_lIndexedColumns)
            {
                oNodeTarget.m_lIndexedColumns.Add(col.Clone());
            }

            // A null list stays null, and the target then creates its own list lazily.
            oNodeTarget._includedColumn = _includedColumn != null ? new List<IndexedColumn>(_includedColumn) : null;
            oNodeTarget.WithoutOverlaps = WithoutOverlaps;
        }



        /// <summary>
        /// Pairs a column of this index (NewState) with the same-named column of the compared index
        /// (OriginalState); either side is null when the column exists on one side only. The order
        /// fields stay 0 unless the four-argument constructor is used.
        /// </summary>
        private class Columnpairs
        {
            public Columnpairs(IndexedColumn newState, IndexedColumn original)
            {
                OriginalState = original;
                NewState = newState;
            }

            public Columnpairs(IndexedColumn newState, IndexedColumn original, int orderNew, int orderOriginal)
            {
                OriginalState = original;
                NewState = newState;
                OrderNew = orderNew;
                OrderOriginal = orderOriginal;
            }

            public IndexedColumn OriginalState { get; set; }

            public IndexedColumn NewState { get; set; }

            public int OrderOriginal { get; set; }

            public int OrderNew { get; set; }
        }

        /// <summary>
        /// Equality and hashing both use name, order and key-expression flag together, which
        /// NeedAlterTo's SequenceEqual relies on.
        /// </summary>
        [DataContract, SimplyComparable]
        public class IndexedColumn : IEquatable<IndexedColumn>
        {
            public IndexedColumn(string sName, OrderInd eOrder)
            {
                Name = sName;
                Order = eOrder;
            }

            [DataMember, PropertyCompare]
            public string Name { get; set; }

            [DataMember, PropertyCompare]
            public OrderInd Order { get; set; }

            [DataMember, PropertyCompare]
            public bool IsKeyExpression { get; set; }

            #region Methods

            /// <summary>
            /// Unlike Equals(object), throws ArgumentException for null or non-IndexedColumn input
            /// instead of returning false.
            /// </summary>
            public bool IsEquals(object oTarget)
            {
                IndexedColumn oIndexedColumn = oTarget as IndexedColumn;
                if (oIndexedColumn == null)
                    throw new ArgumentException(@"Wrong type.", "oTarget");

                return Equals(oIndexedColumn);
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                // Exact runtime type check, so an instance of a derived type never equals a plain
                // IndexedColumn.
                if (obj.GetType() != GetType()) return false;
                return Equals((IndexedColumn) obj);
            }

            public bool Equals(IndexedColumn other)
            {
                if (ReferenceEquals(null, other)) return false;
                if (ReferenceEquals(this, other)) return true;
                // string.Equals is ordinal and case-sensitive, so names ID and id differ; two null
                // names are equal.
                return string.Equals(Name, other.Name) && Order == other.Order && IsKeyExpression.Equals(other.IsKeyExpression);
            }

            /// <summary>
            /// Mixes the same three fields as Equals with the multiply-by-397 and XOR pattern, with
            /// a null name contributing 0; unchecked lets the multiplication wrap instead of
            /// throwing in a checked build.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    var hashCode = (Name != null ? Name.GetHashCode() : 0);
                    hashCode = (hashCode*397) ^ ((int) Order);
                    hashCode = (hashCode*397) ^ IsKeyExpression.GetHashCode();
                    return hashCode;
                }
            }

            /// <summary>
            /// Copies all three compared fields, so the clone equals its source but is a separate
            /// instance.
            /// </summary>
            public IndexedColumn Clone()
            {
                return new IndexedColumn(Name, Order)
                {
                    IsKeyExpression = IsKeyExpression
                };
            }

            #endregion
        }

        /// <summary>
        /// NONUNIQUE and Regular share Default's value and Unique shares UNIQUE's, so e.g.
        /// TypeInd.Regular == TypeInd.NONUNIQUE is true and the aliases cannot be told apart at run
        /// time.
        /// </summary>
        public enum TypeInd
        {
            Default,
            PRIMARY,
            UNIQUE,
            UNIQUE_WHERE_NOT_NULL,
            NONUNIQUE = Default,
            Regular = Default,
            Unique = UNIQUE,
        }

        public enum OrderInd
        {
            Default,
            Asc,
            Desc,
            Random,
        }

        /// <summary>
        /// Appends to the key list, or to the included list when isIncluded is true; duplicate
        /// names are not rejected, and the new column is returned so the caller can change it
        /// further.
        /// </summary>
        public IndexedColumn AddColumn(string columnName, OrderInd eOrder = OrderInd.Default, bool isKeyExpression = false, bool isIncluded = false)
        {
            IndexedColumn newColumn = new IndexedColumn(columnName, eOrder) {IsKeyExpression = isKeyExpression};
            if (!isIncluded)
                IndexedColumns.Add(newColumn); 
            else
                IncludedColumns.Add(newColumn);

            return newColumn;
        }

        /// <summary>
        /// Only UNIQUE, UNIQUE_WHERE_NOT_NULL and PRIMARY indexes accept included columns, so Type
        /// must be set first; calling AddColumn with isIncluded set skips this check.
        /// </summary>
        public void AddIncludedColumn(string columnName)
        {
            if (Type != TypeInd.UNIQUE && Type != TypeInd.UNIQUE_WHERE_NOT_NULL && Type != TypeInd.PRIMARY)
                throw new InvalidOperationException("Cannot add include column to non-unique index.");

            AddColumn(columnName, OrderInd.Default, false, true);
        }

        /// <summary>
        /// Removes only the first key column whose name matches exactly; included columns are not
        /// searched, and a missing name throws ArgumentException.
        /// </summary>
        public virtual void RemoveColumn(string sColName)
        {
            int removeIdx = -1;
            for (int i = 0; i < m_lIndexedColumns.Count; i++)
            {
                if (m_lIndexedColumns[i].Name == sColName)
                {
                    removeIdx = i;
                    break;
                }
            }
            if (removeIdx < 0)
            {
                var msg = @"Index does not contain column named " + Quote(sColName);
                throw new ArgumentException(msg, "sColName");
            }
            m_lIndexedColumns.RemoveAt(removeIdx);
        }

        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            // Tests the raw m_Table rather than the mapped Table; a null id or an id with a null
            // or empty name adds the message.
            if (m_Table == null || string.IsNullOrEmpty(m_Table.Name))
                lMessages.Add(PLHelper.GetResString("Msg_IndexTableNameEmpty", NameQuoted));
        }


        /// <summary>
        /// Decides whether creating this index can be left out. With exactly one IndexInfo
        /// reference, a reference without columns forces creation, and creation is omitted as soon
        /// as one key column is neither a column of that reference nor the target name of a rename.
        /// Next, UDB indexes are omitted only when not user-defined and their table's pair will be
        /// created. CNS2Index_ZOS indexes follow their table when they back a unique constraint or
        /// XML column. On version 9 and later they are omitted for implicit auxiliary-table
        /// references, and from version 10 also for implicit hash indexes.
        /// </summary>
        public override bool CanOmitCreate(CNSScriptMachine pScriptMachine = null, ICNSPair pCNSPair = null)
        {
            var refs = References.Where(p => p.ItemType == SQLObject.IndexInfo).ToList();

            if (refs.Count == 1)
            {
                var indexDetails = refs[0] as CNS2NodeWithColumns;
                if (indexDetails.Columns.Count == 0)    //custom indexes have no columns
                    return false;

                //if the columns to be indexed have been renamed then the ddl is not omitted.
                var renamedColumns = indexDetails.GetRenamedColumns();


                if (indexDetails != null)
                    foreach (var idxColIter in IndexedColumns)
                    {
                        // e.g. key columns [A,B] against reference columns [A], with no rename
                        // targeting B, returns true at B.
                        var sourceHasCol =
                            indexDetails.Columns.FirstOrDefault(col => col.Name == idxColIter.Name) != null;
                        var targetColNameHas = renamedColumns.Exists(rc => rc.targetColName == idxColIter.Name);

                        if (!(sourceHasCol | targetColNameHas))
                            return true;
                    }
            }

            // The casts assume UDB indexes are CNS2Index_UDB and every other index is
            // CNS2Index_ZOS; any other subclass throws InvalidCastException.
            if (DBType == DBInd.UDB)
            {
                CNS2Index_UDB oIndex = (CNS2Index_UDB)this;
                if (oIndex.UserDefined)
                    return false;
                // system created index, return true if its table will be created

                var tableId = oIndex.Table;
                // Omitted only when the script machine knows the table's pair and that pair is
                // marked WillCreated.
                var oPair = pScriptMachine.PairByFullId(tableId);
                if (oPair != null && oPair.WillCreated)
                    return true;
                return false;
            }
            else
            {
                CNS2Index_ZOS oIndex = (CNS2Index_ZOS)this;
                // A constraint or XML-column index whose table is not being created skips the
                // version checks and goes straight to the base rule.
                if (oIndex.UniqueRule == CNS2Index_ZOS.UniqueRuleInd.UniqueConstraintIndex ||
                    oIndex.UniqueRule == CNS2Index_ZOS.UniqueRuleInd.XMLColumnIndex)
                {
                    var oPair = pScriptMachine.PairByFullId(oIndex.Table);
                    if (oPair != null && oPair.WillCreated)
                        return true;
                }
                else if (Connection.ServerVersion.Major >= 9)
                {
                    // an index referenced by an auxiliary table in an implicit tablespace is created with that table
                    var tables = oIndex.References.OfType<CNS2Table_ZOS>();
                    var referencingTableImplicit = tables.Any(tab => tab.Type == CNS2Table.TypeInd.Auxilary && tab.TablespaceImplicit);
                    if (referencingTableImplicit)
                        return true;

                    // From version 10 an implicit hash index is omitted as well, even without an
                    // auxiliary table.
                    if (Connection.ServerVersion.Major >= 10 && oIndex.IsImplicitHashIndex)
                        return true;
                }
            }

            // Every case not settled above, including any CNS2Index_ZOS below version 9 with
            // another unique rule, defers to the base rule.
            return base.CanOmitCreate(pScriptMachine, pCNSPair);
        }

        #endregion

        #region IModelDifferences Members

        /// <summary>
        /// Returns null when the target is not a CNS2Index or nothing differs. The base tree gains
        /// one group node for key columns and one for included columns. Each group is added only
        /// once a differing pair appears and carries both column counts. CNS2Index_ZOS indexes also
        /// get a Partitions subtree. Throughout, this index fills the original-value side and the
        /// target fills the new-value side.
        /// </summary>
        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            CNS2Index other = pTarget as CNS2Index;
            if (other == null)
            {
                return null;
            }

            DifferenceTree returnTree = base.GetDifferences(pTarget);
            string type, originalValue, newValue;
            DifferenceTreeNode indexedColumnsNode = null;
            DifferenceTree singleColumnNodedif = null;
            DifferenceTree singleColumnNodeMerged = null;
            // This index's list is passed as newList, so NewState holds this index's column and
            // OriginalState holds the target's.
            List<Columnpairs> columnpairs = CollectRenamedColumnPairs(IndexedColumns, other.IndexedColumns);
            foreach (Columnpairs pair in columnpairs)
            {
                singleColumnNodedif = new DifferenceTree();
                singleColumnNodeMerged = null;
                if ((pair.NewState != null) && (pair.OriginalState != null))
                {
                    // Columns present on both sides are compared property by property; an empty
                    // result skips the pair, so unchanged columns add no nodes at all.
                    singleColumnNodeMerged = BasicModelComparer.GetBasicDifferences(pair.NewState, pair.OriginalState, singleColumnNodedif);
                    if (singleColumnNodeMerged.DifferenceTreeList.Count == 0)
                    {
                        continue;
                    }
                }

                if (indexedColumnsNode == null)
                {
                    // there are new columns or removed tables - the node is not added yet, we attach it to index node
                    type = "Indexed Columns";
                    originalValue = IndexedColumns.Count.ToString();
                    newValue = other.IndexedColumns.Count.ToString();
                    // e.g. 3 key columns here and 4 in the target give a node with original value
                    // 3 and new value 4.
                    indexedColumnsNode = returnTree.AddNode(type, originalValue, newValue, returnTree.RootNode);
                }

                if ((pair.NewState != null) && (pair.OriginalState == null))
                {
                    // new col added
                    type = pair.NewState.Name;
                    originalValue = "";
                    newValue = "";
                    DifferenceTreeNode parentNode = returnTree.AddNode(type, originalValue, newValue, indexedColumnsNode);
                    type = "Name";
                    // A column found only in this index puts its name in the original-value slot,
                    // matching the side this index fills in the group node.
                    originalValue = pair.NewState.Name;
                    newValue = "";
                    returnTree.AddNode(type, originalValue, newValue, parentNode);
                }
                else if ((pair.NewState == null) && (pair.OriginalState != null))
                {
                    // col removed
                    type = pair.OriginalState.Name;
                    originalValue = "";
                    newValue = "";
                    DifferenceTreeNode parentNode = returnTree.AddNode(type, originalValue, newValue, indexedColumnsNode);
                    type = "Name";
                    originalValue = "";
                    // A column found only in the target puts its name in the new-value slot.
                    newValue = pair.OriginalState.Name;
                    returnTree.AddNode(type, originalValue, newValue, parentNode);
                }
                else if ((pair.NewState != null) && (pair.OriginalState != null))
                {
                    type = pair.NewState.Name;
                    originalValue = "";
                    newValue = "";
                    // A changed column gets a node named after it, with its per-property
                    // differences merged beneath.
                    DifferenceTreeNode parentNode = returnTree.AddNode(type, originalValue, newValue, indexedColumnsNode);
                    if (singleColumnNodeMerged != null)
                    {
                        returnTree.MergeTrees(singleColumnNodeMerged, parentNode);
                    }
                }
            }

            //compare included columns
            indexedColumnsNode = null;

            // The group node was reset above so included columns get their own group; reading
            // IncludedColumns creates both backing lists if missing, which keeps the List casts
            // valid.
            columnpairs = CollectRenamedColumnPairs((List<IndexedColumn>)IncludedColumns, (List<IndexedColumn>)other.IncludedColumns);

            foreach (Columnpairs pair in columnpairs)
            {
                singleColumnNodedif = new DifferenceTree();
                singleColumnNodeMerged = null;
                if ((pair.NewState != null) && (pair.OriginalState != null))
                {
                    singleColumnNodeMerged = BasicModelComparer.GetBasicDifferences(pair.NewState, pair.OriginalState, singleColumnNodedif);
                    if (singleColumnNodeMerged.DifferenceTreeList.Count == 0)
                    {
                        continue;
                    }
                }

                if (indexedColumnsNode == null)
                {
                    // there are new columns or removed tables - the node is not added yet, we attach it to index node
                    type = "Indcluded Columns";
                    originalValue = IncludedColumns.Count.ToString();
                    newValue = other.IncludedColumns.Count.ToString();
                    indexedColumnsNode = returnTree.AddNode(type, originalValue, newValue, returnTree.RootNode);
                }

                if ((pair.NewState != null) && (pair.OriginalState == null))
                {
                    // new col added
                    type = pair.NewState.Name;
                    originalValue = "";
                    newValue = "";
                    DifferenceTreeNode parentNode = returnTree.AddNode(type, originalValue, newValue, indexedColumnsNode);
                    type = "Name";
                    originalValue = pair.NewState.Name;
                    newValue = "";
                    returnTree.AddNode(type, originalValue, newValue, parentNode);
                }
                else if ((pair.NewState == null) && (pair.OriginalState != null))
                {
                    // col removed
                    type = pair.OriginalState.Name;
                    originalValue = "";
                    newValue = "";
                    DifferenceTreeNode parentNode = returnTree.AddNode(type, originalValue, newValue, indexedColumnsNode);
                    type = "Name";
                    originalValue = "";
                    newValue = pair.OriginalState.Name;
                    returnTree.AddNode(type, originalValue, newValue, parentNode);
                }
                else if ((pair.NewState != null) && (pair.OriginalState != null))
                {
                    type = pair.NewState.Name;
                    originalValue = "";
                    newValue = "";
                    DifferenceTreeNode parentNode = returnTree.AddNode(type, originalValue, newValue, indexedColumnsNode);
                    if (singleColumnNodeMerged != null)
                    {
                        returnTree.MergeTrees(singleColumnNodeMerged, parentNode);
                    }
                }
            }

            // pTarget is type-tested but this is cast without a test, so this must also be a
            // CNS2Index_ZOS; partitions are compared only when both lists are non-null.
            if ((pTarget is CNS2Index_ZOS) && (((CNS2Index_ZOS)other).Partitions != null) && (((CNS2Index_ZOS)this).Partitions != null))
            {
                DifferenceTree partitionsTree = new DifferenceTree();
                type = "Partitions";

                const string partitionFormat = "Partition {0}";
                originalValue = ((CNS2Index_ZOS)this).Partitions.Count.ToString();
                newValue = ((CNS2Index_ZOS)other).Partitions.Count.ToString();
                DifferenceTreeNode partitionsRootNode = partitionsTree.AddRootNode(type, originalValue, newValue, null, null);

                int i;
                // Partitions are matched by position, not by any key: partition i here is compared
                // with the target's partition i, and labels count from 1.
                for (i = 0; i < ((CNS2Index_ZOS)this).Partitions.Count; i++)
                {
                    CNS2Index_ZOS.IdxPartition sourcePartition = ((CNS2Index_ZOS)this).Partitions[i];
                    CNS2Index_ZOS.IdxPartition targetPartition = null;
                    if (i < ((CNS2Index_ZOS)other).Partitions.Count)
                    {
                        targetPartition = ((CNS2Index_ZOS)other).Partitions[i];
                        DifferenceTree singlePartitionDiff = new DifferenceTree();
                        DifferenceTreeNode partitionRootNode = singlePartitionDiff.AddRootNode(string.Format(partitionFormat, (i + 1).ToString()), (i + 1).ToString(), (i + 1).ToString(), new WeakReference(sourcePartition), new WeakReference(targetPartition));
                        DifferenceTree partitionDiffTree = BasicModelComparer.GetBasicDifferences(sourcePartition, targetPartition, singlePartitionDiff);
                        // Only a partition whose comparison reports changes is merged under the
                        // Partitions root.
                        if ((partitionDiffTree != null) && (partitionDiffTree.HasChanges))
                        {
                            partitionsTree.MergeTrees(singlePartitionDiff, partitionsRootNode);
                        }
                    }
                    else
                    {
                        // A partition beyond the target's count is listed with an empty new value.
                        partitionsTree.AddNode(string.Format(partitionFormat, (i + 1).ToString()), (i + 1).ToString(), string.Empty, partitionsRootNode);
                    }
                }

                // The loop leaves i at this index's count, so the extra target partitions continue
                // from there; e.g. 2 against 4 adds Partition 3 and Partition 4 with empty
                // original values.
                if (((CNS2Index_ZOS)this).Partitions.Count < ((CNS2Index_ZOS)other).Partitions.Count)
                {
                    for (int j = i; j < ((CNS2Index_ZOS)other).Partitions.Count; j++)
                    {
                        partitionsTree.AddNode(string.Format(partitionFormat, (j + 1).ToString()), string.Empty, (j + 1).ToString(), partitionsRootNode);
                    }
                }

                returnTree.MergeTrees(partitionsTree);
            }

            // When nothing differs, base differences included, the result is null rather than an
            // empty tree.
            if (returnTree.HasChanges)
            {
                return returnTree;
            }
            return null;
        }

        /// <summary>
        /// Collects renamed column index pairs and adds new ones.
        /// </summary>
        /// <param name="newList"></param>
        /// <param name="oldList"></param>
        /// <returns></returns>
        private List<Columnpairs> CollectRenamedColumnPairs(List<IndexedColumn> newList, List<IndexedColumn> oldList)
        {
            // Walks both lists up to the longer length. At each position the old column is paired
            // with the first same-named column anywhere in newList, or with null; then the new
            // column at that position is added alone if no old column shares its name. e.g. new
            // [A,C] and old [A,B] give (A,A), (null,B), (C,null). A pure reordering yields only
            // matched pairs, and a renamed column shows as one removal and one addition.
            List<Columnpairs> retVal = new List<Columnpairs>();
            int listLength = newList.Count >= oldList.Count ? newList.Count : oldList.Count;
            for (int i = 0; i < listLength; i++)
            {
                IndexedColumn found = null;
                if (oldList.Count > i)
                {
                    found = newList.Find(n => n.Name == oldList[i].Name);
                    if (found != null)
                    {
                        retVal.Add(new Columnpairs(found, oldList[i]));
                    }
                    else
                    {
                        retVal.Add(new Columnpairs(null, oldList[i]));
                    }
                }
                if (i < newList.Count && !oldList.Exists(o => o.Name == newList[i].Name))
                {
                    retVal.Add(new Columnpairs(newList[i], null));
                }
            }
            return retVal;
        }
        #endregion
    }
}
