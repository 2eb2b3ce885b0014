/*
 * Keeps one copy of the installer per process name: the first copy creates a named mutex and keeps
 * it open, and any later copy brings the earlier copy's window to the front and then calls
 * ba.Engine.Quit(0).
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Diagnostics;

namespace ToadBIInstaller
{
    class SingleInstance
    {
        private const Int32 WS_SHOWNORMAL = 1;

        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public const int AW_BLEND = 0x00080000;

        /// <summary>
        /// Held in a static field so the mutex handle, and with it the name, stays open for as long
        /// as this process runs.
        /// </summary>
        private static Mutex instanceMutex;

        public static void SingleInstanceRunOnce(ToadBIBA ba)
        {
            bool isFirstInstance;
            Mutex mutex = new Mutex(true, Process.GetCurrentProcess().ProcessName, out isFirstInstance);
            instanceMutex = mutex;

            if (isFirstInstance)
            {
                // Initial ownership is granted only when the mutex is newly created, so only the
                // first copy releases it; the open handle, not ownership, marks the instance as
                // running.
                mutex.ReleaseMutex();
            }
            else
            {
                Process existingInstance = GetRunningInstance();
                if (existingInstance != null)
                {
                    // The show-normal command restores a minimized window before it is brought to
                    // the foreground.
                    ShowWindowAsync(existingInstance.MainWindowHandle, WS_SHOWNORMAL);
                    SetForegroundWindow(existingInstance.MainWindowHandle);
                }
                ba.Engine.Quit(0);
            }
        }

        private static Process GetRunningInstance()
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(currentProcess.ProcessName);
            foreach (Process process in processes)
            {
                if (process.Id != currentProcess.Id)
                {
                    try
                    {
                        // Matching on the full executable path skips a same-named program
                        // elsewhere; reading MainModule can throw for processes this one cannot
                        // inspect, and those are logged and skipped.
                        if (process.MainModule.FileName == currentProcess.MainModule.FileName)
                        {
                            return process;
                        }
                    }
                    catch (System.Exception exp)
                    {
                        Log.WriteLog("SingleInstance.GetRunningInstance() Exception.Message={0}", exp.Message);
                    }
                }
            }

            // Not found running instance.
            return null;
        }
    }
}
