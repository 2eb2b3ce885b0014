/*
 * Rebuilds a token's default DACL with one more access-allowed ACE. It reads the current default
 * DACL, allocates a larger ACL, copies the existing ACEs into it in order, appends an ACE granting
 * the mask to the SID, and sets the result as the token's new default. Every failure is logged
 * with the Win32 error and returns false; failures before SetTokenInformation leave the token
 * untouched. Both unmanaged buffers are freed in finally on every path.
 */
using System;
using System.Runtime.InteropServices;

namespace Toad.Scheduler
{
    /// <summary>
    /// Adds an access-allowed ACE to a token's default DACL, the DACL that objects the process
    /// creates later (its mutexes) receive.
    /// </summary>
    public static class AdjustDACL
    {
        /// <summary>
        /// The TOKEN_INFORMATION_CLASS value that selects the default DACL, for both reading and
        /// setting.
        /// </summary>
        private const int TokenDefaultDacl = 6;
        /// <summary>
        /// The ACL_INFORMATION_CLASS value that makes GetAclInformation fill ACL_SIZE_INFORMATION.
        /// </summary>
        private const int AclSizeInformation = 2;
        private const byte ACL_REVISION = 2;
        /// <summary>
        /// Passed to AddAce as the start index, which appends the ACE after those already in the
        /// new ACL.
        /// </summary>
        private const uint MAXDWORD = 0xffffffff;

        [StructLayout(LayoutKind.Sequential)]
        private struct TOKEN_DEFAULT_DACL
        {
            /// <summary>
            /// May be null when the token has no default DACL.
            /// </summary>
            public IntPtr DefaultDacl;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct ACL_SIZE_INFORMATION
        {
            public uint AceCount;
            public uint AclBytesInUse;
            public uint AclBytesFree;
        }

        /// <summary>
        /// Only AceSize is used, as the byte length of each ACE to copy.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct ACE_HEADER
        {
            public byte AceType;
            public byte AceFlags;
            public ushort AceSize;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr token, int tokenInformationClass, IntPtr tokenInformation, uint tokenInformationLength, out uint returnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool SetTokenInformation(IntPtr token, int tokenInformationClass, ref TOKEN_DEFAULT_DACL tokenInformation, uint tokenInformationLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetAclInformation(IntPtr acl, ref ACL_SIZE_INFORMATION aclInformation, uint aclInformationLength, int aclInformationClass);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool InitializeAcl(IntPtr acl, uint aclLength, uint aclRevision);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetAce(IntPtr acl, uint aceIndex, out IntPtr ace);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AddAce(IntPtr acl, uint aceRevision, uint startingAceIndex, IntPtr aceList, uint aceListLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AddAccessAllowedAce(IntPtr acl, uint aceRevision, uint accessMask, IntPtr sid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern uint GetLengthSid(IntPtr sid);

        public static bool AddAllowACEToDACL(IntPtr token, Utils.ACCESS_MASK access, IntPtr sid)
        {
            // Converts the enum mask to its raw value and uses the overload below.
            return AddAllowACEToDACL(token, (uint)access, sid);
        }

        public static bool AddAllowACEToDACL(IntPtr token, uint access, IntPtr sid)
        {
            IntPtr tokenInfo = IntPtr.Zero;
            IntPtr newAcl = IntPtr.Zero;
            try
            {
                uint length;
                // This first call has no buffer and only reports the needed length. Its false
                // result is expected and is not checked.
                GetTokenInformation(token, TokenDefaultDacl, IntPtr.Zero, 0, out length);
                tokenInfo = Marshal.AllocHGlobal((int)length);
                if (!GetTokenInformation(token, TokenDefaultDacl, tokenInfo, length, out length))
                {
                    LogExecution.WriteLog("AdjustDACL: GetTokenInformation failed, error " + Marshal.GetLastWin32Error());
                    return false;
                }
                // The DACL pointer is read out of tokenInfo, which stays allocated until finally,
                // after the copy loop has used it.
                var defaultDacl = (TOKEN_DEFAULT_DACL)Marshal.PtrToStructure(tokenInfo, typeof(TOKEN_DEFAULT_DACL));

                var sizeInfo = new ACL_SIZE_INFORMATION();
                // A token with no default DACL skips GetAclInformation. sizeInfo then stays zero,
                // no ACEs are copied, and the new ACL holds only the added ACE.
                if (defaultDacl.DefaultDacl != IntPtr.Zero &&
                    !GetAclInformation(defaultDacl.DefaultDacl, ref sizeInfo, (uint)Marshal.SizeOf(typeof(ACL_SIZE_INFORMATION)), AclSizeInformation))
                {
                    LogExecution.WriteLog("AdjustDACL: GetAclInformation failed, error " + Marshal.GetLastWin32Error());
                    return false;
                }

                // ACL header (8) + the ACEs in use + ACCESS_ALLOWED_ACE (header 4, mask 4) + the SID
                uint newAclSize = Math.Max(sizeInfo.AclBytesInUse, 8) + 8 + GetLengthSid(sid);
                // With an existing DACL using 28 bytes and a 12-byte SID, the size is 28 + 8 + 12
                // = 48. With no DACL, the Max supplies the 8-byte header, giving 8 + 8 + 12 = 28.
                newAcl = Marshal.AllocHGlobal((int)newAclSize);
                if (!InitializeAcl(newAcl, newAclSize, ACL_REVISION))
                {
                    LogExecution.WriteLog("AdjustDACL: InitializeAcl failed, error " + Marshal.GetLastWin32Error());
                    return false;
                }

                // ACEs are copied in their original order, so the order in which they are
                // evaluated stays the same. An index that GetAce cannot read is skipped.
                for (uint i = 0; i < sizeInfo.AceCount; i++)
                {
                    IntPtr ace;
                    if (!GetAce(defaultDacl.DefaultDacl, i, out ace))
                    {
                        continue;
                    }
                    var header = (ACE_HEADER)Marshal.PtrToStructure(ace, typeof(ACE_HEADER));
                    AddAce(newAcl, ACL_REVISION, MAXDWORD, ace, header.AceSize);
                }

                // Appended after the copied ACEs, so existing entries are evaluated before this
                // one.
                if (!AddAccessAllowedAce(newAcl, ACL_REVISION, access, sid))
                {
                    LogExecution.WriteLog("AdjustDACL: AddAccessAllowedAce failed, error " + Marshal.GetLastWin32Error());
                    return false;
                }

                var newDefaultDacl = new TOKEN_DEFAULT_DACL { DefaultDacl = newAcl };
                // The length passed is that of the structure alone, which holds only the pointer
                // to newAcl.
                if (!SetTokenInformation(token, TokenDefaultDacl, ref newDefaultDacl, (uint)Marshal.SizeOf(typeof(TOKEN_DEFAULT_DACL))))
                {
                    LogExecution.WriteLog("AdjustDACL: SetTokenInformation failed, error " + Marshal.GetLastWin32Error());
                    return false;
                }
                return true;
            }
            finally
            {
                if (tokenInfo != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(tokenInfo);
                }
                if (newAcl != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(newAcl);
                }
            }
        }
    }
}
