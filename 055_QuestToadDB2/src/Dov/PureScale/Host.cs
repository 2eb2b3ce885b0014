/*
 * Describes one host and its resources. Assing(IFastRow) fills the name, CPU and memory figures
 * from a resource row, turning null CPU and main memory columns into 0 and null swap and virtual
 * columns into null, and it parses the alert flag. Assing(CachingFacilityResourcesInfo) overwrites
 * six memory figures from a caching facility snapshot. The utilization properties compute
 * percentages from these figures on each read.
 */
using System;
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class Host : IAlertable
    {
        /// <summary>
        /// Returns HostName as it stands, which is null until it is set.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return HostName;
            }
        }
        #region properties

        /// <summary>
        /// HOST NAME
        /// </summary>
        public string HostName { get; set; }

        /// <summary>
        /// STATE
        /// </summary>
        public HostStateEnum State { get; set; }

        /// <summary>
        /// INSTANCE_STOPPED
        /// </summary>
        public bool? InstanceStopped { get; set; }

        /// <summary>
        /// ALERT
        /// </summary>
        public bool? HasAlert { get; set; }

        /// <summary>
        /// The constructor creates this list empty, and neither Assing overload replaces it.
        /// </summary>
        public List<NetworkResources> NetworkResources { get; set; }

        /// <summary>
        /// CPU_SPEED
        /// </summary>
        public int CpuSpeed { get; set; }

        /// <summary>
        /// CPU_TOTAL
        /// </summary>
        public int CpuTotal { get; set; }

        /// <summary>
        /// MEMORY_TOTAL
        /// </summary>
        public int? MemoryTotal { get; set; }

        /// <summary>
        /// MEMORY_FREE
        /// </summary>
        public int? MemoryFree { get; set; }

        /// <summary>
        /// MEMORY_SWAP_TOTAL
        /// </summary>
        public int? MemorySwapTotal { get; set; }
        
        /// <summary>
        /// MEMORY_SWAP_FREE
        /// </summary>
        public int? MemorySwapFree { get; set; }
        
        /// <summary>
        /// VIRTUAL_MEM_TOTAL
        /// </summary>
        public int? MemoryVirtualTotal { get; set; }

        /// <summary>
        /// VIRTUAL_MEM_FREE
        /// </summary>
        public int? MemoryVirtualFree { get; set; }

        /// <summary>
        /// VIRTUAL_MEM_RESERVED
        /// </summary>
        public int? MemoryVirtualReserved { get; set; }

        /// <summary>
        /// [MEMORY_SWAP_TOTAL - MEMORY_SWAP_FREE] / MEMORY_SWAP_TOTAL * 100
        /// </summary>
        public int? MemorySwapUtilization
        {
            // Integer percentage of swap in use, or null when either figure is missing or the
            // total is 0; for example, total 4000 and free 1000 give (3000 * 100) / 4000 = 75.
            get
            {
                if (MemorySwapFree == null || MemorySwapTotal == null || MemorySwapTotal == 0)
                    return null;

                return ((MemorySwapTotal - MemorySwapFree) * 100) / MemorySwapTotal;
            }
        }

        /// <summary>
        /// [MEMORY_TOTAL - MEMORY_FREE] / MEMORY_TOTAL * 100
        /// </summary>
        public int? MemoryUtilization
        {
            // Same rule for main memory; the division truncates, so total 3000 and free 1000 give
            // 200000 / 3000 = 66, not 67.
            get
            {
                if (MemoryFree == null || MemoryTotal == null || MemoryTotal == 0)
                    return null;

                return ((MemoryTotal - MemoryFree) * 100) / MemoryTotal;
            }
        }

        /// <summary>
        /// [VIRTUAL_MEM_TOTAL - VIRTUAL_MEM_FREE] / VIRTUAL_MEM_TOTAL * 100
        /// </summary>
        public int? MemoryVirtualUtilization
        {
            // Same rule for virtual memory, which stays null after Assing(IFastRow) when either
            // virtual column is null.
            get
            {
                if (MemoryVirtualFree == null || MemoryVirtualTotal == null || MemoryVirtualTotal == 0)
                    return null;

                return ((MemoryVirtualTotal - MemoryVirtualFree) * 100) / MemoryVirtualTotal;
            }
        }

        /// <summary>
        /// CPU_USAGE_TOTAL
        /// </summary>
        public double CpuUsageTotal { get; set; }

        /// <summary>
        /// CPU_CORES_PER_SOCKET
        /// </summary>
        public int CpuCoresPerSocket { get; set; }

        #endregion

        public Host()
        {
            NetworkResources = new List<NetworkResources>();
        }

        /// <summary>
        ///  Assign values to host entity
        /// </summary>
        /// <param name="row">row with the host resource values</param>
        public virtual void Assing(IFastRow row)
        {
            // A null HOME_HOST column converts to an empty string.
            HostName = Convert.ToString(row["HOME_HOST"]);
            // Null main memory columns become 0, not null, so a missing total makes
            // MemoryUtilization null through its zero check, while a missing free value with a
            // known total reads as 100.
            MemoryTotal = Convert.ToInt32(Convert.IsDBNull(row["MEMORY_TOTAL"]) ? 0 : row["MEMORY_TOTAL"]);
            MemoryFree = Convert.ToInt32(Convert.IsDBNull(row["MEMORY_FREE"]) ? 0 : row["MEMORY_FREE"]);

            CpuSpeed = Convert.ToInt32(Convert.IsDBNull(row["CPU_SPEED"]) ? 0 : row["CPU_SPEED"]);
            CpuUsageTotal = Convert.ToDouble(Convert.IsDBNull(row["CPU_USAGE_TOTAL"]) ? 0 : row["CPU_USAGE_TOTAL"]);
            CpuTotal = Convert.ToInt32(Convert.IsDBNull(row["CPU_TOTAL"]) ? 0 : row["CPU_TOTAL"]);
            // A null column yields a null object, and Convert.ToInt32 turns null into 0, which
            // matches how the other CPU fields default.
            CpuCoresPerSocket = Convert.ToInt32(Convert.IsDBNull(row["CPU_CORES_PER_SOCKET"]) ? null : row["CPU_CORES_PER_SOCKET"]);

            // Swap and virtual columns keep null, which makes the matching utilization property
            // return null.
            MemorySwapTotal = Convert.IsDBNull(row["MEMORY_SWAP_TOTAL"]) ? (int?)null : Convert.ToInt32(row["MEMORY_SWAP_TOTAL"]);
            MemorySwapFree = Convert.IsDBNull(row["MEMORY_SWAP_FREE"]) ? (int?)null : Convert.ToInt32(row["MEMORY_SWAP_FREE"]);
            MemoryVirtualTotal = Convert.IsDBNull(row["VIRTUAL_MEM_TOTAL"]) ? (int?)null : Convert.ToInt32(row["VIRTUAL_MEM_TOTAL"]);
            MemoryVirtualFree = Convert.IsDBNull(row["VIRTUAL_MEM_FREE"]) ? (int?)null : Convert.ToInt32(row["VIRTUAL_MEM_FREE"]);
            MemoryVirtualReserved = Convert.IsDBNull(row["VIRTUAL_MEM_RESERVED"]) ? (int?)null : Convert.ToInt32(row["VIRTUAL_MEM_RESERVED"]);

            // A null alert becomes the text "0" and so is never empty; it then reads as no alert.
            string alert = Convert.ToString(Convert.IsDBNull(row["ALERT"]) ? 0 : row["ALERT"]);
            // A column holding empty text leaves HasAlert null.
            if (string.IsNullOrEmpty(alert))
            {
                HasAlert = null;
            }
            else
            {
                // Trimming lets padded values such as " 1 " still match; only 1, YES or TRUE in
                // any letter case gives true, and any other text, including 0, gives false.
                alert = alert.Trim();
                HasAlert = alert == "1"
                    || alert.Equals("YES", StringComparison.OrdinalIgnoreCase)
                    || alert.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
            }
        }
        /// <summary>
        /// Copies six memory figures, which are plain ints here and so are never null afterwards;
        /// HostName, the CPU values, reserved virtual memory and HasAlert keep their earlier
        /// values.
        /// </summary>
        public void Assing(CachingFacilityResourcesInfo r)
        {
            MemoryFree = r.MemoryFree;
            MemorySwapFree = r.MemorySwapFree;
            MemorySwapTotal = r.MemorySwapTotal;
            MemoryTotal = r.MemoryTotal;
            MemoryVirtualFree = r.VirtualMemoryFree;
            MemoryVirtualTotal = r.VirtualMemoryTotal;
        }
    }
}
