/*
 * Free physical memory as a whole percentage; for example, 2 GB free of 16 GB gives 200 / 16 = 12
 * after integer division.
 */
using Microsoft.VisualBasic.Devices;

namespace HubGuardian.Util
{
    public static class SystemUtil
    {

        public static ulong GetFreeMemoryRate()
        {
            ComputerInfo computerInfo = new ComputerInfo();
            ulong mem = (computerInfo.AvailablePhysicalMemory*100) / computerInfo.TotalPhysicalMemory;
            return mem;
        }
    }
}
