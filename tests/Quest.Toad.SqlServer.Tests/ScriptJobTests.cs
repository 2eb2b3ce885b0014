/*
 * Checks the T-SQL that the SQL Server object editors generate, with no server involved: logins,
 * permission codes, Agent jobs and schedules, Database Mail settings, copy-database jobs, CLR
 * functions and extended properties. Each test builds a properties object in memory, usually with
 * a null connection, calls its script method and matches fragments of the result. The inputs hold
 * quotes and brackets on purpose, so the expected text also shows the escaping: ] becomes ]]
 * inside brackets and ' becomes '' inside N'...' literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Common.ExtendedProperties;
using Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects;
using Quest.Toad.SqlServer.Doe.DBMail;
using Quest.Toad.SqlServer.Doe.Job;
using Quest.Toad.SqlServer.Doe.Logins;
using Xunit;

namespace Quest.Toad.SqlServer.Tests
{
    public class ScriptJobTests
    {
        [Fact]
        public void NewLoginScriptCreatesLoginDisablesAndAddsServerRole()
        {
            // At ServerVersion 13 with CHECK_EXPIRATION on, the expected script also turns
            // CHECK_POLICY on. The disabled flag becomes a separate ALTER LOGIN ... DISABLE, and
            // the role is added with ALTER SERVER ROLE.
            var login = new LoginProperties(null, EnumActionType.Create)
            {
                Name = "app]user",
                Password = "It's secret",
                DefaultDatabase = "Sales",
                CheckExpiration = true,
                Enabled = false,
                ServerVersion = 13
            };
            login.ServerRoles.Add("dbcreator");

            string script = login.GetScript();

            Assert.Contains("CREATE LOGIN [app]]user] WITH PASSWORD = N'It''s secret', DEFAULT_DATABASE = [Sales], CHECK_EXPIRATION = ON, CHECK_POLICY = ON", script);
            Assert.Contains("ALTER LOGIN [app]]user] DISABLE", script);
            Assert.Contains("ALTER SERVER ROLE [dbcreator] ADD MEMBER [app]]user]", script);
        }

        [Fact]
        public void WindowsLoginIsCreatedFromWindowsWithoutPassword()
        {
            // LoginType U is a Windows login, so the script uses FROM WINDOWS with no PASSWORD
            // clause. At ServerVersion 10 the role is added through sp_addsrvrolemember rather
            // than ALTER SERVER ROLE.
            var login = new LoginProperties(null, EnumActionType.Create) { Name = @"CORP\jane", LoginType = "U", ServerVersion = 10 };
            login.ServerRoles.Add("sysadmin");

            string script = login.GetScript();

            Assert.StartsWith(@"CREATE LOGIN [CORP\jane] FROM WINDOWS", script);
            Assert.DoesNotContain("PASSWORD", script);
            Assert.Contains("sp_addsrvrolemember @loginame = N'CORP\\jane', @rolename = N'sysadmin'", script);
        }

        [Fact]
        public void PermissionCodesAndStatesReadAsGrantColumns()
        {
            // Two-letter permission codes and one-letter states as SQL Server's catalog reports
            // them. W means granted with grant option, G means granted only, and D means denied.
            Assert.Equal("SELECT", Utils.GetPermissionName("SL", null));
            Assert.Equal("VIEW DEFINITION", Utils.GetPermissionName("VW", null));
            Assert.True(Utils.GetGrantState("W") && Utils.GetWithGrantState("W"));
            Assert.True(Utils.GetGrantState("G") && !Utils.GetWithGrantState("G"));
            Assert.True(Utils.GetDenyState("D") && !Utils.GetGrantState("D"));
        }

        [Fact]
        public void WeeklyAgentScheduleGivesDayMaskAndRecurrence()
        {
            var jobs = new JobSqlObject(null);
            // Agent weekly schedules use a day bit mask: Sunday 1, Monday 2, and so on up to
            // Saturday 64. Monday 2 plus Friday 32 gives freq_interval 34, and 22:30:00 becomes
            // the HHMMSS number 223000.
            ScheduleProperties schedule = jobs.CreateWeeklySchedule(null, new List<DayOfWeek> { DayOfWeek.Monday, DayOfWeek.Friday }, new DateTime(2020, 1, 1, 22, 30, 0));

            string script = schedule.GenerateScript("Night's backup");

            Assert.Contains("@job_name = N'Night''s backup'", script);
            Assert.Contains("@freq_type = 8, @freq_interval = 34", script);
            Assert.Contains("@freq_recurrence_factor = 1", script);
            Assert.Contains("@active_start_time = 223000", script);
        }

        [Fact]
        public void AgentJobScriptHasStepScheduleAndDeleteOnSuccess()
        {
            // The connection points at a port where nothing listens, so no part of the expected
            // text can come from a real instance.
            var jobs = new JobSqlObject(NoServer.Connection());
            var step = new Quest.Toad.Doe.ScriptInfo();
            // The step's command is the one statement appended to the notification; inside
            // @command its inner quotes come out doubled.
            step.NotificationInfo.Add(new Quest.Toad.Doe.NotificationInfo(Quest.Toad.Notification.ObjectActivity.None, null).Append("BACKUP DATABASE [Sales] TO DISK = N'/backup/sales.bak'"));
            ScheduleProperties schedule = jobs.CreateEveryDaySchedule(null, 1, new DateTime(2020, 1, 1, 2, 0, 0));

            string script = jobs.GenerateJobScript(step, "Backup Sales", "nightly", true, schedule,
                Quest.Toad.SqlServer.Doe.Base.ScriptExecutionMethodControl.ScriptExecutionTypes.JobWithSchedule).ToString();

            // With JobWithSchedule, the expected script adds the job with @delete_level = 1 and a
            // daily schedule (freq_type 4) named OccursOncePerDay. It neither drops an existing
            // job first nor starts the job.
            Assert.DoesNotContain("IF EXISTS (SELECT 1 FROM msdb.dbo.sysjobs_view WHERE name = N'Backup Sales') EXEC msdb.dbo.sp_delete_job", script);
            Assert.Contains("EXEC msdb.dbo.sp_add_job @job_name = N'Backup Sales', @enabled = 1, @description = N'nightly'", script);
            Assert.Contains("@delete_level = 1", script);
            Assert.Contains("@command = N'BACKUP DATABASE [Sales] TO DISK = N''/backup/sales.bak'';", script);
            Assert.Contains("sp_add_jobschedule @job_name = N'Backup Sales', @name = N'OccursOncePerDay', @enabled = 1, @freq_type = 4", script);
            Assert.DoesNotContain("sp_start_job", script);
        }

        [Fact]
        public void HourlyAgentScheduleRepeatsWithinTheDay()
        {
            // This schedule runs every three hours from 00:15. freq_type 4 with freq_interval 1
            // runs every day, freq_subday_type 8 counts in hours, and the start time keeps its
            // leading zeros as 001500.
            ScheduleProperties schedule = new JobSqlObject(null).CreateEveryHourSchedule(null, 3, new DateTime(2020, 1, 1, 0, 15, 0));

            string script = schedule.GenerateScript("etl");

            Assert.Contains("@freq_type = 4, @freq_interval = 1, @freq_subday_type = 8, @freq_subday_interval = 3", script);
            Assert.Contains("@active_start_time = 001500", script);
        }

        [Fact]
        public void DatabaseMailSettingsCompareAfterCloneAndChange()
        {
            // Clone must carry every compared field: the copy equals the original until RetryDelay
            // alone is changed.
            DBMailData settings = DBMailData.Default;
            settings.ResetToToadDefaultValues();
            DBMailData copy = (DBMailData)settings.Clone();

            Assert.True(settings.Equals(copy));
            copy.RetryDelay = 10;
            Assert.False(settings.Equals(copy));
            Assert.Equal("exe,dll,vbs,js", settings.ProhibitedFileExtentions);
        }

        [Fact]
        public void DatabaseMailSettingsCompareWithNull()
        {
            // With a null left operand, the comparisons must give plain reference answers instead
            // of throwing.
            DBMailData none = null;

            Assert.True(none == null);
            Assert.False(none != null);
            Assert.True(DBMailData.Default != null);
        }

        [Fact]
        public void CopyDatabaseJobScriptsQuoteTheJobName()
        {
            // The same apostrophe shows up in the add, test and start job scripts, doubled each
            // time inside N'...'.
            var job = new JobPropertiesCopyMoveDB { Name = "Copy O'Brien" };

            Assert.Contains("EXEC dbo.sp_add_job @job_name = N'Copy O''Brien'", job.GenerateScriptAddJob());
            Assert.Contains("sp_add_jobstep @job_name = N'Copy O''Brien', @step_name = N'Test connection', @subsystem = N'TSQL'", job.GenerateScriptTestJob());
            Assert.Equal("EXEC msdb.dbo.sp_start_job @job_name = N'Copy O''Brien';", job.GenerateScriptStartJob());
        }

        [Fact]
        public void ClrFunctionScriptNamesItsAssemblyClassAndMethod()
        {
            var function = new Quest.Toad.SqlServer.Doe.UDF.UDFCLRPropertiesData
            {
                Owner = "dbo", Name = "RegexMatch", AssemblyName = "TextTools", AssemblyClass = "TextTools.Regex", AssemblyMethod = "Match",
                ReturnValue = new Quest.Toad.SqlServer.Doe.Common.Parameters.ParameterPropertiesOld(null, new Quest.Toad.SqlServer.Doe.Common.DataTypes.DataType(Quest.Toad.SqlServer.Doe.Common.DataTypes.EnumDataTypeStandard.bit_))
            };
            // A Length of -1 is how this parameter asks for nvarchar(max).
            function.Parameters.Add(new Quest.Toad.SqlServer.Doe.Common.Parameters.ParameterPropertiesOld("input", new Quest.Toad.SqlServer.Doe.Common.DataTypes.DataType(Quest.Toad.SqlServer.Doe.Common.DataTypes.EnumDataTypeStandard.nvarchar_)) { Length = -1 });

            // Expected layout: the parameter list on the first line, then RETURNS, then the
            // EXTERNAL NAME with assembly, class and method, each line joined by
            // Environment.NewLine.
            string script = function.GetCreateScript();

            Assert.Equal("CREATE FUNCTION [dbo].[RegexMatch] (@input nvarchar(max))" + Environment.NewLine + "RETURNS bit"
                + Environment.NewLine + "AS EXTERNAL NAME [TextTools].[TextTools.Regex].[Match]", script);
        }

        [Fact]
        public void DescriptionOfAFunctionParameterIsAnExtendedProperty()
        {
            // The database name becomes the prefix of the procedure call. Schema, function and
            // parameter fill extended-property levels 0, 1 and 2.
            var info = ExtendedPropsObjectInfo.GetFunctionParameterInfo(null, "Sales", "dbo", "fnTax", "@rate");

            string script = info.AddScript(null, ExtendedPropertiesPL.DescriptionKeyName, "Tax rate");

            Assert.Equal("EXEC [Sales].sys.sp_addextendedproperty @name = N'MS_Description', @value = N'Tax rate', "
                + "@level0type = N'SCHEMA', @level0name = N'dbo', @level1type = N'FUNCTION', @level1name = N'fnTax', "
                + "@level2type = N'PARAMETER', @level2name = N'@rate';", script);
        }
    }
}
