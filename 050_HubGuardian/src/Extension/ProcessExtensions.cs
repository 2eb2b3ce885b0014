/*
 * Extension methods that relate Windows processes to each other: finding the children and the
 * parent of a process through WMI queries on Win32_Process or through the Process performance
 * counters, and testing whether a process id is still running. Each call queries the system afresh
 * and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;


namespace HubGuardian.Extension
{
    public static class ProcessExtensions
    {
        public static IEnumerable<Process> GetChildProcesses(this Process process)
        {
            List<Process> children = new List<Process>();
            // The WMI query matches every process whose ParentProcessID equals this id; a child
            // that exits before GetProcessById runs throws and is left out of the result.
            ManagementObjectSearcher mos = new ManagementObjectSearcher(string.Format("Select * From Win32_Process Where ParentProcessID={0}", process.Id));

            foreach (ManagementObject mo in mos.Get())
            {
                try
                {
                    int processId = Convert.ToInt32(mo["ProcessID"]);
                    children.Add(Process.GetProcessById(processId));
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            return children;
        }

        /// <summary>
        /// Performance counter instances for processes that share a name are called name, name#1,
        /// name#2 and so on; this tries each until the instance's ID Process counter equals the
        /// process id, and returns the last name tried when none matches.
        /// </summary>
        private static string FindIndexedProcessName(Process process)
        {
            var processName = process.ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            for (var index = 0; index < processesByName.Length; index++)
            {
                processIndexdName = index == 0 ? processName : processName + "#" + index;
                var processId = new PerformanceCounter("Process", "ID Process", processIndexdName);
                if ((int)processId.NextValue() == process.Id)
                {
                    return processIndexdName;
                }
            }

            return processIndexdName;
        }

        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            return Process.GetProcessById((int)parentId.NextValue());
        }

        /// <summary>
        /// Reads the Creating Process ID counter of the instance that FindIndexedProcessName picked
        /// for this process, so it depends on both helpers above.
        /// </summary>
        public static Process Parent(this Process process)
        {
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process));
        }



        /// <summary>
        /// Same parent lookup as Parent, but through WMI, and it returns only the id.
        /// </summary>
        public static int ParentId(this Process process)
        {
            var id = process.Id;

            //Using WMI to get Parent process ID
            var query = string.Format("SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = {0}", id);
            var searcher = new ManagementObjectSearcher("root\\CIMV2", query);
            using (var enumerator = searcher.Get().GetEnumerator())
            {
                enumerator.MoveNext();
                return Convert.ToInt32((uint)enumerator.Current["ParentProcessId"]);
            }
        }

        public static bool ProcessExists(int id)
        {
            return Process.GetProcesses().Any(x => x.Id == id);
        }
    }


}
