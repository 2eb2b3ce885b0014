/*
 * Calls a function from the constructor up to maxAttempts times, stopping at the first success and
 * storing its result in Value. Before each retry it sleeps 3^attempt × baseMillisecondsInterval;
 * with the defaults the waits are 1500, 4500, 13500 and 40500 ms before attempts 2 to 5. Each
 * failure is logged and not rethrown, so if every attempt fails, or maxAttempts is zero or less,
 * Value stays default(T).
 */
using System;
using System.Threading;

namespace Quest.Reactive
{
    public class RetryHelper<T>
    {
        #region Class Members
        /// <summary>
        /// Static in a generic class, so each closed type such as RetryHelper&lt;int&gt; holds its
        /// own field and calls Log.Get once.
        /// </summary>
        private static Log log = Log.Get();
        #endregion

        #region Class Properties
        public T Value
        {
            get;
            protected set;
        }
        #endregion

        #region Constructors
        public RetryHelper(Func<T> func, int maxAttempts = 5, int baseMillisecondsInterval = 500)
        {
            for (var attempts = 0; attempts < maxAttempts; attempts++)
            {
                try
                {
                    if (attempts > 0)
                    {
                        // Attempt index 1 waits 3 × 500 = 1500 ms, index 2 waits 9 × 500 = 4500
                        // ms; no wait precedes the first call.
                        Thread.Sleep((int)Math.Pow(3, attempts) * baseMillisecondsInterval);
                    }

                    if (log.DebugEnabled)
                    {
                        log.Debug("Reactive.Telemetry.RetryHelper.RetryHelper(...) " + "Retry " + func.ToString() + " for " + (attempts + 1).ToString() + " attempts.");
                    }
                    this.Value = func.Invoke();

                    if (log.DebugEnabled)
                    {
                        log.Debug("Reactive.Telemetry.RetryHelper.RetryHelper(...) " + "Value returned from " + func.ToString() + " is " + this.Value?.ToString() );
                    }

                    // Leaves the loop on the first success; later attempts run only after an
                    // exception.
                    break;
                }
                catch (Exception e)
                {
                    log.Error("Reactive.Telemetry.RetryHelper.RetryHelper(...) RetryHelper failed.", e);
                }
            }
        }
        #endregion
    }
}
