using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Quest.Common;
using Quest.Common.Communication;
using Quest.Common.Map;
using Quest.Common.Threading;



namespace Quest.Toad.Interprocess
{
    /// <summary>
    /// Helper class to operate with current and external Toad process
    /// </summary>
    public class ToadProcess: IDisposable
    {
        /// <summary>
        /// How many milliseconds to wait while current thread blocked by mutual synchronization with <see cref="ToadAddresses.DellToadAppStartingSemaphoreName"/>. Helper semaphore which is just opened for running (external) Toad application
        /// </summary>
        public static readonly int SynchronizeWaitToadAppEntryPointReachedTimeoutMs = 3000;


        /// <summary>
        /// Helper system semaphore which is just opened for running (external) Toad application
        /// </summary>
        private static Semaphore s_semaphoreToadStarting = null;

        /// <summary>
        /// Indicate that current (our) thread already inside (current Toad/Identity checker) Process and execute any initialisation/deinitialization code.
        /// </summary>
        private static bool s_bIsInterprocessInsideToadProcess = false;

        /// <summary>
        /// Indicate that current (our Toad) thread inside (current Toad/Identity checker) Process and execute IInterprocess
        /// code for StartService(),..., StopService()
        /// </summary>
        private static bool s_bIsInterprocessSingletonServices = false;


        /// <summary>
        /// Mutual wait for all running Toad applications (all of Toad version and edition) before current thread will be able to start own Process
        /// </summary>
        private static LazyReference<bool> s_lzrefWaitInterprocessWhileAllToadAppsStarted = new LazyReference<bool>(WaitInterprocessWhileAllToadAppsStartedImpl, true);

        /// <summary>
        /// Mutual wait for executable toad application process itself before this thread will check are there Toad external services or start anyone
        /// </summary>
        private static LazyReference<bool> s_lzrefWaitInterprocessWhileToadAppBeginAndEndStarting = new LazyReference<bool>(WaitInterprocessWhileToadAppBeginAndEndStartingImpl, true);

        /// <summary>
        /// Indicate that current (our) thread already inside (current Toad/Identity checker) Process and execute any initialisation code
        /// </summary>
        public static bool IsInterprocessInsideToadProcess
        {
            // This flag is plain static state with no synchronisation; callers set it before other
            // threads read it.
            get => s_bIsInterprocessInsideToadProcess;
            set => s_bIsInterprocessInsideToadProcess = value;
        }

        /// <summary>
        /// Indicate that current (our Toad) thread inside (current Toad/Identity checker) Process and transfer this code to Interprocess environment for any initialisation code
        /// </summary>
        public static bool IsInterprocessSingletonServices
        {
            get => s_bIsInterprocessSingletonServices;
            set => s_bIsInterprocessSingletonServices = value;
        }

        /// <summary>
        /// Wait while any Toad application is starting before this thread is able to continue. Could block forever
        /// </summary>
        /// <returns><value>true</value> when no Toad application is starting</returns>
        public static bool WaitInterprocessWhileAllToadAppsStarted()
        {
            bool bLastToadAppClosed = false;
            try
            {
                // The lazy value computes the wait once, and the finally block resets it so the
                // next call waits again rather than reusing a stale result.
                bLastToadAppClosed = s_lzrefWaitInterprocessWhileAllToadAppsStarted.Value;
            }
            finally
            {
                // clean up
                if (s_lzrefWaitInterprocessWhileAllToadAppsStarted.IsValueCreated)
                {
                    // Reset runs even when the wait throws, so a failed wait is retried on the
                    // next call.
                    s_lzrefWaitInterprocessWhileAllToadAppsStarted.Reset();
                }
            }
            return bLastToadAppClosed;
        }

        /// <summary>
        /// Wait for executable toad application to begin and end its starting before this thread is able to continue processing
        /// </summary>
        /// <returns><value>true</value> when no Toad application is starting</returns>
        public static bool WaitInterprocessWhileToadAppBeginAndEndStarting()
        {
            bool bLastToadAppClosed = false;
            try
            {
                // Like WaitInterprocessWhileAllToadAppsStarted, the result is recomputed on every
                // call because of the reset below.
                bLastToadAppClosed = s_lzrefWaitInterprocessWhileToadAppBeginAndEndStarting.Value;
            }
            finally
            {
                // clean up
                if (s_lzrefWaitInterprocessWhileToadAppBeginAndEndStarting.IsValueCreated)
                {
                    s_lzrefWaitInterprocessWhileToadAppBeginAndEndStarting.Reset();
                }
                
            }
            return bLastToadAppClosed;
        }

        /// <summary>
        /// Directory where Toad application is installed
        /// </summary>
        public string InstallDirSpec
        {
            get => _sInstallDirSpec;
            set => _sInstallDirSpec = value;
        }
        private string _sInstallDirSpec;

        /// <summary>
        /// Actions invoked by <see cref="ShutdownCallback"/>
        /// </summary>
        public static event Action OnShutdownCallback;
        
        /// <summary>
        /// Lazy process initialization
        /// </summary>
        private Process Process
        {
            get
            {
                // Created on first use and released in Dispose, after which a later access creates
                // a fresh Process.
                if (_process == null)
                {
                    _process = new Process();
                }
                return _process;
            }
        }

        /// <summary>
        /// Start executable Toad process with <see cref="InstallDirSpec"/>
        /// </summary>
        /// <returns>Returns true if the process resource is started. False, if the process resource is not started and is reused.E.g. false valus means will be activated by start another process instance</returns>
        public bool Start()
        {
            Process process = Process;
            // InstallDirSpec must be set first; Path.Combine throws on null.
            string sAppFileWExtention = Path.Combine(InstallDirSpec, CommonConstants.AppFileNameWExtention);
            process.StartInfo = new ProcessStartInfo(sAppFileWExtention);
            // Process.Start returns false when an existing process was reused rather than a new
            // one started.
            bool bResult = process.Start();
            return bResult;
        }
        
        /// <summary>
        /// Start executable Toad process with registered <see cref="ToadRegistry.ValueName_INSTALLDIR"/>
        /// </summary>
        /// <param name="toadAppId">structure contains full information about toad application</param>
        /// <returns>true if application installation dir from registry exists and 'exe'-file will be started</returns>
        public static bool StartToadProcess(ToadAppId toadAppId)
        {
            bool bResult = false;
            // Disposing releases only the local Process handle; the started application keeps
            // running.
            using (ToadProcess process = new ToadProcess())
            {
                process.InstallDirSpec = ToadRegistry.StringValue(ToadRegistry.ValueName_INSTALLDIR, toadAppId);
                // A null install dir means no registry value was found, so nothing is started and
                // false is returned.
                if (process.InstallDirSpec != null)
                {
                    bResult = process.Start();
                }
            }
            return bResult;
        }

        /// <summary>
        /// Release the process resource
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_process != null)
                {
                    _process.Dispose();
                    _process = null;
                }
            }
        }

        private Process _process;



        /// <summary>
        /// Set state that any Toad instance in the MachineName is starting
        /// </summary>
        /// <returns>true while only one start setFlag </returns>
        public static bool SetInterprocessAppStartingState()
        {
            // The named semaphore is created on every call even when a handle is already held, and
            // is disposed when it loses the exchange.
            Semaphore semaphoreNew = new Semaphore(1, 1, ToadAddresses.DellToadAppStartingSemaphoreName);
            // CompareExchange makes only the first caller store its handle; while it is held, the
            // named semaphore stays visible to other processes.
            Semaphore semaphoreOld = Interlocked.CompareExchange(
                ref s_semaphoreToadStarting,
                semaphoreNew,
                null);
            bool bSetAppStiallStarting = ( semaphoreOld == null );
            if (bSetAppStiallStarting == false)
            {
                semaphoreNew.Dispose();
            }
            return bSetAppStiallStarting;
        }

        /// <summary>
        /// Reset state that Toad instance in the MachineName is starting (use one time)
        /// </summary>
        /// <returns>true if the state was set before</returns>
        public static bool ResetInterprocessAppStartingState()
        {
            Semaphore oldSemaphoreToadStarting = null;
            // Exchange takes the handle exactly once, so a second call returns false, and
            // disposing the handle lets the named semaphore disappear when no process holds it.
            using (oldSemaphoreToadStarting = Interlocked.Exchange(
                ref s_semaphoreToadStarting,
                null))
            {
            }
            return oldSemaphoreToadStarting != null;
        }

        public static void ShutdownCallback()
        {
            // The delegate is copied once so subscribers changing during shutdown do not affect
            // this pass; with no subscribers GetInvocationList throws on null and the outer catch
            // swallows it.
            Action afterShutdownAction = ToadProcess.OnShutdownCallback;
            try
            {
                // Each handler runs in its own try so one failing handler does not stop the rest.
                foreach (var action in afterShutdownAction.GetInvocationList())
                {
                    try
                    {
                        ((Action)action).Invoke();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private static bool WaitInterprocessWhileAllToadAppsStartedImpl()
        {
            try
            {
                Semaphore semaphore = null;
                // Loops while the starting semaphore exists; OpenExisting throws instead of
                // returning null once it is gone, which ends the wait. With no timeout this can
                // block forever.
                while ((semaphore = Semaphore.OpenExisting(ToadAddresses.DellToadAppStartingSemaphoreName)) != null)
                {
                    if (semaphore != null)
                    {
                        using (semaphore)
                        {
                            semaphore = null;
                        }
                    }
                    // Each handle is closed before sleeping 300 ms so this process does not keep
                    // the named semaphore alive itself.
                    Thread.CurrentThread.Join(300);
                }
            }
            catch (WaitHandleCannotBeOpenedException) 
            {
            }
            return true;
        }

        private static bool WaitInterprocessWhileToadAppBeginAndEndStartingImpl()
        {
            Semaphore semaphore = null;
            // Polls every 50 ms for up to about 3000 ms for the application to create its starting
            // semaphore; the counter only advances while the semaphore is absent.
            for (int totalWaitingTimeMs = 0;
                totalWaitingTimeMs <= SynchronizeWaitToadAppEntryPointReachedTimeoutMs;
                )
            {
                try
                {
                    semaphore = Semaphore.OpenExisting(ToadAddresses.DellToadAppStartingSemaphoreName);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    const int SleepSliceMs = 50;
                    Thread.CurrentThread.Join(SleepSliceMs);
                    totalWaitingTimeMs += SleepSliceMs;
                    continue;
                }
                break;
            }
            if(semaphore != null)
            {
                using(semaphore)
                {
                    semaphore = null;
                }
            }
            // Once the semaphore appeared, or the timeout passed, waits for starting to finish.
            return WaitInterprocessWhileAllToadAppsStarted();
        }

    }
}
