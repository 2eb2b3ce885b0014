/*
 * Models a DB2 table node in a schema comparison model. Given a second table node that holds the
 * desired state, it decides whether reaching that state needs an ALTER, a full recreate, or a
 * reload of references. The public NeedAlterTo, NeedRecreateTo, NeedRecreateByRef and
 * NeedLoadReferencesTo overrides ask the base class first, and only then cast the other node to
 * CNS2Table and run the table checks. Table flags are packed into one bit field, application
 * periods are held in a lazily created list of nested Period objects, and system versioning is a
 * nested child node. CopyTo transfers all of this state to another table, and a few helpers build
 * ALTER TABLE text for attaching, detaching and adding partitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Abstract base for DB2 table nodes. The KnownType entry lets DataContract serialization
    /// handle the nested versioning node stored in Versioning.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CNS2Table.CNS2Versioning))]
    public abstract class CNS2Table : CNS2NodeWithConstraints, IHasFuncPath
    {
        /// <summary>
        /// A period of a table, naming its begin and end columns. Column ids are stored raw and
        /// mapped through the owning table when read, so Parent is needed for mapping, and Script
        /// uses it without a null check.
        /// </summary>
        [DataContract]
        public class Period
        {
            /// <summary>
            /// Raw, unmapped id; read it through BeginColName to get the id as Parent maps it.
            /// </summary>
            [DataMember]
            private NodeId _beginColName;
            [DataMember]
            private NodeId _endColName;
            /// <summary>
            /// Inclusive and Parent carry no DataMember attribute, so they are not part of the
            /// serialized contract. A null Inclusive scripts neither INCLUSIVE nor EXCLUSIVE.
            /// </summary>
            public bool? Inclusive { get; set; }
            public CNS2Table Parent { get; set; }
            [DataMember]
            public string Name { get; set; }

            public static readonly string[] SuitablePeriodNames = { "SYSTEM_TIME", "BUSINESS_TIME" };
            /// <summary>
            /// Compares the name, the raw (unmapped) column names and Inclusive; any difference
            /// means the period must be recreated. Expects other and both of its column ids to be
            /// non-null.
            /// </summary>
            public bool NeedRecreateTo(Period other)
            {
                return Name != other.Name || _beginColName.Name != other._beginColName.Name || _endColName.Name != other._endColName.Name || Inclusive != other.Inclusive;
            }
            public NodeId BeginColName
            {
                get
                {
                    // Without a parent the raw id is returned unchanged; with a parent, the id is
                    // mapped through the table, with null as the second argument.
                    return Parent != null
      ? Parent.GetMapped(_beginColName, null)
      : _beginColName;
                }
                set
                {
                    _beginColName = value;
                }
            }
            public NodeId EndColName
            {
                get
                {
                    return Parent != null
      ? Parent.GetMapped(_endColName, null)
      : _endColName;
                }
                set
                {
                    _endColName = value;
                }
            }
            public string Script()
            {
                return Script(null);
            }
            /// <summary>
            /// Appends "PERIOD name (begin, end INCLUSIVE|EXCLUSIVE)" to the given builder or to a
            /// fresh one. When the caller passes a builder, the text stays in it and null is
            /// returned; the built string is returned only when no builder was passed.
            /// </summary>
            public string Script(IScriptBuilder iSB)
            {
                // Columns that the parent table renames are swapped for their new names before
                // quoting. For example, if RenamedColumns maps START_D to VALID_FROM, the begin
                // column is scripted as the quoted VALID_FROM.
                Func<string, string> colnameMapper = (name) => (Parent.RenamedColumns != null && Parent.RenamedColumns.ContainsKey(name)) ? Parent.RenamedColumns[name] : name;

                var sb = iSB ?? new ScriptBuilder();
                sb.AppendFormat("PERIOD", "PERIOD {0} ({1}, {2} {3})",
                    Name,
                    Parent.Quote(colnameMapper(BeginColName.Name)),
                    Parent.Quote(colnameMapper(EndColName.Name)),
                    Inclusive.HasValue ? (Inclusive.Value ? "INCLUSIVE" : "EXCLUSIVE") : ""
                );
                if (iSB != null)
                    return null;

                return sb.BuiltScript;
            }

            /// <summary>
            /// Copies the raw ids, not the mapped ones, and leaves the target's Parent untouched.
            /// </summary>
            public void CopyTo(Period period)
            {
                period.Name = Name;
                period._beginColName = _beginColName;
                period._endColName = _endColName;
                period.Inclusive = Inclusive;
            }
        }
        /// <summary>
        /// Child node describing the table's system versioning link to a history table.
        /// </summary>
        [DataContract]
        public class CNS2Versioning : CNS2Node
        {
            [DataMember]
            private NodeId _historyTable;
            /// <summary>
            /// Recreation is needed whenever the mapped history table ids differ. newState must be
            /// a CNS2Versioning, or the cast throws.
            /// </summary>
            public override bool NeedRecreateTo(ICNSNode newState)
            {
                return !Equals(HistoryTable, ((CNS2Versioning)newState).HistoryTable);
            }
            public NodeId HistoryTable
            {
                get
                {
                    return GetMapped(_historyTable, null);
                }
                set
                {
                    _historyTable = value;
                }
            }
            public override SQLObject ItemType
            {
                get
                {
                    return SQLObject.VersioningView;
                }
            }

            /// <summary>
            /// Takes the database kind from Parent, so a parent must be set.
            /// </summary>
            public override DBInd DBType
            {
                get
                {
                    return Parent.DBType;
                }
            }

            /// <summary>
            /// After the base copy, the mapped history table id is assigned to the target.
            /// </summary>
            public override void CopyTo(ICNSNode iNodeTarget)
            {
                base.CopyTo(iNodeTarget);
                ((CNS2Versioning)iNodeTarget).HistoryTable = HistoryTable;
            }
        }
        #region BitIdx enum
        /// <summary>
        /// Packed table flags stored in m_bits. Several names share a bit: Clone and
        /// ValueCompression are both 1 &lt;&lt; 11, RowCompression and IndexDrivedPartitioning are
        /// both 1 &lt;&lt; 12, and so on through OnRollback and TrackMod at 1 &lt;&lt; 20. Reading
        /// or writing one of these touches the same bit as its twin.
        /// </summary>
        [Flags]
        protected enum BitIdx : uint
        {
            RestrictedDrop = 0x1 << 0,
            Volatile = 0x1 << 1,
            RefreshImmediate = 0x1 << 2,
            WithNoData = 0x1 << 3,
            Summary = 0x1 << 4,
            Optimized = 0x1 << 5,
            HasData = 0x1 << 6,
            IsMaskEnabled = 0x1 << 7,
            IsRowPermissionEnabled = 0x1 << 8,
            Append = 0x1 << 9,
            Logged = 0x1 << 10,
            Clone = 0x1 << 11,

            Invalid = 0x1 << 18,
            OnCommit = 0x1 << 19,
            OnRollback = 0x1 << 20,

            ValueCompression = 0x1 << 11,
            RowCompression = 0x1 << 12,
            NotLoggedInitially = 0x1 << 13,
            WithEmptyTable = 0x1 << 14,
            ActivateNoLogging = 0x1 << 15,
            Cycled = 0x1 << 16,
            DistributedByReplication = 0x1 << 17,

            IndexDrivedPartitioning = 0x1 << 12,
            TablespaceImplicit = 0x1 << 13,
            DatabaseImplicit = 0x1 << 14,
            TablespacePartitioned = 0x1 << 15,
            TablespaceSegmented = 0x1 << 16,
            Cardinality = 0x1 << 17,
            CopyUsingTypeDefaults = 0x1 << 18,
            MemberCluster = 0x1 << 19,
            TrackMod = 0x1 << 20,
        }
        #endregion
        #region TypeInd enum
        /// <summary>
        /// Kind of table. BaseAndQuery treats a switch between Base and Query differently from
        /// other type changes.
        /// </summary>
        public enum TypeInd
        {
            Base,
            Query,
            Typed,
            Auxilary,
            GlobalTemporary,
            Staging,
            Clone,
            AcceleratorOnly,
            External,
        };
        #endregion
        #region DataCaptureInd enum
        /// <summary>
        /// Yes, No and IncludeLobColumns are aliases holding the same values as Changes, None and
        /// Changes_IncludeLongvar.
        /// </summary>
        public enum DataCaptureInd
        {
            None,			// DATA CAPTURE NONE
            Changes,		// DATA CAPTURE CHANGES
            Changes_IncludeLongvar, // DATA CAPTURE CHANGES INCLUDE LONGVAR COLUMNS
            Yes = Changes,
            No = None,
            IncludeLobColumns = Changes_IncludeLongvar,
        }
        #endregion
        #region MaintenanceInd enum
        /// <summary>
        /// The mixed-case names alias the upper-case members. NO_TYPE is set explicitly to 4, one
        /// past REPLICATION.
        /// </summary>
        public enum MaintenanceInd
        {
            SYSTEM,
            USER,
            FEDERATED_TOOL,
            REPLICATION,
            NO_TYPE = 4,
            User = USER,
            Replication = REPLICATION,
            System = SYSTEM,
            Federated_Tool = FEDERATED_TOOL,
        }
        #endregion
        #region Data Members
        #region DB specific
        [DataMember]
        private TypeInd m_indTableType;
        [DataMember]
        protected internal NodeId m_sTablespace;
        [DataMember]
        private DataCaptureInd m_DataCapture;
        [DataMember]
        private bool m_isArchiveTable;
        [DataMember]
        private string m_sFuncPath;
        [DataMember]
        private MaintenanceInd m_indMaintenance;
        /// <summary>
        /// Query body text for query tables. The field is readonly, so each table keeps its own
        /// storage, and CopyTo copies the text into the target's storage.
        /// </summary>
        [DataMember]
        private readonly TextStorage m_tsBody = new TextStorage();

        /// <summary>
        /// Starts with only Optimized set, so a new table reports Optimized as true and every other
        /// flag as false.
        /// </summary>
        [DataMember]
        protected BitIdx m_bits = BitIdx.Optimized;
        [DataMember]
        public CNS2Versioning Versioning { get; set; }
        [DataMember]
        private bool? m_bCopyIncludingDefaults;
        [DataMember]
        private bool? m_bCopyIncludingIdentity;
        [DataMember]
        private DB2EncodingInd m_indEncoding;
        /// <summary>
        /// Created on first access through Periods, so it can be null until then.
        /// </summary>
        [DataMember]
        private List<Period> _periods;
        #endregion

        #region NewProperties
        /// <summary>
        /// True when any column is an identity column. Columns is cast to CNS2Column, so every
        /// entry must be one.
        /// </summary>
        public virtual bool HasGeneratedAlwaysColumn
        {
            get { return Columns.Cast<CNS2Column>().Any(c => c.Identity); }
        }
        public virtual bool NeedDropTablespace(CNS2Tablespace tspace)
        {
            return false;
        }

        /// <summary>
        /// True when the pair's second node is non-null and is among the nodes that reference this
        /// table.
        /// </summary>
        public bool IsIndexInReferencedBy(ICNSPair indexId)
        {
            IsReference(indexId.NodeSecond);
            return indexId.NodeSecond != null && ReferencedBy.Contains(indexId.NodeSecond);
        }
        #endregion
        #endregion
        #region Methods
        /// <summary>
        /// Base checks run first. Only when they find nothing is newState cast to CNS2Table, and
        /// that cast throws for any other node type.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
            {
                return true;
            }
            return NeedAlterTo((CNS2Table)newState);

        }
        /// <summary>
        /// Checks run in order and return at the first difference. Once type and access control
        /// match, a target with renamed columns returns false right away, so body, flags, encoding
        /// and periods are not compared in that case.
        /// </summary>
        private bool NeedAlterTo(CNS2Table oTarget)
        {
            if (Type != oTarget.Type)
                return true;

            #region access control
            if (IsMaskEnabled != oTarget.IsMaskEnabled || IsRowPermissionEnabled != oTarget.IsRowPermissionEnabled)
                return true;
            #endregion
            if (oTarget.RenamedColumns != null && oTarget.RenamedColumns.Count > 0)
                return false;
            #region Table specific
            if (Type == TypeInd.Query)
            {
                // For query tables, the bodies are compared through the target database's mapper,
                // honouring the case-sensitive and space-insensitive compare options.
                var areTextEqual = oTarget.ParentDatabase.Mapper.AreTextsEqual(oTarget.m_tsBody.Text, m_tsBody.Text, RootManager.PLSettings.GetBoolean(PlOptionIdx.SensitiveCompare), RootManager.PLSettings.GetBoolean(PlOptionIdx.SpaceInsensitiveCompare), RootManager.DBType);
                if (!areTextEqual)
                    return true;
            }
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreDataCaptureAttribute))
            {
                if (DataCapture != oTarget.DataCapture)
                    return true;
            }
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreRestrictedDropAttribute))
            {
                if (RestrictedDrop != oTarget.RestrictedDrop)
                    return true;
            }
            // A Volatile difference counts only when its ignore option is off. RefreshImmediate,
            // Optimized and Maintenance differences always count.
            if ((Volatile != oTarget.Volatile&&
                !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreVolatileAttribute))
                || RefreshImmediate != oTarget.RefreshImmediate
                || Optimized != oTarget.Optimized
                || Maintenance != oTarget.Maintenance)
                return true;
            #endregion

            #region encoding specific
            if (Encoding != oTarget.Encoding && !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreTableEncoding))
                return true;
            #endregion
            #region Versions 10.0.
            // Periods are compared only when both connections report server version 10.0 or later.
            if (Connection.ServerVersion.CompareTo("10.0") >= 0 && oTarget.Connection.ServerVersion.CompareTo("10.0") >= 0)
            {
                var sourcePeriods = Periods;
                var targetPeriods = oTarget.Periods;

                // Pairs periods by name. A period present on only one side, or a pair that
                // NeedRecreateTo flags, forces an alter. For example, a source with only
                // SYSTEM_TIME and a target with SYSTEM_TIME and BUSINESS_TIME yields a pair whose
                // p1 is null, so the result is true.
                if (sourcePeriods.CollectPairs(targetPeriods, p => p.Name,
                                (p1, p2) => new { p1, p2 })
                                .Any(p => p.p1 == null || p.p2 == null || p.p1.NeedRecreateTo(p.p2)))
                    return true;
            }
            #endregion
            return false;
        }
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
            {
                return true;
            }
            return NeedRecreateTo((CNS2Table)newState);
        }
        /// <summary>
        /// Ordered checks where the first true result wins. Anything not caught here falls through
        /// to the reference-based check at the end.
        /// </summary>
        private bool NeedRecreateTo(CNS2Table oTarget)
        {
            if (Type == TypeInd.GlobalTemporary && CGTTableNeedRecreateTo(oTarget))
            {
                return true;
            }
            // A switch between Base and Query is not by itself a reason to recreate, and such a
            // switch also skips the body and RefreshImmediate checks below.
            bool baseQuery = BaseAndQuery(oTarget);

            if (Type != oTarget.Type && !baseQuery)
                return true;
            if (!baseQuery)
            {
                // For every pair that is not a Base/Query switch, the bodies are compared with the
                // same mapper and options as in the alter check.
                var areTextEqual = oTarget.ParentDatabase.Mapper.AreTextsEqual(oTarget.m_tsBody.Text, m_tsBody.Text, RootManager.PLSettings.GetBoolean(PlOptionIdx.SensitiveCompare), RootManager.PLSettings.GetBoolean(PlOptionIdx.SpaceInsensitiveCompare), RootManager.DBType);
                if (!areTextEqual)
                    return true;
                if (RefreshImmediate != oTarget.RefreshImmediate)
                    return true;
            }
            #region encoding specific
            if (Encoding != oTarget.Encoding && !RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreTableEncoding))
                return true;
            #endregion
            // For every type except Query, a needed change in column order forces a recreate.
            if (Type != TypeInd.Query || Type == TypeInd.Staging)
            {
                if (RecreationNeedToChangeColumnOrder(oTarget))
                {
                    return true;
                }
            }
            return NeedRecreateByRef(oTarget);
        }
        public override bool NeedRecreateByRef(ICNSNode newState)
        {
            if (base.NeedRecreateByRef(newState))
            {
                return true;
            }
            return NeedRecreateByRef((CNS2Table)newState);
        }
        /// <summary>
        /// Decides whether renamed or changed columns break objects that depend on this table.
        /// </summary>
        private bool NeedRecreateByRef(CNS2Table newState)
        {
            bool recreate = false;
            if (newState.RenamedColumns != null
                && newState.RenamedColumns.Any()
                )
            {
                // If any column is renamed, a referencing foreign, primary or unique key, or a
                // referencing query table, forces recreation.
                if (ReferencedBy.Any(r => r.ItemType == SQLObject.ConstraintForeignKey ||
                    r.ItemType == SQLObject.ConstraintPrimaryKey ||
                    r.ItemType == SQLObject.ConstraintUnique ||
                    (r.ItemType == SQLObject.Table && ((CNS2Table)r).Type == TypeInd.Query)
                ))
                    return true;
                // Collects the plain column names, excluding key expressions, that referencing
                // indexes use as key or included columns. For example, an index on A and B with A
                // renamed to C yields A and B, and A meets the rename keys, so the result is true.
                var idxColl = ReferencedBy.OfType<CNS2Index>().SelectMany(i => i.IndexedColumns.Where(c => !c.IsKeyExpression).Select(c => c.Name)
                                    .Concat(i.IncludedColumns.Where(c => !c.IsKeyExpression).Select(c => c.Name)));
                if (idxColl.Intersect(newState.RenamedColumns.Keys).Any())
                    return true;
            }

            ICollection<ICNSNode> lstAdd, lstDrop, lstAlter;
            bool bReorderChanged;
            // Column differences against newState, used by the dependent-query and mask checks
            // below.
            GetColumnsModifications(newState, out lstAdd, out lstDrop, out lstAlter, out bReorderChanged);
            bool bLstAddFilled = lstAdd != null && lstAdd.Count > 0;
            bool bLstDropFilled = lstDrop != null && lstDrop.Count > 0;
            bool bLstAlterFilled = lstAlter != null && lstAlter.Count > 0;

            if (!recreate)
            {
                // A referencing query table forces recreation when columns are renamed, altered,
                // dropped or reordered. Added columns alone do not force it.
                if (ReferencedBy.Any(r => r.ItemType == SQLObject.Table && ((CNS2Table)r).Type == TypeInd.Query))
                {
                    if ((newState.RenamedColumns != null && newState.RenamedColumns.Count > 0) ||
                        bLstAlterFilled || bLstDropFilled || bReorderChanged)
                        recreate = true;
                }
            }
            if (!recreate)
            {
                // Column masks that reference this table force recreation when the column they
                // guard is altered or renamed.
                List<ICNSNode> lstMask = ReferencedBy.Where(x => x.ItemType == SQLObject.TableColumnMask).ToList();
                if (lstMask.Count > 0)
                {
                    foreach (ICNSNode node in lstMask)
                    {
                        var mask = node as CNS2Mask;
                        if (mask != null)
                        {
                            if (lstAlter.Any(x => x.Name == mask.Column))
                            {
                                return true;
                            }
                            if (newState.RenamedColumns != null
                                && newState.RenamedColumns.Count > 0
                                && newState.RenamedColumns.Any(x => x.Key == mask.Column))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return recreate;
        }
        /// <summary>
        /// Global temporary table check. The target's comments are replaced with this table's for
        /// the comparison and then restored, so comments do not affect the result.
        /// </summary>
        private bool CGTTableNeedRecreateTo(CNS2Table oTarget)
        {
            var targetComments = oTarget.Comments;
            oTarget.Comments = Comments;
            var needsRecreation = CheckOnlyNeedAlterToWithoutNeedRecreateTo(oTarget);
            oTarget.Comments = targetComments;
            return needsRecreation;
        }
        public override bool NeedLoadReferencesTo(ICNSNode newState)
        {
            if (base.NeedLoadReferencesTo(newState))
            {
                return true;
            }
            return NeedLoadReferencesTo((CNS2Table)newState);
        }
        /// <summary>
        /// Any rename in the target means references must be reloaded.
        /// </summary>
        private bool NeedLoadReferencesTo(CNS2Table oTarget)
        {
            var rnColumns = oTarget.RenamedColumns;
            if (rnColumns != null && rnColumns.Any())
                return true;

            // Walks paired columns of the two tables. References are reloaded when a source column
            // has no counterpart or its name changed. For base targets, they are also reloaded
            // when nullability changes or the new type cannot be cast implicitly from the old one.
            var renamed = CollectRenamedColumnPairs(oTarget);
            foreach (var item in renamed)
            {
                CNS2Column origC = item.OriginalState as CNS2Column;
                CNS2Column newC = item.NewState as CNS2Column;
                if (origC != null)
                {
                    if (newC == null)
                        return true;
                    if (origC.Name != newC.Name)
                        return true;
                    // Runs the new datatype's property check against its column before the casting
                    // comparison uses it.
                    newC.Datatype.CheckProperties(newC);
                    if (oTarget.Type == TypeInd.Base && ((origC.NotNullable != newC.NotNullable) || CNS2Datatype.CastingSupport(newC.Datatype, origC.Datatype, DBType, RootManager.ServerForExecute.Connection.ServerVersion, oTarget.ParentDatabase.Mapper, true) != DB2TypeCastingInd.Implicitly))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True only for a switch between Base and Query in either direction; a null newState gives
        /// false.
        /// </summary>
        protected bool BaseAndQuery(CNS2Table newState)
        {
            if (newState == null)
                return false;

            return (this.Type == TypeInd.Query && newState.Type == TypeInd.Base)
                || (this.Type == TypeInd.Base && newState.Type == TypeInd.Query);
        }
        /// <summary>
        /// An auxiliary table is never a base for another node, and no table is a base for a
        /// tablespace.
        /// </summary>
        public override bool IsBaseFor(ICNSNode node)
        {
            if (this.Type == TypeInd.Auxilary || node.ItemType == SQLObject.Tablespace)
            {
                return false;
            }
            return base.IsBaseFor(node);
        }
        /// <summary>
        /// Stored procedure dependencies are filtered out here, so every check above that walks
        /// ReferencedBy ignores them.
        /// </summary>
        public override IEnumerable<ICNSNode> ReferencedBy
        {
            get
            {
                return base.ReferencedBy.Where(n => n.ItemType != SQLObject.StoredProcedureDependency);
            }
        }
        #endregion

        #region DB specific members

        #region properties

        #region Bit properties
        /// <summary>
        /// Each bit property below reads and writes one flag in m_bits. Setting false clears only
        /// that flag and leaves the others as they were.
        /// </summary>
        [PropertyCompare]
        public bool IsMaskEnabled
        {
            get { return ((m_bits & BitIdx.IsMaskEnabled) == BitIdx.IsMaskEnabled); }
            set
            {
                if (value)
                    m_bits |= BitIdx.IsMaskEnabled;
                else
                    m_bits &= ~BitIdx.IsMaskEnabled;
            }
        }
        [PropertyCompare]
        public bool IsRowPermissionEnabled
        {
            get { return ((m_bits & BitIdx.IsRowPermissionEnabled) == BitIdx.IsRowPermissionEnabled); }
            set
            {
                if (value)
                    m_bits |= BitIdx.IsRowPermissionEnabled;
                else
                    m_bits &= ~BitIdx.IsRowPermissionEnabled;
            }
        }
        [PropertyCompare]
        public bool RestrictedDrop
        {
            get { return ((m_bits & BitIdx.RestrictedDrop) == BitIdx.RestrictedDrop); }
            set
            {
                if (value)
                    m_bits |= BitIdx.RestrictedDrop;
                else
                    m_bits &= ~BitIdx.RestrictedDrop;
            }
        }
        [PropertyCompare]
        public bool Volatile
        {
            get { return ((m_bits & BitIdx.Volatile) == BitIdx.Volatile); }
            set
            {
                if (value)
                    m_bits |= BitIdx.Volatile;
                else
                    m_bits &= ~BitIdx.Volatile;
            }
        }
        public bool RefreshImmediate
        {
            get { return ((m_bits & BitIdx.RefreshImmediate) == BitIdx.RefreshImmediate); }
            set
            {
                if (value)
                    m_bits |= BitIdx.RefreshImmediate;
                else
                    m_bits &= ~BitIdx.RefreshImmediate;
            }
        }

        public bool Optimized
        {
            get { return ((m_bits & BitIdx.Optimized) == BitIdx.Optimized); }
            set
            {
                if (value)
                    m_bits |= BitIdx.Optimized;
                else
                    m_bits &= ~BitIdx.Optimized;
            }
        }
        public bool WithNoData
        {
            get { return ((m_bits & BitIdx.WithNoData) == BitIdx.WithNoData); }
            set
            {
                if (value)
                    m_bits |= BitIdx.WithNoData;
                else
                    m_bits &= ~BitIdx.WithNoData;
            }
        }
        public bool Summary
        {
            get { return ((m_bits & BitIdx.Summary) == BitIdx.Summary); }
            set
            {
                if (value)
                    m_bits |= BitIdx.Summary;
                else
                    m_bits &= ~BitIdx.Summary;
            }
        }
        /// <summary>
        /// Always false for global temporary tables. Otherwise true if the bit is set or the
        /// ScriptDataAddedToTables option is on.
        /// </summary>
        virtual public bool HasData
        {
            get { return Type != TypeInd.GlobalTemporary && (((m_bits & BitIdx.HasData) == BitIdx.HasData) || RootManager.PLSettings.GetBoolean(PlOptionIdx.ScriptDataAddedToTables)); }
            set
            {
                if (value)
                    m_bits |= BitIdx.HasData;
                else
                    m_bits &= ~BitIdx.HasData;
            }
        }
        [PropertyCompare]
        public bool Logged
        {
            get { return ((m_bits & BitIdx.Logged) == BitIdx.Logged); }
            set
            {
                if (value)
                    m_bits |= BitIdx.Logged;
                else
                    m_bits &= ~BitIdx.Logged;
            }
        }
        #endregion
        [PropertyCompare]
        public TypeInd Type
        {
            get { return m_indTableType; }
            set { m_indTableType = value; }
        }
        [PropertyCompare]
        public bool IsArchiveTable
        {
            get { return m_isArchiveTable; }
            set { m_isArchiveTable = value; }
        }
        /// <summary>
        /// The getter maps the raw tablespace id in the context of this table's full id and returns
        /// its name. The setter builds a fresh Tablespace id from a name, and null clears it.
        /// </summary>
        [PropertyCompare]
        virtual public string Tablespace
        {
            get
            {
                return RealTablespace == null
                    ? null
                    : GetMapped(RealTablespace, RealFullID).Name;
            }
            set
            {
                m_sTablespace = value == null
                    ? null
                    : NodeId.Create(value, SQLObject.Tablespace, null);
            }
        }
        public NodeId TablespaceId
        {
            get { return GetMapped(RealTablespace, RealFullID); }
        }
        /// <summary>
        /// Raw, unmapped id. It is virtual so subclasses can supply their own.
        /// </summary>
        virtual public NodeId RealTablespace
        {
            get { return m_sTablespace; }
        }

        [PropertyCompare]
        public DataCaptureInd DataCapture
        {
            get { return m_DataCapture; }
            set { m_DataCapture = value; }
        }

        /// <summary>
        /// The getter maps schema names in the stored text through the parent database's mapper
        /// when both are present. The setter stores the text as given.
        /// </summary>
        public String Body
        {
            get
            {
                if (ParentDatabase != null && ParentDatabase.Mapper != null)
                    return ParentDatabase.Mapper.MapSchemasInText(m_tsBody.Text);
                return m_tsBody.Text;
            }
            set { m_tsBody.Text = value; }
        }
        public String FuncPath
        {
            get { return m_sFuncPath; }
            set { m_sFuncPath = value; }
        }
        [PropertyCompare]
        public MaintenanceInd Maintenance
        {
            get { return m_indMaintenance; }
            set { m_indMaintenance = value; }
        }
        #endregion properties
        public bool? CopyIncludingDefaults
        {
            get { return m_bCopyIncludingDefaults; }
            set { m_bCopyIncludingDefaults = value; }
        }
        public bool? CopyIncludingIdentity
        {
            get { return m_bCopyIncludingIdentity; }
            set { m_bCopyIncludingIdentity = value; }
        }
        public DB2EncodingInd Encoding
        {
            get { return m_indEncoding; }
            set { m_indEncoding = value; }
        }
        /// <summary>
        /// Query tables refuse column drops, and typed tables refuse dropping an inherited UDB
        /// column. Both cases throw ApplicationException with a localized message before the base
        /// removes anything.
        /// </summary>
        public override void DropColumn(NodeId sColName)
        {
            if (Type == TypeInd.Query)
            {
                throw new ApplicationException(
                    PLHelper.GetResString("Exc__TableQuery_CannotRemoveCol",
                        Quote(sColName), NameQuoted)
                );
            }
            if (Type == TypeInd.Typed && Columns.ContainsKey(sColName) && Columns[sColName] is CNS2Column_UDB && ((CNS2Column_UDB)Columns[sColName]).Inherited)
            {
                throw new ApplicationException(
                    PLHelper.GetResString("Exc__TableTyped_CannotRemoveInhCol",
                        Quote(sColName), NameQuoted)
                );
            }
            base.DropColumn(sColName);
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Table; }
        }
        public override DBInd DBType
        {
            get { return DBInd.DB2; }
        }
        protected override SQLObject ColumnType
        {
            get { return SQLObject.TableColumn; }
        }

        /// <summary>
        /// Copies the base state, then the table fields only when the target is a CNS2Table.
        /// Periods are rebuilt by name in the target, and versioning becomes a new node parented to
        /// the target, so the target shares no Period or versioning object with the source.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2Table oTarget = iNodeTarget as CNS2Table;
            if (oTarget == null)
                return;

            oTarget.m_indTableType = m_indTableType;
            oTarget.m_sTablespace = m_sTablespace;
            oTarget.m_DataCapture = m_DataCapture;
            // Copies every flag at once, including the mask and row permission bits that are
            // assigned again below.
            oTarget.m_bits = m_bits;
            oTarget.m_tsBody.Text = m_tsBody.Text;
            oTarget.m_sFuncPath = m_sFuncPath;
            oTarget.m_indMaintenance = m_indMaintenance;
            oTarget.m_bCopyIncludingDefaults = m_bCopyIncludingDefaults;
            oTarget.m_bCopyIncludingIdentity = m_bCopyIncludingIdentity;
            oTarget.m_indEncoding = m_indEncoding;
            oTarget.Periods.Clear();
            foreach (var p in Periods)
            {
                var oTargetPeriod = oTarget.GetOrCreatePeriod(p.Name);
                // The mapped column ids are assigned, so the target period holds the ids as this
                // table maps them.
                oTargetPeriod.BeginColName = p.BeginColName;
                oTargetPeriod.EndColName = p.EndColName;
                oTargetPeriod.Inclusive = p.Inclusive;
            }
            oTarget.IsMaskEnabled = IsMaskEnabled;
            oTarget.IsRowPermissionEnabled = IsRowPermissionEnabled;

        if (this.Versioning != null)
            {
                var newVersioning = new CNS2Versioning(){Parent = oTarget};
                // The versioning node's id is the target's full id extended by a VersioningView id
                // with the same name.
                newVersioning.SetFullID(oTarget.RealFullID + NodeId.Create(oTarget.RealFullID.Name, SQLObject.VersioningView, null));
                oTarget.Versioning = newVersioning;
                this.Versioning.CopyTo(newVersioning);
            } 
            else {
                oTarget.Versioning = null;
            }
        }
        
        #region New methods
        #region Scriprting non-SQL extensions
        /// <summary>
        /// Builds ATTACH PARTITION text. An empty partition name is left out, the bounds are
        /// written as given, and the source schema and table are quoted per the QuotingType option,
        /// with StatementDelimiter at the end. For example, P1 with starting 1 inclusive and ending
        /// 10 exclusive gives STARTING (1) INCLUSIVE and ENDING (10) EXCLUSIVE on separate lines.
        /// </summary>
        public virtual string ScriptAttach(string partition, bool lowInclusive, string starting, bool highInclusive, string ending, string sourceSchema, string sourceTable)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("ALTER TABLE {0}{1}", ScriptFullName(), Environment.NewLine);
            sb.AppendFormat("  ATTACH PARTITION {0}", string.IsNullOrEmpty(partition) ? "" : partition + " ");
            sb.AppendFormat("{0}    STARTING ({1}) {2}{0}    ENDING ({3}) {4}", Environment.NewLine, starting, lowInclusive ? "INCLUSIVE" : "EXCLUSIVE", ending, highInclusive ? "INCLUSIVE" : "EXCLUSIVE");
            var quote = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType);
            sb.AppendFormat("{0}    FROM {1}.{2}{3}", Environment.NewLine, CNS2Node.QuoteName(sourceSchema, quote), CNS2Node.QuoteName(sourceTable, quote), StatementDelimiter);

            return sb.ToString();
        }
        /// <summary>
        /// The partition name is written as given. The target schema and table are quoted per the
        /// QuotingType option.
        /// </summary>
        public string ScriptDetach(string partition, string targetSchema, string targetTable)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("ALTER TABLE {0}{1}", ScriptFullName(), Environment.NewLine);
            var quote = (QuotingTypeInd)RootManager.PLSettings.GetOption(PlOptionIdx.QuotingType);
            sb.AppendFormat("  DETACH PARTITION {0} INTO {1}.{2}{3}", partition, CNS2Node.QuoteName(targetSchema, quote), CNS2Node.QuoteName(targetTable, quote), StatementDelimiter);

            return sb.ToString();
        }
        /// <summary>
        /// Unlike attach and detach, no statement delimiter is appended. An IN clause is added only
        /// when a partition tablespace is given and string.Compare finds it different from the
        /// table's own. LONG IN follows whenever a LOB tablespace is given.
        /// </summary>
        public string ScriptAddPartition(string partition, bool lowInclusive, string starting, bool highInclusive, string ending, string partTS, string lobTS)
        {
            var sb = new StringBuilder();

            sb.AppendFormat("ALTER TABLE {0}{1}", ScriptFullName(), Environment.NewLine);
            sb.AppendFormat("  ADD PARTITION {0}", string.IsNullOrEmpty(partition) ? "" : partition + " " + Environment.NewLine);
            sb.AppendFormat("    STARTING ({0}) {1} ENDING ({2}) {3}", starting, lowInclusive ? "INCLUSIVE" : "EXCLUSIVE", ending, highInclusive ? "INCLUSIVE" : "EXCLUSIVE");
            if (!string.IsNullOrEmpty(partTS) && string.Compare(Tablespace, partTS) != 0)
                sb.AppendFormat("{0}    IN {1}", Environment.NewLine, partTS);
            if (!string.IsNullOrEmpty(lobTS))
                sb.AppendFormat("{0}    LONG IN {1}", Environment.NewLine, lobTS);

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Only query tables carry body text.
        /// </summary>
        internal override bool HasTextOrBody
        {
            get { return Type == TypeInd.Query; }
        }
        
        /// <summary>
        /// For global temporary tables HasData is always false, so only the ScriptDataAddedToTables
        /// option can make this true.
        /// </summary>
        public bool ShouldGenerateDml
        {
            get { return HasData || RootManager.PLSettings.GetBoolean(PlOptionIdx.ScriptDataAddedToTables); }
        }

        /// <summary>
        /// Only z/OS tables can omit CREATE here. From server version 9, an auxiliary table in an
        /// implicit tablespace is skipped when the script machine will create its base table. This
        /// path requires pScriptMachine and a CNS2Table_ZOS instance; every other case defers to
        /// the base.
        /// </summary>
        public override bool CanOmitCreate(CNSScriptMachine pScriptMachine = null, ICNSPair pCNSPair = null)
        {
            if (DBType != DBInd.zOS)
                return false;
            var zTable = (CNS2Table_ZOS)this;
            if (Connection.ServerVersion.Major >= 9 && zTable.Type == TypeInd.Auxilary && zTable.TablespaceImplicit)
            {
                NodeId auxBaseId = zTable.AuxBaseTable;
                var basePair = pScriptMachine.PairByFullId(auxBaseId);
                if (basePair != null && basePair.WillCreated)
                    return true;
            }
            return base.CanOmitCreate(pScriptMachine, pCNSPair);
        }

        /// <summary>
        /// Creates the list on first access with capacity 1.
        /// </summary>
        public List<Period> Periods
        {
            get { return _periods ?? (_periods = new List<Period>(1)); }
        }

        /// <summary>
        /// Finds a period by exact name or appends a new one parented to this table, so periods
        /// added through here keep unique names.
        /// </summary>
        public Period GetOrCreatePeriod(string name)
        {
            var period = Periods.Find(p => p.Name == name);
            if (period == null)
            {
                Periods.Add(period = new Period { Name = name, Parent = this });
            }
            return period;
        }
        #endregion Methods
        #endregion DB specific members
    }
}
