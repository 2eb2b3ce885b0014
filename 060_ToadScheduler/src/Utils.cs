using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Toad.Scheduler.Helpers;

namespace Toad.Scheduler
{
    public static class Utils
    {
        public const uint TOKEN_QUERY = 0x0008;
        public const uint TOKEN_ADJUST_PRIVILEGES = 0x0020;
        public const uint TOKEN_ADJUST_DEFAULT = 0x0080;

        [Flags]
        public enum ACCESS_MASK : uint
        {
            MUTEX_MODIFY_STATE = 0x00000001,
            DELETE = 0x00010000,
            READ_CONTROL = 0x00020000,
            WRITE_DAC = 0x00040000,
            WRITE_OWNER = 0x00080000,
            SYNCHRONIZE = 0x00100000,
            GENERIC_ALL = 0x10000000,
            GENERIC_EXECUTE = 0x20000000,
            GENERIC_WRITE = 0x40000000,
            GENERIC_READ = 0x80000000
        }

        [DllImport("advapi32.dll", EntryPoint = "OpenProcessToken", SetLastError = true)]
        private static extern bool NativeOpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        /// <summary>
        /// Where the system has no access tokens (no advapi32), the call fails like any failed
        /// OpenProcessToken: false, no token.
        /// </summary>
        public static bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle)
        {
            try
            {
                return NativeOpenProcessToken(processHandle, desiredAccess, out tokenHandle);
            }
            catch (DllNotFoundException)
            {
                tokenHandle = IntPtr.Zero;
                return false;
            }
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool ConvertStringSidToSid(string stringSid, out IntPtr sid);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The script is handed to Scheduler.TdpStarter.exe as one command-line argument: JSON in
        /// base64, so no quoting rule of any platform can split or change it.
        /// </summary>
        public static string Serialize(Script script)
        {
            string json = JsonConvert.SerializeObject(script);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        public static Script Deserialize(string serializedScript)
        {
            string json = Encoding.UTF8.GetString(Convert.FromBase64String(serializedScript.Trim().Trim('"')));
            var settings = new JsonSerializerSettings { ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor };
            return JsonConvert.DeserializeObject<Script>(json, settings);
        }

        public static void DeleteFile(string fileName)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                {
                    File.SetAttributes(fileName, FileAttributes.Normal);
                    File.Delete(fileName);
                }
            }
            catch (Exception ex)
            {
                LogExecution.WriteError("Utils.DeleteFile: cannot delete " + fileName, ex);
            }
        }

        /// <summary>
        /// The notification data the hub's e-mail digest reads for AUTOMATION_SCRIPT_ERROR.
        /// </summary>
        public static string GetEventData(string owner, string scriptId, string message)
        {
            var data = new JObject
            {
                ["object_type"] = "SCRIPT",
                ["database_name"] = GetDatabaseNameForAutomationScript(owner),
                ["object_name"] = scriptId,
                ["automation_script_name"] = scriptId,
                ["error_message"] = message
            };
            return data.ToString(Formatting.None);
        }

        /// <summary>
        /// A user's objects, scripts among them, live in the hub database "data_" + user name.
        /// </summary>
        public static string GetDatabaseNameForAutomationScript(string owner)
        {
            return "data_" + owner;
        }

        /// <summary>
        /// The first element of that local name anywhere under root (the element itself included),
        /// whatever its namespace; null if there is none.
        /// </summary>
        public static XElement GetElement(XElement root, string localName)
        {
            return root.DescendantsAndSelf().FirstOrDefault(e => e.Name.LocalName == localName);
        }

        /// <summary>
        /// Kills the process and every process it started, children first.
        /// </summary>
        internal static void KillProcessTree(ToadProcess process)
        {
            KillProcessAndChildren(process.Id);
        }

        private static void KillProcessAndChildren(int pid)
        {
            using (var searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    KillProcessAndChildren(Convert.ToInt32(mo["ProcessID"]));
                }
            }
            try
            {
                Process.GetProcessById(pid).Kill();
            }
            catch (ArgumentException)
            {
                // already exited
            }
            catch (InvalidOperationException)
            {
                // already exited
            }
        }
    }
}
