/*
 * Declares the event signatures a data step task raises when its status changes, when it starts,
 * when it finishes, and when it logs a message. The log message carries a log type, a code and the
 * message text.
 */
using Enums = Quest.Analytics.Model.Enums;
using Quest.Analytics.Data;
using Quest.Analytics.Geography;
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using Quest.Analytics.StringResources; 
using Quest.Analytics.Application.Connectors.Excel365;
using Quest.Analytics.Model.Connectors;
using Quest.Analytics.Model.IMDBServices;

namespace Quest.Analytics.Application
{
    /// <summary>
    /// Every handler receives the raising object and the task that the event concerns.
    /// </summary>
    public delegate void EVOnTaskStatusChange(object sender, DataStepTask t);
    public delegate void EVOnTaskStart(object sender, DataStepTask t);
    public delegate void EVOnTaskDone(object sender, DataStepTask t);
    /// <summary>
    /// Besides the task, the handler gets the severity type, a short code and the readable message
    /// text.
    /// </summary>
    public delegate void EVOnTaskLogMessage(object sender, DataStepTask t, Enums.DataStepLogType logType, string code, string msg);

}
