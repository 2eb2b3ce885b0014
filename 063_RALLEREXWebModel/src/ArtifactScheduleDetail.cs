/*
 * Models a detailed artifact schedule: a frequency string plus one sub-object for each pattern
 * (once, daily, weekly, monthly and other), together with start, end and description strings. Each
 * pattern class has its own quantity and time fields. Weekly and monthly add lists of selectable
 * entries, each with a display name, a selected flag and a DayOfWeek or MonthsOfYear value.
 * Nothing in these classes ties frequency to a particular sub-object.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RALLEREX.Web.Model
{
    public class ArtifactScheduleDetail
    {
        [JsonProperty("disable")]
        public bool disable { get; set; }

        [JsonProperty("frequency")]
        public string frequency { get; set; }

        [JsonProperty("once")]
        public ArtifactScheduleOnce once { get; set; }

        /// <summary>
        /// The JSON key is dayly, spelled like the property, so payloads must use that key.
        /// </summary>
        [JsonProperty("dayly")]
        public ArtifactScheduleDayly dayly { get; set; }

        [JsonProperty("weekly")]
        public ArtifactScheduleWeekly weekly { get; set; }

        [JsonProperty("monthly")]
        public ArtifactScheduleMonthly monthly { get; set; }

        [JsonProperty("other")]
        public ArtifactScheduleOther other { get; set; }

        [JsonProperty("start_at")]
        public string start_at { get; set; }

        [JsonProperty("end_at")]
        public string end_at { get; set; }

        /// <summary>
        /// end_at_checked is declared as a string rather than a bool.
        /// </summary>
        [JsonProperty("end_at_checked")]
        public string end_at_checked { get; set; }

        [JsonProperty("description")]
        public string description { get; set; }
    }

    public class ArtifactScheduleOnce
    {
        [JsonProperty("on_time")]
        public bool on_time { get; set; }

        [JsonProperty("start_at")]
        public string start_at { get; set; }

        [JsonProperty("time")]
        public string time { get; set; }
    }

    public class ArtifactScheduleDayly
    {
        [JsonProperty("quantity")]
        public int quantity { get; set; }

        [JsonProperty("time")]
        public string time { get; set; }
    }

    public class ArtifactScheduleWeekly
    {
        [JsonProperty("quantity")]
        public int quantity { get; set; }

        [JsonProperty("time")]
        public string time { get; set; }

        [JsonProperty("selected")]
        public List<ArtifactScheduleWeekSelected> selected { get; set; }
    }

    public class ArtifactScheduleMonthly
    {
        [JsonProperty("quantity")]
        public int quantity { get; set; }

        [JsonProperty("time")]
        public string time { get; set; }

        [JsonProperty("repeat")]
        public string repeat { get; set; }

        /// <summary>
        /// day is an int and reads as zero when absent, as does each quantity field.
        /// </summary>
        [JsonProperty("day")]
        public int day { get; set; }

        [JsonProperty("selected")]
        public List<ArtifactScheduleMonthlySelected> selected { get; set; }
    }


    public class ArtifactScheduleOther
    {
        [JsonProperty("quantity")]
        public int quantity { get; set; }

        [JsonProperty("time")]
        public string time { get; set; }

        [JsonProperty("frequency")]
        public string frequency { get; set; }
    }

    public class ArtifactScheduleWeekSelected
    {
        [JsonProperty("name")]
        public string name { get; set; }

        [JsonProperty("sel")]
        public bool sel { get; set; }

        /// <summary>
        /// value is the System.DayOfWeek enum; Newtonsoft.Json reads it from a number or a name
        /// and, without a converter, writes it as a number.
        /// </summary>
        [JsonProperty("value")]
        public DayOfWeek value { get; set; }
    }

    public class ArtifactScheduleMonthlySelected
    {
        [JsonProperty("name")]
        public string name { get; set; }

        [JsonProperty("sel")]
        public bool sel { get; set; }

        /// <summary>
        /// MonthsOfYear is a separate enum type, used here the same way as DayOfWeek above.
        /// </summary>
        [JsonProperty("value")]
        public MonthsOfYear value { get; set; }
    }
}
