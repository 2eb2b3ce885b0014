/*
 * Models two kinds of DB2 schema node, database partition groups and distinct types, plus helper
 * extensions for comparing and naming CNS2Datatype values. Each node's CopyTo first runs the base
 * copy and then moves its own fields into a target of the same class, throwing ArgumentException
 * for any other type. The NeedAlterTo and NeedRecreateTo overrides each ask the base class first
 * and check their own properties only when the base finds no change. The partition group also
 * reports differences through CompareProperties flags and a DifferenceTree. Distinct types hold a
 * base datatype that is created on demand, and the UDB and z/OS subclasses add properties that
 * only their platform uses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;
using PlInterfaces = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Extension methods that let callers compare or display a CNS2Datatype without handling null
    /// themselves.
    /// </summary>
    public static class CNS2DatatypeExt
    {
        /// <summary>
        /// When either side is null the result is true and IsEquals is not called; otherwise the
        /// comparison goes to IsEquals with the mapper, and the last argument is true.
        /// </summary>
        public static bool Compare(this CNS2Datatype owner, object oTarget, PlInterfaces.ICNSMapper iMapper)
        {
            if ((owner == null) ^ (oTarget == null))
            {
                return true;
            }
            if (owner == null)
            {
                return true;
            }
            return owner.IsEquals(oTarget, iMapper, true);
        }

        /// <summary>
        /// Custom types get their quoted short definition; built-in ones are named from the enum
        /// value.
        /// </summary>
        public static string GetName(this CNS2Datatype source)
        {
            if (source.Custom != null)
                return source.ShortDefinition((string)null, PlInterfaces.QuotingTypeInd.Quoting_YES);
            // Upper-cases the enum name and turns underscores into spaces, so DataTypeInd.CHAR
            // gives "CHAR" and a member named A_B would give "A B".
            return source.TypeInd.ToString().ToUpperInvariant().Replace('_', ' ');
        }
    }

    /// <summary>
    /// UDB partition group node whose only own state is an ordered list of partition entries.
    /// </summary>
    public class CNS2DBPartitionGroup_UDB : CNS2NodeWithParentLink
    {
        #region Changes

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            // The cast throws InvalidCastException if newState is not a partition group, so
            // callers must pass the same node type.
            return NeedAlterTo((CNS2DBPartitionGroup_UDB)newState);
        }
        private bool NeedAlterTo(CNS2DBPartitionGroup_UDB oNodeTarget)
        {
            // Order-sensitive, pairwise check: [1,2] against [2,1] needs an alter. Entries compare
            // by number only, so a change in LikePartitionNum or WithoutSpaces alone returns
            // false.
            if (oNodeTarget.m_lPartitions.Count != m_lPartitions.Count)
                return true;

            for (int i = 0; i < oNodeTarget.m_lPartitions.Count; i++)
            {
                if (!object.Equals(oNodeTarget.m_lPartitions[i], m_lPartitions[i]))
                    return true;
            }
            return false;
        }

        #endregion Changes

        #region Properties and Methods

        /// <summary>
        /// One partition entry. Equality, hashing and ordering all use only the partition number.
        /// </summary>
        [SimplyComparable]
        public class DBPartitionNum : ICloneable, IComparable
        {
            public DBPartitionNum(int nPartitionNum)
            {
                m_nPartitionNum = nPartitionNum;
            }

            int m_nPartitionNum;

            [PropertyCompare]
            public int PartitionNum
            {
                get { return m_nPartitionNum; }
                set { m_nPartitionNum = value; }
            }

            /// <summary>
            /// Stays -1 unless a caller sets it; the single-argument AddPartitionNum leaves it at
            /// -1.
            /// </summary>
            int m_nLikePartitionNum = -1;

            [PropertyCompare]
            public int LikePartitionNum
            {
                get { return m_nLikePartitionNum; }
                set { m_nLikePartitionNum = value; }
            }

            bool m_bWithoutSpaces;

            [PropertyCompare]
            public bool WithoutSpaces
            {
                get { return m_bWithoutSpaces; }
                set { m_bWithoutSpaces = value; }
            }

            #region Overrides

            public override string ToString()
            {
                return m_nPartitionNum.ToString();
            }

            /// <summary>
            /// The hash is the partition number, which matches Equals, so two entries with equal
            /// numbers land in the same hash bucket.
            /// </summary>
            public override int GetHashCode()
            {
                return m_nPartitionNum;
            }

            /// <summary>
            /// A non-null argument is cast and compared by number alone, so entries that differ
            /// only in LikePartitionNum or WithoutSpaces are equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj != null)
                    return m_nPartitionNum.Equals(((DBPartitionNum)obj).m_nPartitionNum);
                return base.Equals(obj);
            }

            #endregion Overrides

            #region Conversions

            public static explicit operator DBPartitionNum(int value)
            {
                return new DBPartitionNum(value);
            }
            public static explicit operator int(DBPartitionNum value)
            {
                return value.PartitionNum;
            }

            #endregion Conversions

            #region IComparable Members

            int IComparable.CompareTo(Object obj)
            {
                return m_nPartitionNum.CompareTo(((DBPartitionNum)obj).m_nPartitionNum);
            }

            #endregion IComparable Members

            #region ICloneable Members

            /// <summary>
            /// Copies all three fields, so CopyTo can give the target entries it does not share
            /// with the source.
            /// </summary>
            public DBPartitionNum Clone()
            {
                var oResult = new DBPartitionNum(m_nPartitionNum);
                oResult.m_bWithoutSpaces = m_bWithoutSpaces;
                oResult.m_nLikePartitionNum = m_nLikePartitionNum;
                return oResult;
            }

            #endregion ICloneable Members

            #region ICloneable Members

            object ICloneable.Clone()
            {
                return this.Clone();
            }

            #endregion ICloneable Members
        }

        /// <summary>
        /// Partitions hands out this same list, so callers that change it change the node.
        /// </summary>
        List<DBPartitionNum> m_lPartitions = new List<DBPartitionNum>();
        [PropertyCompare]
        public List<DBPartitionNum> Partitions
        {
            get { return m_lPartitions; }
        }

        public void AddPartitionNum(int nNum)
        {
            this.m_lPartitions.Add(new DBPartitionNum(nNum));
        }

        public void AddPartitionNum(int nNum, int LikePartitionNum, bool WithoutSpaces)
        {
            var oPartNum = new DBPartitionNum(nNum);
            oPartNum.LikePartitionNum = LikePartitionNum;
            oPartNum.WithoutSpaces = WithoutSpaces;
            this.m_lPartitions.Add(oPartNum);
        }

        /// <summary>
        /// Builds a temporary entry from the number, so any entry with that number matches whatever
        /// its other settings are.
        /// </summary>
        public bool ContainsPartitionNum(int nNum)
        {
            return this.m_lPartitions.Contains((DBPartitionNum)nNum);
        }

        /// <summary>
        /// List.Remove drops only the first entry with that number. If the number appears twice,
        /// the second one stays.
        /// </summary>
        public void RemovePartitionNum(int nNum)
        {
            this.m_lPartitions.Remove((DBPartitionNum)nNum);
        }

        #endregion Properties and Methods

        #region Override

        public override PlInterfaces.SQLObject ItemType
        {
            get
            {
                return SQLObject.DBPartitionGroup_UDB;
            }
        }

        public override DBInd DBType
        {
            get
            {
                return DBInd.DB2_UDB;
            }
        }
        /// <summary>
        /// Replaces the target's list with clones of each entry, so later edits on either node do
        /// not reach the other; a null source list makes the target's list null.
        /// </summary>
        public override void CopyTo(PlInterfaces.ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2DBPartitionGroup_UDB oNodeTarget = iNodeTarget as CNS2DBPartitionGroup_UDB;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }
            if (m_lPartitions != null)
            {
                oNodeTarget.m_lPartitions = new List<DBPartitionNum>(m_lPartitions.Count);
                foreach (DBPartitionNum oSource in m_lPartitions)
                {
                    oNodeTarget.m_lPartitions.Add(oSource.Clone());
                }
            }
            else
                oNodeTarget.m_lPartitions = null;
        }

        /// <summary>
        /// Builds flags by OR-ing, so this node's alter flag and whatever the base comparison
        /// reports both survive into the result.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(PlInterfaces.ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            CNS2DBPartitionGroup_UDB oNodeTarget = iNodeTarget as CNS2DBPartitionGroup_UDB;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }

            CNSNode.InnerCompareStatusInd eResult = CNSNode.InnerCompareStatusInd.Equal;

            // A count mismatch skips the per-entry loop. Otherwise each position is compared by
            // number, as in NeedAlterTo.
            if (oNodeTarget.m_lPartitions.Count != m_lPartitions.Count)
                eResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            else
            {
                for (int i = 0; i < oNodeTarget.m_lPartitions.Count; i++)
                {
                    if (!object.Equals(oNodeTarget.m_lPartitions[i], m_lPartitions[i]))
                        eResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                }
            }
            eResult |= base.CompareProperties(iNodeTarget, indCompareModifier);

            return eResult;
        }


        #region DBCompare

        /// <summary>
        /// Returns null both when the target is another node type and when neither the base nor the
        /// partition list shows a change.
        /// </summary>
        public override DifferenceTree GetDifferences(PlInterfaces.ICNSNode pTarget)
        {
            var oDbPartitionGroup = pTarget as CNS2DBPartitionGroup_UDB;
            if (oDbPartitionGroup == null)
            {
                return null;
            }

            DifferenceTree oResult = base.GetDifferences(pTarget);
            // The list is compared as an unordered collection here, so a change in order alone
            // does not add to this tree, unlike NeedAlterTo and CompareProperties.
            var oPartitionsTree = CollectionComparer.CreateTreeForUnOrderedCollections(this.Partitions,
                                                                                       oDbPartitionGroup.Partitions,
                                                                                       "Partitions");
            if (oPartitionsTree.HasChanges)
            {
                oResult.MergeTrees(oPartitionsTree);
            }

            if (oResult.HasChanges)
            {
                return oResult;
            }
            return null;
        }
        #endregion DBCompare
        #endregion Override
    }

    /// <summary>
    /// Base for distinct types, which are built on a source datatype and can carry a forced schema
    /// name and state.
    /// </summary>
    public abstract class CNS2DistinctType : CNS2NodeSubSchema, PlInterfaces.IHasSchema
    {
        /// <summary>
        /// Left null until BaseType is read or set; CopyTo and CheckProperties look at this field
        /// and not the property, so a default that was never read is neither copied nor checked.
        /// </summary>
        CNS2Datatype m_BaseType = null;
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2DistinctType)newState);
        }
        private bool NeedRecreateTo(CNS2DistinctType oTarget)
        {
            // Any difference in the base datatype, as judged by IsEquals with the root manager's
            // mapper, means the type must be recreated rather than altered.
            return (!this.BaseType.IsEquals(oTarget.BaseType, this.RootManager.Mapper, true));
        }
        public CNS2Datatype BaseType
        {
            get
            {
                // On first read a CHAR datatype owned by this node is created and cached, so the
                // getter does not return null.
                return (m_BaseType ??
                        (m_BaseType = new CNS2Datatype((CNS2DistinctType)this) { TypeInd = DataTypeInd.CHAR }));
            }
            set { m_BaseType = value; }
        }

        #region Override

        public override PlInterfaces.SQLObject ItemType
        {
            get
            {
                return SQLObject.TYPE;
            }
        }

        public override DBInd DBType
        {
            get
            {
                return DBInd.Unknown;
            }
        }

        public override void CopyTo(PlInterfaces.ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2DistinctType oNodeTarget = iNodeTarget as CNS2DistinctType;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }
            // The base type is cloned with the target as its new owner. If the source never made
            // one, the target keeps what it already had.
            if (this.m_BaseType != null)
                oNodeTarget.m_BaseType = this.m_BaseType.Clone(oNodeTarget);
        }

        #endregion Override

        #region implements IHasSchema

        string m_ForcedSchemaName = null;
        public string ForcedSchemaName
        {
            get { return m_ForcedSchemaName; }
            set { m_ForcedSchemaName = value; }
        }

        PlInterfaces.SchemaStateInd m_ForcedState;
        public PlInterfaces.SchemaStateInd ForcedState
        {
            get { return m_ForcedState; }
            set { m_ForcedState = value; }
        }

        #endregion implements IHasSchema

        /// <summary>
        /// The base type is checked against this node only if one has been created or assigned.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            if (m_BaseType != null)
                this.m_BaseType.CheckProperties(this);
        }
    }

    /// <summary>
    /// DB2 for Linux, UNIX and Windows distinct type, adding typing rules, nullability, a
    /// constraint and a published flag.
    /// </summary>
    public class CNS2DistinctType_UDB : CNS2DistinctType
    {
        #region Properties and Methods

        public enum TypeRulesInd
        {
            /// <summary>
            /// Not applicable; for source or built-in types (including structured types) and for table level only
            /// </summary>
            NotApplicable = 0,
            /// <summary>
            /// (default for distinct type) STRONG TYPING
            ///  Restrictions:
            ///  1. The distinct type can only be cast to its source (either built-in or structured) type or to a distinct type that shares the same source.
            ///  2. All predicates are available.
            ///  3. Triggers can be shared between the distinct type and its assigned functions.
            /// </summary>
            StrongTyping = 1,
            /// <summary>
            /// WEAK TYPING
            ///     Restrictions
            ///     1. All predicates are available
            /// </summary>
            WeakTyping = 2,
        }

        public TypeRulesInd TypeRules { get; set; }

        public bool Published { get; set; }
        public bool Nulls { get; set; }
        public string ConstrainText { get; set; }

        #endregion Properties and Methods

        #region Override

        public override DBInd DBType
        {
            get
            {
                return DBInd.DB2_UDB;
            }
        }
        public override void CopyTo(PlInterfaces.ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2DistinctType_UDB oNodeTarget = iNodeTarget as CNS2DistinctType_UDB;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }

            // Published, TypeRules, Nulls and ConstrainText are all copied here.
            oNodeTarget.Published = this.Published;
            oNodeTarget.TypeRules = this.TypeRules;
            oNodeTarget.Nulls = this.Nulls;
            oNodeTarget.ConstrainText = this.ConstrainText;
        }

        /// <summary>
        /// Base checks, including the base datatype, run first; UDB-specific properties are
        /// compared only when those find no reason to recreate.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2DistinctType_UDB)newState);
        }

        bool NeedRecreateTo(CNS2DistinctType_UDB newState)
        {
            // Nulls, the constraint text and the type rules are only weighed when the server
            // version is 10.5 or later; otherwise only Published is compared.
            if (this.RootManager.ServerForExecute.Connection.ServerVersion.CompareTo(CNSVersion.V10_5) >= 0)
            {
                // A constraint change counts only when both texts are non-empty, so going from ""
                // to some text, or from text to null, does not force a recreate on its own.
                var stringsCompare = false;
                if (!string.IsNullOrEmpty(this.ConstrainText) && !String.IsNullOrEmpty(newState.ConstrainText))
                {
                    stringsCompare = this.ConstrainText != newState.ConstrainText;
                }

                // On 10.5 or later a change in Nulls or TypeRules alone is enough to recreate,
                // even when the constraint texts are equal or one is empty.
                if (this.Nulls != newState.Nulls || stringsCompare || this.TypeRules != newState.TypeRules)
                {
                    return true;
                }
            }

            // Checked for every server version, so a published flag change always forces a
            // recreate.
            if (newState.Published != this.Published)
                return true;
            return false;
        }

        #endregion Override
    }
    /// <summary>
    /// DB2 for z/OS distinct type, adding an encoding and a subtype.
    /// </summary>
    public class CNS2DistinctType_ZOS : CNS2DistinctType
    {
        #region Properties and Methods

        /// <summary>
        /// NONE is another name for None, so both share the value 0 and compare equal.
        /// </summary>
        public enum SubtypeInd
        {
            None = 0,
            FOR_SBCS_DATA = 1,
            FOR_BIT_DATA = 2,
            FOR_MIXED_DATA = 3,
            NONE = None,
        }

        DB2EncodingInd m_indEncoding;
        public DB2EncodingInd Encoding
        {
            get { return m_indEncoding; }
            set { m_indEncoding = value; }
        }

        SubtypeInd m_indSubtype;
        public SubtypeInd Subtype
        {
            get { return m_indSubtype; }
            set { m_indSubtype = value; }
        }

        #endregion Properties and Methods

        #region Changes

        /// <summary>
        /// Base checks run first, and then the z/OS encoding and subtype are compared.
        /// </summary>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2DistinctType_ZOS)newState);
        }
        private bool NeedRecreateTo(CNS2DistinctType_ZOS oTarget)
        {
            // && binds tighter than ||, so this reads (encoding differs and IGNORE_ENCODING is
            // off) or subtype differs. With IGNORE_ENCODING on, an encoding change alone gives
            // false, but a subtype change from FOR_BIT_DATA to FOR_MIXED_DATA still gives true.
            if (this.Encoding != oTarget.Encoding &&
                !this.RootManager.PLSettings.GetBoolean(PlInterfaces.PlOptionIdx.IGNORE_ENCODING) ||
                this.Subtype != oTarget.Subtype)
            {
                return true;
            }
            else
                return false;
        }

        #endregion Changes

        #region Override

        public override DBInd DBType
        {
            get { return DBInd.DB2_ZOS; }
        }

        /// <summary>
        /// Encoding and subtype are copied through the fields, the same values the public
        /// properties expose.
        /// </summary>
        public override void CopyTo(PlInterfaces.ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2DistinctType_ZOS oNodeTarget = iNodeTarget as CNS2DistinctType_ZOS;
            if (oNodeTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }

            oNodeTarget.m_indEncoding = this.m_indEncoding;
            oNodeTarget.m_indSubtype = this.m_indSubtype;
        }

        #endregion Override
    }
}
