/*
 * Runs an action repeatedly, waiting one period before each call, until the token is cancelled;
 * cancelling during the wait ends the task as cancelled. The overload without a token never stops.
 */
using System;
using System.Threading;
using System.Threading.Tasks;


namespace HubGuardian.Util
{
    public static class PeriodicTask
    {
        public static async Task Run(Action action, TimeSpan period, CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                await Task.Delay(period, cancellationToken);

                if (!cancellationToken.IsCancellationRequested)
                {
                    action();
                }
            }
        }

        public static Task Run(Action action, TimeSpan period)
        {
            return Run(action, period, CancellationToken.None);
        }
    }
}
