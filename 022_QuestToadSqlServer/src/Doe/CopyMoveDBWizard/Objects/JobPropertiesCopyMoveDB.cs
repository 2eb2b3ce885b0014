using System.Collections.Generic;
using System.Text;
using Quest.Toad.SqlServer.Doe.Utils;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>
    /// The SQL Server Agent job the copy/move wizard runs its package with on the target server:
    /// the statements that create, start, stop, check and remove it.
    /// </summary>
    internal sealed class JobPropertiesCopyMoveDB
    {
        public JobPropertiesCopyMoveDB()
        {
            Schedules = new List<SchedulePropertiesCopyMoveDB>();
            Description = "Copy/move database job";
            ServerName = "(local)";
        }

        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>The server the job targets (sp_add_jobserver).</summary>
        public string ServerName { get; set; }
        public List<SchedulePropertiesCopyMoveDB> Schedules { get; private set; }

        private string QuotedName
        {
            get { return (Name ?? string.Empty).DuplicateQuotas(); }
        }

        public string GenerateScriptAddJob()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("USE msdb;");
            sb.AppendFormat("EXEC dbo.sp_add_job @job_name = N'{0}', @enabled = 1, @description = N'{1}', @delete_level = 0;",
                QuotedName, (Description ?? string.Empty).DuplicateQuotas()).AppendLine();
            sb.AppendFormat("EXEC dbo.sp_add_jobserver @job_name = N'{0}', @server_name = N'{1}';",
                QuotedName, (ServerName ?? "(local)").DuplicateQuotas()).AppendLine();
            return sb.ToString();
        }

        /// <summary>A job whose only step answers a query: the Agent on the target can reach the server.</summary>
        public string GenerateScriptTestJob()
        {
            StringBuilder sb = new StringBuilder(GenerateScriptAddJob());
            sb.AppendFormat("EXEC dbo.sp_add_jobstep @job_name = N'{0}', @step_name = N'Test connection', @subsystem = N'TSQL', @command = N'SELECT @@SERVERNAME', @database_name = N'master';",
                QuotedName).AppendLine();
            return sb.ToString();
        }

        public string GenerateScriptStartJob()
        {
            return string.Format("EXEC msdb.dbo.sp_start_job @job_name = N'{0}';", QuotedName);
        }

        public string GenerateScriptStopJob()
        {
            return string.Format("EXEC msdb.dbo.sp_stop_job @job_name = N'{0}';", QuotedName);
        }

        public string GenerateScriptRemoveJob()
        {
            return string.Format("EXEC msdb.dbo.sp_delete_job @job_name = N'{0}', @delete_unused_schedule = 1;", QuotedName);
        }

        /// <summary>sp_help_jobstep: column 17 is each step's last_run_outcome.</summary>
        public string GenerateScriptLastRunOutcome()
        {
            return string.Format("EXEC msdb.dbo.sp_help_jobstep @job_name = N'{0}';", QuotedName);
        }

        /// <summary>sp_help_job: column 25 is the job's current_execution_status.</summary>
        public string GenerateScriptGetStatusJob()
        {
            return string.Format("EXEC msdb.dbo.sp_help_job @job_name = N'{0}', @job_aspect = N'JOB';", QuotedName);
        }

        /// <summary>The messages of the job's history in the order they were written (column 2).</summary>
        public string GenerateScriptJobHistory()
        {
            return string.Format(@"SELECT h.step_id, h.step_name, h.message
FROM msdb.dbo.sysjobhistory h
JOIN msdb.dbo.sysjobs_view j ON j.job_id = h.job_id
WHERE j.name = N'{0}'
ORDER BY h.instance_id;", QuotedName);
        }
    }
}
