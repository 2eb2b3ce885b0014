/*
 * Models a DB2 column of the UDB kind and compares it with a target state of the same column to
 * decide whether the change needs an ALTER or a drop-and-recreate. NeedAlterTo and NeedRecreateTo
 * each ask the base class first and run the UDB checks only when the base finds nothing. Those
 * checks are skipped for columns of views and query tables. LoadFromDDL fills the column from a
 * parsed DDL item tree, CopyTo carries the UDB-specific state onto another instance, and
 * CheckProperties appends validation messages. The Logged, Compact, Compressed and Inherited flags
 * all live in the inherited m_bits field.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

#endregion

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// KnownType registers CNS2Sequence_UDB with the data contract serializer; that is the type
    /// LoadFromDDL stores in IdSequence.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2Sequence_UDB))]
    public class CNS2Column_UDB : CNS2Column
    {
        /// <summary>
        /// Created lazily by the TargetSourceType getter. CopyTo clones it onto the target instead
        /// of sharing it.
        /// </summary>
        [DataMember] private CNS2Datatype m_TargetSourceType;
        /// <summary>
        /// Raw stored id; readers should use ScopeTable, which passes it through GetMapped.
        /// </summary>
        [DataMember] private NodeId m_ScopeTable;
        /// <summary>
        /// Not a DataMember and not copied by CopyTo, so it is lost on serialization and cloning.
        /// </summary>
        private bool m_InSeq;
        [DataMember] private String m_sDatalinkFeatures;
        [DataMember] private String m_sGenerationExpression;
        [DataMember] private String m_SecLabel;
		/// <summary>
		/// Source database column name. Synonym resolved.
		/// </summary>
		public String RemoteColumnName { get; set; }
		/// <summary>
		/// Column data type on source database (can be distinct, thus cannot be mapped to IDR data type)
		/// </summary>
		public String RemoteDataType { get; set; }
		/// <summary>
		/// Column type schema if column type is distinct. Synonym resolved.
		/// </summary>
		public String RemoteTypeSchema { get; set; }
		/// <summary>
		/// Column metadata
		/// </summary>
		public Int32 RemoteScale { get; set; }
		/// <summary>
		/// Column metadata
		/// </summary>
		public Int32 RemoteLength { get; set; }

		/// <summary>
		/// The base check wins; otherwise newState is cast directly, so it must be a CNS2Column_UDB
		/// or the cast throws.
		/// </summary>
		public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            return NeedAlterTo((CNS2Column_UDB) newState);
        }

        private bool NeedAlterTo(CNS2Column_UDB oTarget)
        {
            // Columns of views and query tables never need an ALTER from the UDB rules; the base
            // result still applies.
            if (Parent is CNS2View || (Parent is CNS2Table && ((CNS2Table) Parent).Type == CNS2Table.TypeInd.Query))
                return false;

            // The key-intersection clause makes sure every key exists in the target before the
            // third clause indexes oTarget.Options[k], which || reaches only after it. A Hidden
            // change counts here only when both servers are major 10 or later; 9.x is handled as a
            // recreate. InlineLength growth alters: for example 100 to 200 alters, while 200 to
            // 100 falls to NeedRecreateTo.
            if (Options.Count != oTarget.Options.Count
                || Options.Keys.Intersect((oTarget.Options.Keys)).Count() != Options.Count
                || Options.Keys.Any(k => !Equals(Options[k], oTarget.Options[k]))
                || SecLabel != oTarget.SecLabel
                || ((Hidden != oTarget.Hidden && Connection.ServerVersion.Major >= 10 &&
                     oTarget.Connection.ServerVersion.Major >= 10)
                    || GenerationExpression != oTarget.GenerationExpression
                    || GenerateType != oTarget.GenerateType || Compressed != oTarget.Compressed ||
                    InlineLength < oTarget.InlineLength))
                return true;
            // Both sides are read through the mapped ScopeTable getter, so ids are compared after
            // mapping.
            if (!Equals(oTarget.ScopeTable, ScopeTable))
                return true;
            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            return NeedRecreateTo((CNS2Column_UDB) newState);
        }

        /// <summary>
        /// Returns true for differences an ALTER cannot express. It is called only after
        /// base.NeedRecreateTo returned false.
        /// </summary>
        private bool NeedRecreateTo(CNS2Column_UDB oTarget)
        {
            if (Parent is CNS2View || (Parent is CNS2Table && ((CNS2Table) Parent).Type == CNS2Table.TypeInd.Query))
                return false;

            // A nullability change before major 9 always recreates. From 9 on, it recreates only
            // when the parent is a UDB table whose KeySequenceOrganization exists; otherwise it
            // falls through to the later checks. The version is read from this side's Connection.
            if (NotNullable != oTarget.NotNullable)
            {
                if (Connection.ServerVersion.Major >= 9)
                {
                    var oTarget8 = Parent as CNS2Table_UDB;
                    if (oTarget8 != null && oTarget8.KeySequenceOrganization.IsExists)
                        return true;
                }
                else
                {
                    return true;
                }
            }
            // The XOR recreates when exactly one side is RowChangeTimestamp. Switching into or out
            // of that generate type needs a recreate. InlineLength shrinking also recreates, the
            // mirror of the growth rule in NeedAlterTo.
            if (Compact != oTarget.Compact || Logged != oTarget.Logged
                || ((Hidden != oTarget.Hidden && Connection.ServerVersion.Major < 10 &&
                     Connection.ServerVersion.Major >= 9 && oTarget.Connection.ServerVersion.Major >= 9)
                    || oTarget.GenerateType == GenerateTypeInd.RowChangeTimestamp ^
                    GenerateType == GenerateTypeInd.RowChangeTimestamp || InlineLength > oTarget.InlineLength))
                return true;
            // Reaching here with a RowChangeTimestamp target means both sides are
            // RowChangeTimestamp, since the XOR above passed. A GeneratedAlways flip still
            // recreates.
            if (oTarget.GenerateType == GenerateTypeInd.RowChangeTimestamp && GeneratedAlways != oTarget.GeneratedAlways)
                return true;
            if (Datatype.TypeInd == DataTypeInd.DATALINK && DatalinkFeatures != oTarget.DatalinkFeatures)
                return true;
            // For distinct types, the source types are compared with the root mapper. A scope
            // table difference counts only when this side has a scope table.
            if (Datatype.TypeInd == DataTypeInd.Distinct)
            {
                if (!TargetSourceType.IsEquals(oTarget.TargetSourceType, RootManager.Mapper, true))
                    return true;
                if (ScopeTable != null && !Equals(ScopeTable, oTarget.ScopeTable))
                    return true;
            }
            // Of the datatype changes, only those whose target is LOB or Structured force a
            // recreate here; other type changes fall through.
            if (!oTarget.Datatype.IsEquals(Datatype, oTarget.ParentDatabase.Mapper, true))
            {
                if (oTarget.Datatype.TypeInd == DataTypeInd.LOB || oTarget.Datatype.TypeInd == DataTypeInd.Structured)
                    return true;
            }
            var Oparent = Parent as CNS2Table_UDB;
            if (Oparent != null)
            {
                // Tables with an existing key sequence organization are stricter: any change to
                // datatype, identity, identity sequence, GeneratedAlways or default forces a
                // recreate.
                if (Oparent.KeySequenceOrganization.IsExists)
                {
                    if (!Datatype.IsEquals(oTarget.Datatype, RootManager.Mapper, true))
                        return true;
                    if (Identity ^ oTarget.Identity)
                        return true;
                    if (Identity && oTarget.Identity &&
                        !IdSequence.IsEquals(oTarget.IdSequence, RootManager.Mapper, true, false))
                        return true;
                    if (GeneratedAlways != oTarget.GeneratedAlways)
                        return true;
                    if (CNS2PairColumn.CheckDataDefaultNonEqual_UDB(this, oTarget))
                        return true;
                }
                else
                {
                    // Without key sequence organization, a datatype change recreates only while
                    // data capture is on. An identity change recreates only when its Start value
                    // moves.
                    if (Oparent.DataCapture != CNS2Table.DataCaptureInd.None &&
                        !Datatype.IsEquals(oTarget.Datatype, oTarget.ParentDatabase.Mapper, true))
                        return true;
                    if (Identity && oTarget.Identity &&
                        IdSequence.Start != oTarget.IdSequence.Start)
                        return true;
                }

                // When the target server is below 9.7 and the target parent has renamed columns,
                // the column is recreated. The cast requires the target parent to be a
                // CNS2NodeWithColumns.
                if (oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_7) < 0)
                    if (((CNS2NodeWithColumns) oTarget.Parent).RenamedColumns != null &&
                        ((CNS2NodeWithColumns) oTarget.Parent).RenamedColumns.Count > 0)
                        return true;
            }
            return false;
        }


        /// <summary>
        /// Each flag getter tests one BitIdx mask in m_bits, and each setter sets or clears only
        /// that mask. The other bits are left untouched.
        /// </summary>
        public bool Logged
        {
            get { return (m_bits & BitIdx.Logged) == BitIdx.Logged; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Logged;
                else
                    m_bits &= ~(BitIdx.Logged);
            }
        }

        public bool Compact
        {
            get { return (m_bits & BitIdx.Compact) == BitIdx.Compact; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Compact;
                else
                    m_bits &= ~(BitIdx.Compact);
            }
        }

        public bool Compressed
        {
            get { return (m_bits & BitIdx.Compressed) == BitIdx.Compressed; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Compressed;
                else
                    m_bits &= ~(BitIdx.Compressed);
            }
        }

        public bool Inherited
        {
            get { return (m_bits & BitIdx.Inherited) == BitIdx.Inherited; }
            set
            {
                if (value)
                    m_bits |= BitIdx.Inherited;
                else
                    m_bits &= ~(BitIdx.Inherited);
            }
        }

        public PeriodsState PeriodState { get; set; }

        /// <summary>
        /// Serialized. CopyTo copies it only when CanColumnContainInlineLength is true.
        /// </summary>
        [DataMember]
        public Int32 InlineLength { get; set; }

        /// <summary>
        /// Never returns null. The first read creates a datatype owned by this column and caches
        /// it.
        /// </summary>
        public CNS2Datatype TargetSourceType
        {
            get { return m_TargetSourceType ?? (m_TargetSourceType = new CNS2Datatype(this)); }
            set { m_TargetSourceType = value; }
        }

        /// <summary>
        /// The setter stores the raw id; the getter returns it after GetMapped, with null as the
        /// second argument.
        /// </summary>
        public NodeId ScopeTable
        {
            get { return GetMapped(m_ScopeTable, null); }
            set { m_ScopeTable = value; }
        }

        public string DatalinkFeatures
        {
            get { return m_sDatalinkFeatures; }
            set { m_sDatalinkFeatures = value; }
        }

        public string GenerationExpression
        {
            get { return m_sGenerationExpression; }
            set { m_sGenerationExpression = value; }
        }

        public String SecLabel
        {
            get { return m_SecLabel; }
            set { m_SecLabel = value; }
        }

        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }

        public bool IsIdentity
        {
            get { return Identity; }
        }

        /// <summary>
        /// Kept only in memory; see m_InSeq.
        /// </summary>
        public bool IsInSeq
        {
            get { return m_InSeq; }
            set { m_InSeq = value; }
        }

        /// <summary>
        /// Calls the base loader first, then walks the direct children of rootItem by name. Names
        /// not listed, and QNAME, are ignored.
        /// </summary>
        public override void LoadFromDDL(PiItem rootItem, ICollection<NodeId> nodesIdsInDDL)
        {
            base.LoadFromDDL(rootItem, nodesIdsInDDL);
            foreach (var item in rootItem.Children().ToList())
            {
                switch (item.Name)
                {
                    case "QNAME":
                        break;
                    case "TYPE":
                        // The datatype is filled with the connection's current path passed along.
                        Datatype.FillFromDDL(item, nodesIdsInDDL, Connection.Parameters.CurrentPath);
                        break;
                    case "CONSTRAINT":
                        // Only not_null constraints matter. NotNullable is never reset to false
                        // here, so its prior value stays when the constraint is absent.
                        if (item.GetAttributeValue("type") == "not_null")
                            NotNullable = true;
                        break;
                    case "GENERATED":
                        // Any mode other than "always", or a missing mode, leaves GeneratedAlways
                        // as it was.
                        var mode = item.GetAttributeValue("mode");
                        if (mode != null && mode == "always")
                        {
                            GeneratedAlways = true;
                        }
                        foreach (var itemInGenerated in item.Children().ToList())
                        {
                            if (itemInGenerated.Name == "LITERAL")
                            {
                                // The literal is wrapped in the "AS (...)" form that
                                // CheckProperties requires; for example C1 + 1 becomes "AS (C1 +
                                // 1)". If there are several LITERAL children, the last one wins.
                                GenerationExpression = string.Format("AS ({0})",itemInGenerated.GetAttributeValue("value"));
                            }
                        }
                        break;
                    case "DEFAULT":
                    {
                        // A DEFAULT with no children records an empty string rather than leaving
                        // DataDefault unchanged.
                        if (item.Children().Count() == 0)
                        {
                            DataDefault = string.Empty;
                        }
                        else
                        {
                            foreach (var itemInXml in item.Children().ToList())
                            {
                                if (itemInXml.Name == "LITERAL")
                                {
                                    var res = itemInXml.GetAttributeValue("value");
                                    // Any casing of NULL is normalized: "null" becomes "NULL".
                                    // Other values are kept verbatim, and the last LITERAL wins.
                                    DataDefault = string.Compare(res, "NULL", true) == 0 ? "NULL" : res;
                                }
                            }    
                        }
                    }
                        break;
                    case "IDENTITY":
                            // The new identity sequence shares this column's Datatype instance
                            // rather than a copy.
                            Identity = true;
                            IdSequence = new CNS2Sequence_UDB();
                            IdSequence.Datatype = Datatype;

                            // An unrecognized or missing mode leaves GeneratedAlways unchanged.
                            switch (item.GetAttributeValue("mode"))
                            {
                                case "always":
                                    GeneratedAlways = true;
                                    break;
                                case "default":
                                    GeneratedAlways = false;
                                    break;
                            }
                            // First() throws when IDENTITY has no child, so the DDL tree must nest
                            // the options one level below it.
                            var childItem = item.Children().First();
                            foreach (var in_identity in childItem.Children().ToList())
                            {
                                switch (in_identity.Name)
                                {
                                    // START and INCREMENT keep the first child's value attribute
                                    // as a string, with no numeric conversion.
                                    case "START":
                                        IdSequence.Start =
                                            in_identity.Children().First().GetAttributeValue("value");
                                        break;
                                    case "INCREMENT":
                                        IdSequence.Increment =
                                            in_identity.Children().First().GetAttributeValue("value");
                                        break;
                                    case "CACHE":
                                        // Convert.ToInt32 returns 0 for a null value and throws on
                                        // non-numeric text.
                                        IdSequence.Cache =
                                            Convert.ToInt32(
                                                in_identity.Children().First().GetAttributeValue("value"));
                                        break;
                                    case "MINVALUE":
                                        // The option node's own "false" value means NO MINVALUE.
                                        // Otherwise the bound is taken from the first child.
                                        // MAXVALUE follows the same rule.
                                        if (in_identity.GetAttributeValue("value") == "false")
                                            IdSequence.SetNoMinvalue();
                                        else
                                            IdSequence.MinValue = in_identity.Children().First().GetAttributeValue("value");
                                        break;
                                    case "MAXVALUE":
                                        if (in_identity.GetAttributeValue("value") == "false")
                                            IdSequence.SetNoMaxvalue();
                                        else
                                            IdSequence.MaxValue = in_identity.Children().First().GetAttributeValue("value");
                                        break;
                                    case "CYCLE":
                                        // Convert.ToBoolean accepts "true" or "false" in any
                                        // casing, returns false for null, and throws on other
                                        // text.
                                        IdSequence.Cycled = Convert.ToBoolean(in_identity.GetAttributeValue("value"));
                                        break;
                                    case "ORDER":
                                        IdSequence.Ordered =
                                            Convert.ToBoolean(in_identity.GetAttributeValue("value"));
                                        break;
                                }
                            }
                        break;
                }
            }
        }

        /// <summary>
        /// Copies the base state first. A target that is not a CNS2Column_UDB receives only that
        /// base copy.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            var target = iNodeTarget as CNS2Column_UDB;
            if (target == null)
                return;
            // Cloning with the target as owner keeps the two columns from sharing a datatype
            // object.
            if (m_TargetSourceType != null)
                target.m_TargetSourceType = m_TargetSourceType.Clone(target);
            else
                target.m_TargetSourceType = null;
            if (m_ScopeTable != null)
                target.m_ScopeTable = m_ScopeTable;
            else
                target.m_ScopeTable = null;
            // When the column cannot hold an inline length, the target keeps its own InlineLength.
            if (CanColumnContainInlineLength())
                target.InlineLength = InlineLength;
            target.m_sDatalinkFeatures = m_sDatalinkFeatures;
            // m_bits is copied whole, so every flag the target held is replaced.
            target.m_bits = m_bits;
            target.m_sGenerationExpression = m_sGenerationExpression;
            target.m_SecLabel = m_SecLabel;
        }

        /// <summary>
        /// Appends human-readable problems to lMessages and never throws for invalid combinations.
        /// </summary>
        public override void CheckProperties(List<string> lMessages)
        {
            base.CheckProperties(lMessages);
            // The field is read instead of the property, so the check does not create a source
            // type just to validate it.
            if (m_TargetSourceType != null)
            {
                m_TargetSourceType.CheckProperties(this);
            }
            // For these types, a non-identity column that is generated always with an expression
            // gets a message. The type is named "structured" for Structured and lower-cased
            // otherwise, for example "blob".
            switch (Datatype.TypeInd)
            {
                case DataTypeInd.Structured:
                case DataTypeInd.ReferenceType:
                case DataTypeInd.ArrayType:
                case DataTypeInd.BLOB:
                case DataTypeInd.CLOB:
                case DataTypeInd.DATALINK:
                    if (!Identity && GeneratedAlways && !string.IsNullOrEmpty(GenerationExpression))
                    {
                        lMessages.Add(string.Format(
                            "Column {0}: column of type {1}, cannot have generated expression.",
                            (Parent.NameQuoted + "." + NameQuoted),
                            Datatype.TypeInd == DataTypeInd.Structured ? "structured" : Datatype.TypeInd.ToString().ToLower()));
                    }
                    break;
            }
            // After leading spaces, the expression must start with AS, ignoring case: " as (c1+1)"
            // passes and "c1+1" fails. Text produced by LoadFromDDL always passes.
            if (!string.IsNullOrEmpty(GenerationExpression) && (GenerationExpression.TrimStart().IndexOf("AS",StringComparison.CurrentCultureIgnoreCase)!=0))
            {
                lMessages.Add(string.Format("Column {0}: columns generated expression is in incorect format. Must be: \"AS (<expression>)\".", (Parent.NameQuoted + "." + NameQuoted)));
            }
        }

        public enum PeriodsState
        {
            None,
            Begin,
            End,
        }
    }
}
