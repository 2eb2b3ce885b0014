/*
 * Drives a scheduling panel: a one-time run (now, or at a chosen date and time) plus an optional
 * recurring pattern (daily, weekly, monthly, a minute or hour interval, or none) with an optional
 * end date. Callers set a mode first (SetAutomationCaption, SetSnapshotConfig or
 * UseDisableCheckbox), then fill the panel from stored rows through LoadSnapshotIntervals or
 * LoadAutomationIntervals. Values are read back through the properties, which work out start times
 * from the current control state. The schedule-type combo text is the shared key that
 * RepetitionValue, RepetitionTimeUnit, SchedulingTimeRefresh and the visible group all switch on.
 * Nearly every editor change re-runs updateStartDateLabel, whose text GetSummary returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Quest.FastData;
using Quest.Toad.CloudDB.Trl.Publishing;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using DevExpress.XtraGrid.Columns;

namespace Quest.Toad.CloudDB.Publishing
{
	public partial class PublishingSnapshotSchedueler : BaseUserControl
	{
		/// <summary>
		/// Ordered Sunday to Saturday. GetWeekdays and SetWeekdays match each box by its caption,
		/// so a caption has to parse as a DayOfWeek name.
		/// </summary>
		private List<DevExpress.XtraEditors.CheckEdit> weekdayList;
		/// <summary>
		/// Ordered January to December. Each box's Tag holds its month number as a string ("1" to
		/// "12"), and GetMonths and SetMonths parse it.
		/// </summary>
		private List<DevExpress.XtraEditors.CheckEdit> monthList;

		/// <summary>
		/// Set by SetAutomationCaption. It switches labels, getters and the summary text to
		/// automation wording and behaviour.
		/// </summary>
		private bool forAutomationSchedule = false;
		/// <summary>
		/// True when the loaded one-time start was already in the past. OneTimeRun stays false
		/// until the user edits the date or time.
		/// </summary>
		private bool loadedPastExecuteOnce = false;
		/// <summary>
		/// Guards the one-time control swap in SetAutomationCaption, because a second swap would
		/// put the two controls back.
		/// </summary>
		private bool _isSetAutomationCaption = false;
		/// <summary>
		/// Set by SetSnapshotConfig. SchedulingType then always reports Advanced and
		/// SchedulingTimeStart reports DateTime.MaxValue.
		/// </summary>
		private bool snapshotRefreshMode = false;

		/// <summary>
		/// The recurrence sub-group now shown. It is null for "No Schedule" and for any type that
		/// has no group.
		/// </summary>
		private DevExpress.XtraLayout.LayoutControlGroup currentControl;

		public PublishingSnapshotSchedueler()
		{
			InitializeComponent();

            // Adjusts the fixed-height radio item for DPI, since its size constraints are custom
            // and would not scale on their own.
            Quest.Toad.Gui.Util.DpiHelper.ChangeHeightByDpi(lciCreateSnapshot, 1);

            currentControl = null;

            dateSnapshotCreationDate.EditValue = DateTime.Now;
			timeSnapshotCreateTime.EditValue = DateTime.Now;
			refreshStartDateEdit.EditValue = DateTime.Now;
			// Going through the setter disables the end-date editor, selects the no-end option and
			// seeds the editor with a date a week ahead.
			SchedulingEndTimeRefresh = null;

			// List order matches DayOfWeek numbering, Sunday being 0.
			weekdayList = new List<DevExpress.XtraEditors.CheckEdit>
			{
				sundayEdit, mondayEdit, tuesdayEdit, wednesdayEdit, thursdayEdit, fridayEdit, saturdayEdit
			};

			monthList = new List<DevExpress.XtraEditors.CheckEdit>
			{
				januaryEdit, febuaryEdit, marchEdit, aprilEdit, mayEdit, juneEdit,
				julyEdit, augustEdit, septemberEdit, octoberEdit, novemberEdit, decemberEdit
			};
			
			// Mins and Maxes.
			advancedSpinEdit.Properties.MaxValue =
				dailySpinEdit.Properties.MaxValue =
				weeklySpinEdit.Properties.MaxValue =
				monthlyIterationEdit.Properties.MaxValue = int.MaxValue;
				
			advancedSpinEdit.Properties.MinValue =
				dailySpinEdit.Properties.MinValue =
				weeklySpinEdit.Properties.MinValue =
				monthlyIterationEdit.Properties.MinValue = 1;
            
			// Added after the designer's handlers, so a user edit of the one-time date or time
			// clears loadedPastExecuteOnce.
			dateSnapshotCreationDate.EditValueChanged += NoteThatPastValueWasUpdated;
			timeSnapshotCreateTime.EditValueChanged += NoteThatPastValueWasUpdated;
			// Called directly so the month and recurrence sub-groups start enabled to match the
			// initial radio value, because no change event fires at start-up.
			monthlyModeSelect_SelectedIndexChanged(this, new EventArgs());

			Quest.Toad.Gui.Util.DpiHelper.ChangeHeightByDpi(lciTimezoneWarning, 2);
            Quest.Toad.Gui.Util.DpiHelper.ChangeSizeByDpi(lciMonths);
        }

        /// <summary>
        /// A null connection leaves the warning as it was. An empty time-difference string hides
        /// the warning row, and any other text is shown in it.
        /// </summary>
        public void SetTimezoneMessage(CloudDBConnection conn) {
			if (conn == null) return;
			string result = conn.GetTimeDifference();
			
			if (string.IsNullOrEmpty(result)) {
				lciTimezoneWarning.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			} else {
				lciTimezoneWarning.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				timezoneWarninglbl.Text = result;
			}
        }

		/// <summary>
		/// The swap below moves the check box into the visible radio slot and the radio group into
		/// the execute-once slot, which the designer hides. The flag keeps Reset, which calls this
		/// method again, from swapping the two back.
		/// </summary>
		public void SetAutomationCaption()
		{
			forAutomationSchedule = true;

            createSnapshotControl.Text = Global.GetString("One time automation script execution");

			if (!_isSetAutomationCaption) {
				esiTopCreateInitial.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				// Each control is detached from its parent and its item before it is reassigned,
				// so neither control sits in two layout items at the same time.
				lciCreateSnapshot.BeginInit();
				lciExecuteOneTime.BeginInit();

				var tempControl = lciCreateSnapshot.Control;
				tempControl.Parent = null;
				lciCreateSnapshot.Control = null;

				var tempControl2 = lciExecuteOneTime.Control;
				tempControl2.Parent = null;
				lciExecuteOneTime.Control = null;

				lciExecuteOneTime.Control = tempControl;
				lciCreateSnapshot.Control = tempControl2;

				lciCreateSnapshot.EndInit();
				lciExecuteOneTime.EndInit();

				_isSetAutomationCaption = true;
			}

            refreshControl.Text = Global.GetString("Schedule recurring automation script execution");
            lciScheduleTypeEdit.Text = Global.GetString("Set execution frequency");
            lciAdvancedSpinEdit.Text = Global.GetString("Execute every");
            lciStartDateAt.Text = Global.GetString("Execution start at");
        }

		public void UseDisableCheckbox()
		{
			lciDisableAuto.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
		}

		/// <summary>
		/// Hides the one-time group and moves the refresh group up into its place. The refresh
		/// group grows by the hidden group's height, for example 476 + 115 = 591 with the designer
		/// sizes.
		/// </summary>
		public void SetSnapshotConfig()
		{
			snapshotRefreshMode = true;
			createSnapshotControl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			refreshControl.Location = createSnapshotControl.Location;
			refreshControl.Size = new Size(refreshControl.Size.Width, refreshControl.Size.Height + createSnapshotControl.Size.Height);
		}

		public void SetRefreshMode()
		{
			createSnapshotControl.Text = "Schedule Snapshot Refresh";
		}

		/// <summary>
		/// Restores the default dates, sets no end date, sets intervals of 1 and selects the first
		/// schedule type and radio option. Weekday and month boxes are left as they are.
		/// </summary>
		public void Reset()
		{
			dateSnapshotCreationDate.EditValue = DateTime.Now;
			timeSnapshotCreateTime.EditValue = DateTime.Now;
			refreshStartDateEdit.EditValue = DateTime.Now;
			
			SchedulingEndTimeRefresh = null;

			dailySpinEdit.EditValue = weeklySpinEdit.EditValue = monthlyDaysSpin.EditValue =
				advancedSpinEdit.EditValue = 1;

			scheduleTypeEdit.SelectedIndex = 0;
			
			radioCreateSnapshot.SelectedIndex = 0;

			radioCreateSnapshot.SelectedIndex = 0;

			// Re-applies the automation captions. The control swap does not run again because of
			// _isSetAutomationCaption.
			if (forAutomationSchedule)
				SetAutomationCaption();
		}

		public DevExpress.XtraLayout.LayoutControlGroup CurrentControl
		{
			get { return currentControl; }
			// Hides the old group before showing the new one, so at most one recurrence sub-group
			// is visible. Null just hides the current one.
			set
			{
				if (currentControl != null) { currentControl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never; }
				currentControl = value;
				if (currentControl != null) { currentControl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always; }
			}
		}

		public bool OneTimeRun
		{
			// A past one-time run that was loaded and not edited is reported as false even when
			// the box is ticked.
			get { return ceExecuteOneTime.Checked && !loadedPastExecuteOnce; }
			set { ceExecuteOneTime.Checked = value; }
		}

		public SchedulingType SchedulingType
		{
			get
			{
				// In these modes the immediate-run radio option is not offered, so the value
				// always counts as a scheduled run.
				if (forAutomationSchedule || snapshotRefreshMode)
					return SchedulingType.Advanced;

				// Radio value 0 means run now and any other value means scheduled. The cast needs
				// an int EditValue.
				return (int)radioCreateSnapshot.EditValue == 0 ? SchedulingType.DoNow : SchedulingType.Advanced;
			}
			set
			{
				// Only DoNow and Advanced change the radio, and any other value is ignored.
				switch (value)
				{
					case SchedulingType.DoNow:
						radioCreateSnapshot.EditValue = 0;
						break;

					case SchedulingType.Advanced:
						radioCreateSnapshot.EditValue = 1;
						break;
				}
			}
		}

		public DateTime SchedulingTimeStart
		{
			get
			{
				if (snapshotRefreshMode)
					return DateTime.MaxValue;
				
				// Joins the date editor's date part with the time editor's time of day. For
				// example, a date of the 3rd plus 14:30 gives the 3rd at 14:30.
				return dateSnapshotCreationDate.DateTime.Date.Add(timeSnapshotCreateTime.Time.TimeOfDay);
			}
			set
			{
				dateSnapshotCreationDate.DateTime = value.Date;
				timeSnapshotCreateTime.Time = value;
			}
		}

		public bool DisableAutoScript
		{
			get { return forAutomationSchedule && disableAuto.Checked; }
			set
			{
				if (forAutomationSchedule)
					disableAuto.Checked = value;
			}
		}
		
		/// <summary>
		/// Only acts in automation mode. In both branches the check box ends up equal to
		/// !loadedPastExecuteOnce and the handler runs once. Either it is already in that state and
		/// the handler is called directly, or setting Checked fires the handler.
		/// </summary>
		public void SetOneTimeRun()
		{
			if (forAutomationSchedule)
			{
				loadedPastExecuteOnce = SchedulingTimeStart < DateTime.Now;
				if (ceExecuteOneTime.Checked != loadedPastExecuteOnce) // Event won't get triggered if it's already set to the proper state
					ceExecuteOneTime_CheckedChanged(null, null);
				else
					ceExecuteOneTime.Checked = !loadedPastExecuteOnce;
			}
		}

		/// <summary>
		/// Works out the next run time or times from the recurrence start date and the visible
		/// group's time editor. Every branch adds a time of day to the start date's midnight.
		/// </summary>
		public List<DateTime> SchedulingTimeRefresh
		{
			get
			{
                var startDate = refreshStartDateEdit.DateTime.Date;

				switch ((string)scheduleTypeEdit.EditValue)
				{
                    case "No Schedule":
                    case "Once":
                        // Neither type has a recurrence time, so the current moment is returned,
                        // which lets the summary still show a start.
                        return new List<DateTime>() { DateTime.Now };

                    case "Daily":
						return new List<DateTime>() { startDate.Add(dailyTimeEdit.Time.TimeOfDay) };

					case "Other":
						return new List<DateTime>() { startDate.Add(advanceTimeEdit.Time.TimeOfDay) };
					
					case "Weekly":
							var sd = new List<DateTime>();
						
						foreach (var weekday in GetWeekdays())
						{
							// Finds the first day on or after the start date with the ticked
							// weekday. For a Wednesday start with Monday ticked, i = 5.
							var nextWeekday = Enumerable.Range(0, 7).Where(i => startDate.AddDays(i).DayOfWeek == (DayOfWeek)Enum.Parse(typeof(DayOfWeek), weekday, true)).Select(i => startDate.AddDays(i)).First();
							var date = nextWeekday;
							
							// Steps forward whole weeks until that weekday at the chosen time is
							// later than now, so past starts are rolled into the future.
							while (date.Date.Add(weeklyTimeEdit.Time.TimeOfDay) < DateTime.Now)
								date = date.AddDays(7);

							nextWeekday = date;

							sd.Add(nextWeekday.Date.Add(weeklyTimeEdit.Time.TimeOfDay));
						}

						// One entry per ticked weekday, sorted so that index 0 is the earliest.
						// The list is empty if no weekday is ticked.
						sd.Sort();
						return sd;
					
					case "Monthly":
						if (monthlyModeSelect.EditValue.ToString() == "recurrence")
						{
							var sDate = startDate;
							var day = int.Parse(monthlyDaysSpin.EditValue.ToString());
							// Clamps the chosen day to the start month's length. Day 31 in a
							// 30-day month becomes the 30th, and in a 28-day February the 28th.
							sDate = new DateTime(sDate.Year, sDate.Month, day > DateTime.DaysInMonth(sDate.Year, sDate.Month) ? DateTime.DaysInMonth(sDate.Year, sDate.Month) : day);
							if (sDate.Add(monthlyTimeEdit.Time.TimeOfDay) < DateTime.Now)
							{
								// If that moment has passed, moves to the month after the current
								// month, with December going to January of the next year, and
								// clamps the day again.
								var nextYear = DateTime.Now.Month != 12 ? DateTime.Now.Year : DateTime.Now.Year + 1;
								var nextMonthNumber = DateTime.Now.Month != 12 ? DateTime.Now.Month + 1 : 1;
								sDate = new DateTime(nextYear, nextMonthNumber,
									day > DateTime.DaysInMonth(nextYear, nextMonthNumber) ? DateTime.DaysInMonth(nextYear, nextMonthNumber) : day);
							}
							return new List<DateTime>() { sDate.Add(monthlyTimeEdit.Time.TimeOfDay) };
						}
						else
						{
							var months = new List<DateTime>();
							foreach (var month in GetMonths())
							{
								var day2 = int.Parse(monthlyDaysSpin.EditValue.ToString());
								// Finds the first occurrence of the ticked month within 12 months
								// of the start. For a March start with February ticked, i = 11,
								// which is February of the next year.
								var nextMonth = Enumerable.Range(0, 12).Where(i => startDate.AddMonths(i).Month == month).Select(i => startDate.AddMonths(i)).First();
								nextMonth = new DateTime(nextMonth.Year, nextMonth.Month,
								day2 > DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) ? DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month) : day2);
								var date = nextMonth;
								// Adds whole years (12 months) until the date is later than now.
								while (date.Date.Add(monthlyTimeEdit.Time.TimeOfDay) < DateTime.Now)
									date = date.AddMonths(12);

								nextMonth = date;
								months.Add(nextMonth.Date.Add(monthlyTimeEdit.Time.TimeOfDay));
							}
							// One entry per ticked month, sorted by time. The list is empty if no
							// month is ticked.
							months.Sort();
							return months;
						}
				}
				
				// Reached for any schedule type without a case here.
				throw new Exception("Could not detect refresh type");
			}
			// Needs at least one element. value[0] sets the start date and the time editor of the
			// type already selected, so RepetitionTimeUnit has to be set before this. The load
			// methods follow that order.
			set
			{
                Global.Invoke(() =>
                {
					refreshStartDateEdit.DateTime = value[0];
					switch ((string)scheduleTypeEdit.EditValue)
					{
						case "No Schedule":
						case "Once":
							break;

						case "Daily":
							dailyTimeEdit.Time = value[0];
							break;

						case "Other":
							advanceTimeEdit.Time = value[0];
							break;

						case "Weekly":
							weeklyTimeEdit.Time = value[0];
							break;

						case "Monthly":
							// For monthly, the stored start's day of month becomes the day to run
							// on.
							monthlyDaysSpin.EditValue = value[0].Day;
							monthlyTimeEdit.Time = value[0];
							break;

						default:
							throw new Exception("Could not detect refresh type");
					}
				});
			}
		}
		
		/// <summary>
		/// Returns null when "no end date" is chosen, or when the editor, the range group or the
		/// end-date item is disabled or hidden. Otherwise it returns the editor's date with the
		/// time dropped.
		/// </summary>
		public DateTime? SchedulingEndTimeRefresh
		{
			get
			{
				var val = Convert.ToBoolean(endDateSelect.EditValue);
				
				if ((val) || !refreshEndDateEdit.Enabled || recurrenceRangeControl.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never || lciRefreshEndDateEdit.Visibility == DevExpress.XtraLayout.Utils.LayoutVisibility.Never)
					return null;
				return refreshEndDateEdit.DateTime.Date;
			}
			set
			{
				// A non-null value selects the end-date option (radio value false) and enables the
				// editor. Null selects the no-end option and disables the editor.
				if (value != null)
				{
					refreshEndDateEdit.EditValue = value;
					refreshEndDateEdit.Enabled = true;
					endDateSelect.EditValue = false;
				}
				else
				{
					refreshEndDateEdit.EditValue = DateTime.Now.AddDays(7);
					refreshEndDateEdit.Enabled = false;
					endDateSelect.EditValue = true;
				}
			}
		}

		public DateTime SchedulingStartTimeRefresh
		{
			get
			{
                var startDate = refreshStartDateEdit.DateTime.Date;
                return startDate;
            }
		}

		/// <summary>
		/// Rebuilds the summary from the one-time part ("detail") and the recurrence part. It
		/// returns early with a single message when the schedule is disabled, the end date comes
		/// before the start, or the end date has passed.
		/// </summary>
		private void updateStartDateLabel(object sender, EventArgs e)
		{
			startDateLabel.Text = string.Empty;
			var detail = string.Empty;
			startDateLabel.ForeColor = Color.Black;

			if (forAutomationSchedule)
			{
				if (disableAuto.Checked)
				{
					startDateLabel.Text = "Schedule disabled.";
					return;
				}
			}
			else
				disableAuto.Visible = false;

			// The one-time casts need both editors to hold a DateTime. The constructor seeds them
			// and null input is not allowed.
			if (forAutomationSchedule)
				detail = ceExecuteOneTime.Checked ? string.Format("Execute once at {0} {1}",
					((DateTime)dateSnapshotCreationDate.EditValue).ToShortDateString(),
					((DateTime)timeSnapshotCreateTime.EditValue).ToShortTimeString()) : string.Empty;
			else
			{
				detail = (int)radioCreateSnapshot.EditValue == 0 ? string.Format("Generate now") : string.Format("Generate at {0} {1}",
				((DateTime)dateSnapshotCreationDate.EditValue).ToShortDateString(),
				((DateTime)timeSnapshotCreateTime.EditValue).ToShortTimeString());
			}

			var startDate = string.Empty;
			// Reading these properties works out the schedule again, so every edit that fires this
			// handler recomputes the times.
			var times = SchedulingTimeRefresh;
			var endTime = SchedulingEndTimeRefresh;
			if (times.Count != 0)
			{
				var start = times[0];
				var endDate = endTime != null ? ("end by " + endTime) : "no end date";
				startDate = string.Format("Start from {0} {1}, {2}", start.ToShortDateString(), start.ToShortTimeString(), endDate);
			}

			if (endTime != null)
			{
				// An end date earlier than the recurrence start date shows in red and hides the
				// rest of the summary.
				if (endTime < SchedulingStartTimeRefresh)
				{
					startDateLabel.ForeColor = Color.Red;
					startDateLabel.Text = "The recurrence pattern is not valid.";
					return;
				}

				if (endTime < DateTime.Now)
				{
					if (!string.IsNullOrEmpty(detail))
						detail += ". ";
					startDateLabel.Text = string.Format("{0}Expired by {1}.", detail, endTime);
					return;
				}
			}

			var refreshString = string.Empty;

			// Weekly with ticked days and month mode with ticked months get count-based wording.
			// Month mode with no ticked month reads as "No scheduling".
			if ((RepetitionTimeUnit == RepetitionTimeUnit.Weeks) && (GetWeekdays().Count > 0))
				refreshString = string.Format("{0}, refresh on selected {1} weekday(s) every week", startDate, GetWeekdays().Count);
			else if ((RepetitionTimeUnit == RepetitionTimeUnit.Months) && (GetMonths().Count > 0) && (monthlyModeSelect.EditValue.ToString() == "month"))
				refreshString = string.Format("{0}, refresh on selected {1} month(s) ", startDate, GetMonths().Count);
			else if ((RepetitionTimeUnit == RepetitionTimeUnit.Months) && (GetMonths().Count == 0) && (monthlyModeSelect.EditValue.ToString() == "month"))
				refreshString = "No scheduling";
			else
			{
				if (!string.IsNullOrEmpty(startDate))
					startDate += ", ";
				
				switch (RepetitionValue)
				{
					case 0:
						refreshString = "No scheduling";
						break;

					case 1:
						// With a value of 1 the unit name is lower-cased and its trailing 's'
						// removed, so Days becomes "refresh every day". With 3 the wording is
						// "refresh every 3 days".
						refreshString = string.Format("{0}refresh every {1} ", startDate, RepetitionTimeUnit.ToString().ToLower().TrimEnd('s'));
						break;

					default:
						refreshString = string.Format("{0}refresh every {1} {2} ", startDate, RepetitionValue, RepetitionTimeUnit.ToString().ToLower());
						break;
				}
			}

			var labelText = string.Format("{0}. {1}.", detail, refreshString);
			// Strips leading and trailing separators left by an empty part. For example, an empty
			// detail gives ". Start from ..." and the trim turns it into "Start from ...".
			labelText = labelText.Trim(new char[] { '.', ' ', ',' });

			if (forAutomationSchedule)
				labelText = labelText.Replace("Refresh", "Execute").Replace("refresh", "execute").Replace("refreshed", "executed");
			
			startDateLabel.Text = labelText + ".";
		}

		/// <summary>
		/// Reads the interval from the spin that belongs to the selected type. Month mode returns a
		/// fixed 12, which the load methods use to recognise month-mode rows.
		/// </summary>
		public int RepetitionValue
		{
			get
			{
				var scheduleType = (string)scheduleTypeEdit.EditValue;

				if (scheduleType == "No Schedule")
					return 0;

				if (scheduleType == "Once")
					return 0;

				if (scheduleType == "Daily")
					return int.Parse(dailySpinEdit.EditValue.ToString());

				if (scheduleType == "Weekly")
					return int.Parse(weeklySpinEdit.EditValue.ToString());

				if (scheduleType == "Monthly")
					return (monthlyModeSelect.EditValue.ToString() == "recurrence") ? int.Parse(monthlyIterationEdit.EditValue.ToString()) : 12;

				if (scheduleType == "Other")
					return int.Parse(advancedSpinEdit.EditValue.ToString());
				
				// Reached for any schedule-type text that none of the checks above match.
				throw new Exception("Could not detect refresh type");
			}
			set
			{
				// Writes into the spin of the type already selected, so RepetitionTimeUnit has to
				// be set first. For the none and once types the value is dropped.
				switch ((string)scheduleTypeEdit.EditValue)
				{
					case "No Schedule":
						return;
						
					case "Once":
						return;

					case "Daily":
						dailySpinEdit.EditValue = value;
						break;

					case "Weekly":
						weeklySpinEdit.EditValue = value;
						break;

					case "Monthly":
						monthlyIterationEdit.EditValue = value;
						break;

					case "Other":
						advancedSpinEdit.EditValue = value;
						break;
				}
			}
		}

		public RepetitionTimeUnit RepetitionTimeUnit
		{
			get
			{
				// Both "No Schedule" and "Once" fall to the default and read back as Other.
				// "Other" takes its unit from the unit combo.
				switch ((string)scheduleTypeEdit.EditValue)
				{
					case "Daily":
						return RepetitionTimeUnit.Days;

					case "Weekly":
						return RepetitionTimeUnit.Weeks;

					case "Monthly":
						return RepetitionTimeUnit.Months;

					case "Other":
						return GetAdvancedUnitType();
					
					default:
						return RepetitionTimeUnit.Other;
				}
			}
			set
			{
				// Minutes and Hours both select the "Other" group and differ only in the unit
				// combo. Each assignment to the type combo fires its change handler, which
				// switches the visible group.
				switch (value)
				{
					case RepetitionTimeUnit.Minutes:
						scheduleTypeEdit.EditValue = "Other";
						advancedUnitEdit.EditValue = "Minute(s)";
						break;

					case RepetitionTimeUnit.Hours:
						scheduleTypeEdit.EditValue = "Other";
						advancedUnitEdit.EditValue = "Hour(s)";
						break;

					case RepetitionTimeUnit.Days:
						scheduleTypeEdit.EditValue = "Daily";
						break;

					case RepetitionTimeUnit.Weeks:
						scheduleTypeEdit.EditValue = "Weekly";
						break;

					case RepetitionTimeUnit.Months:
						scheduleTypeEdit.EditValue = "Monthly";
						break;

					case RepetitionTimeUnit.Once:
						scheduleTypeEdit.EditValue = "Once";
						break;
					
					case RepetitionTimeUnit.Other:
						scheduleTypeEdit.EditValue = "No Schedule";
						break;
				}
			}
		}

		/// <summary>
		/// Maps the unit combo text. Any text it does not recognise falls back to Days.
		/// </summary>
		private RepetitionTimeUnit GetAdvancedUnitType()
		{
			switch (advancedUnitEdit.EditValue.ToString())
			{
				case "Minute(s)":
					return RepetitionTimeUnit.Minutes;

				case "Hour(s)":
					return RepetitionTimeUnit.Hours;

				case "Day(s)":
					return RepetitionTimeUnit.Days;

				case "Week(s)":
					return RepetitionTimeUnit.Weeks;

				case "Month(s)":
					return RepetitionTimeUnit.Months;
			}

			return RepetitionTimeUnit.Days;
		}

		/// <summary>
		/// Returns the captions of the ticked boxes in Sunday-to-Saturday order.
		/// </summary>
		private List<string> GetWeekdays()
		{
			var weekdaySelected = new List<string>();

			foreach (var day in weekdayList)
			{
				if (day.Checked)
				{
					weekdaySelected.Add(day.Text);
				}
			}

			return weekdaySelected;
		}

		private List<int> GetMonths()
		{
			var monthsSelected = new List<int>();

			foreach (var month in monthList)
			{
				if (month.Checked)
					monthsSelected.Add(int.Parse(month.Tag.ToString()));
			}

			return monthsSelected;
		}

		/// <summary>
		/// Matches captions exactly against names such as those from DayOfWeek.ToString(). It only
		/// ticks boxes, so boxes already ticked stay ticked.
		/// </summary>
		public void SetWeekdays(List<string> selected)
		{
			foreach (var day in weekdayList)
			{
				if (selected.Contains(day.Text))
					day.Checked = true;
			}
		}

		/// <summary>
		/// Switches to month mode and calls the mode handler directly, so the month boxes are
		/// enabled before they are ticked by their Tag number.
		/// </summary>
		public void SetMonths(List<int> selected)
		{
			monthlyModeSelect.EditValue = "month";
			monthlyModeSelect_SelectedIndexChanged(this, new EventArgs());

			foreach (var month in monthList)
			{
				if (selected.Contains(int.Parse(month.Tag.ToString())))
					month.Checked = true;
			}
		}
		
		public bool DoRefresh
		{
			// True for every type except "No Schedule", including "Once".
			get { return (string)scheduleTypeEdit.EditValue != "No Schedule"; }
		}

		private void ceExecuteOneTime_CheckedChanged(object sender, EventArgs e)
		{
			updateStartDateLabel(this, e);
			EnableDateEditsForExecuteOneTime(ceExecuteOneTime.Checked);
		}

		/// <summary>
		/// Outside automation mode the one-time editors stay enabled whatever the check box says.
		/// </summary>
		private void EnableDateEditsForExecuteOneTime(bool enable)
		{
			if (!forAutomationSchedule)
				return;
			
			timeSnapshotCreateTime.Enabled = dateSnapshotCreationDate.Enabled = enable;
		}

		/// <summary>
		/// Shows the recurrence range for every type except "No Schedule". "Once" matches no case,
		/// so no sub-group is shown but the range group stays visible.
		/// </summary>
		private void scheduleTypeEdit_SelectedIndexChanged(object sender, EventArgs e)
		{
			DevExpress.XtraLayout.LayoutControlGroup cl = null;
			recurrenceRangeControl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

			switch ((string)scheduleTypeEdit.EditValue)
			{
				case "No Schedule":
					cl = null;
					recurrenceRangeControl.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
					break;

				case "Daily":
					cl = dailyGroup;
					break;

				case "Weekly":
					cl = weeklyGroup;
					break;

				case "Monthly":
					cl = monthlyGroup;
					break;

				case "Other":
					cl = advancedGroup;
					break;
			}

			CurrentControl = cl;

			updateStartDateLabel(this, e);
		}

		private void checkEdit1_CheckedChanged(object sender, EventArgs e)
		{
			updateStartDateLabel(this, e);
		}

		public string GetSummary()
		{
			return startDateLabel.Text;
		}

		/// <summary>
		/// Disabling the automation script greys out all three schedule groups. The summary then
		/// reads "Schedule disabled." in automation mode.
		/// </summary>
		private void disableAuto_CheckedChanged(object sender, EventArgs e)
		{
			if (disableAuto.Checked)
			{
				createSnapshotControl.Enabled = false;

				refreshControl.Enabled = false;
				recurrenceRangeControl.Enabled = false;
			}
			else
			{
				createSnapshotControl.Enabled = true;

				refreshControl.Enabled = true;
				recurrenceRangeControl.Enabled = true;
			}

			this.updateStartDateLabel(sender, e);
		}

		/// <summary>
		/// Fills the panel from snapshot refresh rows. The first STATIC_LATER or STATIC_NOW row
		/// sets the one-time part. Each later row sets the recurrence type and quantity, and only
		/// the first recurring row's start is applied as the start time.
		/// </summary>
		public void LoadSnapshotIntervals(ITrl trl)
		{
			var startSet = false;
			var intervalSet = false;
			var weekdaySet = false;
			var monthSet = false;
			List<string> selectedWeekdays = new List<string>();
			List<int> selectedMonths = new List<int>();

			var trlData = CloudDB.Trl.Publishing.RALLEREXSnapshotRefreshInfoTrl.CreateTrl(trl);
			
			// With no rows object, the method returns before Reset, so the panel keeps its current
			// values.
			if (trlData == null || trlData.Data == null)
				return;
			Global.Invoke(() =>
			{
				Reset();
			});

			foreach (FastRow row in trlData.Data as FastTable)
			{
				DateTime startTime;
				string unit = null;
				DateTime? endTime = null;
                
				// A row with no start_at uses the current time.
				startTime = DateTime.Now;
				
				if (row["start_at"] != null && !(row["start_at"] is DBNull))
					startTime = Convert.ToDateTime(row["start_at"]);
				
				// The end_at column is optional in the data. Every row writes the end date, so the
				// last row's value is the one kept.
				if (row.Table.Columns.Contains("end_at") && row["end_at"] != null && !(row["end_at"] is DBNull))
					endTime = Convert.ToDateTime(row["end_at"]);

				if (row["refresh_type"] != null && !(row["refresh_type"] is DBNull))
					unit = row["refresh_type"].ToString();
                
				Global.Invoke(() =>
				{
					SchedulingEndTimeRefresh = endTime;
				});
				
				if (unit == "STATIC_LATER" && !startSet)
				{
					SchedulingType = SchedulingType.Advanced;
					SchedulingTimeStart = startTime;
					startSet = true;
					continue;
				}
				else if (unit == "STATIC_NOW" && !startSet)
				{
					SchedulingType = SchedulingType.DoNow;
					startSet = true;
				}
				else
				{
					string repeatTimeUnit = null;
					int repeatQty = 0;

					if (row["repeat_time_unit"] != null && !(row["repeat_time_unit"] is DBNull))
						repeatTimeUnit = row["repeat_time_unit"].ToString();

					if (row["repeat_quantity"] != null && !(row["repeat_quantity"] is DBNull))
						repeatQty = Convert.ToInt32(row["repeat_quantity"]);

					RepetitionTimeUnit timeUnitEnum = RepetitionTimeUnit.Other;

					// Any STATIC_NOW row after the first one gets here and maps to Once, which
					// selects the "Once" type.
					if (unit == "STATIC_NOW")
					{
						timeUnitEnum = RepetitionTimeUnit.Once;
					}
					else
					{
						switch (repeatTimeUnit)
						{
							case "MINUTE":
								timeUnitEnum = RepetitionTimeUnit.Minutes;
								break;

							case "HOUR":
								timeUnitEnum = RepetitionTimeUnit.Hours;
								break;

							case "DAY":
								timeUnitEnum = RepetitionTimeUnit.Days;
								break;

							case "WEEK":
								timeUnitEnum = RepetitionTimeUnit.Weeks;
								break;

							case "MONTH":
								timeUnitEnum = RepetitionTimeUnit.Months;
								break;
						}
					}

					// Type first, then quantity, because the RepetitionValue setter writes into
					// the spin of the selected type.
					Global.Invoke(() =>
					{
						RepetitionTimeUnit = timeUnitEnum;
						RepetitionValue = repeatQty;
					});
					
					if (!intervalSet)
					{
						SchedulingTimeRefresh = new List<DateTime> { startTime };
						intervalSet = true;
					}
					
					// Weekly rows each add their start's weekday name, so a pattern for several
					// days is stored as one row per day.
					if (timeUnitEnum == RepetitionTimeUnit.Weeks)
					{
						selectedWeekdays.Add(startTime.DayOfWeek.ToString());
						weekdaySet = true;
					}
					
					// Month-mode rows are marked by a quantity of 12, which matches what
					// RepetitionValue returns in month mode. Each adds its start month.
					if (timeUnitEnum == RepetitionTimeUnit.Months && repeatQty == 12)
					{
						selectedMonths.Add(startTime.Month);
						monthSet = true;
					}
				}
			}

			// The ticks are applied after the loop, once every row's weekday or month has been
			// collected.
			if (weekdaySet)
				Global.Invoke(() =>
				{
					SetWeekdays(selectedWeekdays);
				});

			if (monthSet)
				Global.Invoke(() =>
				{
					SetMonths(selectedMonths);
				});

            Global.Invoke(() =>
            {
                updateStartDateLabel(null, null);
            });
        }

		/// <summary>
		/// Fills the panel from automation rows. A row without a repeat unit is the one-time run,
		/// and the other rows are decoded as in LoadSnapshotIntervals but without the STATIC
		/// markers.
		/// </summary>
		public void LoadAutomationIntervals(ITrl trl)
		{
			var startSet = false;
			var intervalSet = false;
			var weekdaySet = false;
			var monthSet = false;
			List<string> selectedWeekdays = new List<string>();
			List<int> selectedMonths = new List<int>();

			Global.Invoke(() =>
			{
				// Clears the type to "No Schedule" first, so a load that returns no rows leaves no
				// recurrence selected.
				RepetitionTimeUnit = RepetitionTimeUnit.Other;
			});

			var trlData = CloudDB.Trl.Publishing.RALLEREXAutoScriptRefreshInfoTrl.CreateTrl(trl);

			if (trlData == null || trlData.Data == null)
				return;

			var first = false;

			foreach (FastRow row in trlData.Data as FastTable)
			{
				DateTime startTime;
				string unit = null;
				DateTime? endTime = null;

				if (!first)
				{
					first = true;
                    Global.Invoke(() =>
                    {
                        // Only the first row's enabled flag is read. A value of "0" ticks the
                        // disable box in automation mode.
                        DisableAutoScript = row["enabled"].ToString().Equals("0");
						EnableDateEditsForExecuteOneTime(ceExecuteOneTime.Checked);
					});
                }
                
				startTime = DateTime.Now;
				
				if (row["start_at"] != null && !(row["start_at"] is DBNull))
					startTime = Convert.ToDateTime(row["start_at"]);
					
				if (row.Table.Columns.Contains("end_at") && row["end_at"] != null && !(row["end_at"] is DBNull))
					endTime = Convert.ToDateTime(row["end_at"]);

				if (row["repeat_time_unit"] != null && !(row["repeat_time_unit"] is DBNull))
					unit = row["repeat_time_unit"].ToString();
					
				Global.Invoke(() =>
				{
					SchedulingEndTimeRefresh = endTime;
				});
                
				if (string.IsNullOrEmpty(unit) && !startSet)
				{
					Global.Invoke(() =>
					{
						SchedulingTimeStart = startTime;
						// After the start is set, works out whether the loaded one-time run is
						// already in the past and syncs the check box to that.
						SetOneTimeRun();
					});
					startSet = true;
				}
				else
				{
					string repeatTimeUnit = null;
					int repeatQty = 0;

					if (row["repeat_time_unit"] != null && !(row["repeat_time_unit"] is DBNull))
						repeatTimeUnit = row["repeat_time_unit"].ToString();

					if (row["repeat_quantity"] != null && !(row["repeat_quantity"] is DBNull))
						repeatQty = Convert.ToInt32(row["repeat_quantity"].ToString());

					RepetitionTimeUnit timeUnitEnum = RepetitionTimeUnit.Other;

					switch (repeatTimeUnit)
					{
						case "MINUTE":
							timeUnitEnum = RepetitionTimeUnit.Minutes;
							break;

						case "HOUR":
							timeUnitEnum = RepetitionTimeUnit.Hours;
							break;

						case "DAY":
							timeUnitEnum = RepetitionTimeUnit.Days;
							break;

						case "WEEK":
							timeUnitEnum = RepetitionTimeUnit.Weeks;
							break;

						case "MONTH":
							timeUnitEnum = RepetitionTimeUnit.Months;
							break;
					}

					Global.Invoke(() =>
					{
						RepetitionTimeUnit = timeUnitEnum;
						RepetitionValue = repeatQty;
					});
					
					if (!intervalSet)
					{
						Global.Invoke(() =>
						{
							SchedulingTimeRefresh = new List<DateTime> { startTime };
						});
						intervalSet = true;
					}

					if (timeUnitEnum == RepetitionTimeUnit.Weeks)
					{
						selectedWeekdays.Add(startTime.DayOfWeek.ToString());
						weekdaySet = true;
					}
					
					if (timeUnitEnum == RepetitionTimeUnit.Months && repeatQty == 12)
					{
						selectedMonths.Add(startTime.Month);
						monthSet = true;
					}
				}
			}
            
			if (weekdaySet)
				Global.Invoke(() =>
				{
					SetWeekdays(selectedWeekdays);
				});

			if (monthSet)
				Global.Invoke(() =>
				{
					SetMonths(selectedMonths);
				});
        }

        /// <summary>
        /// Shows the end-date controls only when the connection supports an end date. When they are
        /// hidden, SchedulingEndTimeRefresh returns null, and the summary is rebuilt to match.
        /// </summary>
        public void SetEndDateControlEnabled(IConnection conn)
        {
            Global.Invoke(() =>
            {
                bool res = CloudDBConnection.IsSupportScheduleEndDate(conn);
                endDateSelect.Enabled = res;
                lciEndDateSelect.Visibility = lciRefreshEndDateEdit.Visibility = res ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                updateStartDateLabel(null, null);
            });
        }

		private void NoteThatPastValueWasUpdated(object sender, EventArgs e)
		{
			loadedPastExecuteOnce = false;
		}

		/// <summary>
		/// Recurrence mode enables the day-interval editors and month mode enables the month boxes.
		/// Any other value leaves both as they are.
		/// </summary>
		private void monthlyModeSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (monthlyModeSelect.EditValue.ToString() == "recurrence")
			{
				monthGroup.Enabled = false;
				recurranceGroup.Enabled = true;
			}
			else if (monthlyModeSelect.EditValue.ToString() == "month")
			{
				monthGroup.Enabled = true;
				recurranceGroup.Enabled = false;
			}
		}

		private void dateSnapshotCreationDate_EditValueChanged(object sender, EventArgs e)
		{
			updateStartDateLabel(sender, e);
		}

		private void timeSnapshotCreateTime_EditValueChanged(object sender, EventArgs e)
		{
			updateStartDateLabel(sender, e);
		}

		private void endDateSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The editor is enabled only when the radio is enabled and its value is false, which
			// is the end-date option as set by SchedulingEndTimeRefresh.
			refreshEndDateEdit.Enabled = endDateSelect.Enabled && !Convert.ToBoolean(endDateSelect.EditValue);
			this.updateStartDateLabel(sender, e);
		}
	}
}
