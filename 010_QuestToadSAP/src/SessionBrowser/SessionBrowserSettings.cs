/*
 * A settings panel for picking a chart section, managing the named charts held in
 * SessionBrowserStorage, and editing a chart's layout with the DevExpress chart wizard. The chart
 * list is read from SessionBrowserStorage.SessionItems and filtered by section. Each add, remove
 * or rename writes to storage and then rebuilds the list through cbSection_SelectedIndexChanged.
 * Editing loads the stored chart XML into a new ChartControl, binds it to one of four DataTables
 * the host sets beforehand, and saves the wizard's result back as XML. OK and Cancel both just
 * close an enclosing Slider, and the SQL options are exposed as read-only properties.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.SessionBrowser
{
    /// <summary>
    /// The session browser settings
    /// </summary>
    public partial class SessionBrowserSettings : BaseUserImageListControl
    {
        #region Constructor and deconstructor
        /// <summary>
        /// Initializes a new instance of the SessionBrowserSettings class.
        /// </summary>
        public SessionBrowserSettings()
        {
            InitializeComponent();

            // The list is filtered by the fixed Session type because the designer sets cbSection's
            // EditValue to "Session", so the list matches the section shown at start.
            var items = SessionBrowserStorage.SessionItems;

            cbChartName.Properties.Items.Clear();
            foreach (ChartData data in items)
            {
                if (data.Section.Equals(ChartData.ChartDataType.Session))
                {
                    cbChartName.Properties.Items.Add(data);
                }
            }

            // With no charts nothing is selected, and bDesginChart_Click then returns early
            // because SelectedItem is null.
            if (cbChartName.Properties.Items.Count > 0)
            {
                cbChartName.SelectedIndex = 0;
            }
        }
        #endregion Constructor and deconstructor

        #region Private methods
        /// <summary>
        /// Handles the OKButtonClick event of the ButtonPanel control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguments</param>
        private void buttonPanel_OKButtonClick(object sender, EventArgs e)
        {
            // Nothing is saved here. The caller reads TopN and ExcludeMonitorProcess from the
            // controls. If the parent is not a Slider, the click does nothing.
            if (Parent is Slider slider)
            {
                slider.Close();
            }
        }

        /// <summary>
        /// Handles the CancelButtonClick event of the ButtonPanel control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguments</param>
        private void buttonPanel_CancelButtonClick(object sender, EventArgs e)
        {
            // Behaves exactly like OK: it closes the enclosing Slider and discards nothing,
            // because no pending state is held.
            if (Parent is Slider slider)
            {
                slider.Close();
            }
        }

        /// <summary>
        /// Handles the Click event of the DesginChart control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguments</param>
        private void bDesginChart_Click(object sender, EventArgs e)
        {
            DevExpress.XtraCharts.ChartControl chart = new DevExpress.XtraCharts.ChartControl();
            var chartData = cbChartName.SelectedItem as ChartData;
            if (chartData == null)
            {
                return;
            }

            // A null or empty ChartXml leaves the chart at its defaults, so a newly added chart
            // opens blank in the wizard.
            if (!string.IsNullOrEmpty(chartData.ChartXml))
            {
                // The XML string becomes UTF-8 bytes for LoadFromStream. A MemoryStream built from
                // a byte array already starts at position 0.
                var objStream = System.Text.Encoding.UTF8.GetBytes(chartData.ChartXml);
                var data = new System.IO.MemoryStream(objStream) { Position = 0 };

                chart.LoadFromStream(data);
            }

            // Binds the DataTable matching the chart's section so the wizard works against that
            // data. The table is whatever the host assigned and may be null.
            AssignDataSource(chart, chartData.Section);

            var wizzard = new DevExpress.XtraCharts.Wizard.ChartWizard(chart);
            // Only OK persists. Cancelling leaves both the stored XML and the in-memory chartData
            // unchanged.
            if (wizzard.ShowDialog().Equals(DialogResult.OK))
            {
                System.IO.MemoryStream data = new System.IO.MemoryStream();

                chart.SaveToStream(data);
                // SaveToStream leaves the position at the end, so without rewinding, ReadToEnd
                // would return an empty string.
                data.Position = 0;

                System.IO.StreamReader reader = new System.IO.StreamReader(data);
                // The in-memory ChartData is updated too, so reopening the wizard before the list
                // reloads uses the new layout.
                chartData.ChartXml = reader.ReadToEnd();

                // Storage is keyed by section and chart name.
                SessionBrowserStorage.UpdateChartData(chartData.Section, chartData.Name, chartData.ChartXml);
            }
        }

        /// <summary>
        /// Assigns the data source
        /// </summary>
        /// <param name="chart">A chart</param>
        private void AssignDataSource(DevExpress.XtraCharts.ChartControl chart, ChartData.ChartDataType type)
        {
            // Any section value not listed here leaves the chart's DataSource unset.
            switch (type)
            {
                case ChartData.ChartDataType.Session:
                    chart.DataSource = this.SessionData;
                    break;
                case ChartData.ChartDataType.SQL:
                    chart.DataSource = this.SQLData;
                    break;
                case ChartData.ChartDataType.Waits:
                    chart.DataSource = this.WaitData;
                    break;
                case ChartData.ChartDataType.Locks:
                    chart.DataSource = this.LockData;
                    break;
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cbSection control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguments</param>
        private void cbSection_SelectedIndexChanged(object sender, EventArgs e)
        {
            var items = SessionBrowserStorage.SessionItems;

            cbChartName.Properties.Items.Clear();
            foreach (ChartData data in items)
            {
                // cbSection's items must match ChartDataType member names exactly, or Enum.Parse
                // throws. For example, choosing "Waits" parses to ChartDataType.Waits, and only
                // charts in that section are listed.
                if (data.Section.Equals(Enum.Parse(typeof(ChartData.ChartDataType), cbSection.Text)))
                {
                    cbChartName.Properties.Items.Add(data);
                }
            }

            // The first chart is always selected after a reload, so after add or rename the
            // selection moves to the first chart rather than the one just changed.
            if (cbChartName.Properties.Items.Count > 0)
            {
                cbChartName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Handles the CustomDisplayText event of the seTop control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguments</param>
        private void seTop_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
        {
            // EditValue holds a decimal, and the \d+ mask keeps it a non-negative whole number. A
            // value of 0 is displayed as the localized "All" instead of "0".
            if ((decimal)seTop.EditValue == 0)
            {
                e.DisplayText = Global.GetString("All");
            }
        }

        /// <summary>
        /// Handles the ButtonClick event of the cbChartName control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event arguments</param>
        private void cbChartName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Each button Kind is tested separately. Delete removes the chart named by the current
            // section and displayed text, but only after the user answers Yes.
            if (e.Button.Kind.Equals(ButtonPredefines.Delete))
            {
                if (ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.GetString("Remove chart"), Global.GetString("Are you sure you would like to remove the chart {0}?", cbChartName.Text)).Equals(DialogResult.Yes))
                {
                    SessionBrowserStorage.RemoveChart((ChartData.ChartDataType)Enum.Parse(typeof(ChartData.ChartDataType), cbSection.Text), cbChartName.Text);
                    // Calling the section handler directly rebuilds cbChartName from storage. The
                    // sender is not used, so null is passed.
                    cbSection_SelectedIndexChanged(null, EventArgs.Empty);
                }
            }

            if (e.Button.Kind.Equals(ButtonPredefines.Plus))
            {
                string newCName = Global.GetString("New Chart");
                // The prompt is prefilled with a localized default name. An empty result cancels
                // the add. This handler does not check for duplicate names.
                newCName = LineInputForm.Show(Global.GetString("Add chart"), Global.GetString("Please enter chart name:"), newCName);
                if (!string.IsNullOrEmpty(newCName))
                {
                    SessionBrowserStorage.AddChart((ChartData.ChartDataType)Enum.Parse(typeof(ChartData.ChartDataType), cbSection.Text), newCName);
                    cbSection_SelectedIndexChanged(null, EventArgs.Empty);
                }
            }

            if (e.Button.Kind.Equals(ButtonPredefines.Glyph))
            {
                string oldName = cbChartName.Text;
                string newName = LineInputForm.Show(Global.GetString("Rename chart"), Global.GetString("Please enter new name:"), oldName);

                // Renaming is skipped when the new name is empty or differs only by case. For
                // example, "Chart" to "CHART" does nothing.
                if (!string.IsNullOrEmpty(newName) && !oldName.Equals(newName, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    SessionBrowserStorage.UpdateChartName((ChartData.ChartDataType)Enum.Parse(typeof(ChartData.ChartDataType), cbSection.Text), oldName, newName);
                    cbSection_SelectedIndexChanged(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the Control and optionally release the managed resources
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components before the base control releases its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Private methods

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            this.buttonPanel = new Quest.Toad.Controls.ButtonPanelControl();
            this.gChartSettings = new DevExpress.XtraEditors.GroupControl();
            this.bDesginChart = new DevExpress.XtraEditors.SimpleButton();
            this.cbChartName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cbSection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.gSQL = new DevExpress.XtraEditors.GroupControl();
            this.seTop = new Quest.Toad.Controls.ToadSpinEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.gChartSettings)).BeginInit();
            this.gChartSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbChartName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gSQL)).BeginInit();
            this.gSQL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seTop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.ButtonDistance = 8;
            this.buttonPanel.ButtonMargin = 4;
            this.buttonPanel.ButtonOkExtendedSizeOn = false;
            this.buttonPanel.ButtonType = Quest.Toad.Controls.ButtonPanelType.OkCancel;
            this.buttonPanel.DefaultResult = System.Windows.Forms.DialogResult.None;
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.DrawSeparator = true;
            this.buttonPanel.Expanded = false;
            this.helpTopicProvider.SetHelpFile(this.buttonPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonPanel, "");
            this.buttonPanel.Location = new System.Drawing.Point(0, 297);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(566, 33);
            this.buttonPanel.TabIndex = 3;
            this.buttonPanel.CancelButtonClick += new System.EventHandler(this.buttonPanel_CancelButtonClick);
            this.buttonPanel.OKButtonClick += new System.EventHandler(this.buttonPanel_OKButtonClick);
            // 
            // gChartSettings
            // 
            this.gChartSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gChartSettings.Controls.Add(this.bDesginChart);
            this.gChartSettings.Controls.Add(this.cbChartName);
            this.gChartSettings.Controls.Add(this.cbSection);
            this.gChartSettings.Controls.Add(this.labelControl2);
            this.gChartSettings.Controls.Add(this.labelControl1);
            this.helpTopicProvider.SetHelpFile(this.gChartSettings, "");
            this.helpTopicProvider.SetHelpTopic(this.gChartSettings, "");
            this.gChartSettings.Location = new System.Drawing.Point(0, 0);
            this.gChartSettings.Name = "gChartSettings";
            this.gChartSettings.Size = new System.Drawing.Size(566, 116);
            this.gChartSettings.TabIndex = 4;
            this.gChartSettings.Text = "Chart Settings";
            // 
            // bDesginChart
            // 
            this.globalImageListManager.SetGlobalImages(this.bDesginChart, null);
            this.helpTopicProvider.SetHelpFile(this.bDesginChart, "");
            this.helpTopicProvider.SetHelpTopic(this.bDesginChart, "");
            this.bDesginChart.Location = new System.Drawing.Point(93, 82);
            this.bDesginChart.Name = "bDesginChart";
            this.bDesginChart.Size = new System.Drawing.Size(75, 23);
            this.bDesginChart.TabIndex = 5;
            this.bDesginChart.Text = "Edit Chart";
            this.bDesginChart.Click += new System.EventHandler(this.bDesginChart_Click);
            // 
            // cbChartName
            // 
            this.cbChartName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbChartName, "");
            this.helpTopicProvider.SetHelpTopic(this.cbChartName, "");
            this.cbChartName.Location = new System.Drawing.Point(93, 56);
            this.cbChartName.Name = "cbChartName";
            this.cbChartName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete, "Remove chart", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Plus, "Add new chart", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, "", null, null, true),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "Edit chart name", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, "", null, null, true)});
            this.cbChartName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbChartName.Size = new System.Drawing.Size(468, 20);
            this.cbChartName.TabIndex = 4;
            this.cbChartName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbChartName_ButtonClick);
            // 
            // cbSection
            // 
            this.cbSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSection.EditValue = "Session";
            this.helpTopicProvider.SetHelpFile(this.cbSection, "");
            this.helpTopicProvider.SetHelpTopic(this.cbSection, "");
            this.cbSection.Location = new System.Drawing.Point(93, 30);
            this.cbSection.Name = "cbSection";
            this.cbSection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbSection.Properties.Items.AddRange(new object[] {
            "Session",
            "SQL",
            "Waits",
            "Locks"});
            this.cbSection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbSection.Size = new System.Drawing.Size(468, 20);
            this.cbSection.TabIndex = 3;
            this.cbSection.SelectedIndexChanged += new System.EventHandler(this.cbSection_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(16, 59);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(60, 13);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "Chart name:";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(16, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(39, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Section:";
            // 
            // gSQL
            // 
            this.gSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gSQL.Controls.Add(this.seTop);
            this.gSQL.Controls.Add(this.labelControl3);
            this.gSQL.Controls.Add(this.checkEdit1);
            this.helpTopicProvider.SetHelpFile(this.gSQL, "");
            this.helpTopicProvider.SetHelpTopic(this.gSQL, "");
            this.gSQL.Location = new System.Drawing.Point(0, 122);
            this.gSQL.Name = "gSQL";
            this.gSQL.Size = new System.Drawing.Size(566, 76);
            this.gSQL.TabIndex = 5;
            this.gSQL.Text = "SQL Settings";
            // 
            // seTop
            // 
            this.seTop.EditValue = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.seTop, "");
            this.helpTopicProvider.SetHelpTopic(this.seTop, "");
            this.seTop.Location = new System.Drawing.Point(240, 47);
            this.seTop.Name = "seTop";
            this.seTop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seTop.Properties.IsFloatValue = false;
            this.seTop.Properties.Mask.EditMask = "\\d+";
            this.seTop.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.seTop.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.seTop.Size = new System.Drawing.Size(122, 20);
            this.seTop.TabIndex = 2;
            this.seTop.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.seTop_CustomDisplayText);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(93, 50);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(141, 13);
            this.labelControl3.TabIndex = 1;
            this.labelControl3.Text = "Select top N SQL statements:";
            // 
            // checkEdit1
            // 
            this.checkEdit1.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.checkEdit1, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEdit1, "");
            this.checkEdit1.Location = new System.Drawing.Point(91, 25);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.Caption = "Exclude Session Monitor process from results";
            this.checkEdit1.Size = new System.Drawing.Size(270, 19);
            this.checkEdit1.TabIndex = 0;
            // 
            // SessionBrowserSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gSQL);
            this.Controls.Add(this.gChartSettings);
            this.Controls.Add(this.buttonPanel);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SessionBrowserSettings";
            this.Size = new System.Drawing.Size(566, 330);
            ((System.ComponentModel.ISupportInitialize)(this.gChartSettings)).EndInit();
            this.gChartSettings.ResumeLayout(false);
            this.gChartSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbChartName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbSection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gSQL)).EndInit();
            this.gSQL.ResumeLayout(false);
            this.gSQL.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.seTop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The button panel
        /// </summary>
        private ButtonPanelControl buttonPanel;
        private DevExpress.XtraEditors.GroupControl gChartSettings;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit cbChartName;
        private DevExpress.XtraEditors.ComboBoxEdit cbSection;
        private DevExpress.XtraEditors.SimpleButton bDesginChart;
        private DevExpress.XtraEditors.GroupControl gSQL;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private ToadSpinEdit seTop;
        #endregion Component Designer generated code

        #region Public variables
        /// <summary>
        /// These tables are set by the host before Edit Chart is used. AssignDataSource picks one
        /// of them by the chart's section.
        /// </summary>
        public DataTable SessionData { get; set; }
        public DataTable SQLData { get; set; }
        public DataTable WaitData { get; set; }
        public DataTable LockData { get; set; }

        /// <summary>
        /// Both values are read live from the controls. The designer defaults are checked for
        /// checkEdit1 and 1000 for seTop, and a TopN of 0 is the value shown as "All".
        /// </summary>
        public bool ExcludeMonitorProcess { get => checkEdit1.Checked; }
        public decimal TopN { get => (decimal)seTop.EditValue; }
        #endregion Public variables
    }
}
