/*
 * Declares the NetApi32 calls and the record type used to list a local group's members.
 * NetLocalGroupGetMembers fills an unmanaged buffer of LOCALGROUP_MEMBERS_INFO_1 records, and
 * NetApiBufferFree releases that buffer.
 */
using System;
using System.Runtime.InteropServices;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// The NetApi32 calls that list a local group's members.
    /// </summary>
    internal static class Win32API
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct LOCALGROUP_MEMBERS_INFO_1
        {
            public IntPtr lgrmi1_sid;
            public int lgrmi1_sidusage;
            public IntPtr lgrmi1_name;
        }

        /// <summary>
        /// Taken from the marshalled layout, so it follows pointer size, because the record holds
        /// two IntPtr fields around an int. It is the stride between records in the buffer.
        /// </summary>
        public static readonly int LOCALGROUP_MEMBERS_INFO_SIZE = Marshal.SizeOf(typeof(LOCALGROUP_MEMBERS_INFO_1));

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        public static extern int NetLocalGroupGetMembers(IntPtr serverName, IntPtr localGroupName, uint level,
            ref IntPtr bufPtr, uint prefMaxLen, ref uint entriesRead, ref uint totalEntries, IntPtr resumeHandle);

        [DllImport("netapi32.dll")]
        public static extern int NetApiBufferFree(IntPtr buffer);
    }
}
