/*
 * Declares Win32 signatures, layouts and constants and holds no state. Callers own every handle
 * and buffer they get back and must release each with its matching call, such as CloseHandle,
 * UnloadUserProfile, DestroyEnvironmentBlock, CloseWindowStation or CloseDesktop. Because the
 * imports set SetLastError, error detail is read with Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace Scheduler.TdpStarter
{
    /// <summary>
    /// The Win32 calls, structures and constants the starter uses: logon, privileges, user
    /// profile and environment, process creation, window station and desktop security.
    /// </summary>
    internal static class PInvokeHelper
    {
        /// <summary>
        /// Passed to WaitForSingleObject to wait with no timeout.
        /// </summary>
        public const uint INFINITE = 0xFFFFFFFF;
        public const int ERROR_SUCCESS = 0;
        /// <summary>
        /// The Win32 error that size-probing calls such as GetTokenInformation and
        /// GetUserObjectSecurity report when the buffer is too small; the needed length comes back
        /// in their length out-parameter.
        /// </summary>
        public const int ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Privilege name passed to LookupPrivilegeValue to obtain its LUID for
        /// AdjustTokenPrivileges or PrivilegeCheck.
        /// </summary>
        public const string SETCBPRIVILEGE = "SeTcbPrivilege";
        /// <summary>
        /// Set in LUID_AND_ATTRIBUTES.Attributes to enable the privilege; zero there disables it.
        /// </summary>
        public const uint SE_PRIVILEGE_ENABLED = 0x00000002;
        /// <summary>
        /// Placed in PRIVILEGE_SET.Control so that PrivilegeCheck reports true only when every
        /// listed privilege is held.
        /// </summary>
        public const uint PRIVILEGE_SET_ALL_NECESSARY = 1;

        public const uint SECURITY_DESCRIPTOR_REVISION = 1;
        public const uint ACL_REVISION = 2;

        /// <summary>
        /// ACE type and flag bits for ACE_HEADER.AceType and AceFlags; the flags are combined with
        /// OR and control how an ACE passes on to child objects.
        /// </summary>
        public const byte ACCESS_ALLOWED_ACE_TYPE = 0x0;
        public const byte OBJECT_INHERIT_ACE = 0x1;
        public const byte CONTAINER_INHERIT_ACE = 0x2;
        public const byte NO_PROPAGATE_INHERIT_ACE = 0x4;
        public const byte INHERIT_ONLY_ACE = 0x8;

        /// <summary>GENERIC_READ | GENERIC_WRITE | GENERIC_EXECUTE | GENERIC_ALL</summary>
        public const int GENERIC_ACCESS = unchecked((int)0xF0000000);

        /// <summary>All window station rights: the specific ones plus the standard ones.</summary>
        public const int WINSTA_ALL = 0x37F | 0x000F0000;

        /// <summary>All desktop rights, as AddAceToDesktop grants them.</summary>
        public const int DESKTOP_ALL = 0x1FF | 0x000F0000;

        /// <summary>
        /// Rights used as the mask of AddAccessAllowedAce: the desktop-specific bits plus the
        /// standard rights shared by all securable objects.
        /// </summary>
        [Flags]
        public enum ACCESS_MASK : uint
        {
            DESKTOP_READOBJECTS = 0x0001,
            DESKTOP_CREATEWINDOW = 0x0002,
            DESKTOP_CREATEMENU = 0x0004,
            DESKTOP_HOOKCONTROL = 0x0008,
            DESKTOP_JOURNALRECORD = 0x0010,
            DESKTOP_JOURNALPLAYBACK = 0x0020,
            DESKTOP_ENUMERATE = 0x0040,
            DESKTOP_WRITEOBJECTS = 0x0080,
            DESKTOP_SWITCHDESKTOP = 0x0100,
            DELETE = 0x00010000,
            READ_CONTROL = 0x00020000,
            WRITE_DAC = 0x00040000,
            WRITE_OWNER = 0x00080000
        }

        /// <summary>
        /// Passed to LogonUser as an int; the value decides what kind of session the token is
        /// produced for.
        /// </summary>
        public enum LogonType
        {
            LOGON32_LOGON_INTERACTIVE = 2,
            LOGON32_LOGON_NETWORK = 3,
            LOGON32_LOGON_BATCH = 4,
            LOGON32_LOGON_SERVICE = 5
        }

        public enum LOGON32_PROVIDER
        {
            LOGON32_PROVIDER_DEFAULT = 0
        }

        /// <summary>
        /// Selects what GetTokenInformation writes: TokenUser writes a TOKEN_USER,
        /// TokenElevationType a single int holding a TokenElevationType value, and TokenLinkedToken
        /// a TOKEN_LINKED_TOKEN.
        /// </summary>
        public enum TOKEN_INFORMATION_CLASS
        {
            TokenUser = 1,
            TokenElevationType = 18,
            TokenLinkedToken = 19
        }

        /// <summary>
        /// Limited means a UAC-filtered token whose full counterpart is available through
        /// TokenLinkedToken; Default means no linked token exists.
        /// </summary>
        public enum TokenElevationType
        {
            TokenElevationTypeDefault = 1,
            TokenElevationTypeFull = 2,
            TokenElevationTypeLimited = 3
        }

        [Flags]
        public enum SECURITY_INFORMATION : uint
        {
            OWNER_SECURITY_INFORMATION = 0x1,
            GROUP_SECURITY_INFORMATION = 0x2,
            DACL_SECURITY_INFORMATION = 0x4,
            SACL_SECURITY_INFORMATION = 0x8
        }

        /// <summary>
        /// Combined with OR for CreateProcessAsUser; CREATE_UNICODE_ENVIRONMENT must be set when
        /// the environment comes from CreateEnvironmentBlock, whose block is UTF-16.
        /// </summary>
        [Flags]
        public enum CreationFlags : uint
        {
            CREATE_NEW_CONSOLE = 0x00000010,
            NORMAL_PRIORITY_CLASS = 0x00000020,
            CREATE_UNICODE_ENVIRONMENT = 0x00000400
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct LUID
        {
            public uint LowPart;
            public int HighPart;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct LUID_AND_ATTRIBUTES
        {
            public LUID Luid;
            public uint Attributes;
        }

        /// <summary>
        /// SizeConst = 1 fixes the array at one element, so one call carries only one privilege and
        /// PrivilegeCount must be 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct TOKEN_PRIVILEGES
        {
            public uint PrivilegeCount;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public LUID_AND_ATTRIBUTES[] Privileges;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PRIVILEGE_SET
        {
            public uint PrivilegeCount;
            public uint Control;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public LUID_AND_ATTRIBUTES[] Privilege;
        }

        /// <summary>
        /// Sid points into the buffer that GetTokenInformation filled, so it is valid only while
        /// that buffer lives; GetLengthSid and CopySid copy it out.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SID_AND_ATTRIBUTES
        {
            public IntPtr Sid;
            public uint Attributes;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TOKEN_USER
        {
            public SID_AND_ATTRIBUTES User;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TOKEN_LINKED_TOKEN
        {
            public IntPtr LinkedToken;
        }

        /// <summary>
        /// dwSize must hold Marshal.SizeOf(ProfileInfo) before LoadUserProfile, which fills
        /// hProfile; that handle is what UnloadUserProfile takes back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ProfileInfo
        {
            public int dwSize;
            public int dwFlags;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpUserName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpProfilePath;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpDefaultPath;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpServerName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string lpPolicyPath;
            public IntPtr hProfile;
        }

        /// <summary>
        /// Length must be set to the structure's size; the bool field marshals as a four-byte Win32
        /// BOOL.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            public uint Length;
            public IntPtr SecurityDescriptor;
            public bool InheritHandle;
        }

        /// <summary>
        /// cb must be set to the structure's size; Desktop names the target as window station and
        /// desktop, for example winsta0\default.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct STARTUPINFO
        {
            public int cb;
            public string Reserved;
            public string Desktop;
            public string Title;
            public int X;
            public int Y;
            public int XSize;
            public int YSize;
            public int XCountChars;
            public int YCountChars;
            public int FillAttribute;
            public int Flags;
            public short ShowWindow;
            public short Reserved2;
            public IntPtr Reserved2Ptr;
            public IntPtr StdInput;
            public IntPtr StdOutput;
            public IntPtr StdError;
        }

        /// <summary>
        /// Filled by CreateProcessAsUser; both handles come back open and each must be closed with
        /// CloseHandle, the thread handle too.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PROCESS_INFORMATION
        {
            public IntPtr Process;
            public IntPtr Thread;
            public uint ProcessId;
            public uint ThreadId;
        }

        /// <summary>
        /// The eight-byte ACL header (1+1+2+2+2); AclSize covers the header and every ACE after it,
        /// and InitializeAcl needs that total up front.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACL
        {
            public byte AclRevision;
            public byte Sbz1;
            public short AclSize;
            public short AceCount;
            public short Sbz2;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct ACE_HEADER
        {
            public byte AceType;
            public byte AceFlags;
            public short AceSize;
        }

        /// <summary>
        /// SidStart holds only the first four bytes of the SID, which continues past the struct. An
        /// ACE therefore occupies SizeOf(ACCESS_ALLOWED_ACE) minus 4 plus GetLengthSid: 12 - 4 + 28
        /// = 36 bytes for a 28-byte SID.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ACCESS_ALLOWED_ACE
        {
            public ACE_HEADER Header;
            public int Mask;
            public int SidStart;
        }

        /// <summary>
        /// Absolute-format descriptor whose fields are pointers, so its size differs between 32-
        /// and 64-bit processes; SetSecurityDescriptorDacl takes it by ref, while the other
        /// descriptor calls take raw memory.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_DESCRIPTOR
        {
            public byte Revision;
            public byte Sbz1;
            public short Control;
            public IntPtr Owner;
            public IntPtr Group;
            public IntPtr Sacl;
            public IntPtr Dacl;
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LogonUser(string username, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LookupPrivilegeValue(string systemName, string name, ref LUID luid);

        /// <summary>
        /// A true result does not mean every privilege was assigned; Marshal.GetLastWin32Error must
        /// still be checked for a not-all-assigned error.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, uint bufferLength, IntPtr previousState, IntPtr returnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool PrivilegeCheck(IntPtr clientToken, ref PRIVILEGE_SET requiredPrivileges, ref bool result);

        /// <summary>
        /// Usually called twice: first with a zero length to learn returnLength, failing with
        /// ERROR_INSUFFICIENT_BUFFER, then with a buffer of that size.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool GetTokenInformation(IntPtr tokenHandle, TOKEN_INFORMATION_CLASS tokenInformationClass, IntPtr tokenInformation, int tokenInformationLength, out int returnLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern int GetLengthSid(IntPtr sid);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool CopySid(int destinationSidLength, IntPtr destinationSid, IntPtr sourceSid);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool EqualSid(IntPtr sid1, IntPtr sid2);

        [DllImport("userenv.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LoadUserProfile(IntPtr token, ref ProfileInfo profileInfo);

        [DllImport("userenv.dll", SetLastError = true)]
        public static extern bool UnloadUserProfile(IntPtr token, IntPtr profile);

        /// <summary>
        /// The block must be freed with DestroyEnvironmentBlock; inherit false builds it from the
        /// user's settings alone, without the calling process's variables.
        /// </summary>
        [DllImport("userenv.dll", SetLastError = true)]
        public static extern bool CreateEnvironmentBlock(out IntPtr environment, IntPtr token, bool inherit);

        [DllImport("userenv.dll", SetLastError = true)]
        public static extern bool DestroyEnvironmentBlock(IntPtr environment);

        /// <summary>
        /// Both SECURITY_ATTRIBUTES are passed by ref and so must exist even when unused; the new
        /// process runs under the token's user, and its handles come back in PROCESS_INFORMATION.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool CreateProcessAsUser(IntPtr token, string applicationName, string commandLine,
            ref SECURITY_ATTRIBUTES processAttributes, ref SECURITY_ATTRIBUTES threadAttributes, bool inheritHandles,
            uint creationFlags, IntPtr environment, string currentDirectory, ref STARTUPINFO startupInfo, out PROCESS_INFORMATION processInformation);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint WaitForSingleObject(IntPtr handle, uint milliseconds);

        /// <summary>
        /// While the process is still running, the code reported is 259 (STILL_ACTIVE), so it is
        /// meaningful only after WaitForSingleObject returns.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetExitCodeProcess(IntPtr process, ref uint exitCode);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CloseHandle(IntPtr handle);

        /// <summary>
        /// The returned handle belongs to the process and is not closed by the caller; saving it
        /// allows a switch back after SetProcessWindowStation.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetProcessWindowStation();

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetProcessWindowStation(IntPtr windowStation);

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenWindowStation(string name, bool inherit, uint desiredAccess);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool CloseWindowStation(IntPtr windowStation);

        /// <summary>
        /// Opens the desktop in the process's current window station, so SetProcessWindowStation
        /// must come first when the desktop lies in another one.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr OpenDesktop(string desktop, uint flags, bool inherit, uint desiredAccess);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool CloseDesktop(IntPtr desktop);

        /// <summary>
        /// Same two-call pattern: a zero length reports lengthNeeded, then a buffer of that size
        /// receives the descriptor.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool GetUserObjectSecurity(IntPtr obj, ref SECURITY_INFORMATION requested, IntPtr securityDescriptor, int length, ref int lengthNeeded);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetUserObjectSecurity(IntPtr obj, ref SECURITY_INFORMATION requested, IntPtr securityDescriptor);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool InitializeSecurityDescriptor(IntPtr securityDescriptor, uint revision);

        /// <summary>
        /// dacl points into the descriptor's memory, so it stays valid only as long as that buffer;
        /// daclPresent false means there is no DACL at all.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool GetSecurityDescriptorDacl(IntPtr securityDescriptor, out bool daclPresent, ref IntPtr dacl, out bool daclDefaulted);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool SetSecurityDescriptorDacl(ref SECURITY_DESCRIPTOR securityDescriptor, bool daclPresent, IntPtr dacl, bool daclDefaulted);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool InitializeAcl(IntPtr acl, int aclLength, uint aclRevision);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool GetAce(IntPtr acl, int aceIndex, out IntPtr ace);

        /// <summary>
        /// The two overloads differ only in the managed type of the length and map to the same
        /// native call; a startingAceIndex of uint.MaxValue appends the ACEs at the end of the
        /// list.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool AddAce(IntPtr acl, uint aceRevision, uint startingAceIndex, IntPtr aceList, int aceListLength);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool AddAce(IntPtr acl, uint aceRevision, uint startingAceIndex, IntPtr aceList, uint aceListLength);

        /// <summary>
        /// Appends an allowed ACE for sid with the given mask; the call fails unless the ACL was
        /// sized to hold it.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool AddAccessAllowedAce(IntPtr acl, uint aceRevision, ACCESS_MASK accessMask, IntPtr sid);
    }
}
