/*
 * Service plugin that starts and stops the scheduler. OnServiceStart adds an allow entry for the
 * Everyone SID through the process token and creates the single static Monitor from the settings
 * file beside the assembly. It then runs Monitor.DoMonitor on a new thread and creates the logging
 * archive task. OnServiceStop sets the stop flag, waits for that thread to end and clears the
 * thread reference, but keeps the Monitor object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using RALLEREXService.DBConnector;
using ToadBI.AppServer;

using Toad.Scheduler.Helpers;

namespace Toad.Scheduler
{

	/// <summary>
	/// Scheduler
	/// </summary>
	public class SchedulerPlugin : IAppServerPlugin
    {
		#region Static Fields

		/// <summary>
		/// Static, so there is one monitor and one monitoring thread per process however many
		/// plugin instances exist.
		/// </summary>
		private static Thread monitoringThread;
		private static Monitor monitor;
		private static LoggingArchiveBackgroundTask loggingArchiveTask;
		#endregion

		/// <summary>
		/// EnableMutexShared
		/// In Windows Server 2003 and later, the mutex created by service has permission to be accessed by administrator 
		/// and system. UW (user who is running this service) cannot access the mutex. This function is to add UW into DACL 
		/// of the mutex.
		/// </summary>
		private void EnableMutexShared()
		{
			LogExecution.WriteLog("SchedulerPlugin.OnServiceStart(): Enable mutex created by default security rule is accessed by every one");
			
			IntPtr processToken = IntPtr.Zero;
			// The token is opened with query and adjust-default rights before being passed to
			// AdjustDACL.
			if (Utils.OpenProcessToken(System.Diagnostics.Process.GetCurrentProcess().Handle, Utils.TOKEN_QUERY | Utils.TOKEN_ADJUST_DEFAULT, out processToken))
			{
				IntPtr everyoneSid = new IntPtr(0);
				Utils.ConvertStringSidToSid("S-1-1-0", out everyoneSid); //Everyone S-1-1-0
				
				// Allows waiting on the mutex, reading its security and releasing it.
				const Utils.ACCESS_MASK access = Utils.ACCESS_MASK.SYNCHRONIZE | Utils.ACCESS_MASK.READ_CONTROL | Utils.ACCESS_MASK.MUTEX_MODIFY_STATE;
				AdjustDACL.AddAllowACEToDACL(processToken, access, everyoneSid);

				// The SID buffer is freed right after the entry is added.
				Marshal.FreeHGlobal(everyoneSid); //release memory
			}

			// Checked outside the if so the token is closed whenever a handle was returned.
			if (processToken != IntPtr.Zero)
			{
				Utils.CloseHandle(processToken);
			}
		}

		/// <summary>
		/// The on service start.
		/// </summary>
		/// <exception cref="Exception">
		/// generic exception
		/// </exception>
		public void OnServiceStart()
        {
            LogExecution.WriteLog( "SchedulerPlugin.OnServiceStart(): entering.");
            EnableMutexShared();

			// The Monitor is created only once; later starts reuse it with the settings it already
			// read.
			if (monitor == null)
			{
				string iniFileNameToUse = GetInitFileName();
                if (!string.IsNullOrEmpty(iniFileNameToUse))
                {
                    LogExecution.WriteLog(string.Format("SchedulerPlugin.OnServiceStart(): File name - {0}", iniFileNameToUse));
                }
                else {
                    LogExecution.WriteLog(string.Format("SchedulerPlugin.OnServiceStart(): Ini file name is null"));
                }
				// A null or missing file name is passed on as is; the Monitor constructor logs the
				// load failure.
				monitor = new Monitor(iniFileNameToUse);
			}
			
            if (monitoringThread == null)
            {
                monitoringThread = new Thread(monitor.DoMonitor);
            }

            LogExecution.WriteLog( "SchedulerPlugin.OnServiceStart(): before monitoringThread.Start();");
            monitoringThread.Start();
            LogExecution.WriteLog( "SchedulerPlugin.OnServiceStart(): after monitoringThread.Start();");

			//run logging archive task when initialize
            loggingArchiveTask = new LoggingArchiveBackgroundTask();
            
            LogExecution.WriteLog( "SchedulerPlugin.OnServiceStart(): leaving.");
        }

        /// <summary>
        /// Join blocks until DoMonitor returns, which takes up to about a second of sleep or the
        /// rest of a running scheduling pass.
        /// </summary>
        public void OnServiceStop()
        {
            LogExecution.WriteLog( "SchedulerPlugin.OnServiceStop(): entering.");
  
            if (monitor != null)
            {
                monitor.RequestStop();
                if (monitoringThread != null)
                {
                    if (monitoringThread.IsAlive)
                    {
                        monitoringThread.Join();
                    }
                }
                // Cleared so the next OnServiceStart creates a new thread.
                monitoringThread = null;
            }

            LogExecution.WriteLog( "SchedulerPlugin.OnServiceStop(): leaving.");
        }

        /// <summary>
        /// Returns the settings path even when the file is missing, after logging that; it returns
        /// null only if building the path throws.
        /// </summary>
        private static string GetInitFileName()
        {
            try
            {
                string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Path.GetDirectoryName returns null for a root path.
                if (assemblyFolder == null)
                {
                    assemblyFolder = string.Empty;
                }
                string iniFileName = Path.Combine(assemblyFolder, Consts.InitFileName);
                if (!File.Exists(iniFileName))
                {
                    string msg = string.Format("Scheduler.GetInitFileName: Init file {0} does not exist. ", iniFileName);
                    LogExecution.WriteError(null, null, null, msg, null);
                }
                return iniFileName;
            }
            catch (Exception ex)
            {
                LogExecution.WriteError(null, null, null, "SchedulerPlugin.GetInitFileName: " + ex.Message, ex);
            }
            return null;
        }
    }
}
