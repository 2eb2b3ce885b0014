using System;
using System.Threading;
using Quest.Common;
using Quest.Common.Communication;
using Quest.Common.Map;
using Quest.Common.Threading;


namespace Quest.Toad.Interprocess
{
    /// <summary>
    /// Helper class wich provide single static Toad external services (now one only <seealso cref="IToadExtCommandContract"/>) 
    /// with no knoledge that it is Toad or Toad identity is used 
    /// </summary>
    public static class ToadSingletonServicesHelper
    {
        /// <summary>
        /// How long to wait while checking if external toad service is present
        /// </summary>
        public static readonly int SynchronizeWaitStartupTimeoutMs = 0;

        /// <summary>
        /// How long to wait while checking if external toad service is closed.
        /// </summary>
        public static readonly int SynchronizeWaitShutdownTimeoutMs = 5000;

        /// <summary>
        /// Is any Singleton service Semaphor is present in the system (without critical wait with 'SynchronizeWaitStartupTimeoutMs'
        /// 
        /// </summary>
        /// <returns></returns>
        public static bool WaitIsInterprocessSingletonServicesPresent()
        {
            
            bool bSingletonServicesPresent = false;
            try
            {
                // Checked anew on every call because the lazy value is reset in finally.
                bSingletonServicesPresent = s_lzrefSingletonServicesPresent.Value;
            }
            finally
            {
                if (s_lzrefSingletonServicesPresent.IsValueCreated)
                {
                    s_lzrefSingletonServicesPresent.Reset();
                }
            }
            return bSingletonServicesPresent;
        }

        private static bool IsInterprocessSingletonServicesPresent()
        {
            bool bSingletonServicesPresent = false;
            Semaphore semaphoreToadStarting = null;
            const int SleepSliceMs = 300;
            // With a startup timeout of 0 the loop runs once: one attempt, then a single 300 ms
            // sleep if absent.
            for (int totalWaitingTimeMs = 0;
                totalWaitingTimeMs <= SynchronizeWaitStartupTimeoutMs;
                totalWaitingTimeMs += SleepSliceMs)
            {
                try
                {
                    semaphoreToadStarting = Semaphore.OpenExisting(ToadAddresses.DellToadSingletonServicesSemaphoreName);
                }
                catch (WaitHandleCannotBeOpenedException)
                {
                    Thread.CurrentThread.Join(SleepSliceMs);
                    continue;
                }
                break;
            }
            if (semaphoreToadStarting != null)
            {
                try
                {
                    const int TimeOutMs = 0;
                    // A zero-timeout WaitOne that fails means the single slot is taken, i.e. the
                    // services owner holds it, so the services are present.
                    bSingletonServicesPresent = !semaphoreToadStarting.WaitOne(TimeOutMs);
                }
                finally
                {
                    using (semaphoreToadStarting)
                    {
                        // If this process took the slot, it is released at once so the services
                        // owner can still acquire it.
                        if (bSingletonServicesPresent == false)
                        {

                            try
                            {
                                semaphoreToadStarting.Release();
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            return bSingletonServicesPresent;
        }

        private static LazyReference<bool> s_lzrefSingletonServicesPresent = new LazyReference<bool>(IsInterprocessSingletonServicesPresent, true);


        /// <summary>
        /// Access to _bAllowedToStartToadProcess state
        /// </summary>
        public static bool AllowedToStartToadProcess
        {
            get => _bAllowedToStartToadProcess;
            set => _bAllowedToStartToadProcess = value;
        }

        /// <summary>
        /// Whether the current process is allowed to start the Toad application when its external services are not present
        /// </summary>
        private static bool _bAllowedToStartToadProcess = false;

    }
}
