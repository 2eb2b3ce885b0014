namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    partial class ScheduleCreateStep3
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleCreateStep3));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.plSelectDays = new DevExpress.XtraTab.XtraTabControl();
            this.pageStartDate = new DevExpress.XtraTab.XtraTabPage();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.label1 = new System.Windows.Forms.Label();
            this.deStart = new DevExpress.XtraEditors.DateEdit();
            this.panelControl14 = new DevExpress.XtraEditors.PanelControl();
            this.label10 = new System.Windows.Forms.Label();
            this.pageEndDate = new DevExpress.XtraTab.XtraTabPage();
            this.plEndDate = new DevExpress.XtraEditors.PanelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.plSetEnd = new DevExpress.XtraEditors.PanelControl();
            this.label2 = new System.Windows.Forms.Label();
            this.deEnd = new DevExpress.XtraEditors.DateEdit();
            this.panelControl6 = new DevExpress.XtraEditors.PanelControl();
            this.chkNoEnd = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl7 = new DevExpress.XtraEditors.PanelControl();
            this.label3 = new System.Windows.Forms.Label();
            this.pageRecurrence = new DevExpress.XtraTab.XtraTabPage();
            this.plRecurrence = new DevExpress.XtraEditors.PanelControl();
            this.panelControl11 = new DevExpress.XtraEditors.PanelControl();
            this.plDaysChooses = new DevExpress.XtraEditors.PanelControl();
            this.chkMonth = new DevExpress.XtraEditors.CheckEdit();
            this.chkWeek = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl12 = new DevExpress.XtraEditors.PanelControl();
            this.chkRestrict = new DevExpress.XtraEditors.CheckEdit();
            this.panelControl10 = new DevExpress.XtraEditors.PanelControl();
            this.label5 = new System.Windows.Forms.Label();
            this.panelControl9 = new DevExpress.XtraEditors.PanelControl();
            this.label6 = new System.Windows.Forms.Label();
            this.spinEditEveryInterval = new DevExpress.XtraEditors.SpinEdit();
            this.comboBoxEditEveryIntervalUnit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.panelControl8 = new DevExpress.XtraEditors.PanelControl();
            this.label4 = new System.Windows.Forms.Label();
            this.pageSelectDays = new DevExpress.XtraTab.XtraTabPage();
            this.plDaysSet = new DevExpress.XtraEditors.PanelControl();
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
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plSelectDays)).BeginInit();
            this.plSelectDays.SuspendLayout();
            this.pageStartDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl14)).BeginInit();
            this.panelControl14.SuspendLayout();
            this.pageEndDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plEndDate)).BeginInit();
            this.plEndDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            this.panelControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plSetEnd)).BeginInit();
            this.plSetEnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
            this.panelControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkNoEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).BeginInit();
            this.panelControl7.SuspendLayout();
            this.pageRecurrence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plRecurrence)).BeginInit();
            this.plRecurrence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl11)).BeginInit();
            this.panelControl11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plDaysChooses)).BeginInit();
            this.plDaysChooses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkMonth.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeek.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl12)).BeginInit();
            this.panelControl12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkRestrict.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl10)).BeginInit();
            this.panelControl10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).BeginInit();
            this.panelControl9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditEveryInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditEveryIntervalUnit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).BeginInit();
            this.panelControl8.SuspendLayout();
            this.pageSelectDays.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.plDaysSet)).BeginInit();
            this.plDaysSet.SuspendLayout();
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
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.plSelectDays);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(458, 393);
            this.panelControl1.TabIndex = 0;
            // 
            // plSelectDays
            // 
            this.plSelectDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plSelectDays, "");
            this.helpTopicProvider.SetHelpTopic(this.plSelectDays, "");
            this.plSelectDays.Location = new System.Drawing.Point(2, 2);
            this.plSelectDays.Name = "plSelectDays";
            this.plSelectDays.SelectedTabPage = this.pageStartDate;
            this.plSelectDays.Size = new System.Drawing.Size(454, 389);
            this.plSelectDays.TabIndex = 0;
            this.plSelectDays.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.pageStartDate,
            this.pageEndDate,
            this.pageRecurrence,
            this.pageSelectDays});
            this.plSelectDays.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.xtraTabControl1_SelectedPageChanged);
            // 
            // pageStartDate
            // 
            this.pageStartDate.Controls.Add(this.panelControl2);
            this.helpTopicProvider.SetHelpFile(this.pageStartDate, "");
            this.helpTopicProvider.SetHelpTopic(this.pageStartDate, "");
            this.pageStartDate.Name = "pageStartDate";
            this.pageStartDate.Size = new System.Drawing.Size(448, 361);
            this.pageStartDate.Text = "Start Date";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.panelControl3);
            this.panelControl2.Controls.Add(this.panelControl14);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl2, "");
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(448, 361);
            this.panelControl2.TabIndex = 0;
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.label1);
            this.panelControl3.Controls.Add(this.deStart);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl3, "");
            this.panelControl3.Location = new System.Drawing.Point(2, 32);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(444, 327);
            this.panelControl3.TabIndex = 6;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Location = new System.Drawing.Point(5, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Start date:";
            // 
            // deStart
            // 
            this.deStart.EditValue = new System.DateTime(2013, 1, 15, 18, 0, 20, 0);
            this.helpTopicProvider.SetHelpFile(this.deStart, "");
            this.helpTopicProvider.SetHelpTopic(this.deStart, "");
            this.deStart.Location = new System.Drawing.Point(96, 16);
            this.deStart.Name = "deStart";
            this.deStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deStart.Size = new System.Drawing.Size(100, 20);
            this.deStart.TabIndex = 0;
            // 
            // panelControl14
            // 
            this.panelControl14.Controls.Add(this.label10);
            this.panelControl14.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl14, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl14, "");
            this.panelControl14.Location = new System.Drawing.Point(2, 2);
            this.panelControl14.Name = "panelControl14";
            this.panelControl14.Size = new System.Drawing.Size(444, 30);
            this.panelControl14.TabIndex = 5;
            // 
            // label10
            // 
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.label10, "");
            this.helpTopicProvider.SetHelpTopic(this.label10, "");
            this.label10.Location = new System.Drawing.Point(2, 2);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(440, 26);
            this.label10.TabIndex = 2;
            this.label10.Text = "Select the date from which the schedule will begin.";
            // 
            // pageEndDate
            // 
            this.pageEndDate.Controls.Add(this.plEndDate);
            this.helpTopicProvider.SetHelpFile(this.pageEndDate, "");
            this.helpTopicProvider.SetHelpTopic(this.pageEndDate, "");
            this.pageEndDate.Name = "pageEndDate";
            this.pageEndDate.Size = new System.Drawing.Size(448, 361);
            this.pageEndDate.Text = "End Date";
            // 
            // plEndDate
            // 
            this.plEndDate.Controls.Add(this.panelControl4);
            this.plEndDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plEndDate, "");
            this.helpTopicProvider.SetHelpTopic(this.plEndDate, "");
            this.plEndDate.Location = new System.Drawing.Point(0, 0);
            this.plEndDate.Name = "plEndDate";
            this.plEndDate.Size = new System.Drawing.Size(448, 361);
            this.plEndDate.TabIndex = 1;
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.plSetEnd);
            this.panelControl4.Controls.Add(this.panelControl6);
            this.panelControl4.Controls.Add(this.panelControl7);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl4, "");
            this.panelControl4.Location = new System.Drawing.Point(2, 2);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(444, 357);
            this.panelControl4.TabIndex = 1;
            // 
            // plSetEnd
            // 
            this.plSetEnd.Controls.Add(this.label2);
            this.plSetEnd.Controls.Add(this.deEnd);
            this.plSetEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plSetEnd.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.plSetEnd, "");
            this.helpTopicProvider.SetHelpTopic(this.plSetEnd, "");
            this.plSetEnd.Location = new System.Drawing.Point(2, 62);
            this.plSetEnd.Name = "plSetEnd";
            this.plSetEnd.Size = new System.Drawing.Size(440, 293);
            this.plSetEnd.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Location = new System.Drawing.Point(5, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "End date:";
            // 
            // deEnd
            // 
            this.deEnd.EditValue = new System.DateTime(2013, 1, 15, 18, 7, 33, 165);
            this.helpTopicProvider.SetHelpFile(this.deEnd, "");
            this.helpTopicProvider.SetHelpTopic(this.deEnd, "");
            this.deEnd.Location = new System.Drawing.Point(94, 16);
            this.deEnd.Name = "deEnd";
            this.deEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.deEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.deEnd.Size = new System.Drawing.Size(100, 20);
            this.deEnd.TabIndex = 0;
            // 
            // panelControl6
            // 
            this.panelControl6.Controls.Add(this.chkNoEnd);
            this.panelControl6.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl6, "");
            this.panelControl6.Location = new System.Drawing.Point(2, 32);
            this.panelControl6.Name = "panelControl6";
            this.panelControl6.Size = new System.Drawing.Size(440, 30);
            this.panelControl6.TabIndex = 6;
            // 
            // chkNoEnd
            // 
            this.chkNoEnd.CausesValidation = false;
            this.chkNoEnd.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.chkNoEnd, "");
            this.helpTopicProvider.SetHelpTopic(this.chkNoEnd, "");
            this.chkNoEnd.Location = new System.Drawing.Point(5, 6);
            this.chkNoEnd.Name = "chkNoEnd";
            this.chkNoEnd.Properties.AutoWidth = true;
            this.chkNoEnd.Properties.Caption = "No end date";
            this.chkNoEnd.Size = new System.Drawing.Size(82, 19);
            this.chkNoEnd.TabIndex = 0;
            this.chkNoEnd.CheckedChanged += new System.EventHandler(this.chkNoEnd_CheckedChanged);
            // 
            // panelControl7
            // 
            this.panelControl7.Controls.Add(this.label3);
            this.panelControl7.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl7, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl7, "");
            this.panelControl7.Location = new System.Drawing.Point(2, 2);
            this.panelControl7.Name = "panelControl7";
            this.panelControl7.Size = new System.Drawing.Size(440, 30);
            this.panelControl7.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.label3, "");
            this.helpTopicProvider.SetHelpTopic(this.label3, "");
            this.label3.Location = new System.Drawing.Point(2, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(436, 26);
            this.label3.TabIndex = 2;
            this.label3.Text = "Select the date from which the schedule will begin.";
            // 
            // pageRecurrence
            // 
            this.pageRecurrence.Controls.Add(this.plRecurrence);
            this.helpTopicProvider.SetHelpFile(this.pageRecurrence, "");
            this.helpTopicProvider.SetHelpTopic(this.pageRecurrence, "");
            this.pageRecurrence.Name = "pageRecurrence";
            this.pageRecurrence.Size = new System.Drawing.Size(448, 361);
            this.pageRecurrence.Text = "Recurrence";
            // 
            // plRecurrence
            // 
            this.plRecurrence.Controls.Add(this.panelControl11);
            this.plRecurrence.Controls.Add(this.panelControl10);
            this.plRecurrence.Controls.Add(this.panelControl9);
            this.plRecurrence.Controls.Add(this.panelControl8);
            this.plRecurrence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plRecurrence, "");
            this.helpTopicProvider.SetHelpTopic(this.plRecurrence, "");
            this.plRecurrence.Location = new System.Drawing.Point(0, 0);
            this.plRecurrence.Name = "plRecurrence";
            this.plRecurrence.Size = new System.Drawing.Size(448, 361);
            this.plRecurrence.TabIndex = 1;
            // 
            // panelControl11
            // 
            this.panelControl11.Controls.Add(this.plDaysChooses);
            this.panelControl11.Controls.Add(this.panelControl12);
            this.panelControl11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl11, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl11, "");
            this.panelControl11.Location = new System.Drawing.Point(2, 132);
            this.panelControl11.Name = "panelControl11";
            this.panelControl11.Size = new System.Drawing.Size(444, 227);
            this.panelControl11.TabIndex = 9;
            // 
            // plDaysChooses
            // 
            this.plDaysChooses.Controls.Add(this.chkMonth);
            this.plDaysChooses.Controls.Add(this.chkWeek);
            this.plDaysChooses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plDaysChooses.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.plDaysChooses, "");
            this.helpTopicProvider.SetHelpTopic(this.plDaysChooses, "");
            this.plDaysChooses.Location = new System.Drawing.Point(2, 32);
            this.plDaysChooses.Name = "plDaysChooses";
            this.plDaysChooses.Size = new System.Drawing.Size(440, 193);
            this.plDaysChooses.TabIndex = 10;
            // 
            // chkMonth
            // 
            this.helpTopicProvider.SetHelpFile(this.chkMonth, "");
            this.helpTopicProvider.SetHelpTopic(this.chkMonth, "");
            this.chkMonth.Location = new System.Drawing.Point(24, 42);
            this.chkMonth.Name = "chkMonth";
            this.chkMonth.Properties.AutoWidth = true;
            this.chkMonth.Properties.Caption = "days of the month:";
            this.chkMonth.Properties.RadioGroupIndex = 2;
            this.chkMonth.Size = new System.Drawing.Size(115, 19);
            this.chkMonth.TabIndex = 2;
            this.chkMonth.TabStop = false;
            // 
            // chkWeek
            // 
            this.chkWeek.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.chkWeek, "");
            this.helpTopicProvider.SetHelpTopic(this.chkWeek, "");
            this.chkWeek.Location = new System.Drawing.Point(24, 17);
            this.chkWeek.Name = "chkWeek";
            this.chkWeek.Properties.AutoWidth = true;
            this.chkWeek.Properties.Caption = "days of the week:";
            this.chkWeek.Properties.RadioGroupIndex = 2;
            this.chkWeek.Size = new System.Drawing.Size(110, 19);
            this.chkWeek.TabIndex = 1;
            // 
            // panelControl12
            // 
            this.panelControl12.Controls.Add(this.chkRestrict);
            this.panelControl12.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl12, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl12, "");
            this.panelControl12.Location = new System.Drawing.Point(2, 2);
            this.panelControl12.Name = "panelControl12";
            this.panelControl12.Size = new System.Drawing.Size(440, 30);
            this.panelControl12.TabIndex = 9;
            // 
            // chkRestrict
            // 
            this.chkRestrict.CausesValidation = false;
            this.helpTopicProvider.SetHelpFile(this.chkRestrict, "");
            this.helpTopicProvider.SetHelpTopic(this.chkRestrict, "");
            this.chkRestrict.Location = new System.Drawing.Point(5, 5);
            this.chkRestrict.Name = "chkRestrict";
            this.chkRestrict.Properties.AutoWidth = true;
            this.chkRestrict.Properties.Caption = "Restrict the schedule to certain...";
            this.chkRestrict.Size = new System.Drawing.Size(185, 19);
            this.chkRestrict.TabIndex = 1;
            this.chkRestrict.CheckedChanged += new System.EventHandler(this.chkRestrict_CheckedChanged);
            // 
            // panelControl10
            // 
            this.panelControl10.Controls.Add(this.label5);
            this.panelControl10.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl10, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl10, "");
            this.panelControl10.Location = new System.Drawing.Point(2, 82);
            this.panelControl10.Name = "panelControl10";
            this.panelControl10.Size = new System.Drawing.Size(444, 50);
            this.panelControl10.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.label5, "");
            this.helpTopicProvider.SetHelpTopic(this.label5, "");
            this.label5.Location = new System.Drawing.Point(2, 2);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(440, 46);
            this.label5.TabIndex = 2;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // panelControl9
            // 
            this.panelControl9.Controls.Add(this.label6);
            this.panelControl9.Controls.Add(this.spinEditEveryInterval);
            this.panelControl9.Controls.Add(this.comboBoxEditEveryIntervalUnit);
            this.panelControl9.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl9, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl9, "");
            this.panelControl9.Location = new System.Drawing.Point(2, 32);
            this.panelControl9.Name = "panelControl9";
            this.panelControl9.Size = new System.Drawing.Size(444, 50);
            this.panelControl9.TabIndex = 7;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.helpTopicProvider.SetHelpFile(this.label6, "");
            this.helpTopicProvider.SetHelpTopic(this.label6, "");
            this.label6.Location = new System.Drawing.Point(5, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Repeat Every";
            // 
            // spinEditEveryInterval
            // 
            this.spinEditEveryInterval.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.spinEditEveryInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.spinEditEveryInterval, "");
            this.spinEditEveryInterval.Location = new System.Drawing.Point(101, 15);
            this.spinEditEveryInterval.Name = "spinEditEveryInterval";
            this.spinEditEveryInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEditEveryInterval.Size = new System.Drawing.Size(49, 20);
            this.spinEditEveryInterval.TabIndex = 3;
            // 
            // comboBoxEditEveryIntervalUnit
            // 
            this.comboBoxEditEveryIntervalUnit.EditValue = "hours";
            this.helpTopicProvider.SetHelpFile(this.comboBoxEditEveryIntervalUnit, "");
            this.helpTopicProvider.SetHelpTopic(this.comboBoxEditEveryIntervalUnit, "");
            this.comboBoxEditEveryIntervalUnit.Location = new System.Drawing.Point(156, 15);
            this.comboBoxEditEveryIntervalUnit.Name = "comboBoxEditEveryIntervalUnit";
            this.comboBoxEditEveryIntervalUnit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEditEveryIntervalUnit.Properties.Items.AddRange(new object[] {
            "minutes",
            "hours",
            "days"});
            this.comboBoxEditEveryIntervalUnit.Size = new System.Drawing.Size(100, 20);
            this.comboBoxEditEveryIntervalUnit.TabIndex = 4;
            // 
            // panelControl8
            // 
            this.panelControl8.Controls.Add(this.label4);
            this.panelControl8.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.panelControl8, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl8, "");
            this.panelControl8.Location = new System.Drawing.Point(2, 2);
            this.panelControl8.Name = "panelControl8";
            this.panelControl8.Size = new System.Drawing.Size(444, 30);
            this.panelControl8.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.label4, "");
            this.helpTopicProvider.SetHelpTopic(this.label4, "");
            this.label4.Location = new System.Drawing.Point(2, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(440, 26);
            this.label4.TabIndex = 2;
            this.label4.Text = "If you want this schedule to repeat, select the following interval.";
            // 
            // pageSelectDays
            // 
            this.pageSelectDays.Controls.Add(this.plDaysSet);
            this.helpTopicProvider.SetHelpFile(this.pageSelectDays, "");
            this.helpTopicProvider.SetHelpTopic(this.pageSelectDays, "");
            this.pageSelectDays.Name = "pageSelectDays";
            this.pageSelectDays.Size = new System.Drawing.Size(448, 361);
            this.pageSelectDays.Text = "Select Days";
            // 
            // plDaysSet
            // 
            this.plDaysSet.Controls.Add(this.groupControlDaysOfWeek);
            this.plDaysSet.Controls.Add(this.groupControlDaysOfMonth);
            this.plDaysSet.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.plDaysSet, "");
            this.helpTopicProvider.SetHelpTopic(this.plDaysSet, "");
            this.plDaysSet.Location = new System.Drawing.Point(0, 0);
            this.plDaysSet.Name = "plDaysSet";
            this.plDaysSet.Size = new System.Drawing.Size(448, 361);
            this.plDaysSet.TabIndex = 1;
            // 
            // groupControlDaysOfWeek
            // 
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditMonday);
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditSunday);
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditSaturday);
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditTuesday);
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditFriday);
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditWednesday);
            this.groupControlDaysOfWeek.Controls.Add(this.checkEditThursday);
            this.helpTopicProvider.SetHelpFile(this.groupControlDaysOfWeek, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlDaysOfWeek, "");
            this.groupControlDaysOfWeek.Location = new System.Drawing.Point(15, 57);
            this.groupControlDaysOfWeek.Name = "groupControlDaysOfWeek";
            this.groupControlDaysOfWeek.Size = new System.Drawing.Size(409, 100);
            this.groupControlDaysOfWeek.TabIndex = 47;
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
            this.helpTopicProvider.SetHelpFile(this.groupControlDaysOfMonth, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlDaysOfMonth, "");
            this.groupControlDaysOfMonth.Location = new System.Drawing.Point(15, 163);
            this.groupControlDaysOfMonth.Name = "groupControlDaysOfMonth";
            this.groupControlDaysOfMonth.Size = new System.Drawing.Size(409, 146);
            this.groupControlDaysOfMonth.TabIndex = 46;
            this.groupControlDaysOfMonth.Text = "Days of month";
            // 
            // checkEdit15
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit15, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit15, "");
            this.checkEdit15.Location = new System.Drawing.Point(160, 59);
            this.checkEdit15.Name = "checkEdit15";
            this.checkEdit15.Properties.Caption = "15";
            this.checkEdit15.Size = new System.Drawing.Size(39, 19);
            this.checkEdit15.TabIndex = 26;
            // 
            // checkEditLastDay
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditLastDay, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditLastDay, "");
            this.checkEditLastDay.Location = new System.Drawing.Point(48, 109);
            this.checkEditLastDay.Name = "checkEditLastDay";
            this.checkEditLastDay.Properties.Caption = "Last day of the month";
            this.checkEditLastDay.Size = new System.Drawing.Size(135, 19);
            this.checkEditLastDay.TabIndex = 43;
            // 
            // checkEdit1
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit1, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit1, "");
            this.checkEdit1.Location = new System.Drawing.Point(12, 34);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "1";
            this.checkEdit1.Size = new System.Drawing.Size(27, 19);
            this.checkEdit1.TabIndex = 12;
            // 
            // checkEdit31
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit31, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit31, "");
            this.checkEdit31.Location = new System.Drawing.Point(13, 109);
            this.checkEdit31.Name = "checkEdit31";
            this.checkEdit31.Properties.Caption = "31";
            this.checkEdit31.Size = new System.Drawing.Size(39, 19);
            this.checkEdit31.TabIndex = 42;
            // 
            // checkEdit2
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit2, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit2, "");
            this.checkEdit2.Location = new System.Drawing.Point(48, 33);
            this.checkEdit2.Name = "checkEdit2";
            this.checkEdit2.Properties.Caption = "2";
            this.checkEdit2.Size = new System.Drawing.Size(28, 19);
            this.checkEdit2.TabIndex = 13;
            // 
            // checkEdit30
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit30, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit30, "");
            this.checkEdit30.Location = new System.Drawing.Point(349, 84);
            this.checkEdit30.Name = "checkEdit30";
            this.checkEdit30.Properties.Caption = "30";
            this.checkEdit30.Size = new System.Drawing.Size(39, 19);
            this.checkEdit30.TabIndex = 41;
            // 
            // checkEdit3
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit3, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit3, "");
            this.checkEdit3.Location = new System.Drawing.Point(86, 34);
            this.checkEdit3.Name = "checkEdit3";
            this.checkEdit3.Properties.Caption = "3";
            this.checkEdit3.Size = new System.Drawing.Size(39, 19);
            this.checkEdit3.TabIndex = 14;
            // 
            // checkEdit29
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit29, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit29, "");
            this.checkEdit29.Location = new System.Drawing.Point(315, 84);
            this.checkEdit29.Name = "checkEdit29";
            this.checkEdit29.Properties.Caption = "29";
            this.checkEdit29.Size = new System.Drawing.Size(39, 19);
            this.checkEdit29.TabIndex = 40;
            // 
            // checkEdit4
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit4, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit4, "");
            this.checkEdit4.Location = new System.Drawing.Point(125, 34);
            this.checkEdit4.Name = "checkEdit4";
            this.checkEdit4.Properties.Caption = "4";
            this.checkEdit4.Size = new System.Drawing.Size(32, 19);
            this.checkEdit4.TabIndex = 15;
            // 
            // checkEdit28
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit28, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit28, "");
            this.checkEdit28.Location = new System.Drawing.Point(276, 84);
            this.checkEdit28.Name = "checkEdit28";
            this.checkEdit28.Properties.Caption = "28";
            this.checkEdit28.Size = new System.Drawing.Size(39, 19);
            this.checkEdit28.TabIndex = 39;
            // 
            // checkEdit5
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit5, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit5, "");
            this.checkEdit5.Location = new System.Drawing.Point(160, 34);
            this.checkEdit5.Name = "checkEdit5";
            this.checkEdit5.Properties.Caption = "5";
            this.checkEdit5.Size = new System.Drawing.Size(39, 19);
            this.checkEdit5.TabIndex = 16;
            // 
            // checkEdit27
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit27, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit27, "");
            this.checkEdit27.Location = new System.Drawing.Point(240, 84);
            this.checkEdit27.Name = "checkEdit27";
            this.checkEdit27.Properties.Caption = "27";
            this.checkEdit27.Size = new System.Drawing.Size(39, 19);
            this.checkEdit27.TabIndex = 38;
            // 
            // checkEdit6
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit6, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit6, "");
            this.checkEdit6.Location = new System.Drawing.Point(200, 34);
            this.checkEdit6.Name = "checkEdit6";
            this.checkEdit6.Properties.Caption = "6";
            this.checkEdit6.Size = new System.Drawing.Size(36, 19);
            this.checkEdit6.TabIndex = 17;
            // 
            // checkEdit26
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit26, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit26, "");
            this.checkEdit26.Location = new System.Drawing.Point(200, 84);
            this.checkEdit26.Name = "checkEdit26";
            this.checkEdit26.Properties.Caption = "26";
            this.checkEdit26.Size = new System.Drawing.Size(39, 19);
            this.checkEdit26.TabIndex = 37;
            // 
            // checkEdit7
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit7, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit7, "");
            this.checkEdit7.Location = new System.Drawing.Point(240, 34);
            this.checkEdit7.Name = "checkEdit7";
            this.checkEdit7.Properties.Caption = "7";
            this.checkEdit7.Size = new System.Drawing.Size(29, 19);
            this.checkEdit7.TabIndex = 18;
            // 
            // checkEdit25
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit25, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit25, "");
            this.checkEdit25.Location = new System.Drawing.Point(160, 84);
            this.checkEdit25.Name = "checkEdit25";
            this.checkEdit25.Properties.Caption = "25";
            this.checkEdit25.Size = new System.Drawing.Size(39, 19);
            this.checkEdit25.TabIndex = 36;
            // 
            // checkEdit8
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit8, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit8, "");
            this.checkEdit8.Location = new System.Drawing.Point(276, 34);
            this.checkEdit8.Name = "checkEdit8";
            this.checkEdit8.Properties.Caption = "8";
            this.checkEdit8.Size = new System.Drawing.Size(32, 19);
            this.checkEdit8.TabIndex = 19;
            // 
            // checkEdit24
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit24, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit24, "");
            this.checkEdit24.Location = new System.Drawing.Point(125, 84);
            this.checkEdit24.Name = "checkEdit24";
            this.checkEdit24.Properties.Caption = "24";
            this.checkEdit24.Size = new System.Drawing.Size(39, 19);
            this.checkEdit24.TabIndex = 35;
            // 
            // checkEdit9
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit9, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit9, "");
            this.checkEdit9.Location = new System.Drawing.Point(315, 34);
            this.checkEdit9.Name = "checkEdit9";
            this.checkEdit9.Properties.Caption = "9";
            this.checkEdit9.Size = new System.Drawing.Size(29, 19);
            this.checkEdit9.TabIndex = 20;
            // 
            // checkEdit23
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit23, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit23, "");
            this.checkEdit23.Location = new System.Drawing.Point(86, 84);
            this.checkEdit23.Name = "checkEdit23";
            this.checkEdit23.Properties.Caption = "23";
            this.checkEdit23.Size = new System.Drawing.Size(39, 19);
            this.checkEdit23.TabIndex = 34;
            // 
            // checkEdit10
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit10, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit10, "");
            this.checkEdit10.Location = new System.Drawing.Point(349, 34);
            this.checkEdit10.Name = "checkEdit10";
            this.checkEdit10.Properties.Caption = "10";
            this.checkEdit10.Size = new System.Drawing.Size(39, 19);
            this.checkEdit10.TabIndex = 21;
            // 
            // checkEdit22
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit22, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit22, "");
            this.checkEdit22.Location = new System.Drawing.Point(48, 84);
            this.checkEdit22.Name = "checkEdit22";
            this.checkEdit22.Properties.Caption = "22";
            this.checkEdit22.Size = new System.Drawing.Size(45, 19);
            this.checkEdit22.TabIndex = 33;
            // 
            // checkEdit11
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit11, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit11, "");
            this.checkEdit11.Location = new System.Drawing.Point(12, 59);
            this.checkEdit11.Name = "checkEdit11";
            this.checkEdit11.Properties.Caption = "11";
            this.checkEdit11.Size = new System.Drawing.Size(39, 19);
            this.checkEdit11.TabIndex = 22;
            // 
            // checkEdit21
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit21, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit21, "");
            this.checkEdit21.Location = new System.Drawing.Point(13, 84);
            this.checkEdit21.Name = "checkEdit21";
            this.checkEdit21.Properties.Caption = "21";
            this.checkEdit21.Size = new System.Drawing.Size(39, 19);
            this.checkEdit21.TabIndex = 32;
            // 
            // checkEdit12
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit12, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit12, "");
            this.checkEdit12.Location = new System.Drawing.Point(48, 59);
            this.checkEdit12.Name = "checkEdit12";
            this.checkEdit12.Properties.Caption = "12";
            this.checkEdit12.Size = new System.Drawing.Size(39, 19);
            this.checkEdit12.TabIndex = 23;
            // 
            // checkEdit20
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit20, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit20, "");
            this.checkEdit20.Location = new System.Drawing.Point(349, 59);
            this.checkEdit20.Name = "checkEdit20";
            this.checkEdit20.Properties.Caption = "20";
            this.checkEdit20.Size = new System.Drawing.Size(39, 19);
            this.checkEdit20.TabIndex = 31;
            // 
            // checkEdit13
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit13, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit13, "");
            this.checkEdit13.Location = new System.Drawing.Point(86, 59);
            this.checkEdit13.Name = "checkEdit13";
            this.checkEdit13.Properties.Caption = "13";
            this.checkEdit13.Size = new System.Drawing.Size(39, 19);
            this.checkEdit13.TabIndex = 24;
            // 
            // checkEdit19
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit19, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit19, "");
            this.checkEdit19.Location = new System.Drawing.Point(315, 59);
            this.checkEdit19.Name = "checkEdit19";
            this.checkEdit19.Properties.Caption = "19";
            this.checkEdit19.Size = new System.Drawing.Size(39, 19);
            this.checkEdit19.TabIndex = 30;
            // 
            // checkEdit14
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit14, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit14, "");
            this.checkEdit14.Location = new System.Drawing.Point(125, 59);
            this.checkEdit14.Name = "checkEdit14";
            this.checkEdit14.Properties.Caption = "14";
            this.checkEdit14.Size = new System.Drawing.Size(39, 19);
            this.checkEdit14.TabIndex = 25;
            // 
            // checkEdit18
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit18, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit18, "");
            this.checkEdit18.Location = new System.Drawing.Point(276, 59);
            this.checkEdit18.Name = "checkEdit18";
            this.checkEdit18.Properties.Caption = "18";
            this.checkEdit18.Size = new System.Drawing.Size(39, 19);
            this.checkEdit18.TabIndex = 29;
            // 
            // checkEdit16
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit16, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit16, "");
            this.checkEdit16.Location = new System.Drawing.Point(200, 59);
            this.checkEdit16.Name = "checkEdit16";
            this.checkEdit16.Properties.Caption = "16";
            this.checkEdit16.Size = new System.Drawing.Size(39, 19);
            this.checkEdit16.TabIndex = 27;
            // 
            // checkEdit17
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEdit17, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit17, "");
            this.checkEdit17.Location = new System.Drawing.Point(240, 59);
            this.checkEdit17.Name = "checkEdit17";
            this.checkEdit17.Properties.Caption = "17";
            this.checkEdit17.Size = new System.Drawing.Size(39, 19);
            this.checkEdit17.TabIndex = 28;
            // 
            // ScheduleCreateStep3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ScheduleCreateStep3";
            this.Size = new System.Drawing.Size(458, 393);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plSelectDays)).EndInit();
            this.plSelectDays.ResumeLayout(false);
            this.pageStartDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            this.panelControl3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl14)).EndInit();
            this.panelControl14.ResumeLayout(false);
            this.pageEndDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plEndDate)).EndInit();
            this.plEndDate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            this.panelControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plSetEnd)).EndInit();
            this.plSetEnd.ResumeLayout(false);
            this.plSetEnd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
            this.panelControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkNoEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl7)).EndInit();
            this.panelControl7.ResumeLayout(false);
            this.pageRecurrence.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plRecurrence)).EndInit();
            this.plRecurrence.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl11)).EndInit();
            this.panelControl11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plDaysChooses)).EndInit();
            this.plDaysChooses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkMonth.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWeek.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl12)).EndInit();
            this.panelControl12.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkRestrict.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl10)).EndInit();
            this.panelControl10.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl9)).EndInit();
            this.panelControl9.ResumeLayout(false);
            this.panelControl9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEditEveryInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditEveryIntervalUnit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl8)).EndInit();
            this.panelControl8.ResumeLayout(false);
            this.pageSelectDays.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.plDaysSet)).EndInit();
            this.plDaysSet.ResumeLayout(false);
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
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraTab.XtraTabControl plSelectDays;
        private DevExpress.XtraTab.XtraTabPage pageStartDate;
        private DevExpress.XtraTab.XtraTabPage pageEndDate;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl plEndDate;
        private DevExpress.XtraTab.XtraTabPage pageRecurrence;
        private DevExpress.XtraEditors.PanelControl plRecurrence;
        private DevExpress.XtraTab.XtraTabPage pageSelectDays;
        private DevExpress.XtraEditors.PanelControl plDaysSet;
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
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditEveryIntervalUnit;
        private DevExpress.XtraEditors.SpinEdit spinEditEveryInterval;
        private DevExpress.XtraEditors.DateEdit deStart;
        private DevExpress.XtraEditors.PanelControl panelControl14;
        private System.Windows.Forms.Label label10;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.PanelControl panelControl4;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.CheckEdit chkNoEnd;
        private DevExpress.XtraEditors.PanelControl panelControl7;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.PanelControl plSetEnd;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.DateEdit deEnd;
        private DevExpress.XtraEditors.PanelControl panelControl9;
        private DevExpress.XtraEditors.PanelControl panelControl8;
        private System.Windows.Forms.Label label4;
        private DevExpress.XtraEditors.PanelControl panelControl11;
        private DevExpress.XtraEditors.PanelControl panelControl10;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private DevExpress.XtraEditors.PanelControl plDaysChooses;
        private DevExpress.XtraEditors.PanelControl panelControl12;
        private DevExpress.XtraEditors.CheckEdit chkRestrict;
        private DevExpress.XtraEditors.CheckEdit chkMonth;
        private DevExpress.XtraEditors.CheckEdit chkWeek;
    }
}
