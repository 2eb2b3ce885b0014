/*
 * Models one tablespace with its containers, tables and indexes, and derives percentages and size
 * limits from its page counts. The constructor starts every collection empty and every Loaded flag
 * false. RecalculateContainersUsedSpace spreads each partition's used pages over that partition's
 * live containers. RecalculateTotalUsedSpace sets TotalPages from the live containers, and
 * TSCalcTotal and TSMaxSizePct read that value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions;

namespace Quest.Toad.DB2.SpaceAdmin
{
	public sealed class SpaceAdminTablespace : SpaceAdminObject
	{
		/// <summary>
		/// Starts the collections empty rather than null, so members that enumerate Tables or
		/// Indexes work before anything is loaded; the dictionary is created with room for four
		/// partitions.
		/// </summary>
		public SpaceAdminTablespace()
		{
			this.Containers = new List<SpaceAdminContainer>();
			this.Tables = new List<SpaceAdminTable>();
			this.Indexes = new List<SpaceAdminIndex>();
			this.UsedPagesByDbPartition = new Dictionary<int, long>(4);

			this.ContainersLoaded = false;
			this.TablesLoaded = false;
			this.IndexesLoaded = false;
		}

		public string TSType { get; set; }
		public string TSContentType { get; set; }
		public short ID { get; set; }
		public string Datatype { get; set; }
		public long PageSize { get; set; }
		public long ExtentSize { get; set; }
		public long ReservedPages
		{
			get
			{
				return this.UsedPages - this.FreePages;
			}
		}
		public long FreePages { get; set; }
		/// <summary>
		/// DMS gives the plain free share, e.g. 250 free of 1000 usable is 25. For SMS the free
		/// pages (file-system space) come on top of the usable ones, e.g. 250 free beside 750 is 25.
		/// </summary>
		public long FreePagePct
		{
			get
			{
				long freePct = 0L;
				// With no usable pages or no free pages the share stays 0, which also keeps both
				// divisions below from dividing by zero.
				if (this.UsablePages > 0L && this.FreePages > 0L)
				{
					if (this.SMS)
					{
						freePct = Convert.ToInt64((double)this.FreePages / (double)(this.UsablePages + this.FreePages) * 100.0);
					}
					else
					{
						freePct = Convert.ToInt64(this.FreePages * 100L / this.UsablePages);
					}
				}
				return freePct;
			}
		}
		public long UsablePages { get; set; }
		public long OriginalTotalPages { get; set; }
		public long OriginalUsedPages { get; set; }
		public System.Int16 PartitionNumber { get; set; }
		public bool SMS
		{
			get
			{
				return this.TSType == "SMS";
			}
		}
		/// <summary>
		/// Set for an SMS tablespace whose figures cannot be shown because the BUFFERPOOL monitor
		/// switch is off; the grid then marks the row and explains it in the tooltip.
		/// </summary>
		public bool Alert { get; set; }
		public bool ContainersLoaded { get; set; }
		public IList<SpaceAdminContainer> Containers { get; set; }

		public bool TablesLoaded { get; set; }
		public IList<SpaceAdminTable> Tables { get; set; }

		public IList<SpaceAdminIndex> Indexes { get; set; }
		public bool IndexesLoaded { get; set; }
		public IList<SpaceAdminIndex> AllIndexes
		{
			get
			{
				// Builds a new list on each call, with the tables' indexes first and then the
				// tablespace's own. Changing the result leaves the source lists alone, whereas
				// ClearAllIndexes empties those source lists in place.
				List<SpaceAdminIndex> indexes = new List<SpaceAdminIndex>();
				foreach (SpaceAdminTable current in this.Tables)
				{
					indexes.AddRange(current.Indexes);
				}
				if (this.Indexes != null)
				{
					indexes.AddRange(this.Indexes);
				}
				return indexes;
			}
		}
		public void ClearAllIndexes()
		{
			foreach (SpaceAdminTable current in this.Tables)
			{
				current.Indexes.Clear();
			}
			if (this.Indexes != null)
			{
				this.Indexes.Clear();
			}
		}

		public bool MultiPartitioned
		{
			get
			{
				bool result = false;
				// Compares each container's partition with the one before it and stops at the
				// first difference. Null or empty Containers, or all containers on one partition,
				// give false.
				if (this.Containers != null && this.Containers.Count > 0)
				{
					var partironNO = this.Containers[0].Partition;
					foreach (SpaceAdminContainer current in this.Containers)
					{
						if (partironNO != current.Partition)
						{
							result = true;
							break;
						}
						partironNO = current.Partition;
					}
				}
				return result;
			}
		}
		public long TSCalcTotal
		{
			get
			{
				return this.TotalPages;
			}
		}
		public long TSCalcUsed
		{
			get
			{
				return this.UsedPages;
			}
		}
        public DB2ExceptionSeverity IDExStatus { get; set; }
        public IDictionary<int, long> UsedPagesByDbPartition { get; set; }
		public void RecalculateContainersUsedSpace()
		{
			if (this.UsedPagesByDbPartition == null || this.UsedPagesByDbPartition.Count == 0)
			{
				return;
			}
			foreach (var current in this.UsedPagesByDbPartition)
			{
				int dbPartitionNum = current.Key;
				long remainingPages = current.Value;
				// Takes this partition's containers that are not marked Removed, smallest
				// UsablePages first, so small containers fill up and the pages they cannot hold
				// are spread over the larger containers that follow.
				List<SpaceAdminContainer> containers = Enumerable.ToList(Enumerable.OrderBy(Enumerable.Where(this.Containers, delegate(SpaceAdminContainer c)
				{
					return c.Status != ObjectStatusEnum.Removed && c.Partition == dbPartitionNum;
				}), delegate(SpaceAdminContainer c)
				{
					return c.UsablePages;
				}));
				if (containers.Count != 0)
				{
					// Starts with an even share and recomputes it whenever a container is capped.
					// For example, 100 pages over usable sizes 10, 50 and 100 give a share of 33;
					// the first container is capped at 10, leaving 90 and a share of 45, so the
					// other two get 45 each.
					long sharePerContainer = remainingPages / (long)containers.Count;
					for (int i = 0; i < containers.Count; i++)
					{
						SpaceAdminContainer spaceAdminContainer = containers[i];
						if (spaceAdminContainer.UsablePages > sharePerContainer)
						{
							spaceAdminContainer.UsedPages = sharePerContainer;
							remainingPages -= spaceAdminContainer.UsedPages;
						}
						else
						{
							spaceAdminContainer.UsedPages = spaceAdminContainer.UsablePages;
							remainingPages -= spaceAdminContainer.UsedPages;
							int containersLeft = containers.Count - i - 1;
							if (containersLeft != 0)
							{
								sharePerContainer = remainingPages / (long)containersLeft;
							}
						}
					}
					// Pages lost to integer division go one each to the containers in ascending ID
					// order. For example, 10 pages over three 100-page containers give 3 each with
					// 1 left over, which the lowest ID gets, for 4, 3 and 3.
					long leftoverPages = remainingPages % (long)containers.Count;
					if (leftoverPages > 0L)
					{
						foreach (SpaceAdminContainer container in Enumerable.OrderBy(containers, delegate(SpaceAdminContainer c)
						{
							return c.ID;
						}))
						{
							container.UsedPages += 1L;
							leftoverPages -= 1L;
							if (leftoverPages == 0L)
							{
								break;
							}
						}
					}
				}
			}
		}
		public void RecalculateTotalUsedSpace()
		{
			if (this.Containers.Count > 0)
			{
				// Sums TotalPages over the containers not marked Removed; with no containers at
				// all, TotalPages is set to 0.
				TotalPages = Enumerable.Sum(Enumerable.Where(this.Containers, delegate(SpaceAdminContainer c)
				{
					return c.Status != ObjectStatusEnum.Removed;
				}), delegate(SpaceAdminContainer c)
				{
					return c.TotalPages;
				});
			}
			else
			{
				TotalPages = 0L;
			}
		}

		public System.Int64 FsTotalSize { get; set; }
		public System.Int64 FsUsedSize { get; set; }
		public System.Int64 FsFreeSize
		{
			get
			{
				return this.FsTotalSize - this.FsUsedSize;
			}
		}
		/// <summary>
		/// The percentage truncates: a total of 3 with 1 used gives 2 free and 66 percent. A total
		/// of 0 or less gives 0.
		/// </summary>
		public System.Int64 FsFreePct
		{
			get
			{
				System.Int64 result = 0L;
				if (this.FsTotalSize > 0L)
				{
					result = Convert.ToInt64(this.FsFreeSize * 100L / this.FsTotalSize);
				}
				return result;
			}
		}
		public string ReclaimableSpace { get; set; }
		public string AutoResize { get; set; }
		public System.Int64 MonFreePages { get; set; }
		public System.Int64 MonUsablePages { get; set; }
		public System.Int64 MonPageTop { get; set; }
		public System.Int64 ReclaimablePagePct
		{
			get
			{
				System.Int64 result = 0L;
				// Counted only when ReclaimableSpace is Enabled and both monitor figures are
				// positive. For example, 400 free, 1000 usable and a page top of 800 give (400 -
				// 200) * 100 / 400 = 50.
				if (this.ReclaimableSpace == "Enabled" && this.MonUsablePages > 0L && this.MonFreePages > 0L)
				{
					result = Convert.ToInt64((this.MonFreePages - (this.MonUsablePages - this.MonPageTop)) * 100L / this.MonFreePages);
				}
				return result;
			}
		}

		public int UsedPagesPct
		{
			get
			{
				if (this.OriginalTotalPages <= 0)
					return 0;

				// The free share is rounded first and then turned into the used share. For
				// example, 1000 total and 333 used give 66.7 free, which rounds to 67, so the
				// result is 33. Only the lower end is clamped, at 0.
				double ratio = (this.OriginalTotalPages - this.OriginalUsedPages)  / (double)this.OriginalTotalPages * 100;
				int result = (int)Math.Round(ratio, 0);
				result = 100 - result;
				if (result < 0)
					result = 0;
				
				return result;
			}
		}

		public int TSMaxSizePct
		{
			get
			{
				int nPct = 0;
				// Converts TotalPages times PageSize from bytes to gigabytes. For example, 262144
				// pages of 4096 bytes are 1 GB, which against a 64 GB limit is 1.5625 percent and
				// rounds to 2. Any exception from GetTSMaxSizeGB passes straight through this
				// getter.
				Double GBUsed = TotalPages * PageSize / 1073741824f;
				int nMaximumTSSize = this.GetTSMaxSizeGB();

				double Perc = (GBUsed / nMaximumTSSize) * 100 ;
				nPct = (int)Math.Round(Perc);

				return nPct;
			}
		}

		private int GetTSMaxSizeGB()
		{
			long PageSizeKB = this.PageSize / 1024;

			int nRetVal = 0;

			// LARGE content, or a Datatype of SYSTEMP or USRTEMP, selects the larger limits.
			// PageSize is divided by 1024 with truncation before the switch.
			if (this.TSContentType == "LARGE" ||
				this.Datatype == "SYSTEMP" ||
				this.Datatype == "USRTEMP")
			{
				switch (PageSizeKB)
				{
					case 4:
						nRetVal = 8192; //8 Tb
						break;
					case 8:
						nRetVal = 16384; //16 Tb
						break;
					case 16:
						nRetVal = 32768; //32 Tb
						break;
					case 32:
						nRetVal = 65536; //64 Tb
						break;
					default:
						throw new InvalidOperationException("Tablespace pagesize is not 4, 8, 16 or 32 kB");
				}
			}
			else
			{
				switch (PageSizeKB)
				{
					case 4:
						nRetVal = 64;    //64 Gb
						break;
					case 8:
						nRetVal = 128;    //128 Gb
						break;
					case 16:
						nRetVal = 256;    //256 Gb
						break;
					case 32:
						nRetVal = 512;    //512 Gb
						break;
					default:
						throw new InvalidOperationException("Tablespace pagesize is not 4, 8, 16 or 32 kB");
				}
			}

			return nRetVal;
		}

	}
}
