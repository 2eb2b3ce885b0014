// Stand-in for the Windows.TSA task-scheduling library (not served): a scheduled task and its last run.
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Windows.TSA.Interfaces;

namespace Windows.TSA.Scheduling
{
    [Serializable]
    public class WindowsTask : IWindowsTask, Quest.Toad.Automation.IWindowsTask
    {
        public string Name { get; set; }
        public string Folder { get; set; }
        public bool Enabled { get; set; } = true;
        public int LastResult { get; set; }
        public DateTime? LastRun { get; set; }
        public DateTime? NextRun { get; set; }
        public ScheduleInfo Setting { get; set; }

        [XmlIgnore]
        public IEnumerable<string> Schedules
        {
            get
            {
                if (Setting == null)
                    yield break;
                yield return Setting.Frequency + " from " + Setting.StartAt.ToString("g") + (NextRun.HasValue ? ", next " + NextRun.Value.ToString("g") : string.Empty);
            }
        }
    }
}
