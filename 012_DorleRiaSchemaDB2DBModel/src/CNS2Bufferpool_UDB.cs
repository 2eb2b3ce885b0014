using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
	/// <summary>Represents a Bufferpool for UDB.</summary>
	public class CNS2Bufferpool_UDB : CNS2Bufferpool
	{

		#region Built-in properties
		private bool m_bImmediate = true;
		/// <summary>Gets or sets a value indicating whether Bufferpool should create or not create immediately.</summary>
		public bool CreateImmediate
		{
			get { return m_bImmediate; }
			set { m_bImmediate = value; }
		}


		private int m_nNPages;
		/// <summary>Gets or sets number of pages of Bufferpool. To say 'automatic' use -2.</summary>
		[PropertyCompare]
		public int NPages
		{
			get { return m_nNPages; }
			set { m_nNPages = value; }
		}



		private int m_nPageSize;
		/// <summary>Gets or sets the page size of Bufferpool.</summary>
		[PropertyCompare]
		public int PageSize
		{
			get { return m_nPageSize; }
			set { m_nPageSize = value; }
		}


		private int m_nNumBlockPages;
		/// <summary>Gets or sets NumBlockPages of Bufferpool.</summary>
		[PropertyCompare]
		public int NumBlockPages
		{
			get { return m_nNumBlockPages; }
			set { m_nNumBlockPages = value; }
		}


		private int m_nBlockSize;
		/// <summary>Gets or sets BlockSize of Bufferpool.</summary>
		[PropertyCompare]
		public int BlockSize
		{
			get { return m_nBlockSize; }
			set { m_nBlockSize = value; }
		}


		private bool m_bUseExtStorage;
		/// <summary>Returns True, if Bufferpool uses ExtStorage.</summary>
		[PropertyCompare]
		public bool UseExtStorage
		{
			get { return m_bUseExtStorage; }
			set { m_bUseExtStorage = value; }
		}


		/// <summary>
		/// PartitionGroups hands out a new mapped list on each read, so adding to it changes
		/// nothing here; AddPartitionGroupsItem is the only way to grow the stored names.
		/// </summary>
		private List<string> m_lPartitionGroups = new List<string>();

		/// <summary>Returns list of names of PartitionGroups.</summary>
		public List<string> PartitionGroups
		{
			// Each stored name is passed through GetMapped before it is returned, while the
			// compare methods use the raw unmapped names.
			get { return m_lPartitionGroups.Cast<string>().Select(s => GetMapped(s, SQLObject.PartitionGroup, null)).ToList(); }
		}

		/// <summary>Adds a PartitionGroup's name to a "names" list.</summary>
		public void AddPartitionGroupsItem(string item)
		{
			m_lPartitionGroups.Add(item);
		}
		/// <summary>
		/// Keys are database partition numbers and values are the per-partition setting compared
		/// below; the sorted list keeps the keys in ascending order.
		/// </summary>
		private SortedList<int, int> m_slDBPartitions = new SortedList<int, int>();
		[PropertyCompare]
		public SortedList<int, int> DBPartitions
		{
			get { return m_slDBPartitions; }
		}
		private bool m_bAutomatic;

		/// <summary>Gets or sets Automatic.</summary>
		[PropertyCompare]
		public bool Automatic
		{
			// NPages of -2 means automatic, so Automatic reads true whenever NPages is -2, even if
			// the flag was set false. Example: NPages = -2 and m_bAutomatic = false still give
			// true.
			get { return m_nNPages == -2 || m_bAutomatic; }
			set { m_bAutomatic = value; }
		}
		#endregion

		#region Base class members

		/// <summary>Returns the type of a DB engine (DB) the current object belongs to. Always defined by an owner (SQLObject) of the current object.</summary>
		public override DBInd DBType
		{
			get { return DBInd.UDB; }
		}
		#endregion

		/// <summary>Copy properties of this object to a 'target' node given as a pointer.</summary>
		public override void CopyTo(ICNSNode iNodeTarget)
		{
			base.CopyTo(iNodeTarget);

			// The base copy runs first, so a wrong target type is only reported after the base
			// fields have been written.
			CNS2Bufferpool_UDB target = iNodeTarget as CNS2Bufferpool_UDB;
			if (target == null) throw new ArgumentException("Wrong type.", nameof(iNodeTarget));

			target.m_bImmediate = m_bImmediate;
			target.m_nNPages = m_nNPages;
			target.m_bAutomatic = m_bAutomatic;
			target.m_nPageSize = m_nPageSize;
			target.m_nNumBlockPages = m_nNumBlockPages;
			target.m_nBlockSize = m_nBlockSize;
			target.m_bUseExtStorage = m_bUseExtStorage;

			if (m_lPartitionGroups != null)
			{
				// New lists are built so the source and target never share the same collection,
				// and later edits to one leave the other alone.
				target.m_lPartitionGroups = new List<string>(m_lPartitionGroups);
			}
			else
				target.m_lPartitionGroups = null;

			if (m_slDBPartitions != null)
			{
				target.m_slDBPartitions = new SortedList<int, int>(m_slDBPartitions);
			}
			else
				target.m_slDBPartitions = null;
		}


		#region Virtual method for comparing compatibility
		/// <summary>
		/// Determines whether or not the passed in node can be altered into the target node.
		/// </summary>
		/// <param name="newState">CNS.Node to be compared against.</param>
		/// <returns>True if the current node can be altered to reach the target node</returns>
		/// <exception cref="System.ArgumentException">Target node must be the same type as node calling the method!</exception>
		public override bool NeedAlterTo(ICNSNode newState)
		{
			//  Check for ALTER 
			if (base.NeedAlterTo(newState))
				return true;
			else
				return NeedAlterTo((CNS2Bufferpool_UDB)newState);
		}

		/// <summary>
		/// Determines whether or not the passed in node can be altered into the target node.
		/// </summary>
		/// <param name="oNodeTarget">CNS.Node to be compared against.</param>
		/// <returns>True if the current node can be altered to reach the target node</returns>
		/// <exception cref="System.ArgumentException">Target node must be the same type as node calling the method!</exception>
		private bool NeedAlterTo(CNS2Bufferpool_UDB oNodeTarget)
		{
			//  Check for ALTER 
			foreach (int nNodeID in oNodeTarget.m_slDBPartitions.Keys)
			{
				// Only partitions present on both sides matter here; a partition on just one side
				// is left to the recreate check.
				if (m_slDBPartitions.ContainsKey(nNodeID) && oNodeTarget.m_slDBPartitions[nNodeID] != m_slDBPartitions[nNodeID])
				{// if current object already has a DBPartition with same number as target DBPartition but with the property Exclusive differs
					return true;
				}
			}

			// A group the target has and this one lacks can be added in place; a group this one
			// has and the target lacks is handled by the recreate check.
			foreach (string sPartitionGroupName in oNodeTarget.m_lPartitionGroups)
			{
				if (!m_lPartitionGroups.Contains(sPartitionGroupName))
				{// if target object has a PartitionGroup which doesn't exists in current object
					return true;
				}
			}

			// The storage flag counts only when both connections report a major version below 9;
			// if either side is 9 or higher, the difference is ignored.
			if (oNodeTarget.m_bUseExtStorage != m_bUseExtStorage && Connection.ServerVersion.Major < 9 && oNodeTarget.Connection.ServerVersion.Major < 9)
			{
				return true;
			}

			if (oNodeTarget.m_nNPages != m_nNPages
				|| oNodeTarget.m_nNumBlockPages != m_nNumBlockPages
				|| oNodeTarget.m_nBlockSize != m_nBlockSize
				|| oNodeTarget.Automatic != Automatic )
			{
				return true;
			}

			return false;
		}
		#endregion

		#region Virtual method for comparing compatibility
		/// <summary>
		/// Determines whether or not the passed in node can be recreated into the target node.
		/// </summary>
		/// <param name="newState">CNS.Node to be compared against.</param>
		/// <returns>True if the current node can be recreated to reach the target node</returns>
		/// <exception cref="System.ArgumentException">Target node must be the same type as node calling the method!</exception>
		public override bool NeedRecreateTo(ICNSNode newState)
		{
			//  Check for Recreate 
			if (base.NeedRecreateTo(newState))
				return true;
			else
				return NeedRecreateTo((CNS2Bufferpool_UDB)newState);
		}

		/// <summary>
		/// Determines whether or not the passed in node can be recreated into the target node.
		/// </summary>
		/// <param name="oNodeTarget">CNS.Node to be compared against.</param>
		/// <returns>True if the current node can be recreated to reach the target node</returns>
		/// <exception cref="System.ArgumentException">Target node must be the same type as node calling the method!</exception>
		private bool NeedRecreateTo(CNS2Bufferpool_UDB oNodeTarget)
		{
			// A change in page size cannot be altered in place and always forces a recreate.
			if (oNodeTarget.m_nPageSize != m_nPageSize)
			{
				return true;
			}

			// Adding or removing partitions is treated as a recreate; only the per-partition value
			// can be altered.
			if (oNodeTarget.m_slDBPartitions.Count != m_slDBPartitions.Count)
			{// if count of DBPartitions in compared objects are differs
				return true;
			}

			foreach (int nNodeID in oNodeTarget.m_slDBPartitions.Keys)
			{
				if (!m_slDBPartitions.ContainsKey(nNodeID))
				{// if current object doesn't have a DBPartition with same number as target DBPartition
					return true;
				}
			}

			// Losing any partition group forces a recreate; gaining groups does not.
			if (oNodeTarget.m_lPartitionGroups.Count < m_lPartitionGroups.Count)
			{// if target object has less count of PartitionGroups
				return true;
			}

			foreach (string sPartitionGroupName in m_lPartitionGroups)
			{
				if (!oNodeTarget.m_lPartitionGroups.Contains(sPartitionGroupName))
				{// if target object doesn't have any PartitionGroup which exists in current object
					return true;
				}
			}

			return false;
		}
		#endregion

		#region Virtual method for getting the result status of comparing two nodes (internal usage for comparing iteration)
		/// <summary>
		/// Returns the result of comparing two objects.
		/// </summary>
		/// <returns>Comparing results</returns>
		/// <param name="iNodeTarget">Target UDB Bufferpool (SOURCE).</param>
		/// <param name="indCompareModifier">Comparing modifier - allows to compare one, two or all properties.</param> 
		/// <excepton cref="System.ArgumentNullException">Target node cannot be NULL!</excepton>
		/// <exception cref="System.ArgumentException">Target node must be the same type as node calling the method!</exception>
		protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
		{
			if (iNodeTarget == null) throw new ArgumentNullException("iNodeTarget");
			CNS2Bufferpool_UDB source = iNodeTarget as CNS2Bufferpool_UDB;
			if (source == null) throw new ArgumentException("Wrong type.", nameof(iNodeTarget));

			InnerCompareStatusInd indCompareResult = InnerCompareStatusInd.Equal;

			// Checks that force a recreate return at once; checks that need only an alter are
			// collected with OR so that every difference is recorded.
			if (source.m_nPageSize != m_nPageSize)
			{
				return indCompareResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
			}

			if (source.m_slDBPartitions.Count != m_slDBPartitions.Count)
			{// if count of DBPartitions in compared objects are differs
				return indCompareResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
			}

			foreach (int nNodeID in source.m_slDBPartitions.Keys)
			{
				if (m_slDBPartitions.ContainsKey(nNodeID))
				{
					if (source.m_slDBPartitions[nNodeID] != m_slDBPartitions[nNodeID])
					{// if current object already has a DBPartition with same number as target DBPartition but with the property Exclusive differs
						indCompareResult |= InnerCompareStatusInd.NonEqual_AlterNeeds;
					}
				}
				else
				{// if current object doesn't have a DBPartition with same number as target DBPartition
					return indCompareResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
				}

			}

			// When this side has no groups and the source has some, the result is a recreate.
			// NeedRecreateTo treats the same case as not needing a recreate.
			if (source.m_lPartitionGroups.Count < m_lPartitionGroups.Count
				|| (m_lPartitionGroups.Count == 0 && source.m_lPartitionGroups.Count > 0))
			{// if target object has less count of PartitionGroups
				return indCompareResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
			}
			else
			{
				for (int i = 0; i < m_lPartitionGroups.Count; i++)
				{
					if (!source.m_lPartitionGroups.Contains(m_lPartitionGroups[i]))
					{// if target object doesn't have any PartitionGroup which exists in current object
						return indCompareResult | InnerCompareStatusInd.NonEqual_RecreationNeeds;
					}
					else
					{// if target object has all current object PartitionGroups
						// This flag is set only when the source also has a group that this side
						// lacks.
						if (source.m_lPartitionGroups.Except(m_lPartitionGroups).Any())
							indCompareResult |= InnerCompareStatusInd.NonEqual_AlterNeeds;
					}
				}
			}

			// The base comparison runs only after the partition and group checks have passed
			// without returning early.
			indCompareResult |= base.CompareProperties(iNodeTarget, indCompareModifier);

			if (source.m_bUseExtStorage != m_bUseExtStorage && Connection.ServerVersion.Major < 9 && source.Connection.ServerVersion.Major < 9)
			{
				indCompareResult |= InnerCompareStatusInd.NonEqual_AlterNeeds;
			}

			if (source.m_nNPages != m_nNPages
				|| source.m_nNumBlockPages != m_nNumBlockPages
				|| source.m_nBlockSize != m_nBlockSize
				|| source.Automatic != Automatic)
			{
				indCompareResult |= InnerCompareStatusInd.NonEqual_AlterNeeds;
			}

			return indCompareResult;
		}
		#endregion

	}
}
