/*
 * Turns a step script into a job script and builds ready-made schedules for such jobs.
 * GenerateJobScript drives a JobEditForm in create mode: it loads the job list, sets the name, the
 * description and the single step, adds drop, delete-on-success, run-now or schedule options, then
 * takes the script from the form and disposes it. Each Create...Schedule method fills a new
 * ScheduleProperties for one pattern and returns it enabled, ready to pass in as jobSchedule.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.SqlServer.Doe.Base;
using Quest.Toad.SqlServer.Doe.Enumerations;
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.SqlServer.Trl.Jobs;

namespace Quest.Toad.SqlServer.Doe.Job
{
	internal class JobSqlObject
	{
		#region Private fileds
		private IConnection m_conn = null;
		#endregion

		/// <summary>
		/// Constructor of class
		/// </summary>
		/// <param name="connection">Connection to database</param>
		internal JobSqlObject(IConnection connection)
		{
			m_conn = connection;
		}


		internal ScriptInfo GenerateJobScript(ScriptInfo stepData, string jobName, string jobDescription, bool deleteJobOnSuccess, ScheduleProperties jobSchedule, ScriptExecutionMethodControl.ScriptExecutionTypes scriptType, bool reCreate)
		{
			// Starts as the input, so any scriptType other than Job or JobWithSchedule returns
			// stepData unchanged and no form is created.
			ScriptInfo scriptInfo = stepData;

			if (scriptType == ScriptExecutionMethodControl.ScriptExecutionTypes.Job || scriptType == ScriptExecutionMethodControl.ScriptExecutionTypes.JobWithSchedule)
			{
				JobEditForm frmJobCreate = new JobEditForm();
				JobListTrl trl;
				try
				{
					trl = JobListTrl.GetJobListTrl(m_conn);
					frmJobCreate.CustomModeTag = JobEditForm.ViewSchedulesString;
					frmJobCreate.Connection = m_conn;
					frmJobCreate.ActionType = Common.Enums.EnumActionType.Create;
					frmJobCreate.SetTrl(trl);
					frmJobCreate.SetIcon(Common.Enums.EnumActionType.Create, 90);
					frmJobCreate.ExternalInitialize();
					frmJobCreate.SetJobName(jobName);
					frmJobCreate.SetJobDescription(jobDescription);
					// The step body is the text of stepData.ToString(), and that text becomes the
					// job's only step.
					frmJobCreate.AddStep(stepData.ToString());
					// When reCreate is set, called before the script is produced so that the
					// generated script drops any job of the same name first.
					if (reCreate)
					{
						frmJobCreate.ForceDrop();
					}
					if (deleteJobOnSuccess)
					{
						frmJobCreate.SetDropJobOnSuccess();
					}

					// Job runs the new job at once and ignores jobSchedule; JobWithSchedule
					// attaches jobSchedule when it is given, and with null the job gets no
					// schedule.
					switch (scriptType)
					{
					case ScriptExecutionMethodControl.ScriptExecutionTypes.Job:
						frmJobCreate.SetExecuteJobImmediately();
						break;
					case ScriptExecutionMethodControl.ScriptExecutionTypes.JobWithSchedule:
						if (jobSchedule != null)
						{
							frmJobCreate.AddSchedule(jobSchedule);
						}
						break;
					}

					scriptInfo = frmJobCreate.GetScript();
				}
				finally
				{
					// Runs even when the job list lookup or the script generation throws, so the
					// form is disposed on every exit.
					if (frmJobCreate != null)
					{
						frmJobCreate.Dispose();
						frmJobCreate = null;
					}
				}
			}
			return scriptInfo;
		}

        /// <summary>
        /// Same as the full overload with reCreate false, so no drop of an existing job is added.
        /// </summary>
        internal ScriptInfo GenerateJobScript(ScriptInfo stepData, string jobName, string jobDescription, bool deleteJobOnSuccess, ScheduleProperties jobSchedule, Quest.Toad.SqlServer.Doe.Base.ScriptExecutionMethodControl.ScriptExecutionTypes scriptType)
        {
            return this.GenerateJobScript(stepData, jobName, jobDescription, deleteJobOnSuccess, jobSchedule, scriptType, false);
        }

		public ScheduleProperties CreateDefaultSchedule(IConnection connection)
		{
			ScheduleProperties sp = new ScheduleProperties(connection);
			sp.Name = "Schedule";
			sp.Type = EnumScheduleType.OneTime;
			// A one-time run ten minutes after the call, by local time: a call at 14:05 gives
			// 14:15.
			sp.OneTimeStartDataTime = DateTime.Now.AddMinutes(10);
			sp.ForceEnabled();
			sp.Enabled = true;
			return sp;
		}

		public ScheduleProperties CreateEveryHourSchedule(IConnection connection)
		{
			ScheduleProperties sp = new ScheduleProperties(connection);
			sp.Name = "OccursOncePerHour";
			sp.Type = EnumScheduleType.Recurring;
			sp.FrequencyType = EnumScheduleFrequencyType.Daily;
			sp.OccursOnce = EnumDailyFrequencyType.ManyTimes;
			// A daily recurrence that fires many times per day, once every 1 hour.
			sp.OccursManyTimes.Type = EnumDailyOccurenceTimeInterval.Hour;
			sp.OccursManyTimes.Value = 1;
			sp.EveryMonthWeekNumber = EnumWeekNumber.First;
			sp.Enabled = true;
			return sp;
		}

		public ScheduleProperties CreateEveryHourSchedule(IConnection connection, int periodicity, DateTime time)
		{
			ScheduleProperties sp = CreateEveryHourSchedule(connection);
			sp.Name = "OccursEachXHours";
			sp.OccursManyTimes.Value = periodicity;
			// Only the minute of time is kept: time 09:25 with periodicity 3 starts today at 00:25
			// and repeats every 3 hours.
			sp.DailyStartTime = DateTime.Today.Date.AddMinutes(time.Minute);
			return sp;
		}

		public ScheduleProperties CreateEveryDaySchedule(IConnection connection, int periodicity, DateTime time)
		{
			ScheduleProperties sp = new ScheduleProperties(connection);
			sp.Name = "OccursOncePerDay";
			sp.Type = EnumScheduleType.Recurring;
			sp.FrequencyType = EnumScheduleFrequencyType.Daily;
			sp.RecursEveryDay = periodicity;
			sp.OccursOnce = EnumDailyFrequencyType.Once;
			sp.EveryMonthWeekNumber = EnumWeekNumber.First;
			// Keeps the hour and minute of time on today's date and drops the seconds: 18:30:45
			// with periodicity 2 gives 18:30 every second day.
			sp.DailyStartTime = DateTime.Today.Date.AddHours(time.Hour).AddMinutes(time.Minute);
			sp.Enabled = true;
			return sp;
		}

		public ScheduleProperties CreateWeeklySchedule(IConnection connection, List<DayOfWeek> weekDays, DateTime time)
		{
			ScheduleProperties sp = new ScheduleProperties(connection);
			sp.Name = "OccursFewTimesOnWeek";
			sp.Type = EnumScheduleType.Recurring;
			sp.FrequencyType = EnumScheduleFrequencyType.Weekly;
			sp.RecursEveryWeek = 1;
			sp.OccursOnce = EnumDailyFrequencyType.Once;

			// Sunday is cleared before the loop; duplicates in weekDays just set the same flag
			// again, and an empty list turns on no day here.
			sp.EveryWeekOnSunday = false;
			foreach (DayOfWeek weekDay in weekDays)
			{
				switch (weekDay)
				{
				case DayOfWeek.Monday:
					sp.EveryWeekOnMonday = true;
					break;
				case DayOfWeek.Tuesday:
					sp.EveryWeekOnTuesday = true;
					break;
				case DayOfWeek.Wednesday:
					sp.EveryWeekOnWednesday = true;
					break;
				case DayOfWeek.Thursday:
					sp.EveryWeekOnThursday = true;
					break;
				case DayOfWeek.Friday:
					sp.EveryWeekOnFriday = true;
					break;
				case DayOfWeek.Saturday:
					sp.EveryWeekOnSaturday = true;
					break;
				case DayOfWeek.Sunday:
					sp.EveryWeekOnSunday = true;
					break;
				}
			}
			// Same hour-and-minute rule as the daily schedule, so every chosen day fires at that
			// time.
			sp.DailyStartTime = DateTime.Today.Date.AddHours(time.Hour).AddMinutes(time.Minute);
			sp.Enabled = true;
			return sp;
		}
	}
}
