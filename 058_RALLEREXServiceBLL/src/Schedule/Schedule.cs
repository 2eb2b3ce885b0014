/*
 * Drives Quartz scheduling for artifacts and turns schedules into readable text.
 * RALLEREXScheduleExecutor registers a job and its data map under a name and group, and replaces
 * any trigger with that key by a cron trigger built from the first schedule entry; RescheduleJobs
 * works on those same trigger keys. Both build the factory with identical properties, so Quartz
 * hands back the one scheduler stored under its default name and both see the same jobs.
 * RALLEREXScheduleFactory wraps each ArtifactScheduleInfo in an ArtifactsScheduleEvent and joins
 * the start, frequency and end texts into one description.
 */
using log4net;
using Quartz;
using Quartz.Impl;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using RALLEREXService.Entity.Schedule;

namespace RALLEREXService.BLL.Schedule
{
    public class RALLEREXScheduleExecutor
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Because this is async void, it returns to the caller at the first await and cannot be
        /// awaited. Every failure inside the try, including bad schedule values, is only logged. An
        /// empty Schedules list schedules nothing.
        /// </summary>
        public static async void StartScheduler(ArtifactSchedule schedule, Type jobType, Dictionary<string, object> dataMap, string jobName, string groupName)
        {
            if (schedule.Schedules.Count == 0)
            {
                return;
            }
            try
            {
                NameValueCollection props = new NameValueCollection
                {
                    { "quartz.serializer.type", "binary" }
                };
                StdSchedulerFactory factory = new StdSchedulerFactory(props);
                IScheduler sched = await factory.GetScheduler();

                IJobDetail job = JobBuilder.Create(jobType)
                    .WithIdentity(jobName, groupName).Build();

                foreach (var data in dataMap)
                {
                    job.JobDataMap.Add(data.Key, data.Value);
                }

                // Removing the old trigger first lets the same key be registered again. The job
                // built here is not durable, so Quartz also deletes the old job once its last
                // trigger is gone, and ScheduleJob can add it anew.
                await sched.UnscheduleJob(new TriggerKey(jobName, groupName));
                ITrigger trigger = CreateSchedulerTrigger(schedule, job, jobName, groupName);
                await sched.ScheduleJob(job, trigger);
                await sched.Start();
                log.Info(groupName + "." + jobName + " start schedule");
            }
            catch (Exception ex)
            {
                log.Error("Failed to start schedule of " + groupName + "." + jobName, ex);
            }
        }

        /// <summary>
        /// Re-applies each job's current trigger so Quartz recomputes its next fire time; a job
        /// with no trigger is passed by. This is async void, so failures are not seen by the caller.
        /// </summary>
        public static async void RescheduleJobs(List<string> jobNames, string groupName)
        {
            NameValueCollection props = new NameValueCollection
            {
                { "quartz.serializer.type", "binary" }
            };
            StdSchedulerFactory factory = new StdSchedulerFactory(props);
            IScheduler sched = await factory.GetScheduler();
            TriggerKey tKey = null;
            foreach (var job in jobNames)
            {
                tKey = new TriggerKey(job, groupName);
                ITrigger oldTrigger = sched.GetTrigger(tKey).Result;
                if (oldTrigger == null)
                {
                    continue;
                }

                await sched.RescheduleJob(tKey, oldTrigger);
            }
        }

        private static ITrigger CreateSchedulerTrigger(ArtifactSchedule schedule, IJobDetail job, string jobName, string groupName)
        {
            ArtifactScheduleInfo serverSchedule = schedule.Schedules.ElementAt<ArtifactScheduleInfo>(0);
            DateTime scheduleStartTime = DateTime.Parse(serverSchedule.StartAt);
            string cronExpression = string.Empty;
            if (serverSchedule.RepeatTimeUnit == "DAY")
            {
                cronExpression = string.Format("{0} {1} {2} 1/{3} * ?", scheduleStartTime.Second, scheduleStartTime.Minute, scheduleStartTime.Hour, int.Parse(serverSchedule.RepeatQuantity));
            }
            else if (serverSchedule.RepeatTimeUnit == "HOUR")
            {
                cronExpression = string.Format("{0} {1} */{2} * * ?", scheduleStartTime.Second, scheduleStartTime.Minute, int.Parse(serverSchedule.RepeatQuantity));
            }
            else if (serverSchedule.RepeatTimeUnit == "MINUTE")
            {
                // MINUTE with a quantity of 10 and start minute 30 gives "15 30/10 * * * ?", which
                // fires at minutes 30, 40 and 50, and the step restarts from 30 every hour. Any
                // other unit leaves the expression empty, which the cron parser rejects, so
                // StartScheduler logs a failure.
                cronExpression = string.Format("{0} {1}/{2} * * * ?", scheduleStartTime.Second, scheduleStartTime.Minute, int.Parse(serverSchedule.RepeatQuantity));
            }

            log.Info(groupName + "." + jobName + " create trigger with cronSchedule:" + cronExpression);

            return TriggerBuilder.Create()
                .WithIdentity(jobName, groupName)
                .StartAt(new DateTimeOffset(scheduleStartTime))
                .WithCronSchedule(cronExpression, x => x.WithMisfireHandlingInstructionDoNothing())
                .ForJob(job)
                .Build();
        }
    }

    public class RALLEREXScheduleFactory
    {
        /// <summary>
        /// A null list yields a model with default fields only, Disable included. Otherwise Count
        /// equals the list length and Schedules holds the same list instance.
        /// </summary>
        public static ArtifactSchedule CreateScheduleModel(List<ArtifactScheduleInfo> scheduleInfos, ScheduleType type, bool disable)
        {
            ArtifactSchedule schedule = new ArtifactSchedule();
            if (scheduleInfos == null)
            {
                return schedule;
            }

            List<ArtifactsScheduleEvent> listEvent = new List<ArtifactsScheduleEvent>();
            foreach (ArtifactScheduleInfo scheduleInfo in scheduleInfos)
            {
                listEvent.Add(new ArtifactsScheduleEvent(scheduleInfo));
            }

            schedule.Disable = disable;
            schedule.Count = scheduleInfos.Count;
            schedule.Description = GetDescription(listEvent, type);
            schedule.Schedules = scheduleInfos;

            return schedule;
        }

        public static string GetDescription(ArtifactSchedule schedule, ScheduleType type)
        {
            List<ArtifactsScheduleEvent> listEvent = new List<ArtifactsScheduleEvent>();
            foreach (ArtifactScheduleInfo scheduleInfo in schedule.Schedules)
            {
                listEvent.Add(new ArtifactsScheduleEvent(scheduleInfo));
            }

            return GetDescription(listEvent, type);
        }

        /// <summary>
        /// The checks run in order. With neither a start text nor a frequency text it returns "No
        /// Scheduling.", and an expired end returns only the expiry text; otherwise the template is
        /// filled. The format puts the start in {0}, the frequency in {1} and the end in {2}, so a
        /// SNAPSHOT reads "Start from &lt;start&gt;, no end date, refresh data &lt;frequency&gt;".
        /// A type with no case keeps the template, which ends in ", " and shows no frequency.
        /// </summary>
        public static string GetDescription(List<ArtifactsScheduleEvent> listEvent, ScheduleType type)
        {
            string startFromStr = GetStartFrom(listEvent);
            string frequencyStr = GetFrequencyDescription(listEvent);
            if (string.IsNullOrEmpty(startFromStr) && string.IsNullOrEmpty(frequencyStr))
            {
                return "No Scheduling.";
            }

            string expiredMessage = string.Empty;
            if (IsEndTimeExpired(listEvent, ref expiredMessage))
            {
                return expiredMessage;
            }

            string sDescription = "Start from {0}, {2}, ";
            string endByTimeStr = GetEndByTimeMessage(listEvent);
            switch (type)
            {
                case ScheduleType.SNAPSHOT:
                    sDescription += "refresh data {1}";
                    break;
                case ScheduleType.SCRIPT:
                    sDescription += "execute script {1}";
                    break;
                case ScheduleType.DOMAIN_SYNC:
                    sDescription += "synchronize data {1}";
                    break;
                case ScheduleType.WORKBOOK:
                    sDescription += "execute workbook {1}";
                    break;
                default:
                    break;
            }

            return string.Format(null, sDescription, startFromStr, frequencyStr, endByTimeStr);
        }

        /// <summary>
        /// Takes the events that have an end, orders them by start, and uses the end of the
        /// earliest-starting one, compared with the local clock. expiredMsg is written only when
        /// that end has passed.
        /// </summary>
        private static bool IsEndTimeExpired(List<ArtifactsScheduleEvent> listEvent, ref string expiredMsg)
        {
            bool res = false;
            IOrderedEnumerable<ArtifactsScheduleEvent> items = listEvent.Where(evt => evt.EndAt.HasValue).OrderBy(evt => evt.StartAt);

            if (items.Any())
            {
                DateTime lastEnd = items.First().EndAt.Value;
                res = lastEnd < DateTime.Now;
                if (res)
                {
                    expiredMsg = "Expired by " + ArtifactsScheduleEvent.FormatFullString(lastEnd) + ".";
                }
            }

            return res;
        }

        private static string GetEndByTimeMessage(List<ArtifactsScheduleEvent> listEvent)
        {
            string msg = "no end date";
            // Uses the same selection as IsEndTimeExpired, so the end shown here is the one the
            // expiry check used.
            IOrderedEnumerable<ArtifactsScheduleEvent> items = listEvent.Where(evt => evt.EndAt.HasValue).OrderBy(evt => evt.StartAt);
            if (items.Any())
            {
                DateTime lastEnd = items.First().EndAt.Value;
                msg = "end by " + ArtifactsScheduleEvent.FormatFullString(lastEnd);
            }

            return msg;
        }

        public static string GetStartFrom(List<ArtifactsScheduleEvent> listEvent)
        {
            string startFomStr = "";
            // One-off later events are skipped. The earliest remaining start is shown with its
            // time for hourly or minutely events and as a date otherwise; with no such event the
            // result is empty.
            IOrderedEnumerable<ArtifactsScheduleEvent> firstOne = listEvent.Where(evt => evt.StartAt.HasValue && !evt.IsStaticLater).OrderBy(evt => evt.StartAt);
            if (firstOne.Any())
            {
                DateTime dtTmp = firstOne.First().StartAt.Value;
                if (firstOne.First().CurFrequency == ArtifactsScheduleEvent.Frequency.Hourly
                    || firstOne.First().CurFrequency == ArtifactsScheduleEvent.Frequency.Minutely)
                {
                    startFomStr = ArtifactsScheduleEvent.FormatFullString(dtTmp);
                }
                else
                {
                    startFomStr = ArtifactsScheduleEvent.FormatDateString(dtTmp);
                }
            }

            return startFomStr;
        }

        /// <summary>
        /// Starts from the RefreshDataAt text of the last event. Date indexes and day numbers are
        /// gathered from every event, while the frequency and repeat count used to name the dates
        /// come from the last event that had a date index. With no date index at all, the base text
        /// comes back unchanged even if days were found.
        /// </summary>
        public static string GetFrequencyDescription(List<ArtifactsScheduleEvent> listEvent)
        {
            string res = string.Empty;
            if (listEvent.Count == 0)
            {
                return res;
            }

            res = listEvent[listEvent.Count - 1].RefreshDataAt;
            string selectedDates = string.Empty;
            var days = new List<int>();
            var dates = new List<int>();
            ArtifactsScheduleEvent.Frequency curFrequency = ArtifactsScheduleEvent.Frequency.None;
            int repeatQuantity = 0;
            foreach (ArtifactsScheduleEvent eventItem in listEvent)
            {
                int? tmpDate = eventItem.SelectedOneDateIndex;
                if (tmpDate != null)
                {
                    dates.Add((int)tmpDate);
                    curFrequency = eventItem.CurFrequency;
                    repeatQuantity = eventItem.RepeatQuantity;
                }
                int? tmpDay = eventItem.Day;
                if (tmpDay != null)
                {
                    days.Add((int)tmpDay);
                }
            }

            if (dates.Count > 0)
            { // Get days and dates info whether in regular.
                string sTmp = string.Empty;
                dates.Sort();
                foreach (int index in dates)
                {
                    sTmp = ArtifactsScheduleEvent.SelectedOneDate(index, curFrequency, repeatQuantity);
                    if (!string.IsNullOrEmpty(sTmp))
                    {
                        selectedDates += ", " + sTmp;
                    }
                }
                if (days.Count == 0)
                {
                    // Remove(0, 2) drops the leading ", " of the joined list, so two dates named A
                    // and B give "<base> on A, B".
                    res += " on " + selectedDates.Remove(0, 2);
                }
                else if (string.IsNullOrEmpty(selectedDates))
                {
                    // Only the first collected day is shown, in event order, since days is never
                    // sorted.
                    res = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} on day {1}.", res, days[0]);
                }
                else
                {
                    res = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} on day {1} of {2}.", res, days[0], selectedDates.Remove(0, 2));
                }
            }

            return res;
        }

        /// <summary>
        /// Each one-off later event whose start is still in the future overwrites the text, so the
        /// last such event in the list wins.
        /// </summary>
        public static string GetExecuteOnceAt(List<ArtifactsScheduleEvent> listEvent)
        {
            string sRes = string.Empty;
            if (listEvent == null || listEvent.Count == 0)
            {
                return sRes;
            }

            foreach (ArtifactsScheduleEvent eventItem in listEvent)
            {
                if (eventItem.IsStaticLater)
                {
                    DateTime dCurrentTime = DateTime.Now;
                    if (dCurrentTime.CompareTo(eventItem.StartAt.Value) < 0)
                    {
                        sRes = string.Format(System.Globalization.CultureInfo.CurrentCulture, "Execute once at {0}. ", ArtifactsScheduleEvent.FormatFullString(eventItem.StartAt));
                    }
                }
            }

            return sRes;
        }

        public static string GetGenerateAt(List<ArtifactsScheduleEvent> listEvent)
        {
            string sRes = string.Empty;
            if (listEvent == null || listEvent.Count == 0)
            {
                return sRes;
            }

            // Later events overwrite earlier ones, so the result comes from the last event that is
            // either static-now or static-later with a start.
            foreach (ArtifactsScheduleEvent eventItem in listEvent)
            {
                if (eventItem.IsStaticNow)
                {
                    sRes = "Generate now. ";
                }
                else if (eventItem.IsStaticLater)
                {
                    if (eventItem.StartAt != null)
                    {
                        sRes = string.Format(System.Globalization.CultureInfo.CurrentCulture, "Generate at {0}. ", ArtifactsScheduleEvent.FormatFullString(eventItem.StartAt));
                    }
                }
            }

            return sRes;
        }
    }
}
