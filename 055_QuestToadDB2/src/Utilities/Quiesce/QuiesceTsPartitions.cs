/*
 * Pairs a partition number with a Selected flag, which starts true. AllPartsSelected reads this
 * flag to check whether every partition is chosen.
 */
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Runstats;

namespace Quest.Toad.DB2.Utilities.Quiesce
{
	/// <summary>
	/// Summary description for QuiesceTsPartitions.
	/// </summary>
	public sealed class QuiesceTsPartitions
	{
		public QuiesceTsPartitions(int _part)
		{
			PartNumber = _part;
			Selected = true;
		}

		public bool Selected
		{
			get;
			set;
		}

		public int PartNumber
		{
			get;
			set;
		}
	}
}
