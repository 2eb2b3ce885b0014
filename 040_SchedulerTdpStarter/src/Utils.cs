/*
 * Declares Win32 access-right constants and P/Invoke signatures for opening a process token and
 * turning a string SID into a binary SID. Callers combine the constants into the desiredAccess
 * argument.
 */
using System;
using System.Runtime.InteropServices;

namespace Scheduler.TdpStarter
{
    internal static class Utils
    {
        public const uint TOKEN_QUERY = 0x0008;
        public const uint TOKEN_ADJUST_PRIVILEGES = 0x0020;

        [Flags]
        public enum ACCESS_MASK : uint
        {
            READ_CONTROL = 0x00020000,
            SYNCHRONIZE = 0x00100000,
            GENERIC_READ = 0x80000000
        }

        /// <summary>
        /// With SetLastError set, a false return can be explained through
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, ref IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool ConvertStringSidToSid(string stringSid, ref IntPtr sid);
    }
}
