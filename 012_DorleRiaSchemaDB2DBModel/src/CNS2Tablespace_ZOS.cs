/*
 * Models a z/OS tablespace for schema comparison and change planning. It holds storage, locking
 * and CCSID settings plus a partition list, and decides whether moving from this state to a target
 * state needs an ALTER, a drop-and-recreate, a REORG or a reload of dependent objects. Each public
 * decision method first asks the base class and only then runs the z/OS checks in a private
 * overload that casts the target to this type. Several comparisons rewrite an empty target LockMax
 * to "SYSTEM", so comparing changes the target. CopyTo duplicates a node, and GetDifferences
 * builds a per-partition difference tree.
 */
using Quest.Toad.DB2Utility;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.Diagnostics;

using QMBC = DorleRia.Schema.Common.Pl;
using QScH = DorleRia.Schema.Common.PlInterfaces;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.Sys;

namespace DorleRia.Schema.DB2.DBModel
{
	public class CNS2Tablespace_ZOS : CNS2Tablespace
	{
		#region Private members

		private bool m_bImplicit;
		private bool m_bDefined;

		/// <summary>
		/// Starts true, so a node whose Logged setting is never assigned compares as logged.
		/// </summary>
		private bool m_bLogged = true;
		private bool m_bCloseRule;
		private LockSizeInd m_indLockSize;
		private short m_nSegmentSize;
		private string m_nLockMax;
		private short m_nMaxPort;
		private short m_nMaxRows;
		private bool m_bMemberCluster;
		private int m_nDSSize;
		/// <summary>
		/// A struct, so assigning it copies all three CCSID values rather than sharing them.
		/// </summary>
		private CCSIDs m_SpaceCCSIDs;

		#endregion //Private members

		#region Contract implementation (ICNSNode)

		public override bool NeedAlterTo(ICNSNode newState)
		{
			if (base.NeedAlterTo(newState))
			{
				return true;
			}

			// Reached only when the base class finds no ALTER reason; the cast throws
			// InvalidCastException if the new state is not a z/OS tablespace.
			return NeedAlterTo((CNS2Tablespace_ZOS)newState);
		}

		/// <summary>
		/// Any differing alterable setting, partition, zero partition or CCSID means an ALTER is
		/// needed. The partition loop runs over this node's count and indexes the target by the
		/// same position, so it expects the target to have at least as many partitions.
		/// </summary>
		private bool NeedAlterTo(CNS2Tablespace_ZOS oNodeTarget)
		{
			// Normalising here writes into the target node itself, so the change stays after this
			// call returns.
			if (oNodeTarget.LockMax == string.Empty)//External tablespaces have empty LockMax property (should be converted to "SYSTEM" to compare)
				oNodeTarget.LockMax = "SYSTEM";

			if (oNodeTarget.m_bLogged != this.m_bLogged ||
			    oNodeTarget.m_bCloseRule != this.m_bCloseRule ||
			    oNodeTarget.m_nLockMax != this.m_nLockMax ||
			    oNodeTarget.m_nMaxRows != this.m_nMaxRows ||
				oNodeTarget.m_indLockSize != this.m_indLockSize ||
				oNodeTarget.m_nMaxPort != this.m_nMaxPort ||
				oNodeTarget.BufferPool != this.m_sBufferpool ||
				oNodeTarget.Logged != this.m_bLogged ||
				oNodeTarget.DSSize != this.DSSize ||
				oNodeTarget.MemberCluster != this.MemberCluster ||
				oNodeTarget.SegmentSize != this.SegmentSize)
			{
				return true;
			}

			for(int nIndex = 0;nIndex < this.m_lPartitions.Count;nIndex++)
			{
				if(! oNodeTarget.m_lPartitions[nIndex].IsEquals(this.m_lPartitions[nIndex], RootManager.Mapper, true))
				{
					return true;
				}
			}

			// The zero partition is checked only when this node has one; the field starts as a new
			// TSPartition and becomes null only when copied from a node whose zero partition was
			// null.
			if(this.m_oZeroPartition != null && ! oNodeTarget.m_oZeroPartition.IsEquals(this.m_oZeroPartition, RootManager.Mapper, true))
			{
				return true;
			}

			// A CCSID difference counts only when the target CCSID is non-zero and the CCSIDs
			// option is off. For example, 37 against a target of 0 gives no ALTER, while 37
			// against 500 does unless that option is set.
			if (oNodeTarget.CCSID != this.CCSID && oNodeTarget.CCSID != 0 && !RootManager.PLSettings.GetBoolean(PlOptionIdx.CCSIDs))
			{
				return true;
			}

			return false;
		}

		public override bool NeedRecreateTo(ICNSNode newState)
		{
			if(base.NeedRecreateTo(newState))
			{
				return true;
			}

			return this.NeedRecreateTo((CNS2Tablespace_ZOS)newState);
		}

		/// <summary>
		/// A REORG follows from the base check, from any difference in MaxRows, DSSize,
		/// MemberCluster or SegmentSize, from partition-level reorg needs while the OffReorg option
		/// is on, or from one specific type change for a single-table tablespace.
		/// </summary>
		public override bool NeedReorgTo(CNS2Tablespace target)
		{
            if (base.NeedReorgTo(target))
            {
                return true;
            }

			CNS2Tablespace_ZOS oTarget = (CNS2Tablespace_ZOS)target;

			if (this.MaxRows != oTarget.MaxRows || 
			   	this.DSSize != oTarget.DSSize ||
				this.MemberCluster != oTarget.MemberCluster ||
				this.SegmentSize != oTarget.SegmentSize)
			{
				return true;
			}

			// Partition-level reorg checks run only with this option on, and partitions are paired
			// by position only when both lists have the same length.
			if (RootManager.PLSettings.GetBoolean(PlOptionIdx.OffReorg))
			{
				if (this.ZeroPartition != null && oTarget.ZeroPartition != null)
				{
					if (this.ZeroPartition.NeedReorgTo(oTarget.ZeroPartition))
					{
						return true;
					}
				}

				if (this.Partitions.Count == oTarget.Partitions.Count)
				{
					for (int nIndex = 0; nIndex < this.Partitions.Count; nIndex++)
					{
						if (this.Partitions[nIndex].NeedReorgTo(oTarget.Partitions[nIndex]))
						{
							return true;
						}
					}
				}
			}

			// Requires this node to be UNIVERSAL with Segmented subtype and the target to be
			// GROWTH with IMPLICIT_SEG subtype, with TablesCount exactly 1; with two tables the
			// same change yields no REORG from this check.
			if (target.Type == CNS2Tablespace.TypeInd.GROWTH &&
				this.Type == TypeInd.UNIVERSAL &&
				target.SubType == CNS2Tablespace.SubTypeInd.IMPLICIT_SEG &&
				this.SubType == SubTypeInd.Segmented &&
				this.TablesCount == 1)
			{
				return true;
			}

			return false;
		}

		#endregion //Contract implementation (ICNSNode)

		/// <summary>
		/// A stored table count, compared against the live count of table nodes referencing this
		/// tablespace.
		/// </summary>
		internal short TablesCount { get; set; }
		private int TablesSyncCount
		{
			// Counts only references whose item type is Table.
			get { return ReferencedBy.Count(cnsNode => cnsNode.ItemType == SQLObject.Table); }
		}

		/// <summary>
		/// True when the stored TablesCount matches the number of table nodes currently referencing
		/// this tablespace.
		/// </summary>
		public bool EqualsCountTablesInSync
		{
			get 
			{
				return TablesCount == TablesSyncCount;
			}
		}

		#region ZOS-specific

		internal int DB_SBCS_CCSID { get; set; }

		/// <summary>
		/// Compared as a compound value under the "CCSID" name, so all three CCSIDs take part in
		/// property comparison.
		/// </summary>
		[PropertyCompareCompound("CCSID")]
		internal CCSIDs CCSIDsFull
		{
			get { return m_SpaceCCSIDs; }
			set { m_SpaceCCSIDs = value; }
		}

		public override int CCSID
		{
			get { return this.CCSIDsFull.SBCS_CCSID; }
			// Builds a new struct that replaces only the single-byte CCSID and keeps the
			// double-byte and mixed values.
			set { CCSIDsFull = new CCSIDs(value, CCSIDsFull.DBCS_CCSID, CCSIDsFull.MIXED_CCSID); }
		}

		[PropertyCompare]
		public override string BufferPool
		{
			get
			{
				// The getter stores "BP0" into the field on first read, so later reads of the raw
				// field also see the default.
				if (m_sBufferpool == null)
				{
					// set default value
					m_sBufferpool = "BP0";
				}
				// Returns the mapped bufferpool name, which may differ from the stored field when
				// a mapping exists.
				return this.GetMapped(m_sBufferpool, QScH.SQLObject.Bufferpool);
			}
			set
			{
				m_sBufferpool = value;
			}
		}

		[PropertyCompare]
		public string Database
		{
			get
			{
				// Returns null for a tablespace without a parent; otherwise the name of the mapped
				// parent database.
				return RealFullID.Parent == null ? null : this.GetMapped(RealFullID.Parent).Name;
			}
		}

		internal NodeId GetDatabaseID()
		{
			return this.GetMapped(RealFullID.Parent);
		}

		/// <summary>
		/// Starts non-null, so a fresh node always has a zero partition to compare.
		/// </summary>
		private TSPartition m_oZeroPartition = new TSPartition();
		[PropertyCompareCompound]
		public TSPartition ZeroPartition
		{
			[DebuggerStepThrough]
			get { return m_oZeroPartition; }
		}

		private List<TSPartition> m_lPartitions = new List<TSPartition>();
		public List<TSPartition> Partitions
		{
			get { return m_lPartitions; }
		}

		[PropertyCompare]
		public Boolean Defined
		{
			get { return m_bDefined; }
			set { m_bDefined = value; }
		}

        public override Boolean Implicit
        {
            get { return m_bImplicit; }
            set { m_bImplicit = value; }
        }

		[PropertyCompare]
		public bool Logged
		{
			get { return m_bLogged; }
			set { m_bLogged = value; }
		}

		[PropertyCompare]
		public bool CloseRule
		{
			get { return m_bCloseRule; }
			set { m_bCloseRule = value; }
		}

		[PropertyCompare]
		public LockSizeInd LockSize
		{
			get { return m_indLockSize; }
			set { m_indLockSize = value; }
		}

		[PropertyCompare]
		public short SegmentSize
		{
			get { return m_nSegmentSize; }
			set { m_nSegmentSize = value; }
		}

		[PropertyCompare]
		public string LockMax
		{
			get { return m_nLockMax; }
			set { m_nLockMax = value; }
		}

		[PropertyCompare]
		public short MaxPartions
		{
			get { return m_nMaxPort; }
			set { m_nMaxPort = value; }
		}

		[PropertyCompare]
		public short MaxRows
		{
			get { return m_nMaxRows; }
			set { m_nMaxRows = value; }
		}

		[PropertyCompare]
		public bool MemberCluster
		{
			get { return m_bMemberCluster; }
			set { m_bMemberCluster = value; }
		}

		[PropertyCompare]
		public int DSSize
		{
			get { return m_nDSSize; }
			set { m_nDSSize = value; }
		}

		[PropertyCompareCompound]
		public CNS2Table_ZOS.TabPartitioning UserDefinedTablePartitioning { get; set; }

		/// <summary>
		/// ANY is 0, so an unassigned lock size reads as ANY.
		/// </summary>
		public enum LockSizeInd
		{
			ANY = 0,
			TABLESPACE,
			TABLE,
			PAGE,
			ROW,
			LOB,
			XML,
			DEFAULT
		}

		public enum PageNumInd
		{
			ABSOLUTE = 0,
			RELATIVE
		};

		private PageNumInd m_indPageNum;

		[PropertyCompare]
		public PageNumInd PageNum
		{
			get { return m_indPageNum; }
			set { m_indPageNum = value; }
		}

		[PropertyCompare]
		public byte InsertAlgorithm { get; set; }

		public override DBInd DBType
		{
			get
			{
				return DBInd.ZOS;
			}
		}

		[PropertyCompare]
		public short NumParts { get; set; }

		#endregion //ZOS-specific

		/// <summary>
		/// Ignores the schema argument and qualifies the quoted name with the quoted, right-trimmed
		/// database name instead.
		/// </summary>
		public override string ScriptFullName(string sSchemaName)
		{
			return string.Format("{0}.{1}", Quote(Database.TrimEnd()), NameQuoted);
		}

       /// <summary>
       /// The base class copies its own state first; if the target is not a z/OS tablespace only
       /// that base state is copied.
       /// </summary>
       public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			CNS2Tablespace_ZOS oTarget = iNodeTarget as CNS2Tablespace_ZOS;
			if (oTarget == null) return;

			// Clones the zero partition, so the target can change it without affecting this node;
			// a null zero partition stays null.
			if (m_oZeroPartition == null)
				oTarget.m_oZeroPartition = null;
			else
				oTarget.m_oZeroPartition = (TSPartition)m_oZeroPartition.Clone();

			oTarget.m_lPartitions = CollectionHelper.CloneList(m_lPartitions);

			oTarget.m_bImplicit = m_bImplicit;
			oTarget.m_bDefined = m_bDefined;

			oTarget.m_bLogged = m_bLogged;
			oTarget.m_bCloseRule = m_bCloseRule;
			oTarget.m_indLockSize = m_indLockSize;
			oTarget.m_nSegmentSize = m_nSegmentSize;
			oTarget.m_nLockMax = m_nLockMax;
			oTarget.m_nMaxRows = m_nMaxRows;
			oTarget.m_bMemberCluster = m_bMemberCluster;
			oTarget.m_nDSSize = m_nDSSize;
			// CCSIDs is a struct, so this assignment gives the target its own copy.
			oTarget.m_SpaceCCSIDs = m_SpaceCCSIDs;
			oTarget.DB_SBCS_CCSID = DB_SBCS_CCSID;
			oTarget.m_nMaxPort = m_nMaxPort;

			// Clones the partitioning object when present so the two nodes do not share it.
			oTarget.UserDefinedTablePartitioning = UserDefinedTablePartitioning == null ? null : UserDefinedTablePartitioning.Clone();
			oTarget.TablesCount = TablesCount;
			oTarget.NumParts = this.NumParts;
			oTarget.m_indPageNum = m_indPageNum;
			oTarget.InsertAlgorithm = InsertAlgorithm;
		}

		#region Comparison

		/// <summary>
		/// Decides drop-and-recreate. In CfM mode a change in Defined forces it. The nested
		/// conditions exempt two conversions from the type checks: current UNIVERSAL/Segmented to
		/// GROWTH/IMPLICIT_SEG on a server of major version 10 or higher with at most one table,
		/// and current UNIVERSAL/Partitioned to RANGE/ALL_PART with a positive target SegmentSize.
		/// </summary>
		private bool NeedRecreateTo(CNS2Tablespace_ZOS oNodeTarget)
		{
			if (RootManager.ManageMode == ManageModeInd.CfM)
			{
				if(oNodeTarget.m_bDefined != m_bDefined)
				{
					return true;
				}
			}


			// True unless every part of the first exempt conversion holds; for example, a major
			// version of 9 always enters the block.
			if (this.RootManager.ServerForExecute.Connection.ServerVersion.Major < 10 ||
				oNodeTarget.Type != TypeInd.GROWTH ||
				this.Type != TypeInd.UNIVERSAL ||
				oNodeTarget.SubType != SubTypeInd.IMPLICIT_SEG ||
				this.SubType != SubTypeInd.Segmented || TablesCount > 1)
			{

				// True unless every part of the second exempt conversion holds.
				if (this.Type != TypeInd.UNIVERSAL ||
					this.SubType != SubTypeInd.Partitioned ||
					oNodeTarget.Type != TypeInd.RANGE ||
					oNodeTarget.SubType != SubTypeInd.ALL_PART || oNodeTarget.SegmentSize <= 0)
				{
					// Before major version 10, a changed segment size or DSSize also forces
					// recreation, besides any change in type or subtype.
					if (oNodeTarget.Type != this.Type ||
						oNodeTarget.SubType != this.SubType ||
						(this.RootManager.ServerForExecute.Connection.ServerVersion.Major < 10 && oNodeTarget.m_nSegmentSize != m_nSegmentSize) ||
						(this.RootManager.ServerForExecute.Connection.ServerVersion.Major < 10 && oNodeTarget.m_nDSSize != m_nDSSize))
					{
						return true;
					}

					// These version checks read each node's own connection, while the checks above
					// use the executing server's connection. From major version 10, a DSSize
					// change forces recreation except for GROWTH, RANGE and LOB targets.
					if (this.Connection.ServerVersion.Major >= 10 &&
						oNodeTarget.Connection.ServerVersion.Major >= 10 &&
						oNodeTarget.m_nDSSize != m_nDSSize &&
						oNodeTarget.Type != CNS2Tablespace.TypeInd.GROWTH &&
						oNodeTarget.Type != CNS2Tablespace.TypeInd.RANGE &&
						oNodeTarget.Type != CNS2Tablespace.TypeInd.LOB)
					{
						return true;
					}

					// Same rule for segment size, with only GROWTH and RANGE targets exempt.
					if (this.Connection.ServerVersion.Major >= 10 &&
						oNodeTarget.Connection.ServerVersion.Major >= 10 &&
						oNodeTarget.m_nSegmentSize != m_nSegmentSize &&
						oNodeTarget.Type != CNS2Tablespace.TypeInd.GROWTH &&
						oNodeTarget.Type != CNS2Tablespace.TypeInd.RANGE)
					{
						return true;
					}

					if (this.Connection.ServerVersion.Major >= 10 &&
						oNodeTarget.Connection.ServerVersion.Major >= 10 &&
						NumParts != oNodeTarget.NumParts)
					{
						return true;
					}
				}
			}

			// These apply even to the exempt conversions: a different database, a pre-10
			// MemberCluster change or a different partition count forces recreation.
			if (oNodeTarget.Database != this.Database ||
				(this.RootManager.ServerForExecute.Connection.ServerVersion.Major < 10 && oNodeTarget.m_bMemberCluster != m_bMemberCluster) ||
				oNodeTarget.m_lPartitions.Count != m_lPartitions.Count)
			{
				return true;
			}

			if (oNodeTarget.LockMax == string.Empty)//External tablespaces have empty LockMax property (should be converted to "SYSTEM" to compare)
				oNodeTarget.LockMax = "SYSTEM";

			// A CCSID change forces recreation only with the CCSIDs option off, for a tablespace
			// that is not implicit, and only when a referencing table has one of the dependents
			// checked by NeedRecreateReference.
			if (oNodeTarget.CCSID != this.CCSID && !RootManager.PLSettings.GetBoolean(PlOptionIdx.CCSIDs) && !this.Implicit &&
				this.NeedRecreateReference())
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// True when any table referencing this tablespace has an index with a key-expression
		/// column, an Element reference, a period named SYSTEM_TIME, or a TableHistory reference.
		/// The casts throw if a node of type Table or Index is not the z/OS class.
		/// </summary>
		internal bool NeedRecreateReference()
		{
			if (ReferencedBy
				.Where(n => n.ItemType == SQLObject.Table)
				.Cast<CNS2Table_ZOS>()
				.Any(t => t.ReferencedBy
					.Where(n => n.ItemType == SQLObject.Index)
					.Cast<CNS2Index_ZOS>()
					.Any(i => i.IndexedColumns.Any(ic => ic.IsKeyExpression)) ||
						t.ReferencedBy
							.Any(n => n.ItemType == SQLObject.Element) ||
						t.Periods.Any(tp => tp.Name == "SYSTEM_TIME") ||
						t.ReferencedBy
							.Any(n => n.ItemType == SQLObject.TableHistory)))
			{
				return true;
			}

			return false;
		}

		public override bool NeedLoadReferencesTo(ICNSNode newState)
		{
			if (base.NeedLoadReferencesTo(newState))
			{
				return true;
			}

			return this.NeedLoadReferencesTo((CNS2Tablespace_ZOS)newState);
		}

		private bool NeedLoadReferencesTo(CNS2Tablespace_ZOS newState)
		{
			// Dependent objects must be reloaded when the single-byte CCSID differs and the CCSIDs
			// option is off; unlike NeedAlterTo, a target CCSID of 0 still counts.
			return CCSID != newState.CCSID && 
				!RootManager.PLSettings.GetBoolean(PlOptionIdx.CCSIDs);
		}

        /// <summary>
        /// Builds a flag set: structural differences return early with only
        /// NonEqual_RecreationNeeds and skip the base comparison, otherwise the base result is
        /// combined with NonEqual_AlterNeeds for alterable, partition and zero-partition
        /// differences.
        /// </summary>
        protected override InnerCompareStatusInd CompareProperties
			(
            ICNSNode iNodeTarget,
            InnerCompareModifierInd indCompareModifier
            )
		{
			if (iNodeTarget == null)
			{
				throw new ArgumentNullException("iNodeTarget");
			}

			CNS2Tablespace_ZOS oTarget = iNodeTarget as CNS2Tablespace_ZOS;
			if (oTarget == null)
			{
				throw new ArgumentException("Wrong type.", "iNodeTarget");
			}

            InnerCompareStatusInd istRes = InnerCompareStatusInd.Equal;

			ICNSMapper iMapper = RootManager.Mapper;

			NodeId oTargetDatabaseID = null;
			// When this node already has a mapping, its own parent is used as the target database,
			// so the database check below passes; otherwise the target's database is mapped or
			// kept as is.
			if (iMapper.HasMapping(FullID))
			{
				oTargetDatabaseID  = Parent.FullID;
			}
			else
			{
				oTargetDatabaseID  = iMapper.GetMappedOrEqual(oTarget.GetDatabaseID());
			}

			bool bDatabasesEqual = iMapper.AreMappedOrEqual(Parent.FullID, oTargetDatabaseID);
			
            // In CfM mode a change in Defined alone requires recreation, before any other property
            // is checked.
            if (RootManager.ManageMode == ManageModeInd.CfM && oTarget.m_bDefined != m_bDefined)
			{
				return istRes | InnerCompareStatusInd.NonEqual_RecreationNeeds;
			}

			if (oTarget.Type != Type ||
				oTarget.SubType != SubType || 
				!bDatabasesEqual ||
				oTarget.m_nSegmentSize != m_nSegmentSize ||
				oTarget.m_bMemberCluster != m_bMemberCluster ||
				oTarget.m_nDSSize != m_nDSSize ||
				oTarget.m_lPartitions.Count != m_lPartitions.Count)
			{
				return istRes | InnerCompareStatusInd.NonEqual_RecreationNeeds;
			}

			istRes |= base.CompareProperties(iNodeTarget, indCompareModifier);

            // Normalised only after the recreation checks, so an early return leaves the target's
            // LockMax untouched.
            if (oTarget.LockMax == string.Empty)//External tablespaces have empty LockMax property (should be converted to "SYSTEM" to compare)
				oTarget.LockMax = "SYSTEM";

			if (oTarget.m_bLogged != m_bLogged ||
				oTarget.m_bCloseRule != m_bCloseRule ||
				oTarget.m_nLockMax != m_nLockMax ||
				oTarget.m_nMaxRows != m_nMaxRows ||
				oTarget.m_indLockSize != m_indLockSize ||
				oTarget.m_nMaxPort != m_nMaxPort ||
				oTarget.BufferPool != m_sBufferpool ||
				oTarget.Logged != m_bLogged)
			{
				istRes |= InnerCompareStatusInd.NonEqual_AlterNeeds;
			}

			// Reached only when partition counts match, since a count difference returned above.
			for(int nIndex = 0;nIndex < m_lPartitions.Count;nIndex++)
			{
				if(! oTarget.m_lPartitions[nIndex].IsEquals(m_lPartitions[nIndex], iMapper, true))
				{
					istRes |= InnerCompareStatusInd.NonEqual_AlterNeeds;
				}
			}

			if(m_oZeroPartition != null && ! oTarget.m_oZeroPartition.IsEquals(m_oZeroPartition, iMapper, true))
			{
				istRes |= InnerCompareStatusInd.NonEqual_AlterNeeds;
			}

			return istRes;
		}

		#endregion //Comparison

		#region Check

		public override void CheckProperties(List<string> lMessages)
		{
			base.CheckProperties(lMessages);

			// Temporary tablespace types are reported as invalid for this model; the message names
			// the tablespace and its type.
			if(this.Type == TypeInd.SYSTEM_TEMPORARY || this.Type == TypeInd.USER_TEMPORARY)
			{
				lMessages.Add(String.Format("Tablespace {0}: wrong type: {1}", RealFullID, Type));
			}
		}

		#endregion //Check

		/// <summary>
		/// Appends three random characters and keeps the result at most eight characters. For
		/// example, "PAYROLLTS" (9) plus "X7Q" gives 12, so the name is cut to "PAYRO" and the
		/// result is "PAYROX7Q"; "TS1" gives "TS1X7Q" with no cut.
		/// </summary>
		public override string GenerateTempName()
		{
			string sTempName = Name;
			string sSuffix = CNSTextHelper.GenerateRandomChars(3);

			if (sTempName.Length + sSuffix.Length > 8)
			{
				sTempName = sTempName.Substring(0, 8 - sSuffix.Length);
			}

			sTempName = sTempName + sSuffix;

			return sTempName;
		}

		/// <summary>
		/// Returns null for a target of another type or when nothing differs. Partitions are paired
		/// by position under a root node showing both counts; an unpaired partition gets an empty
		/// value on the side that lacks it.
		/// </summary>
		public override DifferenceTree GetDifferences(ICNSNode pTarget)
		{
			CNS2Tablespace_ZOS oTarget = pTarget as CNS2Tablespace_ZOS;
			if (oTarget == null)
			{
				return null;
			}

			DifferenceTree oDifferences = base.GetDifferences(pTarget);
			DifferenceTree oPartitionDifferences = new DifferenceTree();

			string sPartitionsCaption = Global.GetString("Partitions");
			string sPartitionFormat = Global.GetString("Partition {0}");

			DifferenceTreeNode oPartitionsNode = oPartitionDifferences.AddRootNode(
				sPartitionsCaption,
				Partitions.Count.ToString(),
				oTarget.Partitions.Count.ToString(),
				null,
				null);

			int nIndex = 0;
			for (; nIndex < Partitions.Count; nIndex++)
			{
				string sNumber = (nIndex + 1).ToString();
				string sCaption = string.Format(sPartitionFormat, sNumber);

				if (nIndex < oTarget.Partitions.Count)
				{
					TSPartition oSourcePartition = Partitions[nIndex];
					TSPartition oTargetPartition = oTarget.Partitions[nIndex];

					DifferenceTree oSingleDifferences = new DifferenceTree();
					oSingleDifferences.AddRootNode(
						sCaption,
						sNumber,
						sNumber,
						new WeakReference(oSourcePartition),
						new WeakReference(oTargetPartition));
					// Fills the single-partition tree with property differences, which are then
					// merged under the shared Partitions node.
					BasicModelComparer.GetBasicDifferences(oSourcePartition, oTargetPartition, oSingleDifferences);

					oPartitionDifferences.MergeTrees(oSingleDifferences, oPartitionsNode);
				}
				else
				{
					oPartitionDifferences.AddNode(sCaption, sNumber, string.Empty, oPartitionsNode);
				}
			}

			// Starts where the first loop stopped, so it adds only partitions that exist in the
			// target alone.
			for (int nExtra = nIndex; nExtra < oTarget.Partitions.Count; nExtra++)
			{
				string sNumber = (nExtra + 1).ToString();
				oPartitionDifferences.AddNode(string.Format(sPartitionFormat, sNumber), string.Empty, sNumber, oPartitionsNode);
			}

			oDifferences.MergeTrees(oPartitionDifferences);

			if (oDifferences.HasChanges)
			{
				return oDifferences;
			}

			return null;
		}

		/// <summary>
		/// A nested type for one tablespace partition. It clones, compares and scripts its number,
		/// physical attributes, TRACKMOD and COMPRESS settings.
		/// </summary>
		[SimplyComparable]
		public class TSPartition : ICloneable, ICNSComparable
		{
			private short m_nPartitionNum;
			private DB2ZOSPhysAttrs m_oPhysAttrs;
            /// <summary>
            /// A compression change or a physical-attribute change that the attribute helper
            /// reports as needing REORG means this partition needs one.
            /// </summary>
            public bool NeedReorgTo(TSPartition target)
            {
                if (this.Compressed != target.Compressed ||
                    DB2ZOSPhysAttrsNeedReorg.NeedReorgTo(this.PhysAttrs, target.PhysAttrs))
                {
                    return true;
                }

                return false;
            }

			[PropertyCompare()]
			public short PartitionNum
			{
				get { return m_nPartitionNum; }
				set { m_nPartitionNum = value; }
			}

			[PropertyCompareCompound()]
			public DB2ZOSPhysAttrs PhysAttrs
			{
				get { return m_oPhysAttrs; }
				set { m_oPhysAttrs = value; }
			}

			/// <summary>
			/// Tracked and Compressed start true, so a fresh partition prints TRACKMOD YES and
			/// COMPRESS YES.
			/// </summary>
			private bool m_bTracked = true;
			[PropertyCompare()]
			public bool Tracked
			{
				get { return m_bTracked; }
				set { m_bTracked = value; }
			}

			private bool m_bCompressed = true;
			[PropertyCompare()]
			public bool Compressed
			{
				get { return m_bCompressed; }
				set { m_bCompressed = value; }
			}

			/// <summary>
			/// Returns an empty string when there are no physical attributes; otherwise the
			/// attribute text followed by optional TRACKMOD and COMPRESS lines, each starting with
			/// CRLF and the indent.
			/// </summary>
			internal string PrintCommon( int nIndentation,
				QuotingTypeInd indQuoting,
				bool bHideTrackmod,
				bool bHideCompress,
				bool bHideFreePage,
				bool bHidePCTFree,
				ICNSMapper iMapper,
				bool bMapDirection,
				CNS2Tablespace_ZOS oTblspcTarget)
			{
				if (PhysAttrs == null)
				{
					return String.Empty;
				}

				string sTemp;

				string sIndent = new string(' ', nIndentation);

				string sScript = PhysAttrs.Print( nIndentation,
					indQuoting,
					bHideFreePage, 
					bHidePCTFree, 
					iMapper, 
					bMapDirection, 
					oTblspcTarget);

				if (!bHideTrackmod)
				{
					sTemp = string.Format("\r\n{0}TRACKMOD {1}", sIndent, this.Tracked ? "YES" : "NO");
					sScript += sTemp;
				}
				if (!bHideCompress)
				{
					sTemp = string.Format("\r\n{0}COMPRESS {1}", sIndent, this.m_bCompressed ? "YES" : "NO");
					sScript += sTemp;
				}

				return sScript;
			}

			/// <summary>
			/// Scripts only what differs, using the target's values; equal partitions give an empty
			/// string. A non-empty attribute change sets needRestartDB to true, but the flag is
			/// never cleared, so callers can collect it over several partitions. TRACKMOD and
			/// COMPRESS changes do not set it.
			/// </summary>
			internal string PrintAlter
			(
				CNS2Tablespace_ZOS.TSPartition oTarget,
				int nIndentation,
				QuotingTypeInd indQuoting,
				ICNSMapper iMapper,
				bool bMapDirection,
				ref bool needRestartDB,
				CNS2Tablespace_ZOS oTblspcSource
			)
			{
				if (oTarget == null)
				{
					throw new ArgumentNullException("oTarget");
				}

				if (this.IsEquals(oTarget, iMapper,  bMapDirection))
				{
					return string.Empty;
				}

				string sIndent = new string(' ', nIndentation);

				string sScript = this.PhysAttrs.PrintAlter(oTarget.PhysAttrs, nIndentation, indQuoting, iMapper, bMapDirection, oTblspcSource);
				if (sScript != string.Empty)
					needRestartDB = true;

				if (this.Tracked != oTarget.Tracked)
				{
					// Adds a line break only when something is already written, so the script
					// never starts with an empty line.
					if (sScript != string.Empty)
						sScript += "\r\n";
					sScript += string.Format("{0}TRACKMOD {1}", sIndent, oTarget.Tracked ? "YES" : "NO");
				}

				if (this.Compressed != oTarget.Compressed)
				{
					if (sScript != string.Empty)
						sScript += "\r\n";

					sScript += string.Format("{0}COMPRESS {1}", sIndent, oTarget.m_bCompressed ? "YES" : "NO");
				}

				return sScript;
			}

			public object Clone()
			{
				TSPartition p = new TSPartition();
				
				p.m_nPartitionNum = m_nPartitionNum;
				
				// Physical attributes are cloned as well, so the copy does not share them.
				if (m_oPhysAttrs == null)
					p.m_oPhysAttrs = null;
				else
					p.m_oPhysAttrs = m_oPhysAttrs.Clone();
				
				p.m_bTracked = m_bTracked;
				p.m_bCompressed = m_bCompressed;
				
				return p;
			}

			/// <summary>
			/// The settings argument is not used; this compares without a mapper.
			/// </summary>
			public bool IsEquals(Object oTarget, ICNSPLSettings plSettings = null)
			{

				return IsEquals(oTarget, null, true);
			}

			/// <summary>
			/// A null target gives false while a non-TSPartition throws. Physical attributes must
			/// be both null or both present and equal, and their comparison runs from the other
			/// partition's attributes toward this one's.
			/// </summary>
			public bool IsEquals(Object oTarget, ICNSMapper iMapper, bool bMapDirection)
			{
				if (oTarget == null)
				{
					return false;
				}

				TSPartition src = oTarget as TSPartition;

				if (src == null)
				{
					throw new ArgumentException("Wrong type", "oTarget");
				}

				if (src.m_nPartitionNum != m_nPartitionNum ||
					src.m_bTracked != m_bTracked ||
					src.m_bCompressed != m_bCompressed ||
					(src.m_oPhysAttrs == null ^ m_oPhysAttrs == null) ||
					(m_oPhysAttrs != null &&
					 !src.m_oPhysAttrs.IsEquals(m_oPhysAttrs, iMapper, bMapDirection, null)))
				{
					return false;
				}

				return true;
			}
		}

		#region CCSIDs
		[DataContract]
		[SimplyComparable]
		[DebuggerDisplay("{SBCS_CCSID} {DBCS_CCSID} {MIXED_CCSID}")]
		internal struct CCSIDs : ISpaceDefCCSIDs
		{
			/// <summary>
			/// Convert.ToInt32 turns a null argument into 0, so missing values become CCSID 0.
			/// </summary>
			public CCSIDs(object oSBCS_CCSID, object oDBCS_CCSID, object oMIXED_CCSID)
			{
				this.m_nSBCS_CCSID = Convert.ToInt32(oSBCS_CCSID);
				this.m_nDBCS_CCSID = Convert.ToInt32(oDBCS_CCSID);
				this.m_nMIXED_CCSID = Convert.ToInt32(oMIXED_CCSID);
			}

			[DataMember]
			private int m_nSBCS_CCSID;

			[PropertyCompare]
			public int SBCS_CCSID
			{
				get { return this.m_nSBCS_CCSID; }
				set { this.m_nSBCS_CCSID = value; }
			}

			[DataMember]
			private int m_nDBCS_CCSID;

			[PropertyCompare]
			public int DBCS_CCSID
			{
				get { return this.m_nDBCS_CCSID; }
				set { this.m_nDBCS_CCSID = value; }
			}

			[DataMember]
			private int m_nMIXED_CCSID;

			[PropertyCompare]
			public int MIXED_CCSID
			{
				get { return this.m_nMIXED_CCSID; }
				set { this.m_nMIXED_CCSID = value; }
			}

		}
		#endregion
	}
}
