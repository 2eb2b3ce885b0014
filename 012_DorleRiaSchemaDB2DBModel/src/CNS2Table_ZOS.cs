/*
 * Models a DB2 for z/OS table for schema comparison. It decides whether moving from one table
 * state to another needs an ALTER or a drop and recreate, and it copies and checks table
 * attributes. NeedAlterTo and NeedRecreateTo each run the base-class check first, then compare
 * z/OS attributes: procedures, tablespace placement and type, partitioning, archiving, columns,
 * periods and referencing constraints. Some of these rules depend on server version or on settings
 * read through RootManager.PLSettings. Many boolean attributes share one inherited m_bits flag
 * field. The nested TabPartitioning holds partition key columns and partitions and prints the
 * PARTITION BY RANGE clause, and TabArchivation holds the archive setting; CopyTo clones both so a
 * copy can change them independently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Properties;
using DorleRia.Schema.Common.Pl;

using DataTypeInd = DorleRia.Schema.Common.PlInterfaces.DataTypeInd;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>
	/// Implement methods to access and manage all DB2 tables.
	/// </summary>
	[DataContract]
	[KnownType(typeof (CNS2DatasetsTemplates))]
	[KnownType(typeof (CNS2Column_ZOS))]
	public class CNS2Table_ZOS : CNS2Table, ILabeled
	{
		#region Constructor
		public CNS2Table_ZOS() : base()
		{
            // Sets the inherited m_needReferences flag to true for every instance built through
            // this constructor.
            m_needReferences = true;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Define whether object should be ALTERED or not.
		/// </summary>
		/// <param name="newState">Object with new state.</param>
		/// <returns></returns>
		public override bool NeedAlterTo(ICNSNode newState)
		{
			// The base comparison runs first; the z/OS checks below only run when it finds no
			// reason to alter.
			if (base.NeedAlterTo(newState))
				return true;
			// A plain cast, so a newState of any other type throws InvalidCastException here.
			// NeedRecreateTo tests the type first and throws ArgumentException instead.
			return NeedAlterTo((CNS2Table_ZOS)newState);
		}

		/// <summary>
		/// Define whether object should be ALTERED or not.
		/// </summary>
		/// <param name="oTarget">Target object.</param>
		/// <returns></returns>
		private bool NeedAlterTo(CNS2Table_ZOS oTarget)
		{
			// A ValidProc difference counts only while the IgnoreCollate option is off. Label
			// below follows the same rule.
			if (ValidProc != oTarget.ValidProc)
			{
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCollate))
					return true;
			}

			// An Append difference counts only when both the source and target servers are at
			// least version 9.0. On older servers it is ignored.
			if (Append != oTarget.Append && Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0
				&& oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
				return true;
			if (Clone != oTarget.Clone)
				return true;
			if (Auditing != oTarget.Auditing)
				return true;
			if (!Partitioning.IsEquals(oTarget.Partitioning))
				return true;

            // A tablespace type change matters only across the 9.0 boundary, and only in limited
            // cases. Example: a source at 9.0 or later with type GROWTH and a target below 9.0
            // with another type needs no alter, while any non-GROWTH source type does. When both
            // servers are on the same side of 9.0, any type difference needs an alter.
            if (TablespaceType != oTarget.TablespaceType)
            {
                if (Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0 && oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) < 0)
                {
                    if(TablespaceType != CNS2Tablespace.TypeInd.GROWTH)
                    {
                        return true;
                    }
                }
                else if (Connection.ServerVersion.CompareTo(CNSVersion.V9_0) < 0 && oTarget.Connection.ServerVersion.CompareTo(CNSVersion.V9_0) >= 0)
                {
                    if (oTarget.TablespaceType != CNS2Tablespace.TypeInd.GROWTH)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
           
			// Passing false means the archive table creator is compared too, not only the enabled
			// flag and table name.
			if (!Archivation.IsEquals(oTarget.Archivation, false))
				return true;
			if (Label != oTarget.Label)
			{
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCollate))
					return true;
			}
          
			// Columns are paired by name. Only columns present on both sides (c1 and c2 non-null) are
			// checked for a changed hash key position, so added or dropped columns are ignored
			// here.
			if (PairCollector.CollectPairs(
				Columns.Cast<CNS2Column_ZOS>(),
				oTarget.Columns.Cast<CNS2Column_ZOS>(), 
				c => c.Name,
				(c1, c2) => new { c1, c2 }).Any(
				c => (c.c1 != null && c.c2 != null && (c.c1.HashKeyColSeq != c.c2.HashKeyColSeq))))
				return true;

			// No difference in any z/OS-specific alterable attribute was found.
			return false;
		}

		/// <summary>
		/// Define whether object should be RECREATED or not.
		/// </summary>
		/// <param name="newState">Object with new state.</param>
		/// <returns></returns>
		public override bool NeedRecreateTo(ICNSNode newState)
		{
			// Unlike NeedAlterTo, this rejects other node types up front with ArgumentException.
			if (!(newState is CNS2Table_ZOS))
				throw new ArgumentException();
			if (base.NeedRecreateTo(newState))
				return true;
			return NeedRecreateTo((CNS2Table_ZOS)newState);
		}

		/// <summary>
		/// Define whether object should be RECREATED or not.
		/// </summary>
		/// <param name="oTarget">Target object.</param>
		/// <returns></returns>
		private bool NeedRecreateTo(CNS2Table_ZOS oTarget)
		{
			// An EditProc difference forces a recreate only while the IgnoreCollate option is off.
			if (EditProc != oTarget.EditProc)
			{
				if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.IgnoreCollate))
					return true;
			}

			// ObjId defaults to -1, so the ids are compared only when both sides carry a real
			// (non-negative) id.
			if (ObjId >= 0 && oTarget.ObjId >= 0 && ObjId != oTarget.ObjId)
				return true;

			// A base table present on only one side forces a recreate. When both are present they
			// are compared with Equals.
			if (this.AuxBaseTable == null)
			{
				if (oTarget.AuxBaseTable != null)
					return true;
			}
			else if (!AuxBaseTable.Equals(oTarget.AuxBaseTable))
				return true;
			if (AuxColName != oTarget.AuxColName)
				return true;
			if (AuxPartition != oTarget.AuxPartition)
				return true;
            if (AcceleratorName != oTarget.AcceleratorName)
                return true;
            

            // Tablespace and database placement is only compared when the LoadData option is off.
            // The implicit flags must match, and explicit names are compared only when that side
            // is not implicit.
            if (!RootManager.PLSettings.GetBoolean(PlOptionIdx.LoadData))
            {
                if (TablespaceImplicit != oTarget.TablespaceImplicit)
                    return true;

                if (!TablespaceImplicit && Tablespace != oTarget.Tablespace)
                    return true;

                if (DatabaseImplicit != oTarget.DatabaseImplicit)
                    return true;

                if (!DatabaseImplicit && TablespaceDB != oTarget.TablespaceDB)
                    return true;
            }

          
            // Any change of tablespace type or DSSize forces a recreate here, even where
            // NeedAlterTo would tolerate the type change across the 9.0 boundary.
            if (TablespaceType != oTarget.TablespaceType || ! DSSize.Equals(oTarget.DSSize))
				return true;

			var ourColumns = Columns.Cast<CNS2Column_ZOS>();
			var otherColumns = oTarget.Columns.Cast<CNS2Column_ZOS>();

			// The partition checks below run only when the partitioning as a whole differs.
			// Example: source partitions {1,2,3} against target {1,2} recreate because 3 is
			// missing. Target {1,2,3,4} against source {1,2,3} recreates only in Full manage mode.
			if (!Partitioning.IsEquals(oTarget.Partitioning))
			{
				foreach (var p in Partitioning.Partitions.Keys)
					if (!oTarget.Partitioning.Partitions.ContainsKey(p))
						return true;
				// Partition key columns must match one for one, in key order, by name and
				// Descended flag. A reorder or a change of direction counts as a difference.
				if (!Partitioning.Columns.Values.Cast<CNS2Table_ZOS.TabPartitioning.TabPartColumn>().SequenceEqual(
					 oTarget.Partitioning.Columns.Values.Cast<CNS2Table_ZOS.TabPartitioning.TabPartColumn>(),
					 (p1, p2) => p1 != null && (p2 != null && Equals(p1.Name, p2.Name) && p1.Descended == p2.Descended)))
					return true;

				if (RootManager.ManageMode == ManageModeInd.Full)
					foreach (var p in oTarget.Partitioning.Partitions.Keys)
						if (!Partitioning.Partitions.ContainsKey(p))
							return true;

				// With partitioning changed, any column of DECIMALFLOAT, ROWID, TIMESTAMPTZ or
				// TIMETZ type on either side forces a recreate.
				foreach (var c in ourColumns.Concat(otherColumns))
					if (c.Datatype.TypeInd == DataTypeInd.DECIMALFLOAT ||
					    c.Datatype.TypeInd == DataTypeInd.ROWID ||
					    c.Datatype.TypeInd == DataTypeInd.TIMESTAMPTZ ||
					    c.Datatype.TypeInd == DataTypeInd.TIMETZ)
						return true;
			}
         
            // The rename map belongs to the target state. It maps the source column's real name to
            // its new name, so renamed columns still pair up.
            IDictionary<string, string> rename = oTarget.RenamedColumns;
			// Source columns are keyed by their renamed name when one exists, otherwise by Name.
			// Target columns are always keyed by Name.
			var pairs = PairCollector.CollectPairs(ourColumns, otherColumns, node => rename != null && rename.ContainsKey(node.RealFullID.Name)
				? rename[node.RealFullID.Name]
				: node.Name, node => node.Name, (c1, c2) => new { c1, c2 });
			foreach (var p in pairs)
			{
				CNS2Column_ZOS firstNode = p.c1;
				CNS2Column_ZOS secondNode = p.c2;
				// Only a column new in the target matters here. If it is NOT NULL with no default,
				// existing rows could not be given a value, so the table is recreated.
				if (firstNode == null || secondNode == null)
				{
					// the column definitions are incompatible
					if (secondNode != null && firstNode == null && secondNode.NotNullable && secondNode.Default == CNS2Column_ZOS.DefaultInd.None)
						return true;
				}
			}
          
			// These checks apply only when both servers report version 10.0 or later.
			if (Connection.ServerVersion.CompareTo("10.0") >= 0 && oTarget.Connection.ServerVersion.CompareTo("10.0") >= 0)
			{
				// For an implicit tablespace, any change in logging, compression, buffer pool,
				// DSSize, member clustering or modification tracking forces a recreate.
				if (TablespaceImplicit && (Logged != oTarget.Logged || Compress != oTarget.Compress || Bufferpool != oTarget.Bufferpool
				                           || !DSSize.Equals(oTarget.DSSize) || Bufferpool != oTarget.Bufferpool || MemberCluster != oTarget.MemberCluster
				                           || TrackMod != oTarget.TrackMod))
				    return true;
				if (!HashSpace.Equals(oTarget.HashSpace))
					return true;
					
				// Periods are paired by name. A period that is new in the target, or a shared
				// period whose own NeedRecreateTo says so, forces a recreate; periods only in the
				// source do not.
				if (PairCollector.CollectPairs(Periods, oTarget.Periods, p => p.Name, (p1, p2) => new { p1, p2 }).Any(
					p => p.p2 != null && (p.p1 == null || p.p1.NeedRecreateTo(p.p2))))
					return true;
			}

			// When both sides name a clone base table, the clone check runs first and can force a
			// recreate on its own.
			if (!string.IsNullOrWhiteSpace(CloneBaseTableName) && !string.IsNullOrWhiteSpace(oTarget.CloneBaseTableName))
			{
				if (CloneNeedRecreateTo(oTarget))
					return true;

				return NeedRecreateByRef(oTarget);
            }

            // Without clone names on both sides, the outcome rests on the referencing constraints
            // alone.
            return NeedRecreateByRef(oTarget);
        }

        public override bool NeedRecreateByRef(ICNSNode newState)
		{
            // A true base result is returned as is. Otherwise the z/OS constraint check decides.
            if (base.NeedRecreateByRef(newState))
				return base.NeedRecreateByRef(newState);
			return NeedRecreateByRef((CNS2Table_ZOS)newState);
        }

        /// <summary>
        /// Returns true only when the table is referenced by a READ, UNIQUE, primary key or CHECK
        /// constraint and either a column is removed or a compared column's name appears in a CHECK
        /// constraint's expression.
        /// </summary>
        private bool NeedRecreateByRef(CNS2Table_ZOS newState)
        {
            bool NeedAlter = false;
            if (!NeedAlter && ReferencedBy.Any(r => IsConstraint(r)))
            {
                ICollection<ICNSNode> ColumnsToAdd;
                ICollection<ICNSNode> ColumnsToRemove;
                ICollection<ICNSNode> ColumnsForComparing;
                bool ColumnsEqual;
                // GetColumnsModifications splits the columns into added, removed and compared sets
                // against newState.
                GetColumnsModifications(newState, out ColumnsToAdd, out ColumnsToRemove, out ColumnsForComparing, out ColumnsEqual);

                // Removing any column while constraints reference the table forces a recreate.
                if (ColumnsToRemove.Count > 0)
                {
                    return true;
                }

                if (ColumnsForComparing.Count > 0)
                {
                    // Only CHECK constraints are scanned for column names; other constraint kinds
                    // count only through the removal rule above.
                    List<ICNSNode> Constraints = new List<ICNSNode>();
                    foreach (var r in ReferencedBy)
                    {
                        if(r.ItemType == SQLObject.CHECK_C)
                        { 
                            Constraints.Add(r);
                        }
                    }

                    foreach (var cp in ColumnsForComparing)
                    {
                        foreach (var constraint in Constraints)
                        {
                            List<string> Identifiers = ((CNS2Constraint)constraint).GetExpressionIdentifiers();
                            foreach(var id in Identifiers)
                            {
                                // The test is substring containment: a compared column named A
                                // matches an expression identifier such as ABC.
                                if (id.Contains(cp.Name))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no constraint-driven reason was found, giving false.
            return NeedAlter;
        }
        /// <summary>
        /// Lists the referencing item types that count as constraints for NeedRecreateByRef: READ,
        /// UNIQUE, primary key and CHECK.
        /// </summary>
        private bool IsConstraint(ICNSNode pNode)
        {
            if (pNode.ItemType == SQLObject.READ_C || pNode.ItemType == SQLObject.UNIQUE_C ||
                pNode.ItemType == SQLObject.PRIKEY_C || pNode.ItemType == SQLObject.CHECK_C)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// chech if only works that not need recreating
        /// </summary>
        /// <param name="oTarget"></param>
        /// <returns></returns>
        private bool CloneNeedRecreateTo(CNS2Table_ZOS oTarget)
		{
			// The target's Label and Comments are replaced with this table's values for the check,
			// so differences in them alone do not count, and are then put back.
			var tmpLabel = oTarget.Label;
			var tmpComments = oTarget.Comments;

			oTarget.Label = Label;
			oTarget.Comments = Comments;

			// The result of CheckOnlyNeedAlterToWithoutNeedRecreateTo is passed on only when both
			// tables also name a clone base table.
			var result = CheckOnlyNeedAlterToWithoutNeedRecreateTo(oTarget);

			oTarget.Comments = tmpComments;
			oTarget.Label = tmpLabel;
			return result && !string.IsNullOrWhiteSpace(CloneBaseTableName) && !string.IsNullOrWhiteSpace(oTarget.CloneBaseTableName);
		}

		/// <summary>
		/// Define whether object has GENERATED ALWAYS columns.
		/// </summary>
		public override bool HasGeneratedAlwaysColumn
		{
			get
			{
				// The base answer wins when true. Otherwise, only on servers with major version 10
				// or later, row-begin, row-end and transaction-start-id generated columns also
				// count.
				if (!base.HasGeneratedAlwaysColumn)
				{
                    if (Connection.ServerVersion.Major >= 10)
                    {
                        return Columns.Cast<CNS2Column>()
                            .Any(
                                c =>
                                    c.GenerateType == CNS2Column.GenerateTypeInd.RowBegin ||
                                    c.GenerateType == CNS2Column.GenerateTypeInd.RowEnd ||
                                    c.GenerateType == CNS2Column.GenerateTypeInd.TransactionStartId);
                    }

                    return false;
				}

				return true;
			}
		}

		#region IsReference
		/// <summary>
		/// Define whether node is a reference or not.
		/// </summary>
		/// <param name="node">Node.</param>
		/// <returns></returns>
		public override bool IsReference(ICNSNode node)
		{
			// For a node that is not a z/OS table, the base rule applies.
			CNS2Table_ZOS test = node as CNS2Table_ZOS;
			if (test == null)
				return base.IsReference(node);

			// For z/OS tables the answer depends only on this table's own Type: every type except
			// Auxilary counts as a reference.
			return Type != TypeInd.Auxilary;
		}
		#endregion IsReference


		/// <summary>
		/// Define whether tablespace should be deleted before the table define.
		/// </summary>
		/// <returns>True, if should, else false.</returns>
		public override bool NeedDropTablespace(CNS2Tablespace tspace)
		{
			// Together these two checks return true for any partitioned, explicitly declared
			// tablespace, segmented or not. All other cases go to the base rule.
			if (TablespacePartitioned && !TablespaceSegmented && !TablespaceImplicit)
				return true;

			if (TablespacePartitioned && TablespaceSegmented && !TablespaceImplicit)
                return true;

            return base.NeedDropTablespace(tspace);
		}

		public override void CopyTo(ICNSNode iNodeTarget)
		{
			// The base copy runs first. The z/OS fields are filled only when the target really is
			// a CNS2Table_ZOS; otherwise the method stops after the base copy.
			base.CopyTo(iNodeTarget);
			CNS2Table_ZOS oTarget = iNodeTarget as CNS2Table_ZOS;
			if (oTarget == null)
				return;

			oTarget.TablesInTablespacesCount = TablesInTablespacesCount;
			oTarget.m_sTablespaceDB = m_sTablespaceDB;
			// Copying m_bits carries every packed flag at once, including Clone, Append,
			// Cardinality and the tablespace flags.
			oTarget.m_bits = m_bits;
			oTarget.m_sEditProc = m_sEditProc;
			oTarget.m_sValidProc = m_sValidProc;
			oTarget.m_indAuditing = m_indAuditing;
			oTarget.m_indPageNum = m_indPageNum;
			oTarget.m_nObjId = m_nObjId;
			oTarget.m_TableStatus = m_TableStatus;
			oTarget.m_indTablespaceType = m_indTablespaceType;
			// Partitioning and archiving are cloned so the copy can change them without affecting
			// this table. Fields not assigned here, such as _partitioningReset, _dataTemplates,
			// acceleratorName and m_createdts, keep the target's values.
			oTarget._partitioning = (_partitioning == null) ? null : _partitioning.Clone();
			oTarget.m_AuxBaseTable = m_AuxBaseTable;
			oTarget.m_sAuxColName = m_sAuxColName;
			oTarget.m_nAuxPartition = m_nAuxPartition;
			oTarget.m_sLabel = m_sLabel;
			oTarget.m_SpaceCCSIDs = m_SpaceCCSIDs;
			oTarget.IndexControlledPartitioning = IndexControlledPartitioning;
			oTarget.m_DSSize = m_DSSize;
			oTarget.Logged = Logged;
			oTarget.Compress = Compress;
			oTarget.Bufferpool = Bufferpool;
			oTarget.MemberCluster = MemberCluster;
			oTarget.TrackMod = TrackMod;
			oTarget.HashSpace = HashSpace;
			oTarget.cloneBaseTableName = cloneBaseTableName;
			oTarget._archivation = (_archivation == null) ? null : (TabArchivation)_archivation.Clone();
		}

		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);

			// With neither a tablespace nor a tablespace database given, the tablespace is treated
			// as implicit.
			if (Tablespace == null && m_sTablespaceDB == null)
				TablespaceImplicit = true;

			// FEDERATED_TOOL maintenance is turned into SYSTEM during the property check.
			if (Maintenance == MaintenanceInd.FEDERATED_TOOL)
			{
				_ = AssertConfig.SwitchOn;
				Maintenance = MaintenanceInd.SYSTEM;
			}
		}

		#endregion

		#region Properties
		/// <summary>
		/// Define whether table should be cloned using option VALUE COMPRESSION or not.
		/// </summary>
		public bool Clone
		{
			get
			{
				// Each boolean property below is one bit of m_bits. The getter tests the bit, and
				// the setter ORs it in or ANDs with its complement, leaving the other flags
				// unchanged.
				return (bool)((m_bits & BitIdx.ValueCompression) == BitIdx.ValueCompression);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.ValueCompression;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.ValueCompression));
			}
		}

		/// <summary>
		/// Define whether table tablespace is implicitly declared or not.
		/// </summary>
		public bool TablespaceImplicit
		{
			get
			{
				// A GlobalTemporary table always reads as implicit, whatever the stored bit says,
				// so setting this to false has no visible effect for such tables.
				return (bool)(Type == TypeInd.GlobalTemporary || (m_bits & BitIdx.NotLoggedInitially) == BitIdx.NotLoggedInitially);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.NotLoggedInitially;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.NotLoggedInitially));
			}
		}

		/// <summary>
		/// Define whether table database is implicitly declared or not.
		/// </summary>
		[PropertyCompare]
		public bool DatabaseImplicit
		{
			get
			{
				return (bool)((m_bits & BitIdx.WithEmptyTable) == BitIdx.WithEmptyTable);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.WithEmptyTable;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.WithEmptyTable));
			}
		}

		/// <summary>
		/// Define whether table is partitioned or not.
		/// </summary>
		[PropertyCompare]
		public bool TablespacePartitioned
		{
			get
			{
				return (bool)((m_bits & BitIdx.ActivateNoLogging) == BitIdx.ActivateNoLogging);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.ActivateNoLogging;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.ActivateNoLogging));
			}
		}

		/// <summary>
		/// Define whether table tablespace is segmented or not.
		/// </summary>
		[PropertyCompare]
		public bool TablespaceSegmented
		{
			get
			{
				return (bool)((m_bits & BitIdx.Cycled) == BitIdx.Cycled);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.Cycled;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.Cycled));
			}
		}
      
        public bool TablespaceUniversal
        {
            get
            {
                // True only for a GROWTH or RANGE tablespace that is flagged both partitioned and
                // segmented.
                if (TablespaceType == CNS2Tablespace.TypeInd.GROWTH || TablespaceType == CNS2Tablespace.TypeInd.RANGE)
                {
                    if (TablespacePartitioned)
                    {
                        return TablespaceSegmented;
                    }
                }

                return false;
            }
        }


		/// <summary>
		/// Define whether object has APPEND or not.
		/// </summary>
		[PropertyCompare]
		public bool Append
		{
			get
			{
				return (bool)((m_bits & BitIdx.Append) == BitIdx.Append);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.Append;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.Append));
			}
		}

		/// <summary>
		/// Indicates whether cardinality tracking is activated or deactivated for the table.
		/// </summary>
		public bool Cardinality
		{
			get
			{
				return (bool)((m_bits & BitIdx.DistributedByReplication) == BitIdx.DistributedByReplication);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.DistributedByReplication;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.DistributedByReplication));
			}
		}

		/// <summary>
		/// Define whether to use type defaults for COPY, or not.
		/// </summary>
		public bool CopyUsingTypeDefaults
		{
			get
			{
				// This flag shares the Invalid bit with IndexControlledPartitioning, so setting
				// either one also sets the other.
				return (bool)((m_bits & BitIdx.Invalid) == BitIdx.Invalid);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.Invalid;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.Invalid));
			}
		}

		public bool IndexControlledPartitioning
		{
			get
			{
				// Also true without the bit when the tablespace is partitioned but no partitioning
				// clause exists. Reading Partitioning here creates an empty TabPartitioning if
				// none is set.
				return (bool)((m_bits & BitIdx.Invalid) == BitIdx.Invalid || ! Partitioning.IsExists && TablespacePartitioned);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.Invalid;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.Invalid));
			}
		}

		/// <summary>
		/// Indicates whether the table is a member cluster.
		/// </summary>
		public bool MemberCluster
		{
			get
			{
				return (bool)((m_bits & BitIdx.OnCommit) == BitIdx.OnCommit);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.OnCommit;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.OnCommit));
			}
		}

		/// <summary>
		/// Indicates whether modifications to the table are tracked or not.
		/// </summary>
		[PropertyCompare]
		public bool TrackMod
		{
			get
			{
				return (bool)((m_bits & BitIdx.OnRollback) == BitIdx.OnRollback);
			}
			set
			{
				if (value)
					m_bits |= BitIdx.OnRollback;
				else
					m_bits &= unchecked((BitIdx)(~(int)BitIdx.OnRollback));
			}
		}

		/// <summary>
		/// Backing value for CreatedTS. It is not a data member and CopyTo does not assign it.
		/// </summary>
		private long m_createdts;
		/// <summary>
		/// Property for access to BIGINT SYSPROC.BIGINT_CONV_TIMESTAMP
		/// function for access TIMESTAMP.
		/// </summary>
		public long CreatedTS
		{
			get
			{
				return m_createdts;
			}
			set
			{
				m_createdts = value;
			}
		}

		#region Tablespace & index params
		/// <summary>
		/// Property for direct access to scalar value of tablespace database.
		/// </summary>
		public string TablespaceDB
		{
			get
			{
				// The stored database id is passed through GetMapped with this table's RealFullID,
				// and only the resulting name is returned.
				if (m_sTablespaceDB != null)
					return GetMapped(m_sTablespaceDB, RealFullID).Name;
				else
					return null;
			}
			set
			{
				// The name is wrapped as a DATABASE node id; null clears it.
				m_sTablespaceDB = (value == null) ? null : NodeId.Create(value, SQLObject.DATABASE, null);
			}
		}

		public override NodeId RealTablespace
		{
			get
			{
				// When the tablespace's parent differs from the stored database, the getter
				// rebuilds the tablespace id under that database and keeps the rebuilt id in
				// m_sTablespace.
				if (m_sTablespaceDB != null && m_sTablespace != null && m_sTablespaceDB != m_sTablespace.Parent)
					m_sTablespace = NodeId.Create(m_sTablespaceDB, m_sTablespace.Current);
				return m_sTablespace;
			}
		}

		public NodeId RealTablespaceDB
		{
			get
			{
				return m_sTablespaceDB;
			}
		}

		/// <summary>
		/// The method returns the DATABASE identifier.
		/// </summary>
		protected internal NodeId GetDatabaseID()
		{
			// Uses the mapped TablespaceDB name, so the id reflects any name mapping; it is null
			// when no database is set.
			if (TablespaceDB != null)
				return NodeId.Create(TablespaceDB, SQLObject.DATABASE, null);
			return null;
		}

		/// <summary>
		/// Define type of tablespace object belongs to.
		/// </summary>
		public CNS2Tablespace.TypeInd TablespaceType
		{
			get
			{
				return m_indTablespaceType;
			}
			set
			{
				m_indTablespaceType = value;
			}
        }
        public IList<ICNSNode> DatasetsTemplates 
        {
            get
            {
                return _dataTemplates;
            }
        }
		#endregion

		#region Compare-related properties
		public override bool HasData
		{
			get
			{
				// Auxiliary tables never report data, whatever the base value says. The setter
				// passes straight to the base.
				return base.HasData && Type != TypeInd.Auxilary;
			}
			set
			{
				base.HasData = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute EditProc.
		/// </summary>
		public string EditProc
		{
			get
			{
				return m_sEditProc;
			}
			set
			{
				m_sEditProc = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute ValidProc.
		/// </summary>
		public string ValidProc
		{
			get
			{
				return m_sValidProc;
			}
			set
			{
				m_sValidProc = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute PageNum.
		/// </summary>
		[PropertyCompare]
		public PageNumInd PageNum
		{
			get
			{
				return m_indPageNum;
			}
			set
			{
				m_indPageNum = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute Auditing.
		/// </summary>
		[PropertyCompare]
		public AuditingInd Auditing
		{
			get
			{
				return m_indAuditing;
			}
			set
			{
				m_indAuditing = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute ObjId.
		/// </summary>
		public short ObjId
		{
			get
			{
				return m_nObjId;
			}
			set
			{
				m_nObjId = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute Partitioning.
		/// </summary>
		[PropertyCompareCompound]
		public TabPartitioning Partitioning
		{
            get
            {
                // A partitioning set through SetTablePartitions takes precedence over the stored
                // one. It is not serialized, and assigning Partitioning does not clear it.
                if (_partitioningReset != null)
                {
                    return _partitioningReset;
                }

                // Created lazily, so the getter never returns null.
                return _partitioning ?? (_partitioning = new TabPartitioning());
            }
			set
            {
                _partitioning = value;
            }
        }
        /// <summary>
        /// Installs an override that Partitioning returns instead of _partitioning until it is
        /// replaced; null removes the override.
        /// </summary>
        public void SetTablePartitions(TabPartitioning partitioning)
        {
            _partitioningReset = partitioning;
        }

        /// <summary>
        /// Property fo acces to scalar value of attribute Archivation.
        /// </summary>
        [PropertyCompareCompound]
		public TabArchivation Archivation
		{
			get
			{
				// Created lazily, so comparisons and Print always get an instance.
				if (_archivation == null)
					_archivation = new TabArchivation();
				return _archivation;
			}
			set
			{
				_archivation = value;
			}
		}
		#endregion

		#region AA-related properties

		/// <summary>
		/// Property for access to scalar value of attribute AuxBaseTable.
		/// </summary>
		public NodeId AuxBaseTable
		{
			get
			{
				// Passes the stored id through GetMapped with no context id.
				return GetMapped(m_AuxBaseTable, null);
			}
			set
			{
				m_AuxBaseTable = value;
			}
        }
        public string CloneBaseTableName
        {
            get { return cloneBaseTableName; }
            set { cloneBaseTableName = value; }
        }
		public NodeId GetAuxBaseTableID()
		{
			// Returns null when no base table, or one without a name, is stored.
			if (m_AuxBaseTable == null || string.IsNullOrEmpty(m_AuxBaseTable.Name))
				return null;

			// The owner defaults to the parent schema's name when the stored id has none, giving a
			// SCHEMA.TABLE node id.
			var res = NodeId.Create((m_AuxBaseTable.Owner != null) ? m_AuxBaseTable.Owner : ParentSchema.Name,
				SQLObject.SCHEMA, m_AuxBaseTable.Name, SQLObject.TABLE, null);
			return res;
		}

		/// <summary>
		/// Property for access to scalar value of attribute AuxColName.
		/// </summary>
		public string AuxColName
		{
			get
			{
				return m_sAuxColName;
			}
			set
			{
				m_sAuxColName = value;
			}
		}

		/// <summary>
		/// Property for access to scalar value of attribute AuxPartition.
		/// </summary>
		public short AuxPartition
		{
			get
			{
				return m_nAuxPartition;
			}
			set
			{
				m_nAuxPartition = value;
			}
		}
		#endregion

        #region ILabeled Members
        public string Label
        {
            get
            {
                return m_sLabel;
            }
            set
            {
                m_sLabel = value;
            }
        }

        [PropertyCompare]
        public TableStatusInd TableStatus
        {
            get
            {
                return m_TableStatus;
            }
            set
            {
                m_TableStatus = value;
            }
        }

        #endregion

        #region Helper methods	
        [PropertyCompare]
        public bool IsComplete()
        {
            // Requires an exact flag combination. Example: TableStatusNormal|StatusNormal (0x41)
            // and TableStatusNormal|StatusComleteUC (0x201) are complete, while 0x441, which adds
            // CheckPending, is not.
            return TableStatus == (TableStatusInd.TableStatusNormal | TableStatusInd.StatusNormal)
                        || TableStatus == (TableStatusInd.TableStatusNormal | TableStatusInd.StatusComleteUC);
        }
		#endregion

		/// <summary>
		/// True when at least one column reports RequiredAuxTable; false for a table with no
		/// columns.
		/// </summary>
		[PropertyCompare]
		protected internal bool RequiredAuxTable
		{
			get
			{
				// clob or xml columns
				return Columns.Cast<CNS2Column_ZOS>().Any(c => c.RequiredAuxTable);
			}
		}

		protected internal bool ForceIncludeTablespace
		{
			get
			{
				// Auxiliary tables and tables with a complete partitioning definition (key columns
				// and partitions) always carry their tablespace.
				return Type == TypeInd.Auxilary || Partitioning.IsExists;
			}
		}

        [PropertyCompare]
        internal CNS2Tablespace_ZOS.CCSIDs SpaceCCSIDs
        {
            get
            {
                return m_SpaceCCSIDs;
            }
            set
            {
                m_SpaceCCSIDs = value;
            }
        }

        #endregion properties

        #region serializable fields
        [DataMember]
        private string cloneBaseTableName;

        [DataMember]
        private string acceleratorName;
        [DataMember]
        private SizeExt m_DSSize;

        [DataMember]
        [PropertyCompare]
        public bool? Compress { get; set; }

        [DataMember]
        [PropertyCompare]
        public string Bufferpool
        {
            get
            {
                // Mapped through GetMapped as a BUFFERPOOL name, so the getter can return a
                // different name than was set.
                return GetMapped(_bufferpool, SQLObject.BUFFERPOOL, null);
            }
            set
            {
                _bufferpool = value;
            }
        }
        [DataMember]
        public SizeExt? HashSpace { get; set; }
        public SizeExt DSSize
        {
            get
            {
                return m_DSSize;
            }
            set
            {
                m_DSSize = value;
            }
        }
        /// <summary>
        /// Identifies this model as DB2 for z/OS for code that branches on the database type.
        /// </summary>
        public override DBInd DBType 	{ get { return DBInd.DB2_ZOS; } }

        public string AcceleratorName
        {
            get
            {
                return acceleratorName;
            }
            set
            {
                acceleratorName = value;
            }
        }

        [DataMember]
        public short TablesInTablespacesCount { get; set; }

        [DataMember]
        private NodeId m_sTablespaceDB;
        [DataMember]
        private string m_sEditProc;
        [DataMember]
        private string m_sValidProc;
        [DataMember]
        private AuditingInd m_indAuditing;
        /// <summary>
        /// -1 marks an unknown object id, which NeedRecreateTo skips when comparing.
        /// </summary>
        [DataMember]
        private short m_nObjId = -1;

        [DataMember]
        private PageNumInd m_indPageNum;
        /// <summary>
        /// The default status, TableStatusNormal|StatusNormal, makes a new table complete according
        /// to IsComplete.
        /// </summary>
        [DataMember]
        private TableStatusInd m_TableStatus = TableStatusInd.TableStatusNormal | TableStatusInd.StatusNormal;
       
        [DataMember]
        private TabPartitioning _partitioning;
        /// <summary>
        /// Not a data member, so the override set by SetTablePartitions is lost on serialization.
        /// </summary>
        private TabPartitioning _partitioningReset;
        [DataMember]
        private TabArchivation _archivation;

        [DataMember] 
        private NodeId m_AuxBaseTable;
        [DataMember]
        private string m_sAuxColName;
        [DataMember]
        private short m_nAuxPartition;

        [DataMember]
        private CNS2Tablespace.TypeInd m_indTablespaceType;
        [DataMember]
        private CNS2Tablespace_ZOS.CCSIDs m_SpaceCCSIDs;

        /// <summary>
        /// Starts empty rather than null, so DatasetsTemplates never returns null unless replaced
        /// through deserialization.
        /// </summary>
        [DataMember]
        private IList<ICNSNode> _dataTemplates = new List<ICNSNode>();
        [DataMember]
        private string m_sLabel;
        /// <summary>
        /// Backing field for Bufferpool. Only the mapped value is exposed.
        /// </summary>
        private string _bufferpool;
        #endregion
    
		#region nested types

		/// <summary>
		/// Template for describing table's partition.
		/// </summary>
        [DataContract]
		[SimplyComparable]
		public class TabPartitioning : ICloneable, ICNSComparable
		{
			#region Partitioning & compare-related variables
			// (partitioning)
			/// <summary>
			/// List of table's partitioned columns. Must be ordered by key.
			/// </summary>
            [DataMember]
			private readonly SortedList m_slColumns = new SortedList();
			/// <summary>
			/// List of table's partitions. Must be ordered by key.
			/// </summary>
            [DataMember]
			private readonly SortedList<int, TabPartition> m_slPartitions = new SortedList<int, TabPartition>();
            /// <summary>
            /// One partition key column. Equality ignores Quote, so only name and direction decide
            /// a match.
            /// </summary>
            [SimplyComparable]
			public class TabPartColumn : ICloneable, ICNSPrintable, ICNSComparable
			{
				/// <summary>
				/// Name of column.
				/// </summary>
				private readonly string m_sName;
				/// <summary>
				/// Define whether column should be ordered in DESCENDED order or not.
				/// </summary>
				private readonly bool m_bDescended;

				/// <summary>
				/// Defaults to quoting. TabPartitioning.Print turns it off for renamed columns so
				/// their new names are printed as given.
				/// </summary>
				private bool Quoted = true;
				#region constructors

				/// <summary>
				/// Creates a partition key column.
				/// </summary>
				/// <param name="sName">Column name.</param>
				/// <param name="bDescended">Define whether column should be ordered in DESCENDED order or not.</param>
				public TabPartColumn(string sName, bool bDescended)
				{
					m_sName = sName;
					m_bDescended = bDescended;
					Quoted = true;
				}

				#endregion constructors

				#region properties

				/// <summary>
				/// Column name.
				/// </summary>
				[PropertyCompare]
				public string Name
				{
					get
					{
						return m_sName;
					}
				}

				/// <summary>
				/// Define whether column should be quoted.
				/// </summary>
				[PropertyCompare]
				public bool Quote
				{
					get
					{
						return Quoted;
					}
					set
					{
						Quoted = value;
					}
				}

				/// <summary>
				/// Define whether column should be ordered in DESCENDED order or not.
				/// </summary>
				[PropertyCompare]
				public bool Descended
				{
					get
					{
						return m_bDescended;
					}
				}
				#endregion properties

				#region ICloneable Members
				public object Clone()
				{
					TabPartColumn oCopy = new TabPartColumn(m_sName, m_bDescended);
					oCopy.Quote = Quoted;
					return oCopy; 
				}
				#endregion

				#region ICNSPrintable Members

				public string Print(QuotingTypeInd indQuoting)
				{
					// Example: a column named C1 with Descended true prints as the quoted or plain
					// form of C1 followed by " DESC", depending on indQuoting.
					return 
						QuoteName(m_sName, indQuoting) + 
						(m_bDescended ? " DESC" : string.Empty);
				}

				#endregion

				#region ICNSComparable Members

				public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
				{
					TabPartColumn test = oTarget as TabPartColumn;
					// Comparing with any other type throws rather than returning false.
					if (test == null)
						throw new ArgumentException("Wrong type.", "oTarget");
					if (m_sName != test.m_sName || m_bDescended != test.m_bDescended)
						return false;
					return true;
				}

				#endregion
			}

			/// <summary>
			/// Instance of one partition description.
			/// </summary>
            [SimplyComparable]
			public class TabPartition : ICNSPrintable, ICNSComparable
			{
				#region Partitioning & compare-related variables
				// (partitioning runtime, partitioning compare)
				/// <summary>
				/// Number of partition.
				/// </summary>
				private readonly int m_nPartNum;
				/// <summary>
				/// Partition key, separated by commas.
				/// </summary>
				private readonly string m_sLimitKey;

				/// <summary>
				/// Splits a comma-separated limit key into values. Example: 'AB',10,MAXVALUE gives
				/// three matches: 'AB', 10 and MAXVALUE. Spaces are not trimmed from a value.
				/// </summary>
				public static string PartitionLimitKeyPattern = @"(([^,]+)|('[^']*?')+)";
				#endregion partitioning & compare-related variables

				#region constructors

				/// <summary>
				/// Creates a partition description.
				/// </summary>
				/// <param name="nPartNum">Number of partition.</param>
				/// <param name="sLimitKey">Partition key, separated by commas.</param>
				public TabPartition(int nPartNum, string sLimitKey)
				{
					m_nPartNum = nPartNum;
					m_sLimitKey = sLimitKey;
				}

				#endregion constructors

				#region properties - partitioning runtime, partitioning compare
				/// <summary>
				/// Number of partition.
				/// </summary>
				[PropertyCompare]
				public int PartNum
				{
					get
					{
						return m_nPartNum;
					}
				}

				/// <summary>
				/// Partition key, separated by commas.
				/// </summary>
				[PropertyCompare]
				public string LimitKey
				{
					get
					{
						MatchCollection matches = Regex.Matches(m_sLimitKey, PartitionLimitKeyPattern);

						// Values are normalized only when the parent knows exactly one data type
						// per parsed value; otherwise the stored key is returned unchanged.
						if (Parent != null && Parent.PartColumnsDataTypes != null && Parent.PartColumnsDataTypes.Count == matches.Count)
						{
							var resultLimitKey = new List<string>();
							for (int i = 0; i < matches.Count; i++)
							{
								DataTypeInd datatype = Parent.PartColumnsDataTypes[i];
								// For character-like and CM date/time types, existing single
								// quotes are stripped and one pair added. Example: with types
								// VARCHAR and a non-character type, AB,10 becomes 'AB',10, and
								// 'AB' stays 'AB'. MAXVALUE and MINVALUE are never quoted.
								if ((datatype == DataTypeInd.CHARACTER ||
									datatype == DataTypeInd.VARCHAR ||
									datatype == DataTypeInd.VARCHARM ||
									datatype == DataTypeInd.GRAPHIC ||
									datatype == DataTypeInd.VARGRAPHIC ||
									datatype == DataTypeInd.CHARACTERYEN ||
									datatype == DataTypeInd.VARCHARYEN ||
									datatype == DataTypeInd.CMDATETIME ||
									datatype == DataTypeInd.CMTIMESTAMP ||
									datatype == DataTypeInd.CMDATETIMEYEN ||
									datatype == DataTypeInd.CMTIMESTAMPYEN) &&
									matches[i].Value != "MAXVALUE" && matches[i].Value != "MINVALUE")
								{
									resultLimitKey.Add("'" + matches[i].Value.Trim('\'') + "'");
								}
								else
								{
									resultLimitKey.Add(matches[i].Value);
								}
							}

							// The normalized values are rejoined with commas and no spaces.
							return string.Join(",", resultLimitKey.ToArray());
						}

						return m_sLimitKey;
					}
				}

                /// <summary>
                /// Only set from outside. AddPartition and TabPartitioning.Clone point it at the
                /// owning TabPartitioning.
                /// </summary>
                public TabPartitioning Parent { private get; set; }
                public SizeExt? HashSpace { get; set; }
				#endregion properties - partitioning runtime, partitioning compare

				#region ICNSPrintable Members
				public TabPartition Clone()
				{
					// The copy keeps the same Parent; TabPartitioning.Clone then repoints it at
					// the new collection.
					return new TabPartition(m_nPartNum, m_sLimitKey) { Parent = Parent, HashSpace = HashSpace};
				}

				public string Print(QuotingTypeInd indQuoting)
				{
                    // Example: partition 2 with limit key 'AB',10 prints PARTITION 2 ENDING AT
                    // ('AB',10).
                    var items = new List<string> { "PARTITION " + PartNum + " ENDING AT (" + LimitKey + ")" };
                    // Needs Parent and Parent's table set through SetParent, since the executing
                    // server's version is read through them. HASH SPACE is appended only from
                    // major version 10 on and only when a hash space is set.
                    if (Parent.m_oTable.RootManager.ServerForExecute.Connection.ServerVersion.Major >= 10)
                    {
                        if (HashSpace != null)
                        {
                            items.AddRange(new[] { " HASH SPACE ", HashSpace.Value.ToString() });
                        }
                    }

                    return string.Concat(items.ToArray());
				}
				#endregion

				#region ICNSComparable Members
				public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
				{
					TabPartition oTestObj = oTarget as TabPartition;
					if (oTestObj == null)
						throw new ArgumentException("Wrong type.", "oTarget");
					// Compares the stored limit key text, not the normalized LimitKey, so AB and
					// 'AB' count as different.
					if (m_nPartNum != oTestObj.m_nPartNum || m_sLimitKey != oTestObj.m_sLimitKey || !HashSpace.Equals(oTestObj.HashSpace))
						return false;
					return true;
				}
				#endregion
			}
			#endregion

			#region setting 
			/// <summary>
			/// Links the collection to its table. Print needs this to read the table's renamed
			/// columns and, through the partitions, the server version.
			/// </summary>
			public void SetParent(CNS2Table_ZOS oTable)
			{
				m_oTable = oTable;
			}
			#endregion

			#region Private & protected members
			private CNS2Table_ZOS m_oTable;
			#endregion Private & protected members

			#region Public members
			/// <summary>
			/// Deletes all data in the collection.
			/// </summary>
			public void Clear()
			{
				m_slColumns.Clear();
				m_slPartitions.Clear();
			}

			/// <summary>
			/// Add collection definition.
			/// </summary>
			public void AddColumn(int nPartkeyColseq, string sName, bool bDescended)
			{
				// A column is refused when its name is null, its sequence number is taken, or its
				// name is already used by another key column.
				if (sName == null)
					throw new ArgumentNullException("sName");

				if (m_slColumns.ContainsKey(nPartkeyColseq))
					throw new ApplicationException(Resources.Exc_TablePartColSeqNumAlreadyDefined);

				for (int i = 0; i < m_slColumns.Values.Count; ++i)
					if (((TabPartColumn)m_slColumns.GetByIndex(i)).Name == sName)
						throw new ApplicationException(string.Format(Resources.Exc_TablePartColAlreadyDefined, sName));

				// Keyed by sequence number, so the non-generic SortedList keeps the key columns in
				// partition key order.
				m_slColumns.Add(nPartkeyColseq, new TabPartColumn(sName, bDescended));
			}

			/// <summary>
			/// Removes column with specified name.
			/// </summary>
			/// <param name="sName"></param>
			public void RemoveColumn(string sName)
			{
				if (sName == null)
					throw new ArgumentNullException("sName");

				// Removes the first column with that name by position and throws when none exists.
				for (int i = 0; i < m_slColumns.Values.Count; ++i)
					if (((TabPartColumn)m_slColumns.GetByIndex(i)).Name == sName)
					{
						m_slColumns.RemoveAt(i);
						return;
					}
				throw new ApplicationException(string.Format(Resources.Exc_TablePartColNotExist, sName));
			}

			/// <summary>
			/// Same checks as the two-argument overload, then stores the hash space on the new
			/// partition.
			/// </summary>
			public TabPartition AddPartition(int nPartNum, string sLimitKey, SizeExt hashSpace)
			{
                var partition = AddPartition(nPartNum, sLimitKey);
                partition.HashSpace = hashSpace;
			    return partition;
			}

			/// <summary>
			/// Define collection for information of specified table.
			/// </summary>
			/// <param name="nPartNum">Number of partition.</param>
			/// <param name="sLimitKey">Partition key, separated by commas.</param>
			public TabPartition AddPartition(int nPartNum, string sLimitKey)
			{
				// Partition numbers start at 1 and must be unique.
				if (nPartNum < 1)
					throw new ArgumentException(PLHelper.GetResString("Exc_TablePartitionNumIncorrect"), "nPartNum");

				if (m_slPartitions.ContainsKey(nPartNum))
					throw new ApplicationException(string.Format(Resources.Exc_TablePartitionAlreadyExists, nPartNum));

				// Parent is set so LimitKey can use PartColumnsDataTypes and Print can reach the
				// table.
				TabPartition info = new TabPartition(nPartNum, sLimitKey) { Parent = this };
				m_slPartitions.Add(nPartNum, info);

			    return info;
			}

			/// <summary>
			/// Removes partition of specified table.
			/// </summary>
			public void RemovePartition(int nPartNum)
			{
				// Removing a partition number that is not present throws.
				if (!m_slPartitions.ContainsKey(nPartNum))
					throw new ArgumentException(PLHelper.GetResString("Exc_TablePartitionNotExists", nPartNum));

				m_slPartitions.Remove(nPartNum);
			}

			/// <summary>
			/// Provides a text statement for the partitioning clause.
			/// </summary>
			/// <param name="nIndentation">Specifies an indentation for the code of each column.</param>
			/// <param name="indQuoting">Flag determining identifiers quoting.</param>
			/// <returns>SQL code for partitioning clause. Returns empty string if table has no partition key.</returns>
			public string Print(int nIndentation, QuotingTypeInd indQuoting)
			{
				// With no key columns or no partitions, nothing is printed.
				if (!IsExists)
					return string.Empty;

				string sResult = string.Empty;
				string sIndent = new string(' ', nIndentation);

				// The column list is cloned so renamed columns can be swapped in for printing
				// without changing the stored definition.
				SortedList slPartColumnsTmp = (SortedList)m_slColumns.Clone();

				// replacing renamed columns
				var renamedColumnsList = new ArrayList();
				// Each key column whose current name matches a rename-map key is replaced, at the
				// same index, by an unquoted column with the new name and the same direction. The
				// index is recorded in renamedColumnsList for the printer.
				if (slPartColumnsTmp.Count > 0 && m_oTable.RenamedColumns != null && m_oTable.RenamedColumns.Count > 0)
				{
					for (int i = 1; i <= slPartColumnsTmp.Count; ++i)
					{
						foreach (KeyValuePair<string, string> pair in m_oTable.RenamedColumns)
						{
							int index = i - 1;
							if (((TabPartColumn)m_slColumns.GetByIndex(index)).Name == pair.Key)
							{
								TabPartColumn temp = new TabPartColumn(pair.Value, ((TabPartColumn)m_slColumns.GetByIndex(index)).Descended);
								temp.Quote = false;
								slPartColumnsTmp.SetByIndex(index, temp);

								RenamedColumns renamedColumn = default(RenamedColumns);
								renamedColumn.index = index;
								renamedColumnsList.Add(renamedColumn);
							}
						}
					}
				}

				// Example: with nIndentation 4, the header is four spaces then PARTITION BY RANGE,
				// followed by the columns indented by 6 and the partitions by 8.
				sResult += sIndent + "PARTITION BY RANGE";
				sResult += CNSTextHelper.PrintPrintableList(renamedColumnsList, slPartColumnsTmp.Values, nIndentation + 2, indQuoting);
				sResult += CNSTextHelper.PrintPrintableList(m_slPartitions.Values, nIndentation + 4, indQuoting);
				return sResult;
			}
			#endregion Public members

			#region Properties
			/// <summary>
			/// Returns collection of partition key columns.
			/// SortedList is a collection of TabPartColumn
			/// (index is a number in partition key).
			/// Has no items if no partitioning declared.
			/// </summary>
			public SortedList Columns
			{
				get
				{
					return m_slColumns;
				}
			}

			/// <summary>
			/// Returns collection of table partitions.
			/// SortedList is a collection of TabPartition
			/// (index is a number of partition).
			/// Has no items if no partitioning declared.
			/// </summary>
			public SortedList<int, TabPartition> Partitions
			{
				get
				{
					return m_slPartitions;
				}
			}

			/// <summary>
			/// Define whether collection has information about partitioning or not.
			/// </summary>
			public bool IsExists
			{
				get
				{
					// Both key columns and partitions must be present; either list alone does not
					// count as partitioning.
					return m_slColumns.Count > 0 && m_slPartitions.Count > 0;
				}
			}

			/// <summary>
			/// Types of columns - PartColumns
			/// </summary>
			public List<DataTypeInd> PartColumnsDataTypes { get; set; }
			#endregion Properties

			#region ICloneable Members
			object ICloneable.Clone()
			{
				return Clone();
			}

			/// <summary>
			/// Deep-copies columns and partitions and repoints each copied partition at the copy.
			/// m_oTable and PartColumnsDataTypes are not copied, so SetParent is needed before the
			/// copy can print.
			/// </summary>
			public TabPartitioning Clone()
			{
				TabPartitioning oCopy = new TabPartitioning();
				foreach (int nPartkeyColseq in m_slColumns.Keys)
					oCopy.m_slColumns.Add(nPartkeyColseq, ((TabPartColumn)m_slColumns[nPartkeyColseq]).Clone());
				foreach (int nPartNum in m_slPartitions.Keys)
				{
					TabPartition partCopy = m_slPartitions[nPartNum].Clone();
					partCopy.Parent = oCopy;
					oCopy.m_slPartitions.Add(nPartNum, partCopy);
				}
				return oCopy;
			}
			#endregion

			#region ICNSComparable Members
			public bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
			{
				var test = oTarget as TabPartitioning;
				if (test == null)
					throw new ArgumentException("Wrong type.", "oTarget");
				// Equal only when both the key-column lists and the partition lists compare equal
				// item by item.
				if (! m_slColumns.ICNSComparableListsEquals(test.m_slColumns)
					|| ! m_slPartitions.ICNSComparableListsEquals(test.m_slPartitions))
					return false;
				return true;
			}
			#endregion
		}

        /// <summary>
        /// Template for describing table's archivation.
        /// </summary>
        [DataContract]
        [SimplyComparable]
        public class TabArchivation : ICNSComparable, ICloneable
        {
            #region constructors

            /// <summary>
            /// Constructor for creating instance of TabArchivation class.
            /// </summary>
            public TabArchivation()
            {
            }

            /// <summary>
            /// Constructor for creating instance with arguments.
            /// </summary>
            /// <param name="tableCreator">Creator of specified table for use.</param>
            /// <param name="tableForUse">Table name in which the deleted rows will be inserted.</param>
            public TabArchivation(string tableCreator, string tableForUse)
            {
                // Supplying a creator and table enables archiving. The default constructor leaves
                // it disabled with no names.
                isArchiveEnabled = true;
                archiveTableCreator = tableCreator;
                archiveTable = tableForUse;
            }

            #endregion constructors

            #region properties

            /// <summary>
            /// Property for archive table creator. 
            /// </summary>
            [PropertyCompare]
            public string ArchiveTableCreator
            {
                get
                {
                    return archiveTableCreator;
                }
            }
            /// <summary>
            /// Property for archive table name.
            /// </summary>
            [PropertyCompare]
            public string ArchiveTable
            {
                get
                {
                    return archiveTable;
                }
            }
            /// <summary>
            /// Property that defines is archivation enabled.
            /// </summary>
            [PropertyCompare]
            public bool IsArchiveEnabled
            {
                get
                {
                    return isArchiveEnabled;
                }
                set
                {
                    isArchiveEnabled = value;
                    // Disabling clears both names to empty strings, so an enabled state is not
                    // kept after a disable.
                    if (!isArchiveEnabled)
                    {
                        archiveTableCreator = string.Empty;
                        archiveTable = string.Empty;
                    }
                }
            }

            #endregion properties

            #region methods

            public string Print()
            {
                StringBuilder resultString = new StringBuilder();   
                // Example: enabled with creator S and table T prints ENABLE ARCHIVE USE S.T; when
                // disabled, DISABLE ARCHIVE.
                if (isArchiveEnabled)
                {
                    resultString.AppendFormat("ENABLE ARCHIVE USE {0}.{1}", archiveTableCreator, archiveTable);
                }
                else
                {
                    resultString.Append("DISABLE ARCHIVE");
                }

                return resultString.ToString();
            }

            public virtual bool IsEquals(object oTarget, ICNSPLSettings plSettings = null)
            {
                // The interface form always compares the creator too.
                return IsEquals(oTarget, false);
            }

            public bool IsEquals(object oTarget, bool preserveSchema = false)
            {
                // Any other type, or null, compares as not equal instead of throwing.
                if (oTarget is TabArchivation)
                {
                    TabArchivation tabArchivationTarget = oTarget as TabArchivation;
                    bool isEqualCreatorNames = false;
                    // With preserveSchema true, the creator is treated as matching, so only the
                    // enabled flag and table name decide.
                    if (preserveSchema)
                    {
                        isEqualCreatorNames = true;
                    }
                    else
                    {
                        isEqualCreatorNames = string.Compare(tabArchivationTarget.archiveTableCreator, this.archiveTableCreator) == 0;
                    }

                    if (tabArchivationTarget.isArchiveEnabled == isArchiveEnabled &&
                        isEqualCreatorNames &&
                        string.Compare(tabArchivationTarget.archiveTable, this.archiveTable) == 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                return false;
            }

            /// <summary>
            /// Copies all three fields into a new instance, so the copy can be changed
            /// independently.
            /// </summary>
            public object Clone()
            {
                TabArchivation copyObj = new TabArchivation();
                copyObj.isArchiveEnabled = isArchiveEnabled;
                copyObj.archiveTableCreator = archiveTableCreator;
                copyObj.archiveTable = archiveTable;

                return copyObj;
            }

            /// <summary>
            /// Gives the same ENABLE/DISABLE ARCHIVE text as Print.
            /// </summary>
            public override string ToString()
            {
                return Print();
            }
            #endregion methods

            private bool isArchiveEnabled;
            private string archiveTableCreator;
            private string archiveTable;
        }
        #endregion nested types

        /// <summary>
        /// Options for describing PAGENUM table attribute.
        /// </summary>
        public enum PageNumInd
        {
            /// <summary>
            /// DEFINED BY type table.
            /// </summary>
            NONE = 0,

            /// <summary>
            /// Row is identified by his relative index in table. Index islocal for specified table partition.
            /// </summary>
            RELATIVE = 1,
            /// <summary>
            /// Row is identified by his absolute index in table. Index is not local for specified table partition.
            /// </summary>

            ABSOLUTE = 2,
        }
        /// <summary>
        /// Options for describing AUDITING table attribute.
        /// </summary>
        public enum AuditingInd
        {
            /// <summary>
            /// DEFINED BY type table.
            /// </summary>
            NONE = 0,
            /// <summary>
            /// Audit ALL table statements.
            /// </summary>
            ALL = 1,
            /// <summary>
            /// Audit only CHANGES of table.
            /// </summary>
            CHANGES = 2,
        }

        /// <summary>
        /// Two groups of flags share one value: the Table* bits up to 0x20 and the Status* bits
        /// from 0x40 up. IsComplete expects TableStatusNormal combined with exactly one of
        /// StatusNormal or StatusComleteUC.
        /// </summary>
        [Flags]
        public enum TableStatusInd
        {
            TableStatusNormal           =  0x1,
            TableStatusNoAux            =  0x2,
            TableStatusNoPI             =  0x4,
            TableStatusNoIOnRowID       =  0x8,
            TableStatusNoIOnUK          = 0x10,
            TableStatusErrOnView        = 0x20,

            StatusNormal                = 0x40,
            StatusIncomplete            = 0x80,
            StatusErrOnView             = 0x100,
            StatusComleteUC             = 0x200, // Incomplete defintion does not cause incomplete indefinition.
            CheckPending                = 0x400,
        };
    }
}
