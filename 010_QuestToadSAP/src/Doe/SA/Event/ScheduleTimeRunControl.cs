/*
 * Builds a scheduling panel with two modes: one trigger time, or a start and stop time. An
 * optional trigger date can be added to either. The constructor sets every editor to the next
 * whole hour, then disables the range and date editors and selects the single-time mode. The radio
 * group and checkbox handlers keep each editor's Enabled state in step with the user's choice. The
 * public getters read the editors but return DateTime.MinValue for whatever is not chosen, so
 * callers can tell unused values apart.
 */
#region Using Directives

using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Quest.Toad.SAP.Doe.Base.Controls;
using System;
using System.Windows.Forms;

#endregion


namespace Quest.Toad.SAP.Doe.SA.Event
{
	public class ScheduleTimeRunControl : BaseUserControlWithTrl
	{
		#region Private Variable
		private DevExpress.XtraEditors.RadioGroup radioGroupTime;
		private DevExpress.XtraEditors.TimeEdit timeEditTime;
		private DevExpress.XtraEditors.TimeEdit timeEditStartTime;
		private DevExpress.XtraEditors.TimeEdit timeEditStopTime;
		private DevExpress.XtraEditors.LabelControl labelControl1;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.CheckEdit checkEditTrggerDate;
		private DevExpress.XtraEditors.DateEdit dateEditTriggerDate;
		#endregion
		public ScheduleTimeRunControl()
		{
			InitializeComponent();

			// These four values replace the fixed designer dates, and must be set before
			// initComponentsOrginalStatus fixes the Enabled states.
			this.timeEditTime.EditValue = NextHour();
			this.timeEditStartTime.EditValue = NextHour();
			this.timeEditStopTime.EditValue = NextHour();
			this.dateEditTriggerDate.EditValue = NextHour();
			this.initComponentsOrginalStatus();
		}
		#region Private Method
		/// <summary>
		/// Drops the minutes and seconds after adding one hour: at 14:35 the sum is 15:35,
		/// "15:00:00" is parsed, and a time-only string takes the current date, so the result is
		/// 15:00 today.
		/// </summary>
		private DateTime NextHour()
		{
			var hour = System.DateTime.Now.AddHours(1);
			DateTime.TryParse(hour.Hour.ToString() + ":00:00", out hour);
			return hour;
		}

		private void radioGroupTime_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the single trigger time and index 1 is the start-and-stop range, so
			// exactly one mode's editors stay enabled.
			this.timeEditStartTime.Enabled = this.radioGroupTime.SelectedIndex != 0;
			this.timeEditStopTime.Enabled = this.radioGroupTime.SelectedIndex != 0;
			this.timeEditTime.Enabled = this.radioGroupTime.SelectedIndex == 0;
		}

		private void initComponentsOrginalStatus()
		{
			this.timeEditStartTime.Enabled = false;
			this.timeEditStopTime.Enabled = false;

			this.dateEditTriggerDate.Enabled = false;
			this.radioGroupTime.SelectedIndex = 0;
		}

		private void checkEditTrggerDate_CheckedChanged(object sender, System.EventArgs e)
		{
			this.dateEditTriggerDate.Enabled = this.checkEditTrggerDate.Checked;
		}

		#endregion
		#region Public Method
		/// <summary>
		/// if Radiogroup is at 1, then triggerTime is returned as min, else the 
		/// edit value is returned
		/// </summary>
		public DateTime TriggerTime
		{
			get
			{
				if ((this.radioGroupTime).SelectedIndex == 1)
				{
					return DateTime.MinValue;
				}
				return (DateTime)this.timeEditTime.EditValue;
			}
			set { this.timeEditTime.EditValue = value; }
		}

		public DateTime TriggerStartTime
		{
			get
			{
				// Start and stop times count only in range mode, so single-time mode reports
				// DateTime.MinValue here.
				if ((this.radioGroupTime).SelectedIndex == 0)
				{
					return DateTime.MinValue;
				}
				return (DateTime)this.timeEditStartTime.EditValue;
			}
			set { this.timeEditStartTime.EditValue = value; }
		}

		public RadioGroup TriggerTimeRadioGroup
		{
			get { return this.radioGroupTime; }
		}


		public DateTime TriggerStopTime
		{
			get
			{
				if ((this.radioGroupTime).SelectedIndex == 0)
				{
					return DateTime.MinValue;
				}
				return (DateTime)this.timeEditStopTime.EditValue;
			}
			set { this.timeEditStopTime.EditValue = value; }
		}

		public DateTime TriggerDate
		{

			get
			{
				// An unchecked box means no trigger date, which is reported as DateTime.MinValue
				// whatever the date editor holds.
				if ((this.checkEditTrggerDate).Checked == false)
				{
					return DateTime.MinValue;
				}
				return (DateTime)this.dateEditTriggerDate.EditValue;
			}

			set
			{
				this.dateEditTriggerDate.EditValue = value;
			}
		}

		public bool IsTriggerDate
		{
			// Changing Checked raises CheckedChanged, so the date editor's Enabled state follows
			// this value.
			set { this.checkEditTrggerDate.Checked = value; }
		}
		#endregion

		#region "Component Designer Generated Code"

		protected override void Dispose(bool disposing)
		{
			if ((disposing))
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.radioGroupTime = new DevExpress.XtraEditors.RadioGroup();
			this.timeEditTime = new DevExpress.XtraEditors.TimeEdit();
			this.timeEditStartTime = new DevExpress.XtraEditors.TimeEdit();
			this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
			this.timeEditStopTime = new DevExpress.XtraEditors.TimeEdit();
			this.checkEditTrggerDate = new DevExpress.XtraEditors.CheckEdit();
			this.dateEditTriggerDate = new DevExpress.XtraEditors.DateEdit();
			((System.ComponentModel.ISupportInitialize)(this.radioGroupTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditStartTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditStopTime.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditTrggerDate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTriggerDate.Properties.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTriggerDate.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// radioGroupTime
			// 
			this.helpTopicProvider.SetHelpFile(this.radioGroupTime, "");
			this.helpTopicProvider.SetHelpTopic(this.radioGroupTime, "");
			this.radioGroupTime.Location = new System.Drawing.Point(3, 3);
			this.radioGroupTime.Name = "radioGroupTime";
			this.radioGroupTime.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
			new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Trigger the event at"),
			new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "Trigger the event between")});
			this.radioGroupTime.Size = new System.Drawing.Size(418, 74);
			this.radioGroupTime.TabIndex = 0;
			this.radioGroupTime.SelectedIndexChanged += new System.EventHandler(this.radioGroupTime_SelectedIndexChanged);
			// 
			// timeEditTime
			// 
			this.timeEditTime.EditValue = new System.DateTime(2012, 6, 26, 0, 0, 0, 0);
			this.helpTopicProvider.SetHelpFile(this.timeEditTime, "");
			this.helpTopicProvider.SetHelpTopic(this.timeEditTime, "");
			this.timeEditTime.Location = new System.Drawing.Point(130, 14);
			this.timeEditTime.Name = "timeEditTime";
			this.timeEditTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeEditTime.Size = new System.Drawing.Size(148, 20);
			this.timeEditTime.TabIndex = 1;
			// 
			// timeEditStartTime
			// 
			this.timeEditStartTime.EditValue = new System.DateTime(2012, 6, 26, 0, 0, 0, 0);
			this.helpTopicProvider.SetHelpFile(this.timeEditStartTime, "");
			this.helpTopicProvider.SetHelpTopic(this.timeEditStartTime, "");
			this.timeEditStartTime.Location = new System.Drawing.Point(162, 44);
			this.timeEditStartTime.Name = "timeEditStartTime";
			this.timeEditStartTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeEditStartTime.Size = new System.Drawing.Size(100, 20);
			this.timeEditStartTime.TabIndex = 2;
			// 
			// labelControl1
			// 
			this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
			this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
			this.labelControl1.Location = new System.Drawing.Point(274, 47);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(18, 13);
			this.labelControl1.TabIndex = 3;
			this.labelControl1.Text = "and";
			// 
			// timeEditStopTime
			// 
			this.timeEditStopTime.EditValue = new System.DateTime(2012, 6, 26, 0, 0, 0, 0);
			this.helpTopicProvider.SetHelpFile(this.timeEditStopTime, "");
			this.helpTopicProvider.SetHelpTopic(this.timeEditStopTime, "");
			this.timeEditStopTime.Location = new System.Drawing.Point(301, 44);
			this.timeEditStopTime.Name = "timeEditStopTime";
			this.timeEditStopTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.timeEditStopTime.Size = new System.Drawing.Size(100, 20);
			this.timeEditStopTime.TabIndex = 4;
			// 
			// checkEditTrggerDate
			// 
			this.helpTopicProvider.SetHelpFile(this.checkEditTrggerDate, "");
			this.helpTopicProvider.SetHelpTopic(this.checkEditTrggerDate, "");
			this.checkEditTrggerDate.Location = new System.Drawing.Point(15, 83);
			this.checkEditTrggerDate.Name = "checkEditTrggerDate";
			this.checkEditTrggerDate.Properties.Caption = "Trigger the event on following date";
			this.checkEditTrggerDate.Size = new System.Drawing.Size(263, 19);
			this.checkEditTrggerDate.TabIndex = 5;
			this.checkEditTrggerDate.CheckedChanged += new System.EventHandler(this.checkEditTrggerDate_CheckedChanged);
			// 
			// dateEditTriggerDate
			// 
			this.dateEditTriggerDate.EditValue = new System.DateTime(2012, 6, 27, 14, 19, 20, 871);
			this.helpTopicProvider.SetHelpFile(this.dateEditTriggerDate, "");
			this.helpTopicProvider.SetHelpTopic(this.dateEditTriggerDate, "");
			this.dateEditTriggerDate.Location = new System.Drawing.Point(17, 108);
			this.dateEditTriggerDate.Name = "dateEditTriggerDate";
			this.dateEditTriggerDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.dateEditTriggerDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.dateEditTriggerDate.Size = new System.Drawing.Size(196, 20);
			this.dateEditTriggerDate.TabIndex = 6;
			// 
			// ScheduleTimeRunControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dateEditTriggerDate);
			this.Controls.Add(this.checkEditTrggerDate);
			this.Controls.Add(this.timeEditStopTime);
			this.Controls.Add(this.labelControl1);
			this.Controls.Add(this.timeEditStartTime);
			this.Controls.Add(this.timeEditTime);
			this.Controls.Add(this.radioGroupTime);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "ScheduleTimeRunControl";
			this.Size = new System.Drawing.Size(425, 224);
			((System.ComponentModel.ISupportInitialize)(this.radioGroupTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditStartTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeEditStopTime.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.checkEditTrggerDate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTriggerDate.Properties.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEditTriggerDate.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


	}
}
