/*
 * Emulates four Win32 registry functions on top of RegistryKey and keeps their return codes.
 * Predefined root handles are mapped to base keys on each call. RegOpenKeyExW opens a sub-key
 * read-only and returns a numeric handle recorded in openKeys; RegEnumKeyW and RegQueryValueExW
 * resolve that handle, and RegCloseKey removes it and disposes the key. Every access to the shared
 * table is locked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;

namespace Quest.Toad.DB2.ProviderCommon
{
    /// <summary>
    /// The four Win32 registry calls DB2Utils makes (open, enumerate sub-keys, query a value,
    /// close), served by the runtime's registry: Windows' own registry, or the file-backed one of
    /// the runtime elsewhere. Same return codes as the Win32 API: 0 success, 2 not found,
    /// 234 buffer too small, 259 no more items. A key handle is a number standing for an open
    /// RegistryKey until RegCloseKey.
    /// </summary>
    internal static class Win32Registry
    {
        private const int ERROR_SUCCESS = 0;
        private const int ERROR_FILE_NOT_FOUND = 2;
        /// <summary>
        /// Returned for a handle that is neither a predefined root nor in openKeys.
        /// </summary>
        private const int ERROR_INVALID_HANDLE = 6;
        private const int ERROR_MORE_DATA = 234;
        private const int ERROR_NO_MORE_ITEMS = 259;
        private const int KEY_WOW64_64KEY = 0x0100;
        private const int KEY_WOW64_32KEY = 0x0200;
        private const int REG_SZ = 1;
        private const int REG_EXPAND_SZ = 2;
        private const int REG_BINARY = 3;
        private const int REG_DWORD = 4;
        private const int REG_MULTI_SZ = 7;
        private const int REG_QWORD = 11;

        private static readonly Dictionary<ulong, RegistryKey> openKeys = new Dictionary<ulong, RegistryKey>();
        /// <summary>
        /// Starts at 0x1000 and only counts up, so issued handles are never reused and stay clear
        /// of the 0x80000000-range root values.
        /// </summary>
        private static ulong nextHandle = 0x1000;

        private static RegistryKey Resolve(UIntPtr hKey, RegistryView view)
        {
            ulong handle = hKey.ToUInt64();
            // Only the low 32 bits are compared, so a root handle matches whether it arrives as
            // 0x80000002 or sign-extended as 0xFFFFFFFF80000002. An opened handle is looked up
            // below by its full value.
            switch (handle & 0xFFFFFFFF)
            {
                // Root keys are opened fresh on each call in the requested view; keys already in
                // openKeys keep the view they were opened with.
                case 0x80000000: return RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, view);
                case 0x80000001: return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view);
                case 0x80000002: return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
                case 0x80000003: return RegistryKey.OpenBaseKey(RegistryHive.Users, view);
            }
            lock (openKeys)
            {
                RegistryKey key;
                return openKeys.TryGetValue(handle, out key) ? key : null;
            }
        }

        private static RegistryKey Resolve(UIntPtr hKey)
        {
            return Resolve(hKey, RegistryView.Default);
        }

        public static int RegOpenKeyExW(UIntPtr hKey, string subKey, uint options, int samDesired, out UIntPtr phkResult)
        {
            phkResult = UIntPtr.Zero;
            // KEY_WOW64_64KEY wins if both flags are set. All other access bits are ignored, and
            // the key is always opened read-only.
            RegistryView view = (samDesired & KEY_WOW64_64KEY) != 0 ? RegistryView.Registry64
                : (samDesired & KEY_WOW64_32KEY) != 0 ? RegistryView.Registry32 : RegistryView.Default;
            RegistryKey root = Resolve(hKey, view);
            if (root == null)
            {
                return ERROR_INVALID_HANDLE;
            }
            RegistryKey key;
            try
            {
                // An empty or null sub-key name opens the root itself, so the new handle maps to
                // the same RegistryKey object as hKey.
                key = string.IsNullOrEmpty(subKey) ? root : root.OpenSubKey(subKey, false);
            }
            catch (System.Security.SecurityException)
            {
                // Access denied is reported like a missing key, as code 2.
                key = null;
            }
            if (key == null)
            {
                return ERROR_FILE_NOT_FOUND;
            }
            lock (openKeys)
            {
                ulong handle = nextHandle++;
                openKeys[handle] = key;
                phkResult = new UIntPtr(handle);
            }
            return ERROR_SUCCESS;
        }

        public static int RegEnumKeyW(UIntPtr hKey, int index, StringBuilder nameBuffer, int bufferLength)
        {
            RegistryKey key = Resolve(hKey);
            if (key == null)
            {
                return ERROR_INVALID_HANDLE;
            }
            // Names are read afresh on every call. An index past the end gives code 259, which
            // ends a caller's enumeration loop.
            string[] names = key.GetSubKeyNames();
            if (index < 0 || index >= names.Length)
            {
                return ERROR_NO_MORE_ITEMS;
            }
            // bufferLength counts characters including the terminating null: a 3-character name
            // needs at least 4, and with 3 the call returns 234 and leaves the buffer as it was.
            if (names[index].Length + 1 > bufferLength)
            {
                return ERROR_MORE_DATA;
            }
            nameBuffer.Length = 0;
            nameBuffer.Append(names[index]);
            return ERROR_SUCCESS;
        }

        public static int RegQueryValueExW(UIntPtr hKey, string valueName, IntPtr reserved, out int lpType, byte[] lpData, ref int lpcbData)
        {
            lpType = 0;
            RegistryKey key = Resolve(hKey);
            if (key == null)
            {
                return ERROR_INVALID_HANDLE;
            }
            // Environment references are left unexpanded, as the native call returns REG_EXPAND_SZ
            // data.
            object value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
            if (value == null)
            {
                return ERROR_FILE_NOT_FOUND;
            }
            byte[] bytes;
            switch (key.GetValueKind(valueName))
            {
                case RegistryValueKind.String:
                    lpType = REG_SZ;
                    // Strings become UTF-16 bytes with a terminating null, so "abc" gives 8 bytes.
                    bytes = Encoding.Unicode.GetBytes((string)value + "\0");
                    break;
                case RegistryValueKind.ExpandString:
                    lpType = REG_EXPAND_SZ;
                    bytes = Encoding.Unicode.GetBytes((string)value + "\0");
                    break;
                case RegistryValueKind.MultiString:
                    lpType = REG_MULTI_SZ;
                    // Strings are separated by a null and the list ends with two, so {"a","b"}
                    // gives a, null, b, null, null: 10 bytes.
                    bytes = Encoding.Unicode.GetBytes(string.Join("\0", (string[])value) + "\0\0");
                    break;
                case RegistryValueKind.DWord:
                    lpType = REG_DWORD;
                    bytes = BitConverter.GetBytes(Convert.ToInt32(value));
                    break;
                case RegistryValueKind.QWord:
                    lpType = REG_QWORD;
                    bytes = BitConverter.GetBytes(Convert.ToInt64(value));
                    break;
                default:
                    lpType = REG_BINARY;
                    // Any other kind is reported as REG_BINARY. A byte array passes through
                    // unchanged; anything else becomes a null-terminated UTF-16 string.
                    bytes = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value) + "\0");
                    break;
            }
            // A null buffer is a size query: only the required byte count comes back, with
            // success.
            if (lpData == null)
            {
                lpcbData = bytes.Length;
                return ERROR_SUCCESS;
            }
            // Both the stated size and the array's real length must hold the whole value.
            // Otherwise nothing is copied, and lpcbData carries the size needed for a retry.
            if (lpcbData < bytes.Length || lpData.Length < bytes.Length)
            {
                lpcbData = bytes.Length;
                return ERROR_MORE_DATA;
            }
            Array.Copy(bytes, lpData, bytes.Length);
            lpcbData = bytes.Length;
            return ERROR_SUCCESS;
        }

        public static int RegCloseKey(UIntPtr hKey)
        {
            RegistryKey key;
            lock (openKeys)
            {
                // Root handles are never in the table, so closing one returns code 6.
                if (!openKeys.TryGetValue(hKey.ToUInt64(), out key))
                {
                    return ERROR_INVALID_HANDLE;
                }
                openKeys.Remove(hKey.ToUInt64());
            }
            key.Dispose();
            return ERROR_SUCCESS;
        }
    }
}
