using System;
using System.Collections.Generic;
using System.Linq;

namespace Toad.Scheduler.Helpers
{
    /// <summary>
    /// The runs in progress, keyed by owner, script and start time; shared by the monitor thread,
    /// the background workers and the admin calls, so every access takes the pool's lock.
    /// </summary>
    internal static class ProcessPool
    {
        private static readonly object poolLock = new object();
        private static readonly Dictionary<string, ToadProcess> processes = new Dictionary<string, ToadProcess>();

        public static string GetScriptKey(string owner, string scriptId, DateTime startTime)
        {
            return string.Format("{0}_{1}_{2:yyyyMMddHHmmssfff}", owner, scriptId, startTime);
        }

        public static void Add(ToadProcess process)
        {
            lock (poolLock)
            {
                processes[process.GetScriptKey()] = process;
            }
        }

        /// <summary>
        /// With dispose, the process object is disposed as well (a run that never started has no
        /// completion handler to do it).
        /// </summary>
        public static void Remove(ToadProcess process, bool dispose)
        {
            if (process == null)
            {
                return;
            }
            lock (poolLock)
            {
                processes.Remove(process.GetScriptKey());
            }
            if (dispose)
            {
                process.Dispose();
            }
        }

        public static List<ToadProcess> GetProcesses()
        {
            lock (poolLock)
            {
                return processes.Values.ToList();
            }
        }

        public static List<ToadProcess> GetProcesses(string owner, string scriptId)
        {
            lock (poolLock)
            {
                return processes.Values.Where(p => p.Script.Owner == owner && p.Script.ScriptId == scriptId).ToList();
            }
        }
    }
}
