namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
  partial class SpecifyRecurrenceControl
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

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpecifyRecurrenceControl));
      this.groupControlDaysOfWeek = new DevExpress.XtraEditors.GroupControl();
      this.checkEditMonday = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditSunday = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditSaturday = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditTuesday = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditFriday = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditWednesday = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditThursday = new DevExpress.XtraEditors.CheckEdit();
      this.groupControlDaysOfMonth = new DevExpress.XtraEditors.GroupControl();
      this.checkEdit15 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEditLastDay = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit31 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit2 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit30 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit3 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit29 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit4 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit28 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit5 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit27 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit6 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit26 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit7 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit25 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit8 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit24 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit9 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit23 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit10 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit22 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit11 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit21 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit12 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit20 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit13 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit19 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit14 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit18 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit16 = new DevExpress.XtraEditors.CheckEdit();
      this.checkEdit17 = new DevExpress.XtraEditors.CheckEdit();
      this.radioGroupDays = new DevExpress.XtraEditors.RadioGroup();
      this.ceEventOnFollowing = new DevExpress.XtraEditors.CheckEdit();
      this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
      this.cbeTriggerEventEvery = new DevExpress.XtraEditors.ComboBoxEdit();
      this.seTriggerEventEvery = new DevExpress.XtraEditors.SpinEdit();
      this.ceTriggerEventEvery = new DevExpress.XtraEditors.CheckEdit();
      this.label2 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.groupControlDaysOfWeek)).BeginInit();
      this.groupControlDaysOfWeek.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditMonday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditSunday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditSaturday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditTuesday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditFriday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditWednesday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditThursday.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControlDaysOfMonth)).BeginInit();
      this.groupControlDaysOfMonth.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit15.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditLastDay.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit31.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit30.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit29.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit28.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit27.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit26.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit7.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit25.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit8.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit24.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit9.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit23.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit10.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit22.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit11.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit21.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit12.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit20.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit13.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit19.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit14.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit18.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit16.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit17.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroupDays.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceEventOnFollowing.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbeTriggerEventEvery.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.seTriggerEventEvery.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceTriggerEventEvery.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // groupControlDaysOfWeek
      // 
      this.groupControlDaysOfWeek.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditMonday);
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditSunday);
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditSaturday);
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditTuesday);
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditFriday);
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditWednesday);
      this.groupControlDaysOfWeek.Controls.Add(this.checkEditThursday);
      this.groupControlDaysOfWeek.Enabled = false;
      this.helpTopicProvider.SetHelpFile(this.groupControlDaysOfWeek, "");
      this.helpTopicProvider.SetHelpTopic(this.groupControlDaysOfWeek, "");
      this.groupControlDaysOfWeek.Location = new System.Drawing.Point(27, 175);
      this.groupControlDaysOfWeek.Name = "groupControlDaysOfWeek";
      this.groupControlDaysOfWeek.Size = new System.Drawing.Size(495, 73);
      this.groupControlDaysOfWeek.TabIndex = 57;
      this.groupControlDaysOfWeek.Text = "Days of week";
      // 
      // checkEditMonday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditMonday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditMonday, "");
      this.checkEditMonday.Location = new System.Drawing.Point(89, 26);
      this.checkEditMonday.Name = "checkEditMonday";
      this.checkEditMonday.Properties.Caption = "Monday";
      this.checkEditMonday.Size = new System.Drawing.Size(75, 19);
      this.checkEditMonday.TabIndex = 6;
      // 
      // checkEditSunday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditSunday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditSunday, "");
      this.checkEditSunday.Location = new System.Drawing.Point(13, 25);
      this.checkEditSunday.Name = "checkEditSunday";
      this.checkEditSunday.Properties.Caption = "Sunday";
      this.checkEditSunday.Size = new System.Drawing.Size(75, 19);
      this.checkEditSunday.TabIndex = 5;
      // 
      // checkEditSaturday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditSaturday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditSaturday, "");
      this.checkEditSaturday.Location = new System.Drawing.Point(164, 51);
      this.checkEditSaturday.Name = "checkEditSaturday";
      this.checkEditSaturday.Properties.Caption = "Saturday";
      this.checkEditSaturday.Size = new System.Drawing.Size(75, 19);
      this.checkEditSaturday.TabIndex = 11;
      // 
      // checkEditTuesday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditTuesday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditTuesday, "");
      this.checkEditTuesday.Location = new System.Drawing.Point(164, 27);
      this.checkEditTuesday.Name = "checkEditTuesday";
      this.checkEditTuesday.Properties.Caption = "Tuesday";
      this.checkEditTuesday.Size = new System.Drawing.Size(75, 19);
      this.checkEditTuesday.TabIndex = 7;
      // 
      // checkEditFriday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditFriday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditFriday, "");
      this.checkEditFriday.Location = new System.Drawing.Point(89, 50);
      this.checkEditFriday.Name = "checkEditFriday";
      this.checkEditFriday.Properties.Caption = "Friday";
      this.checkEditFriday.Size = new System.Drawing.Size(75, 19);
      this.checkEditFriday.TabIndex = 10;
      // 
      // checkEditWednesday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditWednesday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditWednesday, "");
      this.checkEditWednesday.Location = new System.Drawing.Point(242, 29);
      this.checkEditWednesday.Name = "checkEditWednesday";
      this.checkEditWednesday.Properties.Caption = "Wednesday";
      this.checkEditWednesday.Size = new System.Drawing.Size(100, 19);
      this.checkEditWednesday.TabIndex = 8;
      // 
      // checkEditThursday
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditThursday, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditThursday, "");
      this.checkEditThursday.Location = new System.Drawing.Point(13, 50);
      this.checkEditThursday.Name = "checkEditThursday";
      this.checkEditThursday.Properties.Caption = "Thursday";
      this.checkEditThursday.Size = new System.Drawing.Size(75, 19);
      this.checkEditThursday.TabIndex = 9;
      // 
      // groupControlDaysOfMonth
      // 
      this.groupControlDaysOfMonth.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit15);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEditLastDay);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit1);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit31);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit2);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit30);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit3);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit29);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit4);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit28);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit5);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit27);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit6);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit26);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit7);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit25);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit8);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit24);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit9);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit23);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit10);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit22);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit11);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit21);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit12);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit20);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit13);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit19);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit14);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit18);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit16);
      this.groupControlDaysOfMonth.Controls.Add(this.checkEdit17);
      this.groupControlDaysOfMonth.Enabled = false;
      this.helpTopicProvider.SetHelpFile(this.groupControlDaysOfMonth, "");
      this.helpTopicProvider.SetHelpTopic(this.groupControlDaysOfMonth, "");
      this.groupControlDaysOfMonth.Location = new System.Drawing.Point(27, 254);
      this.groupControlDaysOfMonth.Name = "groupControlDaysOfMonth";
      this.groupControlDaysOfMonth.Size = new System.Drawing.Size(495, 128);
      this.groupControlDaysOfMonth.TabIndex = 56;
      this.groupControlDaysOfMonth.Text = "Days of month";
      // 
      // checkEdit15
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit15, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit15, "");
      this.checkEdit15.Location = new System.Drawing.Point(177, 49);
      this.checkEdit15.Name = "checkEdit15";
      this.checkEdit15.Properties.Caption = "15";
      this.checkEdit15.Size = new System.Drawing.Size(39, 19);
      this.checkEdit15.TabIndex = 26;
      // 
      // checkEditLastDay
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEditLastDay, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEditLastDay, "");
      this.checkEditLastDay.Location = new System.Drawing.Point(52, 104);
      this.checkEditLastDay.Name = "checkEditLastDay";
      this.checkEditLastDay.Properties.Caption = "Last day of the month";
      this.checkEditLastDay.Size = new System.Drawing.Size(135, 19);
      this.checkEditLastDay.TabIndex = 43;
      // 
      // checkEdit1
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit1, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit1, "");
      this.checkEdit1.Location = new System.Drawing.Point(12, 24);
      this.checkEdit1.Name = "checkEdit1";
      this.checkEdit1.Properties.Caption = "1";
      this.checkEdit1.Size = new System.Drawing.Size(27, 19);
      this.checkEdit1.TabIndex = 12;
      // 
      // checkEdit31
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit31, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit31, "");
      this.checkEdit31.Location = new System.Drawing.Point(13, 104);
      this.checkEdit31.Name = "checkEdit31";
      this.checkEdit31.Properties.Caption = "31";
      this.checkEdit31.Size = new System.Drawing.Size(39, 19);
      this.checkEdit31.TabIndex = 42;
      // 
      // checkEdit2
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit2, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit2, "");
      this.checkEdit2.Location = new System.Drawing.Point(52, 24);
      this.checkEdit2.Name = "checkEdit2";
      this.checkEdit2.Properties.Caption = "2";
      this.checkEdit2.Size = new System.Drawing.Size(28, 19);
      this.checkEdit2.TabIndex = 13;
      // 
      // checkEdit30
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit30, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit30, "");
      this.checkEdit30.Location = new System.Drawing.Point(368, 77);
      this.checkEdit30.Name = "checkEdit30";
      this.checkEdit30.Properties.Caption = "30";
      this.checkEdit30.Size = new System.Drawing.Size(39, 19);
      this.checkEdit30.TabIndex = 41;
      // 
      // checkEdit3
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit3, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit3, "");
      this.checkEdit3.Location = new System.Drawing.Point(92, 24);
      this.checkEdit3.Name = "checkEdit3";
      this.checkEdit3.Properties.Caption = "3";
      this.checkEdit3.Size = new System.Drawing.Size(39, 19);
      this.checkEdit3.TabIndex = 14;
      // 
      // checkEdit29
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit29, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit29, "");
      this.checkEdit29.Location = new System.Drawing.Point(328, 77);
      this.checkEdit29.Name = "checkEdit29";
      this.checkEdit29.Properties.Caption = "29";
      this.checkEdit29.Size = new System.Drawing.Size(39, 19);
      this.checkEdit29.TabIndex = 40;
      // 
      // checkEdit4
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit4, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit4, "");
      this.checkEdit4.Location = new System.Drawing.Point(137, 24);
      this.checkEdit4.Name = "checkEdit4";
      this.checkEdit4.Properties.Caption = "4";
      this.checkEdit4.Size = new System.Drawing.Size(32, 19);
      this.checkEdit4.TabIndex = 15;
      // 
      // checkEdit28
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit28, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit28, "");
      this.checkEdit28.Location = new System.Drawing.Point(290, 77);
      this.checkEdit28.Name = "checkEdit28";
      this.checkEdit28.Properties.Caption = "28";
      this.checkEdit28.Size = new System.Drawing.Size(39, 19);
      this.checkEdit28.TabIndex = 39;
      // 
      // checkEdit5
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit5, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit5, "");
      this.checkEdit5.Location = new System.Drawing.Point(177, 24);
      this.checkEdit5.Name = "checkEdit5";
      this.checkEdit5.Properties.Caption = "5";
      this.checkEdit5.Size = new System.Drawing.Size(39, 19);
      this.checkEdit5.TabIndex = 16;
      // 
      // checkEdit27
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit27, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit27, "");
      this.checkEdit27.Location = new System.Drawing.Point(255, 77);
      this.checkEdit27.Name = "checkEdit27";
      this.checkEdit27.Properties.Caption = "27";
      this.checkEdit27.Size = new System.Drawing.Size(39, 19);
      this.checkEdit27.TabIndex = 38;
      // 
      // checkEdit6
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit6, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit6, "");
      this.checkEdit6.Location = new System.Drawing.Point(213, 24);
      this.checkEdit6.Name = "checkEdit6";
      this.checkEdit6.Properties.Caption = "6";
      this.checkEdit6.Size = new System.Drawing.Size(36, 19);
      this.checkEdit6.TabIndex = 17;
      // 
      // checkEdit26
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit26, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit26, "");
      this.checkEdit26.Location = new System.Drawing.Point(213, 77);
      this.checkEdit26.Name = "checkEdit26";
      this.checkEdit26.Properties.Caption = "26";
      this.checkEdit26.Size = new System.Drawing.Size(39, 19);
      this.checkEdit26.TabIndex = 37;
      // 
      // checkEdit7
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit7, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit7, "");
      this.checkEdit7.Location = new System.Drawing.Point(255, 24);
      this.checkEdit7.Name = "checkEdit7";
      this.checkEdit7.Properties.Caption = "7";
      this.checkEdit7.Size = new System.Drawing.Size(29, 19);
      this.checkEdit7.TabIndex = 18;
      // 
      // checkEdit25
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit25, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit25, "");
      this.checkEdit25.Location = new System.Drawing.Point(177, 77);
      this.checkEdit25.Name = "checkEdit25";
      this.checkEdit25.Properties.Caption = "25";
      this.checkEdit25.Size = new System.Drawing.Size(39, 19);
      this.checkEdit25.TabIndex = 36;
      // 
      // checkEdit8
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit8, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit8, "");
      this.checkEdit8.Location = new System.Drawing.Point(290, 24);
      this.checkEdit8.Name = "checkEdit8";
      this.checkEdit8.Properties.Caption = "8";
      this.checkEdit8.Size = new System.Drawing.Size(32, 19);
      this.checkEdit8.TabIndex = 19;
      // 
      // checkEdit24
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit24, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit24, "");
      this.checkEdit24.Location = new System.Drawing.Point(137, 77);
      this.checkEdit24.Name = "checkEdit24";
      this.checkEdit24.Properties.Caption = "24";
      this.checkEdit24.Size = new System.Drawing.Size(39, 19);
      this.checkEdit24.TabIndex = 35;
      // 
      // checkEdit9
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit9, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit9, "");
      this.checkEdit9.Location = new System.Drawing.Point(328, 24);
      this.checkEdit9.Name = "checkEdit9";
      this.checkEdit9.Properties.Caption = "9";
      this.checkEdit9.Size = new System.Drawing.Size(29, 19);
      this.checkEdit9.TabIndex = 20;
      // 
      // checkEdit23
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit23, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit23, "");
      this.checkEdit23.Location = new System.Drawing.Point(92, 77);
      this.checkEdit23.Name = "checkEdit23";
      this.checkEdit23.Properties.Caption = "23";
      this.checkEdit23.Size = new System.Drawing.Size(39, 19);
      this.checkEdit23.TabIndex = 34;
      // 
      // checkEdit10
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit10, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit10, "");
      this.checkEdit10.Location = new System.Drawing.Point(368, 24);
      this.checkEdit10.Name = "checkEdit10";
      this.checkEdit10.Properties.Caption = "10";
      this.checkEdit10.Size = new System.Drawing.Size(39, 19);
      this.checkEdit10.TabIndex = 21;
      // 
      // checkEdit22
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit22, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit22, "");
      this.checkEdit22.Location = new System.Drawing.Point(52, 77);
      this.checkEdit22.Name = "checkEdit22";
      this.checkEdit22.Properties.Caption = "22";
      this.checkEdit22.Size = new System.Drawing.Size(45, 19);
      this.checkEdit22.TabIndex = 33;
      // 
      // checkEdit11
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit11, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit11, "");
      this.checkEdit11.Location = new System.Drawing.Point(12, 49);
      this.checkEdit11.Name = "checkEdit11";
      this.checkEdit11.Properties.Caption = "11";
      this.checkEdit11.Size = new System.Drawing.Size(39, 19);
      this.checkEdit11.TabIndex = 22;
      // 
      // checkEdit21
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit21, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit21, "");
      this.checkEdit21.Location = new System.Drawing.Point(13, 77);
      this.checkEdit21.Name = "checkEdit21";
      this.checkEdit21.Properties.Caption = "21";
      this.checkEdit21.Size = new System.Drawing.Size(39, 19);
      this.checkEdit21.TabIndex = 32;
      // 
      // checkEdit12
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit12, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit12, "");
      this.checkEdit12.Location = new System.Drawing.Point(52, 49);
      this.checkEdit12.Name = "checkEdit12";
      this.checkEdit12.Properties.Caption = "12";
      this.checkEdit12.Size = new System.Drawing.Size(39, 19);
      this.checkEdit12.TabIndex = 23;
      // 
      // checkEdit20
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit20, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit20, "");
      this.checkEdit20.Location = new System.Drawing.Point(368, 49);
      this.checkEdit20.Name = "checkEdit20";
      this.checkEdit20.Properties.Caption = "20";
      this.checkEdit20.Size = new System.Drawing.Size(39, 19);
      this.checkEdit20.TabIndex = 31;
      // 
      // checkEdit13
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit13, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit13, "");
      this.checkEdit13.Location = new System.Drawing.Point(92, 49);
      this.checkEdit13.Name = "checkEdit13";
      this.checkEdit13.Properties.Caption = "13";
      this.checkEdit13.Size = new System.Drawing.Size(39, 19);
      this.checkEdit13.TabIndex = 24;
      // 
      // checkEdit19
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit19, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit19, "");
      this.checkEdit19.Location = new System.Drawing.Point(328, 49);
      this.checkEdit19.Name = "checkEdit19";
      this.checkEdit19.Properties.Caption = "19";
      this.checkEdit19.Size = new System.Drawing.Size(39, 19);
      this.checkEdit19.TabIndex = 30;
      // 
      // checkEdit14
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit14, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit14, "");
      this.checkEdit14.Location = new System.Drawing.Point(137, 49);
      this.checkEdit14.Name = "checkEdit14";
      this.checkEdit14.Properties.Caption = "14";
      this.checkEdit14.Size = new System.Drawing.Size(39, 19);
      this.checkEdit14.TabIndex = 25;
      // 
      // checkEdit18
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit18, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit18, "");
      this.checkEdit18.Location = new System.Drawing.Point(290, 49);
      this.checkEdit18.Name = "checkEdit18";
      this.checkEdit18.Properties.Caption = "18";
      this.checkEdit18.Size = new System.Drawing.Size(39, 19);
      this.checkEdit18.TabIndex = 29;
      // 
      // checkEdit16
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit16, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit16, "");
      this.checkEdit16.Location = new System.Drawing.Point(213, 49);
      this.checkEdit16.Name = "checkEdit16";
      this.checkEdit16.Properties.Caption = "16";
      this.checkEdit16.Size = new System.Drawing.Size(39, 19);
      this.checkEdit16.TabIndex = 27;
      // 
      // checkEdit17
      // 
      this.helpTopicProvider.SetHelpFile(this.checkEdit17, "");
      this.helpTopicProvider.SetHelpTopic(this.checkEdit17, "");
      this.checkEdit17.Location = new System.Drawing.Point(255, 49);
      this.checkEdit17.Name = "checkEdit17";
      this.checkEdit17.Properties.Caption = "17";
      this.checkEdit17.Size = new System.Drawing.Size(39, 19);
      this.checkEdit17.TabIndex = 28;
      // 
      // radioGroupDays
      // 
      this.radioGroupDays.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.radioGroupDays.Enabled = false;
      this.helpTopicProvider.SetHelpFile(this.radioGroupDays, "");
      this.helpTopicProvider.SetHelpTopic(this.radioGroupDays, "");
      this.radioGroupDays.Location = new System.Drawing.Point(223, 136);
      this.radioGroupDays.Name = "radioGroupDays";
      this.radioGroupDays.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Days of the week"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Days of month")});
      this.radioGroupDays.Size = new System.Drawing.Size(299, 33);
      this.radioGroupDays.TabIndex = 55;
      this.radioGroupDays.SelectedIndexChanged += new System.EventHandler(this.radioGroupDays_SelectedIndexChanged);
      // 
      // ceEventOnFollowing
      // 
      this.helpTopicProvider.SetHelpFile(this.ceEventOnFollowing, "");
      this.helpTopicProvider.SetHelpTopic(this.ceEventOnFollowing, "");
      this.ceEventOnFollowing.Location = new System.Drawing.Point(20, 147);
      this.ceEventOnFollowing.Name = "ceEventOnFollowing";
      this.ceEventOnFollowing.Properties.Caption = "Trigger the event on the following:";
      this.ceEventOnFollowing.Size = new System.Drawing.Size(223, 19);
      this.ceEventOnFollowing.TabIndex = 54;
      this.ceEventOnFollowing.CheckedChanged += new System.EventHandler(this.ceEventOnFollowing_CheckedChanged);
      // 
      // labelControl9
      // 
      this.helpTopicProvider.SetHelpFile(this.labelControl9, "");
      this.helpTopicProvider.SetHelpTopic(this.labelControl9, "");
      this.labelControl9.Location = new System.Drawing.Point(22, 117);
      this.labelControl9.Name = "labelControl9";
      this.labelControl9.Size = new System.Drawing.Size(360, 13);
      this.labelControl9.TabIndex = 53;
      this.labelControl9.Text = "You can optionally limit this schedule to specific days of the week or month.";
      // 
      // cbeTriggerEventEvery
      // 
      this.cbeTriggerEventEvery.EditValue = "hours";
      this.cbeTriggerEventEvery.Enabled = false;
      this.helpTopicProvider.SetHelpFile(this.cbeTriggerEventEvery, "");
      this.helpTopicProvider.SetHelpTopic(this.cbeTriggerEventEvery, "");
      this.cbeTriggerEventEvery.Location = new System.Drawing.Point(284, 79);
      this.cbeTriggerEventEvery.Name = "cbeTriggerEventEvery";
      this.cbeTriggerEventEvery.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbeTriggerEventEvery.Properties.Items.AddRange(new object[] {
            "hours",
            "minutes",
            "seconds"});
      this.cbeTriggerEventEvery.Size = new System.Drawing.Size(100, 20);
      this.cbeTriggerEventEvery.TabIndex = 52;
      // 
      // seTriggerEventEvery
      // 
      this.seTriggerEventEvery.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.seTriggerEventEvery.Enabled = false;
      this.helpTopicProvider.SetHelpFile(this.seTriggerEventEvery, "");
      this.helpTopicProvider.SetHelpTopic(this.seTriggerEventEvery, "");
      this.seTriggerEventEvery.Location = new System.Drawing.Point(178, 79);
      this.seTriggerEventEvery.Name = "seTriggerEventEvery";
      this.seTriggerEventEvery.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.seTriggerEventEvery.Size = new System.Drawing.Size(100, 20);
      this.seTriggerEventEvery.TabIndex = 51;
      // 
      // ceTriggerEventEvery
      // 
      this.helpTopicProvider.SetHelpFile(this.ceTriggerEventEvery, "");
      this.helpTopicProvider.SetHelpTopic(this.ceTriggerEventEvery, "");
      this.ceTriggerEventEvery.Location = new System.Drawing.Point(22, 79);
      this.ceTriggerEventEvery.Name = "ceTriggerEventEvery";
      this.ceTriggerEventEvery.Properties.Caption = "Trigger the event every";
      this.ceTriggerEventEvery.Size = new System.Drawing.Size(412, 19);
      this.ceTriggerEventEvery.TabIndex = 50;
      this.ceTriggerEventEvery.CheckedChanged += new System.EventHandler(this.ceTriggerEventEvery_CheckedChanged);
      // 
      // label2
      // 
      this.helpTopicProvider.SetHelpFile(this.label2, "");
      this.helpTopicProvider.SetHelpTopic(this.label2, "");
      this.label2.Location = new System.Drawing.Point(19, 17);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(523, 42);
      this.label2.TabIndex = 49;
      this.label2.Text = resources.GetString("label2.Text");
      // 
      // SpecifyRecurrenceControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupControlDaysOfWeek);
      this.Controls.Add(this.groupControlDaysOfMonth);
      this.Controls.Add(this.radioGroupDays);
      this.Controls.Add(this.ceEventOnFollowing);
      this.Controls.Add(this.labelControl9);
      this.Controls.Add(this.cbeTriggerEventEvery);
      this.Controls.Add(this.seTriggerEventEvery);
      this.Controls.Add(this.ceTriggerEventEvery);
      this.Controls.Add(this.label2);
      this.helpTopicProvider.SetHelpFile(this, "");
      this.helpTopicProvider.SetHelpTopic(this, "");
      this.Name = "SpecifyRecurrenceControl";
      this.Size = new System.Drawing.Size(551, 414);
      ((System.ComponentModel.ISupportInitialize)(this.groupControlDaysOfWeek)).EndInit();
      this.groupControlDaysOfWeek.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.checkEditMonday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditSunday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditSaturday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditTuesday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditFriday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditWednesday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditThursday.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControlDaysOfMonth)).EndInit();
      this.groupControlDaysOfMonth.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit15.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEditLastDay.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit31.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit2.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit30.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit3.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit29.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit4.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit28.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit5.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit27.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit6.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit26.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit7.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit25.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit8.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit24.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit9.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit23.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit10.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit22.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit11.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit21.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit12.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit20.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit13.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit19.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit14.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit18.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit16.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.checkEdit17.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.radioGroupDays.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceEventOnFollowing.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbeTriggerEventEvery.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.seTriggerEventEvery.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ceTriggerEventEvery.Properties)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private DevExpress.XtraEditors.GroupControl groupControlDaysOfWeek;
    private DevExpress.XtraEditors.CheckEdit checkEditMonday;
    private DevExpress.XtraEditors.CheckEdit checkEditSunday;
    private DevExpress.XtraEditors.CheckEdit checkEditSaturday;
    private DevExpress.XtraEditors.CheckEdit checkEditTuesday;
    private DevExpress.XtraEditors.CheckEdit checkEditFriday;
    private DevExpress.XtraEditors.CheckEdit checkEditWednesday;
    private DevExpress.XtraEditors.CheckEdit checkEditThursday;
    private DevExpress.XtraEditors.GroupControl groupControlDaysOfMonth;
    private DevExpress.XtraEditors.CheckEdit checkEdit15;
    private DevExpress.XtraEditors.CheckEdit checkEditLastDay;
    private DevExpress.XtraEditors.CheckEdit checkEdit1;
    private DevExpress.XtraEditors.CheckEdit checkEdit31;
    private DevExpress.XtraEditors.CheckEdit checkEdit2;
    private DevExpress.XtraEditors.CheckEdit checkEdit30;
    private DevExpress.XtraEditors.CheckEdit checkEdit3;
    private DevExpress.XtraEditors.CheckEdit checkEdit29;
    private DevExpress.XtraEditors.CheckEdit checkEdit4;
    private DevExpress.XtraEditors.CheckEdit checkEdit28;
    private DevExpress.XtraEditors.CheckEdit checkEdit5;
    private DevExpress.XtraEditors.CheckEdit checkEdit27;
    private DevExpress.XtraEditors.CheckEdit checkEdit6;
    private DevExpress.XtraEditors.CheckEdit checkEdit26;
    private DevExpress.XtraEditors.CheckEdit checkEdit7;
    private DevExpress.XtraEditors.CheckEdit checkEdit25;
    private DevExpress.XtraEditors.CheckEdit checkEdit8;
    private DevExpress.XtraEditors.CheckEdit checkEdit24;
    private DevExpress.XtraEditors.CheckEdit checkEdit9;
    private DevExpress.XtraEditors.CheckEdit checkEdit23;
    private DevExpress.XtraEditors.CheckEdit checkEdit10;
    private DevExpress.XtraEditors.CheckEdit checkEdit22;
    private DevExpress.XtraEditors.CheckEdit checkEdit11;
    private DevExpress.XtraEditors.CheckEdit checkEdit21;
    private DevExpress.XtraEditors.CheckEdit checkEdit12;
    private DevExpress.XtraEditors.CheckEdit checkEdit20;
    private DevExpress.XtraEditors.CheckEdit checkEdit13;
    private DevExpress.XtraEditors.CheckEdit checkEdit19;
    private DevExpress.XtraEditors.CheckEdit checkEdit14;
    private DevExpress.XtraEditors.CheckEdit checkEdit18;
    private DevExpress.XtraEditors.CheckEdit checkEdit16;
    private DevExpress.XtraEditors.CheckEdit checkEdit17;
    private DevExpress.XtraEditors.RadioGroup radioGroupDays;
    private DevExpress.XtraEditors.CheckEdit ceEventOnFollowing;
    private DevExpress.XtraEditors.LabelControl labelControl9;
    private DevExpress.XtraEditors.ComboBoxEdit cbeTriggerEventEvery;
    private DevExpress.XtraEditors.SpinEdit seTriggerEventEvery;
    private DevExpress.XtraEditors.CheckEdit ceTriggerEventEvery;
    private System.Windows.Forms.Label label2;
  }
}
