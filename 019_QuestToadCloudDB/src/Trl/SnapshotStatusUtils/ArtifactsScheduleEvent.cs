/*
 * Holds one schedule row read from a data reader at fixed ordinals and derives values for display.
 * Ordinals 0 to 6 hold the sequence, start, repeat count, frequency text, refresh type text, end
 * and server time. Frequency and refresh-type text map case-insensitively to enums, falling back
 * to None and StaticNow. NextRefresh steps the start time forward by the repeat count until it
 * reaches the current local time. RefreshDataAt, SelectedOneDate and SelectedOneDateIndex produce
 * text and list indexes that line up with the ListDays and ListMonths tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Quest.Toad.CloudDB.Trl.SnapshotStatusUtils
{
    public class ArtifactsScheduleEvent
    {
        public enum Frequency
      {
        None,
        Daily,
        Weekly,
        Monthly,
        Hourly,
        Minutely
      }

      public enum RefreshType {
        StaticNow,
        StaticLater,
        DynamicLater
      }

      private int sequence;

      private DateTime? startAt;
      private DateTime? endAt;
      private DateTime serverNow;
      private int repeatQuantity;

      private Frequency frequency;
      private RefreshType refreshType;

      /// <summary>
      /// The text is upper-cased before matching, so "week" gives Weekly; empty or unknown text
      /// gives None.
      /// </summary>
      private Frequency GetFrequency(string frequency)
      {
        if (string.IsNullOrEmpty(frequency))
          return Frequency.None;

        switch (frequency.ToUpper())
        {
          case "DAY": return Frequency.Daily;

          case "HOUR": return Frequency.Hourly;

          case "MINUTE": return Frequency.Minutely;

          case "MONTH": return Frequency.Monthly;

          case "WEEK": return Frequency.Weekly;

          default: return Frequency.None;
        }
      }

      /// <summary>
      /// Only the two LATER values are recognised; empty or any other text means StaticNow.
      /// </summary>
      private RefreshType GetRefreshType(string refreshType) {
        if (string.IsNullOrEmpty(refreshType))
          return RefreshType.StaticNow;

        switch (refreshType.ToUpper()) {
          case "DYNAMIC_LATER": return RefreshType.DynamicLater;

          case "STATIC_LATER": return RefreshType.StaticLater;

          default: return RefreshType.StaticNow;
        }
      }

      public bool IsStaticLater {
        get { return refreshType == RefreshType.StaticLater; }
      }

      public bool IsStaticNow
      {
        get { return refreshType == RefreshType.StaticNow; }
      }

      public ArtifactsScheduleEvent(IDataReader reader) {
          Init(reader);
      }

      /// <summary>
      /// Ordinals 1 and 5 go through the nullable helper, but ordinal 6 is read directly with
      /// GetDateTime, so the server time column must hold a value.
      /// </summary>
      private void Init(IDataReader reader)
      {
        sequence = Utils.GetIntValue(reader, 0);
        startAt = Utils.GetDateTimeValue(reader, 1);
        repeatQuantity = Utils.GetIntValue(reader, 2);

        frequency = GetFrequency(Utils.GetStringEmptyValue(reader, 3));
        refreshType = GetRefreshType(Utils.GetStringEmptyValue(reader, 4));

        endAt = Utils.GetDateTimeValue(reader, 5);
        serverNow = reader.GetDateTime(6);
      }
        

      /// <summary>
      /// Example: with a 9:00 AM start, hourly, a repeat count of 2 and the clock at 12:30 PM, the
      /// steps give 11:00 AM, then 1:00 PM, which is returned. A repeat count of 0 or less skips
      /// every loop except Weekly, so the start itself is returned.
      /// </summary>
      public DateTime? NextRefresh {
        get {
          if (!startAt.HasValue) return null;

          DateTime nextRefresh = startAt.Value;

          // Stepping compares against the local clock raised to at least startAt, so a future
          // start is returned unchanged; the end check below uses the server time instead.
          DateTime now = DateTime.Now;
          if (now < startAt.Value) now = startAt.Value;

          switch (frequency)
          {
            // With no frequency, StaticNow has no next refresh, StaticLater has one only while the
            // start is not past, and DynamicLater returns the start.
            case Frequency.None:
              switch (refreshType) {
                case RefreshType.StaticNow: return null;
                case RefreshType.StaticLater:
                  if (nextRefresh < now) return null;
                  break;
              }
              break;

            case Frequency.Minutely:
              while (nextRefresh < now && repeatQuantity > 0)
                nextRefresh = nextRefresh.AddMinutes(repeatQuantity);
              break;

            case Frequency.Hourly:
              while (nextRefresh < now && repeatQuantity > 0)
                nextRefresh = nextRefresh.AddHours(repeatQuantity);
              break;

            case Frequency.Daily:
              while (nextRefresh < now && repeatQuantity > 0)
                nextRefresh = nextRefresh.AddDays(repeatQuantity);
              break;

            case Frequency.Weekly:
              // Weekly steps by the repeat count in weeks, or one week when the count is below one.
              while (nextRefresh < now)
                nextRefresh =
                  nextRefresh.AddDays(7 * Math.Max(repeatQuantity, 1));
              break;

            case Frequency.Monthly:
              while (nextRefresh < now && repeatQuantity > 0)
                nextRefresh = nextRefresh.AddMonths(repeatQuantity);
              break;
          }

          // An end time before the server time returns null whatever the frequency.
          if (endAt.HasValue && endAt.Value < serverNow)
            return null;

          return nextRefresh;
        }
      }

      public DateTime? StartAt {
        get { return startAt; }
      }

      /// <summary>
      /// Example: a 2:05 PM start, hourly, with a repeat count of 3 gives "2:05 PM every 3
      /// hour(s)"; monthly with a count of 12 gives the time alone, and None gives an empty string.
      /// </summary>
      public string RefreshDataAt {
        get {
          string result = string.Empty;
          if (!startAt.HasValue) return result;

          string time = FormatTimeString(startAt.Value);

          switch (frequency) {
            case Frequency.Minutely:
              result = string.Format("{0} every {1} minute(s)",
                time, repeatQuantity);
              break;
            case Frequency.Hourly:
              result = string.Format("{0} every {1} hour(s)",
                time, repeatQuantity);
              break;
            case Frequency.Daily:
              result = string.Format("{0} every {1} day(s)", 
                time, repeatQuantity);
              break;
            case Frequency.Weekly:
              result = string.Format("{0} every {1} week(s)",
                time, repeatQuantity);
              break;
            case Frequency.Monthly:
              result = repeatQuantity == 12 ?
                time :
                string.Format("{0} every {1} month(s)", time, repeatQuantity);
              break;
            case Frequency.None:
              break;
          }

          return result;
        }
      }

      /// <summary>
      /// Weekly returns the day name at idx, monthly returns a month name only when repeatQty is
      /// 12, and anything else returns empty; idx must be a valid index into the list it reads.
      /// </summary>
      public static string SelectedOneDate(int idx, Frequency curFrequency, int repeatQty) {
        string result = string.Empty;
        switch (curFrequency) {
          case Frequency.Weekly:
            result = ListDays[idx];
            break;

          case Frequency.Monthly:
            if (repeatQty == 12)
              result = ListMonths[idx];
            break;
        }
        return result;
      }

      /// <summary>
      /// Weekly gives the DayOfWeek number, with Sunday as 0, and monthly gives the month minus
      /// one, so March gives 2; both match the list positions used by SelectedOneDate.
      /// </summary>
      public int? SelectedOneDateIndex
      {
        get {
          int? result = null;

          if (!startAt.HasValue) return null;
          switch (this.frequency) {
                  case Frequency.Weekly:
                result = Convert.ToInt16(startAt.Value.DayOfWeek);
                      break;
            case Frequency.Monthly:
              result = startAt.Value.Month - 1;
                      break;
                  }
          return result;
        }
      }

        public Frequency CurFrequency { get { return frequency; } }
      public int RepeatQuantity { get { return repeatQuantity; } }

      /// <summary>
      /// Only a monthly schedule with a start reports a day of the month.
      /// </summary>
      public int? Day {
        get {
          if (startAt.HasValue && frequency == Frequency.Monthly)
            return startAt.Value.Day;
          return null;
        }
      }

      /// <summary>
      /// Invariant culture keeps the month/day/year order whatever the machine's locale.
      /// </summary>
      public static string FormatDateString(DateTime time) {
        return time.ToString("M/d/yyyy", DateTimeFormatInfo.InvariantInfo);
      }

      /// <summary>
      /// Twelve-hour format with an AM/PM marker, fixed by the invariant culture.
      /// </summary>
      public static string FormatTimeString(DateTime time) {
        return time.ToString("h:mm tt", DateTimeFormatInfo.InvariantInfo);
      }

      public static string FormatFullString(DateTime? time) {
        return time.HasValue ?
          time.Value.ToString("M/d/yyyy h:mm tt", DateTimeFormatInfo.InvariantInfo) :
          string.Empty;
      }

      /// <summary>
      /// The order follows DayOfWeek numbering, so Sunday sits at index 0.
      /// </summary>
      private static readonly List<string> ListDays = new List<string>
      { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

      private static readonly List<string> ListMonths = new List<string>
      { "January", "February", "March", "April", "May", "June",
        "July", "August", "September", "October", "November", "December" };
  }

}
