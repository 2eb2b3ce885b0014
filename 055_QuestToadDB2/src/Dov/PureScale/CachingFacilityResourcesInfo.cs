/*
 * Builds per-ID resource snapshots from a table of name/value rows. Read groups the rows by ID,
 * creating one object the first time an ID appears, and hands each row's NAME and VALUE to
 * SetProperty, which fills the matching integer property. Names outside the known set fall to the
 * default case and are ignored, so the table may carry extra metrics without raising an error.
 */
using Quest.FastData;
using System;
using System.Collections.Generic;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Entities;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class CachingFacilityResourcesInfo
    {
        #region properties

        public int Id { get; set; }

        public int MemoryTotal { get; set; }

        public int MemoryFree { get; set; }

        public int MemorySwapTotal { get; set; }

        public int MemorySwapFree { get; set; }

        public int VirtualMemoryTotal { get; set; }

        public int VirtualMemoryFree { get; set; }

        public int CpuUsageTotal { get; set; }

        #endregion

        #region ctors
        public CachingFacilityResourcesInfo()
        {
        }

        public CachingFacilityResourcesInfo(int id)
        {
            this.Id = id;
        }
        #endregion

        public static List<CachingFacilityResourcesInfo> Read(FastTable table)
        {
            List<CachingFacilityResourcesInfo> list = new List<CachingFacilityResourcesInfo>();
            // Keyed by ID so that rows for one facility merge into one object; for example rows
            // (1, MEMORY_TOTAL, 2048) and (1, MEMORY_FREE, 512) give a single object with Id 1,
            // MemoryTotal 2048 and MemoryFree 512.
            Dictionary<int, CachingFacilityResourcesInfo> resInfoList = new Dictionary<int, CachingFacilityResourcesInfo>();
            foreach (FastRow row in table.Rows)
            {
                int id = Convert.ToInt32(row["ID"]);
                if (!resInfoList.ContainsKey(id))
                {
                    resInfoList.Add(id, new CachingFacilityResourcesInfo(id));
                }
                // Each value goes through Convert.ToInt32, so numeric text or a numeric type is
                // accepted; a later row with the same ID and name overwrites the earlier value.
                resInfoList[id].SetProperty(row["NAME"].ToString(), row["VALUE"]);
            }
            // An empty table gives an empty list.
            list.AddRange(resInfoList.Values);
            return list;
        }

        private void SetProperty(string columnName , Object value)
        {
            switch (columnName)
            {
                case "ID":
                    Id = Convert.ToInt32(value); break;
                case "MEMORY_TOTAL":
                    MemoryTotal = Convert.ToInt32(value) ; break;
                case "MEMORY_FREE":
                    MemoryFree = Convert.ToInt32(value); break;
                case "MEMORY_SWAP_TOTAL":
                    MemorySwapTotal = Convert.ToInt32(value); break;
                case "MEMORY_SWAP_FREE":
                    MemorySwapFree = Convert.ToInt32(value); break;
                case "VIRTUAL_MEM_TOTAL":
                    VirtualMemoryTotal = Convert.ToInt32(value); break;
                case "VIRTUAL_MEM_FREE":
                    VirtualMemoryFree = Convert.ToInt32(value); break;
                case "CPU_USAGE_TOTAL":
                    CpuUsageTotal = Convert.ToInt32(value); break;
                default: break;
            }
        }
    }
}
