// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Diagnostics;

namespace Quest.Toad.Util
{
    /// <summary>Starts an outside program with its command line.</summary>
    public static class LaunchEXE
    {
        /// <summary>Starts the program and waits at most waitMilliseconds for it to be ready for input.</summary>
        public static Process Run(string exe, string arguments, int waitMilliseconds)
        {
            Process process = Process.Start(new ProcessStartInfo(exe, arguments ?? string.Empty) { UseShellExecute = false });
            if (process != null && waitMilliseconds > 0)
            {
                try
                {
                    process.WaitForInputIdle(waitMilliseconds);
                }
                catch (InvalidOperationException)
                {
                    // A program without a window has no input idle state to wait for.
                }
            }
            return process;
        }
    }
}
