/*
 * Resolves an account name to its SID, opens the local LSA policy, adds one named right to the
 * account and closes the policy again. NTSTATUS results are turned into Win32 error codes for the
 * caller.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// Grants an account a local policy right (LsaAddAccountRights on the local policy).
    /// </summary>
    internal static class LsaUtility
    {
        private const uint POLICY_CREATE_ACCOUNT = 0x00000010;
        private const uint POLICY_LOOKUP_NAMES = 0x00000800;

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public uint Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        /// <summary>
        /// Length and MaximumLength count bytes, not characters; Buffer is marshalled as a pointer
        /// to UTF-16 text because of CharSet.Unicode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct LSA_UNICODE_STRING
        {
            public ushort Length;
            public ushort MaximumLength;
            public string Buffer;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES objectAttributes, uint desiredAccess, out IntPtr policyHandle);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern uint LsaAddAccountRights(IntPtr policyHandle, byte[] accountSid, LSA_UNICODE_STRING[] userRights, uint countOfRights);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policyHandle);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        /// <summary>
        /// Returns 0 on success, otherwise the Win32 error code.
        /// </summary>
        public static long SetRight(string accountName, string privilegeName)
        {
            // Translate throws if the name cannot be mapped to a SID, so an unknown account fails
            // before the policy is opened.
            var sid = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
            var sidBytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(sidBytes, 0);

            var attributes = new LSA_OBJECT_ATTRIBUTES();
            // LsaOpenPolicy expects this structure zeroed, so only Length is filled in.
            attributes.Length = Marshal.SizeOf(typeof(LSA_OBJECT_ATTRIBUTES));
            IntPtr policy;
            // A zero system name opens the policy of the local machine.
            uint status = LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_CREATE_ACCOUNT | POLICY_LOOKUP_NAMES, out policy);
            if (status != 0)
            {
                return LsaNtStatusToWinError(status);
            }
            try
            {
                var rights = new LSA_UNICODE_STRING[1];
                rights[0].Buffer = privilegeName;
                // Sizes are in bytes at two per UTF-16 character: "SeBatchLogonRight" has 17
                // characters, so Length is 34 and MaximumLength is 36, leaving room for a
                // terminating null.
                rights[0].Length = (ushort)(privilegeName.Length * UnicodeEncodingCharSize);
                rights[0].MaximumLength = (ushort)((privilegeName.Length + 1) * UnicodeEncodingCharSize);
                status = LsaAddAccountRights(policy, sidBytes, rights, 1);
                return status == 0 ? 0 : LsaNtStatusToWinError(status);
            }
            finally
            {
                // Closing in finally frees the policy handle whether the add succeeded or failed.
                LsaClose(policy);
            }
        }

        private const int UnicodeEncodingCharSize = 2;
    }
}
