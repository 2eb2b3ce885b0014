/*
 * Serializable set of options for one scheduled Windows task, covering what to run, when to start
 * and how often to recur. WorkflowScheduler fills in the launch fields and passes the object to
 * the scheduling service.
 */
using System;
using System.Collections.Generic;
using Windows.TSA.Interfaces;

namespace Quest.WorkflowEngine
{
    [Serializable]
    public class ScheduleSetting : IScheduleSetting
    {
        public string ScheduleName { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// WorkflowScheduler overwrites AppPath, Parameters and ExecPath before each create or
        /// update, so values set by callers do not survive.
        /// </summary>
        public string AppPath { get; set; }
        public string Parameters { get; set; }
        public string ExecPath { get; set; }

        public string Description { get; set; }
        

        public Frequency Frequency { get; set; }
        
        public DateTime StartAt { get; set; }
        public int RecurDay { get; set; }
        public int RecurWeek { get; set; }
      
        public bool Sunday { get; set; }
        
        public bool Monday { get; set; }
        
        public bool Tuesday { get; set; }
        
        public bool Wednesday { get; set; }
        
        public bool Thursday { get; set; }
        
        public bool Friday { get; set; }
        
        public bool Saturday { get; set; }


        public IList<MonthOfYear> MonthOfYear { get; set; }
        public bool IsSelectedByDays { get; set; }
        public string DayOfMonth { get; set; }
        public IList<WeekOfMonth> WeekOfMonth { get; set; }
        public IList<DayOfWeek> DayOfWeek { get; set; }

        /// <summary>
        /// The defaults describe a weekly schedule, repeating every 1 week from the current local
        /// time, on Sunday only; the month, week and day lists stay null.
        /// </summary>
        public ScheduleSetting()
        {
            Frequency = Frequency.Weekly;

            StartAt = DateTime.Now;
            RecurDay = 1;
            RecurWeek = 1;

            Sunday = true;
            Monday = false;
            Tuesday = false;
            Wednesday = false;
            Thursday = false;
            Friday = false;
            Saturday = false;

            IsSelectedByDays = true;
        }
    }

}
