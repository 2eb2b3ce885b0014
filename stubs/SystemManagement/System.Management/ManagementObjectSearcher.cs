// Stand-in for WMI's System.Management.ManagementObjectSearcher: answers "SELECT ... FROM Win32_Process [WHERE Prop = n]"
// from /proc (ProcessId, ParentProcessId, Name); any other class throws ManagementException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        private static readonly Regex QueryRegex = new Regex(
            @"^\s*select\s+.+?\s+from\s+(?<cls>\w+)(\s+where\s+(?<prop>\w+)\s*=\s*'?(?<value>[^'\s]+)'?)?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string queryString;

        public ManagementObjectSearcher(string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// scope is ignored, so every query reads the local /proc, unlike WMI, which runs the query
        /// in the given scope.
        /// </summary>
        public ManagementObjectSearcher(string scope, string queryString)
        {
            this.queryString = queryString;
        }

        /// <summary>
        /// Only Win32_Process and a single equality WHERE are understood, and rows carry only
        /// ProcessId, ParentProcessId and Name, so reading any other Win32_Process property throws
        /// ManagementException where WMI would return its value.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            var match = QueryRegex.Match(queryString);
            if (!match.Success || !string.Equals(match.Groups["cls"].Value, "Win32_Process", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException("Invalid query");
            }
            var rows = new List<ManagementObject>();
            foreach (var process in ReadProcesses())
            {
                if (match.Groups["prop"].Success)
                {
                    object value;
                    if (!process.TryGetValue(match.Groups["prop"].Value, out value) ||
                        !string.Equals(Convert.ToString(value), match.Groups["value"].Value, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                }
                rows.Add(new ManagementObject(process));
            }
            return new ManagementObjectCollection(rows);
        }

        private static IEnumerable<Dictionary<string, object>> ReadProcesses()
        {
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                uint pid;
                if (!uint.TryParse(Path.GetFileName(dir), out pid))
                {
                    continue;
                }
                string stat;
                try
                {
                    stat = File.ReadAllText(Path.Combine(dir, "stat"));
                }
                catch (Exception)
                {
                    continue; // the process exited meanwhile
                }
                // pid (comm) state ppid ...: comm may hold spaces and parentheses, so split at the last ')'
                int open = stat.IndexOf('(');
                int close = stat.LastIndexOf(')');
                if (open < 0 || close < open)
                {
                    continue;
                }
                var rest = stat.Substring(close + 1).Trim().Split(' ');
                var process = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                process["ProcessId"] = pid;
                process["ParentProcessId"] = uint.Parse(rest[1]);
                process["Name"] = stat.Substring(open + 1, close - open - 1);
                yield return process;
            }
        }

        public void Dispose()
        {
        }
    }
}
