/*
 * Reports whether any running process has the given name, compared ordinally and ignoring case,
 * and logs whether it was found.
 */
using System;
using System.Diagnostics;

namespace ToadBIInstaller
{
    class SearchProcess
    {
        public static bool Search(string ProcessName)
        {
            foreach (Process p in Process.GetProcesses())
            {
                // ProcessName carries no .exe extension, so callers pass the bare name; the first
                // match ends the scan.
                if (p.ProcessName.Equals(ProcessName, StringComparison.OrdinalIgnoreCase))
                {
                    Log.WriteLog("SearchProcess ProcessName={0} found.", ProcessName);
                    return true;
                }
            }

            Log.WriteLog("SearchProcess ProcessName={0} not found.", ProcessName);
            return false;
        }
    }
}
