/*
 * Defines the contract for a runnable task plus progress callbacks. A task records log lines with
 * a type and error code, exposes error and warning flags, an error-code lookup and configuration
 * errors, and carries a status. run performs the work, while onStart and onDone are the start and
 * finish hooks that receive a sender.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public delegate void EVOnRowScanProgress();
    public delegate void ProgresBarUpdate();
    public delegate void EVOnProgress(DataStepLogType logType, string ecode, string msg);
    public delegate void EVIMDBFactOnProgress(IMDBFact sender, string eventCategory, string msg);
    public interface ITask
    {
        bool stopOnRunError{get;set;}
        bool hasError { get; }
        bool hasWarning { get; }

        bool hasErrorCode(string ecode);
        DataSetStepStatus status { get; set; }
        List<String> log { get; }
        IEnumerable<String> configurationErrors { get; }

        string runDescription { get; }
        string runDisplayLabel { get; }


        void clearLogs();
        void run();
        void logIt(DataStepLogType logType,string ecode , string msg);
        void onDone(Object sender);
        void onStart(Object sender);
    }
}
