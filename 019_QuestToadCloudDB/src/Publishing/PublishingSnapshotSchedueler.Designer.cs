namespace Quest.Toad.CloudDB.Publishing
{
	partial class PublishingSnapshotSchedueler
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishingSnapshotSchedueler));
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			timezoneWarninglbl = new Quest.Toad.Controls.ToadLabel();
			refreshStartDateEdit = new DevExpress.XtraEditors.DateEdit();
			startDateLabel = new Quest.Toad.Controls.ToadLabel();
			monthlyTimeEdit = new DevExpress.XtraEditors.TimeEdit();
			groupControl1 = new DevExpress.XtraEditors.GroupControl();
			recurranceGroup = new DevExpress.XtraEditors.GroupControl();
			toadLabel13 = new Quest.Toad.Controls.ToadLabel();
			toadLabel14 = new Quest.Toad.Controls.ToadLabel();
			monthlyIterationEdit = new DevExpress.XtraEditors.SpinEdit();
			monthGroup = new DevExpress.XtraEditors.GroupControl();
			aprilEdit = new DevExpress.XtraEditors.CheckEdit();
			decemberEdit = new DevExpress.XtraEditors.CheckEdit();
			mayEdit = new DevExpress.XtraEditors.CheckEdit();
			octoberEdit = new DevExpress.XtraEditors.CheckEdit();
			septemberEdit = new DevExpress.XtraEditors.CheckEdit();
			marchEdit = new DevExpress.XtraEditors.CheckEdit();
			novemberEdit = new DevExpress.XtraEditors.CheckEdit();
			juneEdit = new DevExpress.XtraEditors.CheckEdit();
			febuaryEdit = new DevExpress.XtraEditors.CheckEdit();
			julyEdit = new DevExpress.XtraEditors.CheckEdit();
			augustEdit = new DevExpress.XtraEditors.CheckEdit();
			januaryEdit = new DevExpress.XtraEditors.CheckEdit();
			monthlyModeSelect = new DevExpress.XtraEditors.RadioGroup();
			toadLabel10 = new Quest.Toad.Controls.ToadLabel();
			monthlyDaysSpin = new DevExpress.XtraEditors.SpinEdit();
			advanceTimeEdit = new DevExpress.XtraEditors.TimeEdit();
			dailyTimeEdit = new DevExpress.XtraEditors.TimeEdit();
			advancedUnitEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			advancedSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			dailySpinEdit = new DevExpress.XtraEditors.SpinEdit();
			dateSnapshotCreationDate = new DevExpress.XtraEditors.DateEdit();
			timeSnapshotCreateTime = new DevExpress.XtraEditors.TimeEdit();
			ceExecuteOneTime = new DevExpress.XtraEditors.CheckEdit();
			radioCreateSnapshot = new DevExpress.XtraEditors.RadioGroup();
			disableAuto = new DevExpress.XtraEditors.CheckEdit();
			scheduleTypeEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			saturdayEdit = new DevExpress.XtraEditors.CheckEdit();
			thursdayEdit = new DevExpress.XtraEditors.CheckEdit();
			fridayEdit = new DevExpress.XtraEditors.CheckEdit();
			tuesdayEdit = new DevExpress.XtraEditors.CheckEdit();
			weeklySpinEdit = new DevExpress.XtraEditors.SpinEdit();
			mondayEdit = new DevExpress.XtraEditors.CheckEdit();
			weeklyTimeEdit = new DevExpress.XtraEditors.TimeEdit();
			wednesdayEdit = new DevExpress.XtraEditors.CheckEdit();
			toadLabel2 = new Quest.Toad.Controls.ToadLabel();
			sundayEdit = new DevExpress.XtraEditors.CheckEdit();
			endDateSelect = new DevExpress.XtraEditors.RadioGroup();
			refreshEndDateEdit = new DevExpress.XtraEditors.DateEdit();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			refreshControl = new DevExpress.XtraLayout.LayoutControlGroup();
			lciScheduleTypeEdit = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			weeklyGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			lciWeeklySpinEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciWeeklyTimeEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciEvery = new DevExpress.XtraLayout.LayoutControlItem();
			lciSunday = new DevExpress.XtraLayout.LayoutControlItem();
			lciMonday = new DevExpress.XtraLayout.LayoutControlItem();
			lciTuesday = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciWednesday = new DevExpress.XtraLayout.LayoutControlItem();
			lciThursday = new DevExpress.XtraLayout.LayoutControlItem();
			lciFriday = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciSaturday = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			dailyGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciDailySpinEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciDailyTimeEdit = new DevExpress.XtraLayout.LayoutControlItem();
			advancedGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			lciAdvancedSpinEdit = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciAdvancedUnitEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciAdvanceTimeEdit = new DevExpress.XtraLayout.LayoutControlItem();
			monthlyGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciMonths = new DevExpress.XtraLayout.LayoutControlItem();
			lciMonthlyDaysSpin = new DevExpress.XtraLayout.LayoutControlItem();
			lciMonthlyTimeEdit = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciDisableAuto = new DevExpress.XtraLayout.LayoutControlItem();
			createSnapshotControl = new DevExpress.XtraLayout.LayoutControlGroup();
			lciCreateSnapshot = new DevExpress.XtraLayout.LayoutControlItem();
			lciExecuteOneTime = new DevExpress.XtraLayout.LayoutControlItem();
			lciTimeSnapshotCreateTime = new DevExpress.XtraLayout.LayoutControlItem();
			lciDateSnapshotCreationDate = new DevExpress.XtraLayout.LayoutControlItem();
			esiTopCreateInitial = new DevExpress.XtraLayout.EmptySpaceItem();
			emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
			recurrenceRangeControl = new DevExpress.XtraLayout.LayoutControlGroup();
			lciStartDateAt = new DevExpress.XtraLayout.LayoutControlItem();
			lciEndDateSelect = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			lciRefreshEndDateEdit = new DevExpress.XtraLayout.LayoutControlItem();
			lciStartDate = new DevExpress.XtraLayout.LayoutControlItem();
			lciTimezoneWarning = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
			layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(refreshStartDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(refreshStartDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(monthlyTimeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(groupControl1)).BeginInit();
			groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(recurranceGroup)).BeginInit();
			recurranceGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(monthlyIterationEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(monthGroup)).BeginInit();
			monthGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(aprilEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(decemberEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(mayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(octoberEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(septemberEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(marchEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(novemberEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(juneEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(febuaryEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(julyEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(augustEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(januaryEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(monthlyModeSelect.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(monthlyDaysSpin.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(advanceTimeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dailyTimeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(advancedUnitEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(advancedSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dailySpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dateSnapshotCreationDate.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dateSnapshotCreationDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(timeSnapshotCreateTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(ceExecuteOneTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(radioCreateSnapshot.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(disableAuto.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(scheduleTypeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(saturdayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(thursdayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(fridayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tuesdayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(weeklySpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(mondayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(weeklyTimeEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(wednesdayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(sundayEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(endDateSelect.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(refreshEndDateEdit.Properties.CalendarTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(refreshEndDateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(refreshControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciScheduleTypeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(weeklyGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciWeeklySpinEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciWeeklyTimeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciEvery)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciSunday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciMonday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciTuesday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciWednesday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciThursday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciFriday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciSaturday)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dailyGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciDailySpinEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciDailyTimeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(advancedGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciAdvancedSpinEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciAdvancedUnitEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciAdvanceTimeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(monthlyGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciMonths)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciMonthlyDaysSpin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciMonthlyTimeEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciDisableAuto)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(createSnapshotControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciCreateSnapshot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciExecuteOneTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciTimeSnapshotCreateTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciDateSnapshotCreationDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(esiTopCreateInitial)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(recurrenceRangeControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciStartDateAt)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciEndDateSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciRefreshEndDateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciStartDate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lciTimezoneWarning)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).BeginInit();
			SuspendLayout();
			// 
			// layoutControl1
			// 
			layoutControl1.Controls.Add(timezoneWarninglbl);
			layoutControl1.Controls.Add(refreshStartDateEdit);
			layoutControl1.Controls.Add(startDateLabel);
			layoutControl1.Controls.Add(monthlyTimeEdit);
			layoutControl1.Controls.Add(groupControl1);
			layoutControl1.Controls.Add(monthlyDaysSpin);
			layoutControl1.Controls.Add(advanceTimeEdit);
			layoutControl1.Controls.Add(dailyTimeEdit);
			layoutControl1.Controls.Add(advancedUnitEdit);
			layoutControl1.Controls.Add(advancedSpinEdit);
			layoutControl1.Controls.Add(dailySpinEdit);
			layoutControl1.Controls.Add(dateSnapshotCreationDate);
			layoutControl1.Controls.Add(timeSnapshotCreateTime);
			layoutControl1.Controls.Add(ceExecuteOneTime);
			layoutControl1.Controls.Add(radioCreateSnapshot);
			layoutControl1.Controls.Add(disableAuto);
			layoutControl1.Controls.Add(scheduleTypeEdit);
			layoutControl1.Controls.Add(saturdayEdit);
			layoutControl1.Controls.Add(thursdayEdit);
			layoutControl1.Controls.Add(fridayEdit);
			layoutControl1.Controls.Add(tuesdayEdit);
			layoutControl1.Controls.Add(weeklySpinEdit);
			layoutControl1.Controls.Add(mondayEdit);
			layoutControl1.Controls.Add(weeklyTimeEdit);
			layoutControl1.Controls.Add(wednesdayEdit);
			layoutControl1.Controls.Add(toadLabel2);
			layoutControl1.Controls.Add(sundayEdit);
			layoutControl1.Controls.Add(endDateSelect);
			layoutControl1.Controls.Add(refreshEndDateEdit);
			resources.ApplyResources(layoutControl1, "layoutControl1");
			helpTopicProvider.SetHelpFile(layoutControl1, "");
			helpTopicProvider.SetHelpTopic(layoutControl1, "");
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1107, 421, 250, 350);
			layoutControl1.Root = layoutControlGroup1;
			// 
			// timezoneWarninglbl
			// 
			resources.ApplyResources(timezoneWarninglbl, "timezoneWarninglbl");
			timezoneWarninglbl.ForeColor = System.Drawing.Color.Black;
			helpTopicProvider.SetHelpFile(timezoneWarninglbl, "");
			helpTopicProvider.SetHelpTopic(timezoneWarninglbl, "");
			timezoneWarninglbl.Name = "timezoneWarninglbl";
			// 
			// refreshStartDateEdit
			// 
			resources.ApplyResources(refreshStartDateEdit, "refreshStartDateEdit");
			helpTopicProvider.SetHelpFile(refreshStartDateEdit, "");
			helpTopicProvider.SetHelpTopic(refreshStartDateEdit, "");
			refreshStartDateEdit.Name = "refreshStartDateEdit";
			refreshStartDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			refreshStartDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("refreshStartDateEdit.Properties.Buttons"))))});
			refreshStartDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			refreshStartDateEdit.Properties.DisplayFormat.FormatString = "D";
			refreshStartDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			refreshStartDateEdit.Properties.EditFormat.FormatString = "D";
			refreshStartDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			refreshStartDateEdit.Properties.Mask.EditMask = resources.GetString("refreshStartDateEdit.Properties.Mask.EditMask");
			refreshStartDateEdit.StyleController = layoutControl1;
			refreshStartDateEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// startDateLabel
			// 
			resources.ApplyResources(startDateLabel, "startDateLabel");
			helpTopicProvider.SetHelpFile(startDateLabel, "");
			helpTopicProvider.SetHelpTopic(startDateLabel, "");
			startDateLabel.Name = "startDateLabel";
			// 
			// monthlyTimeEdit
			// 
			resources.ApplyResources(monthlyTimeEdit, "monthlyTimeEdit");
			helpTopicProvider.SetHelpFile(monthlyTimeEdit, "");
			helpTopicProvider.SetHelpTopic(monthlyTimeEdit, "");
			monthlyTimeEdit.Name = "monthlyTimeEdit";
			monthlyTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			monthlyTimeEdit.StyleController = layoutControl1;
			monthlyTimeEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// groupControl1
			// 
			groupControl1.Controls.Add(recurranceGroup);
			groupControl1.Controls.Add(monthGroup);
			groupControl1.Controls.Add(monthlyModeSelect);
			groupControl1.Controls.Add(toadLabel10);
			helpTopicProvider.SetHelpFile(groupControl1, "");
			helpTopicProvider.SetHelpTopic(groupControl1, "");
			resources.ApplyResources(groupControl1, "groupControl1");
			groupControl1.Name = "groupControl1";
			groupControl1.ShowCaption = false;
			// 
			// recurranceGroup
			// 
			recurranceGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			recurranceGroup.Controls.Add(toadLabel13);
			recurranceGroup.Controls.Add(toadLabel14);
			recurranceGroup.Controls.Add(monthlyIterationEdit);
			helpTopicProvider.SetHelpFile(recurranceGroup, "");
			helpTopicProvider.SetHelpTopic(recurranceGroup, "");
			resources.ApplyResources(recurranceGroup, "recurranceGroup");
			recurranceGroup.Name = "recurranceGroup";
			recurranceGroup.ShowCaption = false;
			// 
			// toadLabel13
			// 
			resources.ApplyResources(toadLabel13, "toadLabel13");
			helpTopicProvider.SetHelpFile(toadLabel13, "");
			helpTopicProvider.SetHelpTopic(toadLabel13, "");
			toadLabel13.Name = "toadLabel13";
			// 
			// toadLabel14
			// 
			resources.ApplyResources(toadLabel14, "toadLabel14");
			helpTopicProvider.SetHelpFile(toadLabel14, "");
			helpTopicProvider.SetHelpTopic(toadLabel14, "");
			toadLabel14.Name = "toadLabel14";
			// 
			// monthlyIterationEdit
			// 
			resources.ApplyResources(monthlyIterationEdit, "monthlyIterationEdit");
			helpTopicProvider.SetHelpFile(monthlyIterationEdit, "");
			helpTopicProvider.SetHelpTopic(monthlyIterationEdit, "");
			monthlyIterationEdit.Name = "monthlyIterationEdit";
			monthlyIterationEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			monthlyIterationEdit.Properties.Mask.EditMask = resources.GetString("monthlyIterationEdit.Properties.Mask.EditMask");
			monthlyIterationEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// monthGroup
			// 
			monthGroup.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			monthGroup.Controls.Add(aprilEdit);
			monthGroup.Controls.Add(decemberEdit);
			monthGroup.Controls.Add(mayEdit);
			monthGroup.Controls.Add(octoberEdit);
			monthGroup.Controls.Add(septemberEdit);
			monthGroup.Controls.Add(marchEdit);
			monthGroup.Controls.Add(novemberEdit);
			monthGroup.Controls.Add(juneEdit);
			monthGroup.Controls.Add(febuaryEdit);
			monthGroup.Controls.Add(julyEdit);
			monthGroup.Controls.Add(augustEdit);
			monthGroup.Controls.Add(januaryEdit);
			helpTopicProvider.SetHelpFile(monthGroup, "");
			helpTopicProvider.SetHelpTopic(monthGroup, "");
			resources.ApplyResources(monthGroup, "monthGroup");
			monthGroup.Name = "monthGroup";
			monthGroup.ShowCaption = false;
			// 
			// aprilEdit
			// 
			helpTopicProvider.SetHelpFile(aprilEdit, "");
			helpTopicProvider.SetHelpTopic(aprilEdit, "");
			resources.ApplyResources(aprilEdit, "aprilEdit");
			aprilEdit.Name = "aprilEdit";
			aprilEdit.Properties.Caption = resources.GetString("aprilEdit.Properties.Caption");
			aprilEdit.Tag = "4";
			aprilEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// decemberEdit
			// 
			helpTopicProvider.SetHelpFile(decemberEdit, "");
			helpTopicProvider.SetHelpTopic(decemberEdit, "");
			resources.ApplyResources(decemberEdit, "decemberEdit");
			decemberEdit.Name = "decemberEdit";
			decemberEdit.Properties.Caption = resources.GetString("decemberEdit.Properties.Caption");
			decemberEdit.Tag = "12";
			decemberEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// mayEdit
			// 
			helpTopicProvider.SetHelpFile(mayEdit, "");
			helpTopicProvider.SetHelpTopic(mayEdit, "");
			resources.ApplyResources(mayEdit, "mayEdit");
			mayEdit.Name = "mayEdit";
			mayEdit.Properties.Caption = resources.GetString("mayEdit.Properties.Caption");
			mayEdit.Tag = "5";
			mayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// octoberEdit
			// 
			octoberEdit.AllowDrop = true;
			helpTopicProvider.SetHelpFile(octoberEdit, "");
			helpTopicProvider.SetHelpTopic(octoberEdit, "");
			resources.ApplyResources(octoberEdit, "octoberEdit");
			octoberEdit.Name = "octoberEdit";
			octoberEdit.Properties.Caption = resources.GetString("octoberEdit.Properties.Caption");
			octoberEdit.Tag = "10";
			octoberEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// septemberEdit
			// 
			helpTopicProvider.SetHelpFile(septemberEdit, "");
			helpTopicProvider.SetHelpTopic(septemberEdit, "");
			resources.ApplyResources(septemberEdit, "septemberEdit");
			septemberEdit.Name = "septemberEdit";
			septemberEdit.Properties.Caption = resources.GetString("septemberEdit.Properties.Caption");
			septemberEdit.Tag = "9";
			septemberEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// marchEdit
			// 
			helpTopicProvider.SetHelpFile(marchEdit, "");
			helpTopicProvider.SetHelpTopic(marchEdit, "");
			resources.ApplyResources(marchEdit, "marchEdit");
			marchEdit.Name = "marchEdit";
			marchEdit.Properties.Caption = resources.GetString("marchEdit.Properties.Caption");
			marchEdit.Tag = "3";
			marchEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// novemberEdit
			// 
			helpTopicProvider.SetHelpFile(novemberEdit, "");
			helpTopicProvider.SetHelpTopic(novemberEdit, "");
			resources.ApplyResources(novemberEdit, "novemberEdit");
			novemberEdit.Name = "novemberEdit";
			novemberEdit.Properties.Caption = resources.GetString("novemberEdit.Properties.Caption");
			novemberEdit.Tag = "11";
			novemberEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// juneEdit
			// 
			juneEdit.AllowDrop = true;
			helpTopicProvider.SetHelpFile(juneEdit, "");
			helpTopicProvider.SetHelpTopic(juneEdit, "");
			resources.ApplyResources(juneEdit, "juneEdit");
			juneEdit.Name = "juneEdit";
			juneEdit.Properties.Caption = resources.GetString("juneEdit.Properties.Caption");
			juneEdit.Tag = "6";
			juneEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// febuaryEdit
			// 
			febuaryEdit.AllowDrop = true;
			helpTopicProvider.SetHelpFile(febuaryEdit, "");
			helpTopicProvider.SetHelpTopic(febuaryEdit, "");
			resources.ApplyResources(febuaryEdit, "febuaryEdit");
			febuaryEdit.Name = "febuaryEdit";
			febuaryEdit.Properties.Caption = resources.GetString("febuaryEdit.Properties.Caption");
			febuaryEdit.Tag = "2";
			febuaryEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// julyEdit
			// 
			julyEdit.AllowDrop = true;
			helpTopicProvider.SetHelpFile(julyEdit, "");
			helpTopicProvider.SetHelpTopic(julyEdit, "");
			resources.ApplyResources(julyEdit, "julyEdit");
			julyEdit.Name = "julyEdit";
			julyEdit.Properties.Caption = resources.GetString("julyEdit.Properties.Caption");
			julyEdit.Tag = "7";
			julyEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// augustEdit
			// 
			helpTopicProvider.SetHelpFile(augustEdit, "");
			helpTopicProvider.SetHelpTopic(augustEdit, "");
			resources.ApplyResources(augustEdit, "augustEdit");
			augustEdit.Name = "augustEdit";
			augustEdit.Properties.Caption = resources.GetString("augustEdit.Properties.Caption");
			augustEdit.Tag = "8";
			augustEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// januaryEdit
			// 
			helpTopicProvider.SetHelpFile(januaryEdit, "");
			helpTopicProvider.SetHelpTopic(januaryEdit, "");
			resources.ApplyResources(januaryEdit, "januaryEdit");
			januaryEdit.Name = "januaryEdit";
			januaryEdit.Properties.Caption = resources.GetString("januaryEdit.Properties.Caption");
			januaryEdit.Tag = "1";
			januaryEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// monthlyModeSelect
			// 
			resources.ApplyResources(monthlyModeSelect, "monthlyModeSelect");
			helpTopicProvider.SetHelpFile(monthlyModeSelect, "");
			helpTopicProvider.SetHelpTopic(monthlyModeSelect, "");
			monthlyModeSelect.Name = "monthlyModeSelect";
			monthlyModeSelect.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			monthlyModeSelect.Properties.Appearance.Options.UseBackColor = true;
			monthlyModeSelect.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			monthlyModeSelect.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("monthlyModeSelect.Properties.Items"), resources.GetString("monthlyModeSelect.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("monthlyModeSelect.Properties.Items2"), resources.GetString("monthlyModeSelect.Properties.Items3"))});
			monthlyModeSelect.SelectedIndexChanged += new System.EventHandler(monthlyModeSelect_SelectedIndexChanged);
			monthlyModeSelect.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// toadLabel10
			// 
			resources.ApplyResources(toadLabel10, "toadLabel10");
			helpTopicProvider.SetHelpFile(toadLabel10, "");
			helpTopicProvider.SetHelpTopic(toadLabel10, "");
			toadLabel10.Name = "toadLabel10";
			// 
			// monthlyDaysSpin
			// 
			resources.ApplyResources(monthlyDaysSpin, "monthlyDaysSpin");
			helpTopicProvider.SetHelpFile(monthlyDaysSpin, "");
			helpTopicProvider.SetHelpTopic(monthlyDaysSpin, "");
			monthlyDaysSpin.Name = "monthlyDaysSpin";
			monthlyDaysSpin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			monthlyDaysSpin.Properties.Mask.EditMask = resources.GetString("monthlyDaysSpin.Properties.Mask.EditMask");
			monthlyDaysSpin.Properties.MaxValue = new decimal(new int[] { 31, 0, 0, 0 });
			monthlyDaysSpin.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			monthlyDaysSpin.StyleController = layoutControl1;
			monthlyDaysSpin.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// advanceTimeEdit
			// 
			resources.ApplyResources(advanceTimeEdit, "advanceTimeEdit");
			helpTopicProvider.SetHelpFile(advanceTimeEdit, "");
			helpTopicProvider.SetHelpTopic(advanceTimeEdit, "");
			advanceTimeEdit.Name = "advanceTimeEdit";
			advanceTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			advanceTimeEdit.StyleController = layoutControl1;
			advanceTimeEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// dailyTimeEdit
			// 
			resources.ApplyResources(dailyTimeEdit, "dailyTimeEdit");
			helpTopicProvider.SetHelpFile(dailyTimeEdit, "");
			helpTopicProvider.SetHelpTopic(dailyTimeEdit, "");
			dailyTimeEdit.Name = "dailyTimeEdit";
			dailyTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dailyTimeEdit.StyleController = layoutControl1;
			dailyTimeEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// advancedUnitEdit
			// 
			resources.ApplyResources(advancedUnitEdit, "advancedUnitEdit");
			helpTopicProvider.SetHelpFile(advancedUnitEdit, "");
			helpTopicProvider.SetHelpTopic(advancedUnitEdit, "");
			advancedUnitEdit.Name = "advancedUnitEdit";
			advancedUnitEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("advancedUnitEdit.Properties.Buttons"))))});
			advancedUnitEdit.Properties.Items.AddRange(new object[] {
				resources.GetString("advancedUnitEdit.Properties.Items"),
				resources.GetString("advancedUnitEdit.Properties.Items1")});
			advancedUnitEdit.StyleController = layoutControl1;
			advancedUnitEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// advancedSpinEdit
			// 
			resources.ApplyResources(advancedSpinEdit, "advancedSpinEdit");
			helpTopicProvider.SetHelpFile(advancedSpinEdit, "");
			helpTopicProvider.SetHelpTopic(advancedSpinEdit, "");
			advancedSpinEdit.Name = "advancedSpinEdit";
			advancedSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			advancedSpinEdit.Properties.Mask.EditMask = resources.GetString("advancedSpinEdit.Properties.Mask.EditMask");
			advancedSpinEdit.StyleController = layoutControl1;
			advancedSpinEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// dailySpinEdit
			// 
			resources.ApplyResources(dailySpinEdit, "dailySpinEdit");
			helpTopicProvider.SetHelpFile(dailySpinEdit, "");
			helpTopicProvider.SetHelpTopic(dailySpinEdit, "");
			dailySpinEdit.Name = "dailySpinEdit";
			dailySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dailySpinEdit.Properties.Mask.EditMask = resources.GetString("dailySpinEdit.Properties.Mask.EditMask");
			dailySpinEdit.StyleController = layoutControl1;
			dailySpinEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// dateSnapshotCreationDate
			// 
			resources.ApplyResources(dateSnapshotCreationDate, "dateSnapshotCreationDate");
			helpTopicProvider.SetHelpFile(dateSnapshotCreationDate, "");
			helpTopicProvider.SetHelpTopic(dateSnapshotCreationDate, "");
			dateSnapshotCreationDate.Name = "dateSnapshotCreationDate";
			dateSnapshotCreationDate.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			dateSnapshotCreationDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateSnapshotCreationDate.Properties.Buttons"))))});
			dateSnapshotCreationDate.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			dateSnapshotCreationDate.Properties.DisplayFormat.FormatString = "D";
			dateSnapshotCreationDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateSnapshotCreationDate.Properties.EditFormat.FormatString = "D";
			dateSnapshotCreationDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			dateSnapshotCreationDate.Properties.Mask.EditMask = resources.GetString("dateSnapshotCreationDate.Properties.Mask.EditMask");
			dateSnapshotCreationDate.StyleController = layoutControl1;
			dateSnapshotCreationDate.EditValueChanged += new System.EventHandler(dateSnapshotCreationDate_EditValueChanged);
			// 
			// timeSnapshotCreateTime
			// 
			resources.ApplyResources(timeSnapshotCreateTime, "timeSnapshotCreateTime");
			helpTopicProvider.SetHelpFile(timeSnapshotCreateTime, "");
			helpTopicProvider.SetHelpTopic(timeSnapshotCreateTime, "");
			timeSnapshotCreateTime.Name = "timeSnapshotCreateTime";
			timeSnapshotCreateTime.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			timeSnapshotCreateTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			timeSnapshotCreateTime.StyleController = layoutControl1;
			timeSnapshotCreateTime.EditValueChanged += new System.EventHandler(timeSnapshotCreateTime_EditValueChanged);
			// 
			// ceExecuteOneTime
			// 
			helpTopicProvider.SetHelpFile(ceExecuteOneTime, "");
			helpTopicProvider.SetHelpTopic(ceExecuteOneTime, "");
			resources.ApplyResources(ceExecuteOneTime, "ceExecuteOneTime");
			ceExecuteOneTime.Name = "ceExecuteOneTime";
			ceExecuteOneTime.Properties.Caption = resources.GetString("ceExecuteOneTime.Properties.Caption");
			ceExecuteOneTime.StyleController = layoutControl1;
			ceExecuteOneTime.CheckedChanged += new System.EventHandler(ceExecuteOneTime_CheckedChanged);
			// 
			// radioCreateSnapshot
			// 
			resources.ApplyResources(radioCreateSnapshot, "radioCreateSnapshot");
			helpTopicProvider.SetHelpFile(radioCreateSnapshot, "");
			helpTopicProvider.SetHelpTopic(radioCreateSnapshot, "");
			radioCreateSnapshot.Name = "radioCreateSnapshot";
			radioCreateSnapshot.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			radioCreateSnapshot.Properties.Appearance.Options.UseBackColor = true;
			radioCreateSnapshot.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			radioCreateSnapshot.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioCreateSnapshot.Properties.Items"), resources.GetString("radioCreateSnapshot.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioCreateSnapshot.Properties.Items2"), resources.GetString("radioCreateSnapshot.Properties.Items3"))});
			radioCreateSnapshot.Properties.ItemsLayout = DevExpress.XtraEditors.RadioGroupItemsLayout.Flow;
			radioCreateSnapshot.StyleController = layoutControl1;
			radioCreateSnapshot.EditValueChanged += new System.EventHandler(checkEdit1_CheckedChanged);
			// 
			// disableAuto
			// 
			helpTopicProvider.SetHelpFile(disableAuto, "");
			helpTopicProvider.SetHelpTopic(disableAuto, "");
			resources.ApplyResources(disableAuto, "disableAuto");
			disableAuto.Name = "disableAuto";
			disableAuto.Properties.Caption = resources.GetString("disableAuto.Properties.Caption");
			disableAuto.StyleController = layoutControl1;
			disableAuto.CheckedChanged += new System.EventHandler(disableAuto_CheckedChanged);
			// 
			// scheduleTypeEdit
			// 
			resources.ApplyResources(scheduleTypeEdit, "scheduleTypeEdit");
			helpTopicProvider.SetHelpFile(scheduleTypeEdit, "");
			helpTopicProvider.SetHelpTopic(scheduleTypeEdit, "");
			scheduleTypeEdit.Name = "scheduleTypeEdit";
			scheduleTypeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("scheduleTypeEdit.Properties.Buttons"))))});
			scheduleTypeEdit.Properties.Items.AddRange(new object[] {
				resources.GetString("scheduleTypeEdit.Properties.Items"),
				resources.GetString("scheduleTypeEdit.Properties.Items1"),
				resources.GetString("scheduleTypeEdit.Properties.Items2"),
				resources.GetString("scheduleTypeEdit.Properties.Items3"),
				resources.GetString("scheduleTypeEdit.Properties.Items4")});
			scheduleTypeEdit.StyleController = layoutControl1;
			scheduleTypeEdit.SelectedIndexChanged += new System.EventHandler(scheduleTypeEdit_SelectedIndexChanged);
			scheduleTypeEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// saturdayEdit
			// 
			helpTopicProvider.SetHelpFile(saturdayEdit, "");
			helpTopicProvider.SetHelpTopic(saturdayEdit, "");
			resources.ApplyResources(saturdayEdit, "saturdayEdit");
			saturdayEdit.Name = "saturdayEdit";
			saturdayEdit.Properties.Caption = resources.GetString("saturdayEdit.Properties.Caption");
			saturdayEdit.StyleController = layoutControl1;
			saturdayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// thursdayEdit
			// 
			helpTopicProvider.SetHelpFile(thursdayEdit, "");
			helpTopicProvider.SetHelpTopic(thursdayEdit, "");
			resources.ApplyResources(thursdayEdit, "thursdayEdit");
			thursdayEdit.Name = "thursdayEdit";
			thursdayEdit.Properties.Caption = resources.GetString("thursdayEdit.Properties.Caption");
			thursdayEdit.StyleController = layoutControl1;
			thursdayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// fridayEdit
			// 
			helpTopicProvider.SetHelpFile(fridayEdit, "");
			helpTopicProvider.SetHelpTopic(fridayEdit, "");
			resources.ApplyResources(fridayEdit, "fridayEdit");
			fridayEdit.Name = "fridayEdit";
			fridayEdit.Properties.Caption = resources.GetString("fridayEdit.Properties.Caption");
			fridayEdit.StyleController = layoutControl1;
			fridayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// tuesdayEdit
			// 
			helpTopicProvider.SetHelpFile(tuesdayEdit, "");
			helpTopicProvider.SetHelpTopic(tuesdayEdit, "");
			resources.ApplyResources(tuesdayEdit, "tuesdayEdit");
			tuesdayEdit.Name = "tuesdayEdit";
			tuesdayEdit.Properties.Caption = resources.GetString("tuesdayEdit.Properties.Caption");
			tuesdayEdit.StyleController = layoutControl1;
			tuesdayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// weeklySpinEdit
			// 
			resources.ApplyResources(weeklySpinEdit, "weeklySpinEdit");
			helpTopicProvider.SetHelpFile(weeklySpinEdit, "");
			helpTopicProvider.SetHelpTopic(weeklySpinEdit, "");
			weeklySpinEdit.Name = "weeklySpinEdit";
			weeklySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			weeklySpinEdit.Properties.Mask.EditMask = resources.GetString("weeklySpinEdit.Properties.Mask.EditMask");
			weeklySpinEdit.StyleController = layoutControl1;
			weeklySpinEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// mondayEdit
			// 
			helpTopicProvider.SetHelpFile(mondayEdit, "");
			helpTopicProvider.SetHelpTopic(mondayEdit, "");
			resources.ApplyResources(mondayEdit, "mondayEdit");
			mondayEdit.Name = "mondayEdit";
			mondayEdit.Properties.Caption = resources.GetString("mondayEdit.Properties.Caption");
			mondayEdit.StyleController = layoutControl1;
			mondayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// weeklyTimeEdit
			// 
			resources.ApplyResources(weeklyTimeEdit, "weeklyTimeEdit");
			helpTopicProvider.SetHelpFile(weeklyTimeEdit, "");
			helpTopicProvider.SetHelpTopic(weeklyTimeEdit, "");
			weeklyTimeEdit.Name = "weeklyTimeEdit";
			weeklyTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton()});
			weeklyTimeEdit.StyleController = layoutControl1;
			weeklyTimeEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// wednesdayEdit
			// 
			helpTopicProvider.SetHelpFile(wednesdayEdit, "");
			helpTopicProvider.SetHelpTopic(wednesdayEdit, "");
			resources.ApplyResources(wednesdayEdit, "wednesdayEdit");
			wednesdayEdit.Name = "wednesdayEdit";
			wednesdayEdit.Properties.Caption = resources.GetString("wednesdayEdit.Properties.Caption");
			wednesdayEdit.StyleController = layoutControl1;
			wednesdayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// toadLabel2
			// 
			helpTopicProvider.SetHelpFile(toadLabel2, "");
			helpTopicProvider.SetHelpTopic(toadLabel2, "");
			resources.ApplyResources(toadLabel2, "toadLabel2");
			toadLabel2.Name = "toadLabel2";
			// 
			// sundayEdit
			// 
			helpTopicProvider.SetHelpFile(sundayEdit, "");
			helpTopicProvider.SetHelpTopic(sundayEdit, "");
			resources.ApplyResources(sundayEdit, "sundayEdit");
			sundayEdit.Name = "sundayEdit";
			sundayEdit.Properties.Caption = resources.GetString("sundayEdit.Properties.Caption");
			sundayEdit.StyleController = layoutControl1;
			sundayEdit.CheckedChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// endDateSelect
			// 
			resources.ApplyResources(endDateSelect, "endDateSelect");
			helpTopicProvider.SetHelpFile(endDateSelect, "");
			helpTopicProvider.SetHelpTopic(endDateSelect, "");
			endDateSelect.Name = "endDateSelect";
			endDateSelect.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			endDateSelect.Properties.Appearance.Options.UseBackColor = true;
			endDateSelect.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			endDateSelect.Properties.Columns = 1;
			endDateSelect.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("endDateSelect.Properties.Items"), resources.GetString("endDateSelect.Properties.Items1")),
				new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("endDateSelect.Properties.Items2"), resources.GetString("endDateSelect.Properties.Items3"))});
			endDateSelect.StyleController = layoutControl1;
			endDateSelect.SelectedIndexChanged += new System.EventHandler(endDateSelect_SelectedIndexChanged);
			// 
			// refreshEndDateEdit
			// 
			resources.ApplyResources(refreshEndDateEdit, "refreshEndDateEdit");
			helpTopicProvider.SetHelpFile(refreshEndDateEdit, "");
			helpTopicProvider.SetHelpTopic(refreshEndDateEdit, "");
			refreshEndDateEdit.Name = "refreshEndDateEdit";
			refreshEndDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			refreshEndDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("refreshEndDateEdit.Properties.Buttons"))))});
			refreshEndDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("refreshEndDateEdit.Properties.CalendarTimeProperties.Buttons"))))});
			refreshEndDateEdit.Properties.DisplayFormat.FormatString = "D";
			refreshEndDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			refreshEndDateEdit.Properties.EditFormat.FormatString = "D";
			refreshEndDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
			refreshEndDateEdit.Properties.Mask.EditMask = resources.GetString("refreshEndDateEdit.Properties.Mask.EditMask");
			refreshEndDateEdit.StyleController = layoutControl1;
			refreshEndDateEdit.EditValueChanged += new System.EventHandler(updateStartDateLabel);
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				refreshControl,
				lciDisableAuto,
				createSnapshotControl,
				recurrenceRangeControl,
				lciStartDate,
				lciTimezoneWarning,
				emptySpaceItem13});
			layoutControlGroup1.Name = "Root";
			layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
			layoutControlGroup1.Size = new System.Drawing.Size(647, 774);
			layoutControlGroup1.TextVisible = false;
			// 
			// refreshControl
			// 
			refreshControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lciScheduleTypeEdit,
				emptySpaceItem5,
				weeklyGroup,
				dailyGroup,
				advancedGroup,
				monthlyGroup});
			refreshControl.Location = new System.Drawing.Point(0, 138);
			refreshControl.Name = "refreshControl";
			refreshControl.Size = new System.Drawing.Size(637, 476);
			resources.ApplyResources(refreshControl, "refreshControl");
			// 
			// lciScheduleTypeEdit
			// 
			lciScheduleTypeEdit.Control = scheduleTypeEdit;
			lciScheduleTypeEdit.Location = new System.Drawing.Point(0, 0);
			lciScheduleTypeEdit.Name = "lciScheduleTypeEdit";
			lciScheduleTypeEdit.Size = new System.Drawing.Size(275, 24);
			resources.ApplyResources(lciScheduleTypeEdit, "lciScheduleTypeEdit");
			lciScheduleTypeEdit.TextSize = new System.Drawing.Size(154, 13);
			// 
			// emptySpaceItem5
			// 
			emptySpaceItem5.AllowHotTrack = false;
			emptySpaceItem5.Location = new System.Drawing.Point(275, 0);
			emptySpaceItem5.Name = "emptySpaceItem5";
			emptySpaceItem5.Size = new System.Drawing.Size(338, 24);
			emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			// 
			// weeklyGroup
			// 
			weeklyGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lciWeeklySpinEdit,
				lciWeeklyTimeEdit,
				lciEvery,
				lciSunday,
				lciMonday,
				lciTuesday,
				emptySpaceItem3,
				lciWednesday,
				lciThursday,
				lciFriday,
				emptySpaceItem1,
				lciSaturday,
				emptySpaceItem2});
			weeklyGroup.Location = new System.Drawing.Point(0, 24);
			weeklyGroup.Name = "weeklyGroup";
			weeklyGroup.Size = new System.Drawing.Size(613, 111);
			resources.ApplyResources(weeklyGroup, "weeklyGroup");
			weeklyGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lciWeeklySpinEdit
			// 
			lciWeeklySpinEdit.Control = weeklySpinEdit;
			lciWeeklySpinEdit.Location = new System.Drawing.Point(0, 0);
			lciWeeklySpinEdit.Name = "lciWeeklySpinEdit";
			lciWeeklySpinEdit.Size = new System.Drawing.Size(120, 24);
			resources.ApplyResources(lciWeeklySpinEdit, "lciWeeklySpinEdit");
			lciWeeklySpinEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciWeeklySpinEdit.TextSize = new System.Drawing.Size(59, 13);
			lciWeeklySpinEdit.TextToControlDistance = 5;
			// 
			// lciWeeklyTimeEdit
			// 
			lciWeeklyTimeEdit.Control = weeklyTimeEdit;
			lciWeeklyTimeEdit.Location = new System.Drawing.Point(120, 0);
			lciWeeklyTimeEdit.Name = "lciWeeklyTimeEdit";
			lciWeeklyTimeEdit.Size = new System.Drawing.Size(157, 24);
			resources.ApplyResources(lciWeeklyTimeEdit, "lciWeeklyTimeEdit");
			lciWeeklyTimeEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciWeeklyTimeEdit.TextSize = new System.Drawing.Size(51, 13);
			lciWeeklyTimeEdit.TextToControlDistance = 5;
			// 
			// lciEvery
			// 
			lciEvery.Control = toadLabel2;
			lciEvery.Location = new System.Drawing.Point(277, 0);
			lciEvery.Name = "lciEvery";
			lciEvery.Size = new System.Drawing.Size(45, 24);
			lciEvery.TextSize = new System.Drawing.Size(0, 0);
			lciEvery.TextVisible = false;
			// 
			// lciSunday
			// 
			lciSunday.Control = sundayEdit;
			lciSunday.Location = new System.Drawing.Point(322, 0);
			lciSunday.Name = "lciSunday";
			lciSunday.Size = new System.Drawing.Size(83, 23);
			lciSunday.TextSize = new System.Drawing.Size(0, 0);
			lciSunday.TextVisible = false;
			// 
			// lciMonday
			// 
			lciMonday.Control = mondayEdit;
			lciMonday.Location = new System.Drawing.Point(405, 0);
			lciMonday.Name = "lciMonday";
			lciMonday.Size = new System.Drawing.Size(71, 23);
			lciMonday.TextSize = new System.Drawing.Size(0, 0);
			lciMonday.TextVisible = false;
			// 
			// lciTuesday
			// 
			lciTuesday.Control = tuesdayEdit;
			lciTuesday.Location = new System.Drawing.Point(476, 0);
			lciTuesday.Name = "lciTuesday";
			lciTuesday.Size = new System.Drawing.Size(71, 23);
			lciTuesday.TextSize = new System.Drawing.Size(0, 0);
			lciTuesday.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			emptySpaceItem3.AllowHotTrack = false;
			emptySpaceItem3.Location = new System.Drawing.Point(547, 0);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.Size = new System.Drawing.Size(42, 69);
			emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciWednesday
			// 
			lciWednesday.Control = wednesdayEdit;
			lciWednesday.Location = new System.Drawing.Point(322, 23);
			lciWednesday.Name = "lciWednesday";
			lciWednesday.Size = new System.Drawing.Size(83, 23);
			lciWednesday.TextSize = new System.Drawing.Size(0, 0);
			lciWednesday.TextVisible = false;
			// 
			// lciThursday
			// 
			lciThursday.Control = thursdayEdit;
			lciThursday.Location = new System.Drawing.Point(405, 23);
			lciThursday.Name = "lciThursday";
			lciThursday.Size = new System.Drawing.Size(71, 23);
			lciThursday.TextSize = new System.Drawing.Size(0, 0);
			lciThursday.TextVisible = false;
			// 
			// lciFriday
			// 
			lciFriday.Control = fridayEdit;
			lciFriday.Location = new System.Drawing.Point(476, 23);
			lciFriday.Name = "lciFriday";
			lciFriday.Size = new System.Drawing.Size(71, 23);
			lciFriday.TextSize = new System.Drawing.Size(0, 0);
			lciFriday.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new System.Drawing.Point(0, 24);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(322, 45);
			emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciSaturday
			// 
			lciSaturday.Control = saturdayEdit;
			lciSaturday.Location = new System.Drawing.Point(322, 46);
			lciSaturday.Name = "lciSaturday";
			lciSaturday.Size = new System.Drawing.Size(83, 23);
			lciSaturday.TextSize = new System.Drawing.Size(0, 0);
			lciSaturday.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new System.Drawing.Point(405, 46);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(142, 23);
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// dailyGroup
			// 
			dailyGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				emptySpaceItem6,
				lciDailySpinEdit,
				lciDailyTimeEdit});
			dailyGroup.Location = new System.Drawing.Point(0, 135);
			dailyGroup.Name = "dailyGroup";
			dailyGroup.Size = new System.Drawing.Size(613, 66);
			resources.ApplyResources(dailyGroup, "dailyGroup");
			dailyGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// emptySpaceItem6
			// 
			emptySpaceItem6.AllowHotTrack = false;
			emptySpaceItem6.Location = new System.Drawing.Point(243, 0);
			emptySpaceItem6.Name = "emptySpaceItem6";
			emptySpaceItem6.Size = new System.Drawing.Size(346, 24);
			emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciDailySpinEdit
			// 
			lciDailySpinEdit.Control = dailySpinEdit;
			lciDailySpinEdit.Location = new System.Drawing.Point(0, 0);
			lciDailySpinEdit.Name = "lciDailySpinEdit";
			lciDailySpinEdit.Size = new System.Drawing.Size(92, 24);
			resources.ApplyResources(lciDailySpinEdit, "lciDailySpinEdit");
			lciDailySpinEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciDailySpinEdit.TextSize = new System.Drawing.Size(28, 13);
			lciDailySpinEdit.TextToControlDistance = 5;
			// 
			// lciDailyTimeEdit
			// 
			lciDailyTimeEdit.Control = dailyTimeEdit;
			lciDailyTimeEdit.Location = new System.Drawing.Point(92, 0);
			lciDailyTimeEdit.Name = "lciDailyTimeEdit";
			lciDailyTimeEdit.Size = new System.Drawing.Size(151, 24);
			resources.ApplyResources(lciDailyTimeEdit, "lciDailyTimeEdit");
			lciDailyTimeEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciDailyTimeEdit.TextSize = new System.Drawing.Size(46, 13);
			lciDailyTimeEdit.TextToControlDistance = 5;
			// 
			// advancedGroup
			// 
			advancedGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lciAdvancedSpinEdit,
				emptySpaceItem7,
				lciAdvancedUnitEdit,
				lciAdvanceTimeEdit});
			advancedGroup.Location = new System.Drawing.Point(0, 201);
			advancedGroup.Name = "advancedGroup";
			advancedGroup.Size = new System.Drawing.Size(613, 66);
			resources.ApplyResources(advancedGroup, "advancedGroup");
			advancedGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lciAdvancedSpinEdit
			// 
			lciAdvancedSpinEdit.Control = advancedSpinEdit;
			lciAdvancedSpinEdit.Location = new System.Drawing.Point(0, 0);
			lciAdvancedSpinEdit.Name = "lciAdvancedSpinEdit";
			lciAdvancedSpinEdit.Size = new System.Drawing.Size(131, 24);
			resources.ApplyResources(lciAdvancedSpinEdit, "lciAdvancedSpinEdit");
			lciAdvancedSpinEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciAdvancedSpinEdit.TextSize = new System.Drawing.Size(69, 13);
			lciAdvancedSpinEdit.TextToControlDistance = 5;
			// 
			// emptySpaceItem7
			// 
			emptySpaceItem7.AllowHotTrack = false;
			emptySpaceItem7.Location = new System.Drawing.Point(342, 0);
			emptySpaceItem7.Name = "emptySpaceItem7";
			emptySpaceItem7.Size = new System.Drawing.Size(247, 24);
			emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciAdvancedUnitEdit
			// 
			lciAdvancedUnitEdit.Control = advancedUnitEdit;
			lciAdvancedUnitEdit.Location = new System.Drawing.Point(131, 0);
			lciAdvancedUnitEdit.Name = "lciAdvancedUnitEdit";
			lciAdvancedUnitEdit.Size = new System.Drawing.Size(78, 24);
			lciAdvancedUnitEdit.TextSize = new System.Drawing.Size(0, 0);
			lciAdvancedUnitEdit.TextVisible = false;
			// 
			// lciAdvanceTimeEdit
			// 
			lciAdvanceTimeEdit.Control = advanceTimeEdit;
			lciAdvanceTimeEdit.Location = new System.Drawing.Point(209, 0);
			lciAdvanceTimeEdit.Name = "lciAdvanceTimeEdit";
			lciAdvanceTimeEdit.Size = new System.Drawing.Size(133, 24);
			resources.ApplyResources(lciAdvanceTimeEdit, "lciAdvanceTimeEdit");
			lciAdvanceTimeEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciAdvanceTimeEdit.TextSize = new System.Drawing.Size(12, 13);
			lciAdvanceTimeEdit.TextToControlDistance = 5;
			// 
			// monthlyGroup
			// 
			monthlyGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				emptySpaceItem8,
				lciMonths,
				lciMonthlyDaysSpin,
				lciMonthlyTimeEdit,
				emptySpaceItem9});
			monthlyGroup.Location = new System.Drawing.Point(0, 267);
			monthlyGroup.Name = "monthlyGroup";
			monthlyGroup.Size = new System.Drawing.Size(613, 167);
			resources.ApplyResources(monthlyGroup, "monthlyGroup");
			monthlyGroup.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// emptySpaceItem8
			// 
			emptySpaceItem8.AllowHotTrack = false;
			emptySpaceItem8.Location = new System.Drawing.Point(547, 0);
			emptySpaceItem8.Name = "emptySpaceItem8";
			emptySpaceItem8.Size = new System.Drawing.Size(42, 24);
			emptySpaceItem8.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
			emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciMonths
			// 
			lciMonths.Control = groupControl1;
			lciMonths.Location = new System.Drawing.Point(0, 0);
			lciMonths.MaxSize = new System.Drawing.Size(320, 125);
			lciMonths.MinSize = new System.Drawing.Size(320, 125);
			lciMonths.Name = "lciMonths";
			lciMonths.Size = new System.Drawing.Size(320, 125);
			lciMonths.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciMonths.TextSize = new System.Drawing.Size(0, 0);
			lciMonths.TextVisible = false;
			// 
			// lciMonthlyDaysSpin
			// 
			lciMonthlyDaysSpin.Control = monthlyDaysSpin;
			lciMonthlyDaysSpin.Location = new System.Drawing.Point(320, 0);
			lciMonthlyDaysSpin.Name = "lciMonthlyDaysSpin";
			lciMonthlyDaysSpin.Size = new System.Drawing.Size(90, 24);
			resources.ApplyResources(lciMonthlyDaysSpin, "lciMonthlyDaysSpin");
			lciMonthlyDaysSpin.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciMonthlyDaysSpin.TextSize = new System.Drawing.Size(31, 13);
			lciMonthlyDaysSpin.TextToControlDistance = 5;
			// 
			// lciMonthlyTimeEdit
			// 
			lciMonthlyTimeEdit.Control = monthlyTimeEdit;
			lciMonthlyTimeEdit.Location = new System.Drawing.Point(410, 0);
			lciMonthlyTimeEdit.Name = "lciMonthlyTimeEdit";
			lciMonthlyTimeEdit.Size = new System.Drawing.Size(137, 24);
			resources.ApplyResources(lciMonthlyTimeEdit, "lciMonthlyTimeEdit");
			lciMonthlyTimeEdit.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
			lciMonthlyTimeEdit.TextSize = new System.Drawing.Size(35, 13);
			lciMonthlyTimeEdit.TextToControlDistance = 5;
			// 
			// emptySpaceItem9
			// 
			emptySpaceItem9.AllowHotTrack = false;
			emptySpaceItem9.Location = new System.Drawing.Point(320, 24);
			emptySpaceItem9.Name = "emptySpaceItem9";
			emptySpaceItem9.Size = new System.Drawing.Size(269, 101);
			emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciDisableAuto
			// 
			lciDisableAuto.Control = disableAuto;
			lciDisableAuto.Location = new System.Drawing.Point(0, 0);
			lciDisableAuto.Name = "lciDisableAuto";
			lciDisableAuto.Size = new System.Drawing.Size(637, 23);
			lciDisableAuto.TextSize = new System.Drawing.Size(0, 0);
			lciDisableAuto.TextVisible = false;
			lciDisableAuto.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// createSnapshotControl
			// 
			createSnapshotControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lciCreateSnapshot,
				lciExecuteOneTime,
				lciTimeSnapshotCreateTime,
				lciDateSnapshotCreationDate,
				esiTopCreateInitial,
				emptySpaceItem12});
			createSnapshotControl.Location = new System.Drawing.Point(0, 23);
			createSnapshotControl.Name = "createSnapshotControl";
			createSnapshotControl.Size = new System.Drawing.Size(637, 115);
			resources.ApplyResources(createSnapshotControl, "createSnapshotControl");
			// 
			// lciCreateSnapshot
			// 
			lciCreateSnapshot.Control = radioCreateSnapshot;
			lciCreateSnapshot.Location = new System.Drawing.Point(0, 0);
			lciCreateSnapshot.MinSize = new System.Drawing.Size(54, 50);
			lciCreateSnapshot.Name = "lciCreateSnapshot";
			lciCreateSnapshot.Size = new System.Drawing.Size(108, 50);
			lciCreateSnapshot.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciCreateSnapshot.TextSize = new System.Drawing.Size(0, 0);
			lciCreateSnapshot.TextVisible = false;
			// 
			// lciExecuteOneTime
			// 
			lciExecuteOneTime.Control = ceExecuteOneTime;
			lciExecuteOneTime.Location = new System.Drawing.Point(0, 50);
			lciExecuteOneTime.Name = "lciExecuteOneTime";
			lciExecuteOneTime.Size = new System.Drawing.Size(108, 23);
			lciExecuteOneTime.TextSize = new System.Drawing.Size(0, 0);
			lciExecuteOneTime.TextVisible = false;
			lciExecuteOneTime.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lciTimeSnapshotCreateTime
			// 
			lciTimeSnapshotCreateTime.Control = timeSnapshotCreateTime;
			lciTimeSnapshotCreateTime.Location = new System.Drawing.Point(108, 26);
			lciTimeSnapshotCreateTime.Name = "lciTimeSnapshotCreateTime";
			lciTimeSnapshotCreateTime.Size = new System.Drawing.Size(216, 24);
			lciTimeSnapshotCreateTime.TextSize = new System.Drawing.Size(0, 0);
			lciTimeSnapshotCreateTime.TextVisible = false;
			// 
			// lciDateSnapshotCreationDate
			// 
			lciDateSnapshotCreationDate.Control = dateSnapshotCreationDate;
			lciDateSnapshotCreationDate.Location = new System.Drawing.Point(324, 26);
			lciDateSnapshotCreationDate.Name = "lciDateSnapshotCreationDate";
			lciDateSnapshotCreationDate.Size = new System.Drawing.Size(289, 24);
			lciDateSnapshotCreationDate.TextSize = new System.Drawing.Size(0, 0);
			lciDateSnapshotCreationDate.TextVisible = false;
			// 
			// esiTopCreateInitial
			// 
			esiTopCreateInitial.AllowHotTrack = false;
			esiTopCreateInitial.Location = new System.Drawing.Point(108, 0);
			esiTopCreateInitial.Name = "esiTopCreateInitial";
			esiTopCreateInitial.Size = new System.Drawing.Size(505, 26);
			esiTopCreateInitial.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem12
			// 
			emptySpaceItem12.AllowHotTrack = false;
			emptySpaceItem12.Location = new System.Drawing.Point(108, 50);
			emptySpaceItem12.Name = "emptySpaceItem12";
			emptySpaceItem12.Size = new System.Drawing.Size(505, 23);
			emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
			// 
			// recurrenceRangeControl
			// 
			recurrenceRangeControl.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lciStartDateAt,
				lciEndDateSelect,
				emptySpaceItem4,
				lciRefreshEndDateEdit});
			recurrenceRangeControl.Location = new System.Drawing.Point(0, 614);
			recurrenceRangeControl.Name = "recurrenceRangeControl";
			recurrenceRangeControl.Size = new System.Drawing.Size(637, 92);
			resources.ApplyResources(recurrenceRangeControl, "recurrenceRangeControl");
			// 
			// lciStartDateAt
			// 
			lciStartDateAt.Control = refreshStartDateEdit;
			lciStartDateAt.Location = new System.Drawing.Point(0, 0);
			lciStartDateAt.Name = "lciStartDateAt";
			lciStartDateAt.Size = new System.Drawing.Size(312, 50);
			resources.ApplyResources(lciStartDateAt, "lciStartDateAt");
			lciStartDateAt.TextSize = new System.Drawing.Size(154, 13);
			// 
			// lciEndDateSelect
			// 
			lciEndDateSelect.Control = endDateSelect;
			lciEndDateSelect.Location = new System.Drawing.Point(312, 0);
			lciEndDateSelect.Name = "lciEndDateSelect";
			lciEndDateSelect.Size = new System.Drawing.Size(93, 50);
			lciEndDateSelect.TextSize = new System.Drawing.Size(0, 0);
			lciEndDateSelect.TextVisible = false;
			// 
			// emptySpaceItem4
			// 
			emptySpaceItem4.AllowHotTrack = false;
			emptySpaceItem4.Location = new System.Drawing.Point(405, 0);
			emptySpaceItem4.Name = "emptySpaceItem4";
			emptySpaceItem4.Size = new System.Drawing.Size(208, 26);
			resources.ApplyResources(emptySpaceItem4, "emptySpaceItem4");
			emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciRefreshEndDateEdit
			// 
			lciRefreshEndDateEdit.Control = refreshEndDateEdit;
			lciRefreshEndDateEdit.Location = new System.Drawing.Point(405, 26);
			lciRefreshEndDateEdit.Name = "lciRefreshEndDateEdit";
			lciRefreshEndDateEdit.Size = new System.Drawing.Size(208, 24);
			lciRefreshEndDateEdit.TextSize = new System.Drawing.Size(0, 0);
			lciRefreshEndDateEdit.TextVisible = false;
			// 
			// lciStartDate
			// 
			lciStartDate.Control = startDateLabel;
			lciStartDate.Location = new System.Drawing.Point(0, 716);
			lciStartDate.MaxSize = new System.Drawing.Size(637, 24);
			lciStartDate.MinSize = new System.Drawing.Size(637, 24);
			lciStartDate.Name = "lciStartDate";
			lciStartDate.Size = new System.Drawing.Size(637, 24);
			lciStartDate.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciStartDate.TextSize = new System.Drawing.Size(0, 0);
			lciStartDate.TextVisible = false;
			// 
			// lciTimezoneWarning
			// 
			lciTimezoneWarning.Control = timezoneWarninglbl;
			lciTimezoneWarning.Location = new System.Drawing.Point(0, 740);
			lciTimezoneWarning.MaxSize = new System.Drawing.Size(0, 24);
			lciTimezoneWarning.MinSize = new System.Drawing.Size(24, 24);
			lciTimezoneWarning.Name = "lciTimezoneWarning";
			lciTimezoneWarning.Size = new System.Drawing.Size(637, 24);
			lciTimezoneWarning.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciTimezoneWarning.TextSize = new System.Drawing.Size(0, 0);
			lciTimezoneWarning.TextVisible = false;
			lciTimezoneWarning.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// emptySpaceItem13
			// 
			emptySpaceItem13.AllowHotTrack = false;
			emptySpaceItem13.Location = new System.Drawing.Point(0, 706);
			emptySpaceItem13.Name = "emptySpaceItem13";
			emptySpaceItem13.Size = new System.Drawing.Size(637, 10);
			emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
			// 
			// PublishingSnapshotSchedueler
			// 
			Appearance.BackColor = System.Drawing.Color.Transparent;
			Appearance.Options.UseBackColor = true;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			Controls.Add(layoutControl1);
			helpTopicProvider.SetHelpFile(this, "");
			helpTopicProvider.SetHelpTopic(this, "");
			Name = "PublishingSnapshotSchedueler";
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
			layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(refreshStartDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(refreshStartDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(monthlyTimeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(groupControl1)).EndInit();
			groupControl1.ResumeLayout(false);
			groupControl1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(recurranceGroup)).EndInit();
			recurranceGroup.ResumeLayout(false);
			recurranceGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(monthlyIterationEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(monthGroup)).EndInit();
			monthGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(aprilEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(decemberEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(mayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(octoberEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(septemberEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(marchEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(novemberEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(juneEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(febuaryEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(julyEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(augustEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(januaryEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(monthlyModeSelect.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(monthlyDaysSpin.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(advanceTimeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dailyTimeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(advancedUnitEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(advancedSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dailySpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dateSnapshotCreationDate.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dateSnapshotCreationDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(timeSnapshotCreateTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(ceExecuteOneTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(radioCreateSnapshot.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(disableAuto.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(scheduleTypeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(saturdayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(thursdayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(fridayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tuesdayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(weeklySpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(mondayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(weeklyTimeEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(wednesdayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(sundayEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(endDateSelect.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(refreshEndDateEdit.Properties.CalendarTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(refreshEndDateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(refreshControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciScheduleTypeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(weeklyGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciWeeklySpinEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciWeeklyTimeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciEvery)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciSunday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciMonday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciTuesday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciWednesday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciThursday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciFriday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciSaturday)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dailyGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciDailySpinEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciDailyTimeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(advancedGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciAdvancedSpinEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciAdvancedUnitEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciAdvanceTimeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(monthlyGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciMonths)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciMonthlyDaysSpin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciMonthlyTimeEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciDisableAuto)).EndInit();
			((System.ComponentModel.ISupportInitialize)(createSnapshotControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciCreateSnapshot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciExecuteOneTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciTimeSnapshotCreateTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciDateSnapshotCreationDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(esiTopCreateInitial)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(recurrenceRangeControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciStartDateAt)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciEndDateSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciRefreshEndDateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciStartDate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lciTimezoneWarning)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).EndInit();
			ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraEditors.ComboBoxEdit scheduleTypeEdit;
		private DevExpress.XtraEditors.SpinEdit dailySpinEdit;
		private DevExpress.XtraEditors.ComboBoxEdit advancedUnitEdit;
		private DevExpress.XtraEditors.SpinEdit advancedSpinEdit;
		private DevExpress.XtraEditors.SpinEdit monthlyDaysSpin;
		private DevExpress.XtraEditors.SpinEdit weeklySpinEdit;
		private DevExpress.XtraEditors.TimeEdit monthlyTimeEdit;
		private DevExpress.XtraEditors.TimeEdit weeklyTimeEdit;
		private Quest.Toad.Controls.ToadLabel toadLabel14;
		private DevExpress.XtraEditors.SpinEdit monthlyIterationEdit;
		private Quest.Toad.Controls.ToadLabel toadLabel13;
		private Quest.Toad.Controls.ToadLabel startDateLabel;
		private DevExpress.XtraEditors.DateEdit dateSnapshotCreationDate;
		private DevExpress.XtraEditors.TimeEdit timeSnapshotCreateTime;
		private DevExpress.XtraEditors.RadioGroup radioCreateSnapshot;
		private DevExpress.XtraEditors.DateEdit refreshStartDateEdit;
		private DevExpress.XtraEditors.TimeEdit advanceTimeEdit;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.RadioGroup monthlyModeSelect;
		private DevExpress.XtraEditors.CheckEdit decemberEdit;
		private DevExpress.XtraEditors.CheckEdit novemberEdit;
		private DevExpress.XtraEditors.CheckEdit octoberEdit;
		private DevExpress.XtraEditors.CheckEdit septemberEdit;
		private DevExpress.XtraEditors.CheckEdit januaryEdit;
		private DevExpress.XtraEditors.CheckEdit augustEdit;
		private Quest.Toad.Controls.ToadLabel toadLabel10;
		private DevExpress.XtraEditors.CheckEdit julyEdit;
		private DevExpress.XtraEditors.CheckEdit febuaryEdit;
		private DevExpress.XtraEditors.CheckEdit juneEdit;
		private DevExpress.XtraEditors.CheckEdit marchEdit;
		private DevExpress.XtraEditors.CheckEdit mayEdit;
		private DevExpress.XtraEditors.CheckEdit aprilEdit;
		private DevExpress.XtraEditors.CheckEdit saturdayEdit;
		private DevExpress.XtraEditors.CheckEdit fridayEdit;
		private DevExpress.XtraEditors.CheckEdit thursdayEdit;
		private DevExpress.XtraEditors.CheckEdit wednesdayEdit;
		private DevExpress.XtraEditors.CheckEdit tuesdayEdit;
		private DevExpress.XtraEditors.CheckEdit mondayEdit;
		private DevExpress.XtraEditors.CheckEdit sundayEdit;
		private Quest.Toad.Controls.ToadLabel toadLabel2;
		private DevExpress.XtraEditors.TimeEdit dailyTimeEdit;
		private DevExpress.XtraEditors.CheckEdit ceExecuteOneTime;
		private DevExpress.XtraEditors.CheckEdit disableAuto;
		private Quest.Toad.Controls.ToadLabel timezoneWarninglbl;
		private DevExpress.XtraEditors.GroupControl monthGroup;
		private DevExpress.XtraEditors.GroupControl recurranceGroup;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.LayoutControlItem lciWeeklySpinEdit;
		private DevExpress.XtraLayout.LayoutControlItem lciWeeklyTimeEdit;
		private DevExpress.XtraLayout.LayoutControlItem lciEvery;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.LayoutControlItem lciSaturday;
		private DevExpress.XtraLayout.LayoutControlItem lciFriday;
		private DevExpress.XtraLayout.LayoutControlItem lciThursday;
		private DevExpress.XtraLayout.LayoutControlItem lciWednesday;
		private DevExpress.XtraLayout.LayoutControlItem lciTuesday;
		private DevExpress.XtraLayout.LayoutControlItem lciMonday;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem lciSunday;
		private DevExpress.XtraLayout.LayoutControlGroup refreshControl;
		private DevExpress.XtraLayout.LayoutControlItem lciScheduleTypeEdit;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
		private DevExpress.XtraLayout.LayoutControlGroup weeklyGroup;
		private DevExpress.XtraLayout.LayoutControlGroup dailyGroup;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
		private DevExpress.XtraLayout.LayoutControlItem lciDailySpinEdit;
		private DevExpress.XtraLayout.LayoutControlItem lciDailyTimeEdit;
		private DevExpress.XtraLayout.LayoutControlGroup advancedGroup;
		private DevExpress.XtraLayout.LayoutControlItem lciAdvancedSpinEdit;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
		private DevExpress.XtraLayout.LayoutControlItem lciAdvancedUnitEdit;
		private DevExpress.XtraLayout.LayoutControlItem lciAdvanceTimeEdit;
		private DevExpress.XtraLayout.LayoutControlGroup monthlyGroup;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
		private DevExpress.XtraLayout.LayoutControlItem lciMonths;
		private DevExpress.XtraLayout.LayoutControlItem lciMonthlyDaysSpin;
		private DevExpress.XtraLayout.LayoutControlItem lciMonthlyTimeEdit;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
		private DevExpress.XtraLayout.LayoutControlItem lciDisableAuto;
		private DevExpress.XtraLayout.LayoutControlGroup createSnapshotControl;
		private DevExpress.XtraLayout.LayoutControlItem lciCreateSnapshot;
		private DevExpress.XtraLayout.LayoutControlItem lciExecuteOneTime;
		private DevExpress.XtraLayout.LayoutControlItem lciTimeSnapshotCreateTime;
		private DevExpress.XtraLayout.LayoutControlItem lciDateSnapshotCreationDate;
		private DevExpress.XtraLayout.LayoutControlGroup recurrenceRangeControl;
		private DevExpress.XtraLayout.LayoutControlItem lciStartDateAt;
		private DevExpress.XtraLayout.LayoutControlItem lciStartDate;
		private DevExpress.XtraLayout.LayoutControlItem lciTimezoneWarning;
		private DevExpress.XtraLayout.EmptySpaceItem esiTopCreateInitial;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
		private DevExpress.XtraEditors.RadioGroup endDateSelect;
		private DevExpress.XtraEditors.DateEdit refreshEndDateEdit;
		private DevExpress.XtraLayout.LayoutControlItem lciEndDateSelect;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraLayout.LayoutControlItem lciRefreshEndDateEdit;
	}
}
