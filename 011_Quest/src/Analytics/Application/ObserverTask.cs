/*
 * Static hub of public delegate fields that publish task events. Each On* method invokes its
 * delegate only when one is assigned, so raising an event with no subscriber does nothing.
 * OnIMDBRefreshed returns the subscriber's IIMDBInterface, or null when none is set.
 */
using Quest.Analytics.Model;

namespace Quest.Analytics.Application
{
    static public class ObserverTask
    {
        /// <summary>
        /// Public fields: assigning replaces any existing subscriber, while += adds another.
        /// </summary>
        static public EVOnTaskStart EVOnTaskStart;
        static public EVOnTaskDone EVOnTaskDone;
        static public EVOnTaskStatusChange EVOnTaskStatusChange;
        static public EVOnTaskLogMessage EVOnTaskLogMessage;
        static public EVOnIMDBRefreshed EVOnIMDBRefreshed;
        static public void OnTaskStart(object sender, DataStepTask t)
        {
            if (ObserverTask.EVOnTaskStart != null)
            {
                ObserverTask.EVOnTaskStart(sender, t);
            }
        }

        /// <summary>
        /// With several handlers combined, a multicast delegate returns only the last handler's
        /// result.
        /// </summary>
        static public IIMDBInterface OnIMDBRefreshed()
        {
            if (ObserverTask.EVOnIMDBRefreshed != null)
            {
                return ObserverTask.EVOnIMDBRefreshed();
            }
            else
            {
                return null;
            }
        }

        static public void OnTaskDone(object sender, DataStepTask t)
        {
            if (ObserverTask.EVOnTaskDone != null)
            {
                ObserverTask.EVOnTaskDone(sender, t);
            }
        }

        static public void OnTaskStatusChange(object sender, DataStepTask t)
        {
            if (ObserverTask.EVOnTaskStatusChange != null)
            {
                ObserverTask.EVOnTaskStatusChange(sender, t);
            }
        }

        static public void OnTaskLogMessage(object sender, DataStepTask t, Model.Enums.DataStepLogType logType, string code, string msg)
        {
            if (ObserverTask.EVOnTaskLogMessage != null)
            {
                ObserverTask.EVOnTaskLogMessage(sender, t, logType, code, msg);
            }
        }
    }
}
