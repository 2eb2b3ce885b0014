using System;
using System.Globalization;
using System.Text;
using Quest.Toad.SqlServer.Doe.Utils;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>
    /// When the copy job runs: once at a time, or every day at a time (msdb sp_add_jobschedule).
    /// </summary>
    internal sealed class SchedulePropertiesCopyMoveDB
    {
        public SchedulePropertiesCopyMoveDB(string name, DateTime start, bool daily)
        {
            Name = name;
            Start = start;
            Daily = daily;
            Enabled = true;
        }

        public string Name { get; private set; }
        public DateTime Start { get; private set; }
        public bool Daily { get; private set; }
        public bool Enabled { get; set; }

        /// <summary>The statement that adds this schedule to the job.</summary>
        public string GenerateScript(string jobName)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("EXEC msdb.dbo.sp_add_jobschedule");
            sb.AppendFormat(" @job_name = N'{0}',", jobName.DuplicateQuotas());
            sb.AppendFormat(" @name = N'{0}',", Name.DuplicateQuotas());
            sb.AppendFormat(" @enabled = {0},", Enabled ? 1 : 0);
            // freq_type 1: once; 4: daily (every freq_interval days).
            sb.AppendFormat(" @freq_type = {0}, @freq_interval = 1,", Daily ? 4 : 1);
            sb.AppendFormat(" @active_start_date = {0},", Start.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
            sb.AppendFormat(" @active_start_time = {0};", Start.ToString("HHmmss", CultureInfo.InvariantCulture));
            sb.AppendLine();
            return sb.ToString();
        }
    }
}
