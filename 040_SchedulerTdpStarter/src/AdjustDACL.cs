using System;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// The starter's entry to the scheduler's AdjustDACL, typed with the starter's access mask.
    /// </summary>
    internal static class AdjustDACL
    {
        public static bool AddAllowACEToDACL(IntPtr token, Utils.ACCESS_MASK access, IntPtr sid)
        {
            return Toad.Scheduler.AdjustDACL.AddAllowACEToDACL(token, (uint)access, sid);
        }
    }
}
