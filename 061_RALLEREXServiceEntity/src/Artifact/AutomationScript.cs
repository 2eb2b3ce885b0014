/*
 * Models automation scripts, their schedules and their execution records. Owner and ScriptId
 * appear in all three classes and identify the script they belong to. None of the classes is
 * marked as a data contract.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace RALLEREXService.Entity.Artifact
{
    public class AutomationScript
    {

        public string Owner { get; set; }
        public string ScriptId { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// Nullable, so a script with no recorded start can be represented.
        /// </summary>
        public DateTime? ExecutionStartTime { get; set; }
        public List<AutomationScriptSchedule> Schedules { get; set; }
    }


    public class AutomationScriptSchedule
    {
        public string Owner { get; set; }
        public string ScriptId { get; set; }
        /// <summary>
        /// Orders the schedules that belong to one script.
        /// </summary>
        public int Sequence { get; set; }
        public DateTime StartAt { get; set; }
        /// <summary>
        /// Nullable; a null value leaves the schedule with no end time.
        /// </summary>
        public DateTime? EndAt { get; set; }
        /// <summary>
        /// Paired with RepeatTimeUnit to express the repeat interval, for example a quantity of 2
        /// with a unit of hours.
        /// </summary>
        public int RepeatQuantity { get; set; }
        public RepeatTimeUnit RepeatTimeUnit { get; set; }
    }


    public class ScriptExecution
    {
        public string Owner { get; set; }
        public string ScriptId { get; set; }
        public string Status { get; set; }
        public DateTime ExecutionStart { get; set; }
        public DateTime ExecutionEnd { get; set; }
        public int ExitCode { get; set; }
    }
}
