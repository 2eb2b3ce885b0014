/*
 * A DevExpress user control for entering one resource limit: login, application, time range, limit
 * type and value, when it is enforced, the action taken when it is exceeded, and its scope.
 * Assigning Trl fills the combo boxes and then disables the dependent editors. Selection changes
 * on the login, application and limit-type combos call SetControlState, which enables, disables
 * and clears the enforcement, action and scope editors. Callers read the entries through the
 * public properties, with Action, Scope and Enforced turned into integer codes. Error reports
 * validation problems, and IsAlter locks the fields that identify an existing limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.Application;
using Quest.Toad.SAP.Trl.ASE.TimeRange;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.ResourceLimit
{
    public class ResourceLimitAddControl : BaseUserControl
    {
        /// <summary>
        /// Holds the connection source passed to the Trl setter. It stays null until a non-null
        /// value is assigned outside design mode.
        /// </summary>
        private ITrl trl = null;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private TrlListComboBox cbRangeName;
        private TrlListComboBox cbAppName;
        /// <summary>
        /// After Trl is set, index 0 of the login and application combos is a placeholder ("All
        /// Users" or "All Applications"). Error, LoginName, Application and the selection handler
        /// all read index 0 as "nothing chosen".
        /// </summary>
        private TrlListComboBox cbLoginUser;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private TrlListComboBox cbLimitType;
        private TrlListComboBox cbAction;
        private DevExpress.XtraEditors.CheckEdit ceEnforced1;
        private DevExpress.XtraEditors.CheckEdit ceEnforced2;
        private DevExpress.XtraEditors.CheckEdit ceScope1;
        private DevExpress.XtraEditors.CheckEdit ceScope2;
        private DevExpress.XtraEditors.CheckEdit ceScope3;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.SpinEdit seLimitValue;

        /// <summary>
        /// The editors are created empty here. No combo has items until Trl is assigned.
        /// </summary>
        public ResourceLimitAddControl()
        {
            InitializeComponent();
        }

		/// <summary>
		/// The first two states follow the login and application selection. The other four match
		/// the four limit-type captions, and cbLimitType_SelectedIndexChanged picks between them.
		/// </summary>
		private enum ConfigState
		{
            /// <summary>
            /// 无人和无登录
            /// </summary>
            noUserAndLogin = 1,
            /// <summary>
            /// 有人或登录
            /// </summary>
            haveUserOrLogin = 2,
            /// <summary>
            /// io成本逻辑读
            /// </summary>
            ioCost = 3,
            /// <summary>
            ///  经过的时间
            /// </summary>
            elapsedTime = 4,
            /// <summary>
            /// 行计数
            /// </summary>
            rowCount = 5,
            /// <summary>
            /// tempdb
            /// </summary>
            tempdbSpace = 6
		}

        /// <summary>
        /// Sets which editors are enabled and clears checkboxes that become unavailable. The two
        /// login/application states cover the type and value editors too. The four type states
        /// leave those two alone and never uncheck a box they enable, so the user's earlier choices
        /// are kept. The caller applies a login/application state first and a type state on top of
        /// it.
        /// </summary>
        private void SetControlState(ConfigState state)
        {
            switch (state)
            {
                // Every editor below is disabled, and the action resets to "Issue a warning". This
                // also covers the type combo and the value spin edit.
                case ConfigState.noUserAndLogin:
                    //限制类型
                    cbLimitType.Enabled = false;
                    //限制值
                    seLimitValue.Enabled = false;
                    //激活限制
                    ceEnforced1.Enabled = false;
                    ceEnforced1.Checked = false;
                    ceEnforced2.Enabled = false;
                    ceEnforced2.Checked = false;
                    //限制超过时执行的操作
                    cbAction.Enabled = false;
                    cbAction.SelectedIndex = 0;
                    //限制作用范围
                    ceScope1.Enabled = false;
                    ceScope1.Checked = false;
                    ceScope2.Enabled = false;
                    ceScope2.Checked = false;
                    ceScope3.Enabled = false;
                    ceScope3.Checked = false;
                    break;
                // The type and value editors open up, but enforcement, action and scope stay
                // locked until a type state is applied on top.
                case ConfigState.haveUserOrLogin:
                    //限制类型
                    cbLimitType.Enabled = true;
                    //限制值
                    seLimitValue.Enabled = true;
                    //激活限制
                    ceEnforced1.Enabled = false;
                    ceEnforced1.Checked = false;
                    ceEnforced2.Enabled = false;
                    ceEnforced2.Checked = false;
                    //限制超过时执行的操作
                    cbAction.Enabled = false;
                    cbAction.SelectedIndex = 0;
                    //限制作用范围
                    ceScope1.Enabled = false;
                    ceScope1.Checked = false;
                    ceScope2.Enabled = false;
                    ceScope2.Checked = false;
                    ceScope3.Enabled = false;
                    ceScope3.Checked = false;
                    break;
                // For io_cost, both enforcement boxes are available, and "Query" is the only scope
                // allowed.
                case ConfigState.ioCost:
                    //激活限制
                    ceEnforced1.Enabled = true;
                    ceEnforced2.Enabled = true;
                    //限制超过时执行的操作
                    cbAction.Enabled = true;
                    //限制作用范围
                    ceScope1.Enabled = true;
                    ceScope2.Enabled = false;
                    ceScope2.Checked = false;
                    ceScope3.Enabled = false;
                    ceScope3.Checked = false;
                    break;
                // For elapsed_time, only "During execution" enforcement is allowed. "Query Batch"
                // and "Transaction" are the allowed scopes, so Scope can return 2, 4 or 6.
                case ConfigState.elapsedTime:
                    //激活限制
                    ceEnforced1.Enabled = false;
                    ceEnforced1.Checked = false;
                    ceEnforced2.Enabled = true;
                    //限制超过时执行的操作
                    cbAction.Enabled = true;
                    //限制作用范围
                    ceScope1.Enabled = false;
                    ceScope1.Checked = false;
                    ceScope2.Enabled = true;
                    ceScope3.Enabled = true;
                    break;
                // For row_count, only "During execution" enforcement is allowed, and "Query" is
                // the only scope.
                case ConfigState.rowCount:
                    //激活限制
                    ceEnforced1.Enabled = false;
                    ceEnforced1.Checked = false;
                    ceEnforced2.Enabled = true;
                    //限制超过时执行的操作
                    cbAction.Enabled = true;
                    //限制作用范围
                    ceScope1.Enabled = true;
                    ceScope2.Enabled = false;
                    ceScope2.Checked = false;
                    ceScope3.Enabled = false;
                    ceScope3.Checked = false;
                    break;
                // For tempdb_space, all three scope boxes are cleared, so Scope returns null for
                // this type.
                case ConfigState.tempdbSpace:
                    //激活限制
                    ceEnforced1.Enabled = false;
                    ceEnforced1.Checked = false;
                    ceEnforced2.Enabled = true;
                    //限制超过时执行的操作
                    cbAction.Enabled = true;
                    //限制作用范围
                    ceScope1.Enabled = false;
                    ceScope1.Checked = false;
                    ceScope2.Enabled = false;
                    ceScope2.Checked = false;
                    ceScope3.Enabled = false;
                    ceScope3.Checked = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The setter is the point where the control gets its data. Each assignment inserts another
        /// placeholder and appends the four types and four actions again, so a second assignment
        /// leaves duplicate entries.
        /// </summary>
        public ITrl Trl
        {
            get
            {
                return trl;
            }
            set
            {
                // A null value, or any value while in design mode, returns before trl is stored
                // and leaves the combos empty.
                if (value == null)
                    return;

                if (Global.InDesignMode)
                    return;

                trl = value;

                // The login, application and time-range lists come from list objects built on the
                // same connection.
                cbLoginUser.Trl = new LoginListTrl(value.Connection);
                cbLoginUser.Properties.Items.BeginUpdate();
                // The placeholder is inserted after the Trl list is attached, so it sits ahead of
                // the real logins at index 0. Selecting it makes LoginName return null.
                cbLoginUser.Properties.Items.Insert(0, new DevExpress.XtraEditors.Controls.ImageComboBoxItem("All Users", null, 428));
                cbLoginUser.Properties.Items.EndUpdate();
                if (cbLoginUser.Properties.Items.Count > 0)
                    cbLoginUser.SelectedIndex = 0;

                cbAppName.Trl = new ApplicationListTrl(value.Connection);
                cbAppName.Properties.Items.BeginUpdate();
                cbAppName.Properties.Items.Insert(0, new DevExpress.XtraEditors.Controls.ImageComboBoxItem("All Applications", null, 759));
                cbAppName.Properties.Items.EndUpdate();
                if (cbAppName.Properties.Items.Count > 0)
                    cbAppName.SelectedIndex = 0;

                cbRangeName.Trl = new TimeRangeListTrl(value.Connection);

                // The captions added here must match the strings switched on in
                // cbLimitType_SelectedIndexChanged. LimitType returns the caption unchanged, for
                // example "row_count".
                cbLimitType.Properties.Items.BeginUpdate();
                cbLimitType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("row_count", 242));
                cbLimitType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("elapsed_time", 242));
                cbLimitType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("io_cost", 242));
                cbLimitType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("tempdb_space", 242));
                cbLimitType.Properties.Items.EndUpdate();
                cbLimitType.SelectedIndex = 0;

                cbAction.Properties.Items.BeginUpdate();
                // The order here matches the codes 1 to 4 in Action. A caption changed here must
                // also be changed in both switches there.
                cbAction.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Issue a warning",243));
                cbAction.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Abort the query batch",243));
                cbAction.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Abort the transaction",243));
                cbAction.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Kill the session",243));
                cbAction.Properties.Items.EndUpdate();
                cbAction.SelectedIndex = 0;

                // Both placeholders are selected at this point, so the final state locks
                // everything. Any type state applied by the selection changes above is overridden.
                SetControlState(ConfigState.noUserAndLogin);
            }
        }

        /// <summary>
        /// Returns an empty string when the entries are acceptable, or a single message otherwise.
        /// The login/application check comes first.
        /// </summary>
        public string Error
        {
            get
            {
                string errMsg = string.Empty;
                // Index 0 on both combos means both placeholders are selected, so no login or
                // application was chosen.
                if (this.cbLoginUser.SelectedIndex == 0 && this.cbAppName.SelectedIndex == 0)
                    return "Please specify a login name or an application name.";

                int v = -1;
                // The decimal is converted to text and parsed. For 5, "5" parses to 5, the values
                // compare equal and no message is set. For 2.5, parsing fails and 2.5 is not below
                // 1, so the else branch reports it. For 0.5, parsing fails and v becomes 0, but
                // 0.5 < 1 enters the first branch, where 0.5 != 0 sets the message.
                if (int.TryParse(this.seLimitValue.Value.ToString(), out v) == true || this.seLimitValue.Value < 1)
                {
                    if (this.seLimitValue.Value != v)
                        errMsg = "Limit value is incorrect."; 
                }
                else
                    errMsg = "Limit value is incorrect.";//Limit不能为小数

                return errMsg;
            }
        }

        /// <summary>
        /// Returns the selected login caption. It returns null when nothing is selected or when the
        /// "All Users" placeholder is selected.
        /// </summary>
        public string LoginName
        {
            get
            {
                if (this.cbLoginUser.SelectedItem != null)
                {
                    if (this.cbLoginUser.SelectedIndex == 0)
                        return null;
                    return this.cbLoginUser.SelectedItem.ToString();
                }
                return null;
            }
            set
            {
                // Selection is delegated to the combo's name lookup.
                this.cbLoginUser.SelectItemByName(value);
            }
        }

        public string Application
        {
            get
            {
                if (this.cbAppName.SelectedItem != null)
                {
                    if (this.cbAppName.SelectedIndex == 0)
                        return null;
                    return this.cbAppName.SelectedItem.ToString();
                }
                return null;
            }
            set
            {
                this.cbAppName.SelectItemByName(value);
            }
        }

        /// <summary>
        /// Unlike the login and application combos, this one has no placeholder, so any selected
        /// caption is returned.
        /// </summary>
        public string TimeRange
        {
            get
            {
                if (this.cbRangeName.SelectedItem != null)
                    return this.cbRangeName.SelectedItem.ToString();
                return null;
            }
            set
            {
                this.cbRangeName.SelectItemByName(value);
            }
        }

        public int? LimitValue
        {
            get
            {
                int v = -1;
                // When parsing fails, for example on a fractional value, TryParse sets v to 0. So
                // this returns 0 and never null.
                int.TryParse(this.seLimitValue.Value.ToString(), out v);
                return v;
            }
            set
            {
                // Null falls back to 1, the spin edit's minimum.
                if (value != null)
                    this.seLimitValue.Value = value.Value;
                else
                    this.seLimitValue.Value = 1;
            }
        }

        public string LimitType
        {
            get
            {
                if (this.cbLimitType.SelectedItem != null)
                    return this.cbLimitType.SelectedItem.ToString();
                return null;
            }
            set
            {
                this.cbLimitType.SelectItemByName(value);
            }
        }

        /// <summary>
        /// Maps the selected caption to a code: 1 warning, 2 abort batch, 3 abort transaction, 4
        /// kill session. Any other caption, or no selection, gives null.
        /// </summary>
        public int? Action
        {
            get
            {
                int? v = null;
                if (cbAction.SelectedItem != null)
                {
                    switch (cbAction.SelectedItem.ToString())
                    {
                        case "Issue a warning":
                            return 1;
                        case "Abort the query batch":
                            return 2;
                        case "Abort the transaction":
                            return 3;
                        case "Kill the session":
                            return 4;
                    }
                }

                return v;
            }
            set 
            {
                // Null or a code outside 1 to 4 leaves the current selection unchanged.
                if (value != null&&value.HasValue == true)
                {
                    switch (value.Value)
                    {
                        case 1:
                            this.cbAction.SelectItemByName("Issue a warning");
                            break;
                        case 2:
                            this.cbAction.SelectItemByName("Abort the query batch");
                            break;
                        case 3:
                            this.cbAction.SelectItemByName("Abort the transaction");
                            break;
                        case 4:
                            this.cbAction.SelectItemByName("Kill the session");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The codes behave like bits: Query 1, Query Batch 2, Transaction 4. Only four
        /// combinations are recognised. Batch plus Transaction gives 6, while Query combined with
        /// anything, or no box checked, gives null.
        /// </summary>
        public int? Scope
        {
            get
            {
                if (this.ceScope1.Checked == true && this.ceScope2.Checked == false && this.ceScope3.Checked == false)
                    return 1;
                else if (this.ceScope1.Checked == false && this.ceScope2.Checked == true && this.ceScope3.Checked == false)
                    return 2;
                else if (this.ceScope1.Checked == false && this.ceScope2.Checked == true && this.ceScope3.Checked == true)
                    return 6;
                else if (this.ceScope1.Checked == false && this.ceScope2.Checked == false && this.ceScope3.Checked == true)
                    return 4;

                return null;
            }
            set
            {
                if (value != null && value.HasValue == true)
                {
                    switch (value.Value)
                    {
                        case 1:
                            this.ceScope1.Checked = true;
                            this.ceScope2.Checked = false;
                            this.ceScope3.Checked = false;
                            break;
                        case 2:
                            this.ceScope1.Checked = false;
                            this.ceScope2.Checked = true;
                            this.ceScope3.Checked = false;
                            break;
                        case 4:
                            this.ceScope1.Checked = false;
                            this.ceScope2.Checked = false;
                            this.ceScope3.Checked = true;
                            break;
                        case 6:
                            this.ceScope1.Checked = false;
                            this.ceScope2.Checked = true;
                            this.ceScope3.Checked = true;
                            break;
                        // An unrecognised non-null code clears all three boxes. A null code
                        // changes nothing.
                        default:
                            this.ceScope1.Checked = false;
                            this.ceScope2.Checked = false;
                            this.ceScope3.Checked = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The codes are 1 for before execution, 2 for during, and 3 for both. The both-checked
        /// test comes first so that it is not reported as 1.
        /// </summary>
        public int? Enforced
        {
            get
            {
                if (this.ceEnforced1.Checked == true && this.ceEnforced2.Checked == true)
                    return 3;
                else if (this.ceEnforced1.Checked == true)
                    return 1;
                else if (this.ceEnforced2.Checked == true)
                    return 2;

                return null;
            }
            set
            {
                if (value != null && value.HasValue == true)
                {
                    switch (value.Value)
                    {
                        case 1:
                            this.ceEnforced1.Checked = true;
                            this.ceEnforced2.Checked = false;
                            break;
                        case 2:
                            this.ceEnforced1.Checked = false;
                            this.ceEnforced2.Checked = true;
                            break;
                        case 3:
                            this.ceEnforced1.Checked = true;
                            this.ceEnforced2.Checked = true;
                            break;
                        // An unrecognised non-null code clears both boxes. A null code changes
                        // nothing.
                        default:
                            this.ceEnforced1.Checked = false;
                            this.ceEnforced2.Checked = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Only true has an effect; false re-enables nothing. The action combo and the limit value
        /// stay editable. A later selection change on the type, login or application combos runs
        /// SetControlState, which re-enables some of these boxes, so this is applied after the
        /// values are loaded.
        /// </summary>
        public bool IsAlter
        {
            set
            {
                if (value == true)
                {
                    this.cbLoginUser.Enabled = false;
                    this.cbAppName.Enabled = false;
                    this.cbRangeName.Enabled = false;
                    this.cbLimitType.Enabled = false;
                    this.ceEnforced1.Enabled = false;
                    this.ceEnforced2.Enabled = false;
                    this.ceScope1.Enabled = false;
                    this.ceScope2.Enabled = false;
                    this.ceScope3.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 登录和应用的值改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbLoginAndApp_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both branches then run the limit-type handler with null arguments, so the type state
            // lands on top. In the first branch the type and value editors stay disabled, but the
            // type state re-enables its own enforcement, action and scope boxes.
            if (this.cbLoginUser.SelectedIndex == 0 && this.cbAppName.SelectedIndex == 0)
            {
                SetControlState(ConfigState.noUserAndLogin);
                cbLimitType_SelectedIndexChanged(null, null);
            }
            else
            {
                SetControlState(ConfigState.haveUserOrLogin);
                cbLimitType_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// 限制类型值改变时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbLimitType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Before Trl is set the combo has no items, so this returns early. The method reads
            // only the combo, so the null sender and arguments passed from the login/application
            // handler are harmless.
            if (this.cbLimitType.SelectedItem == null)
                return;
            switch (this.cbLimitType.SelectedItem.ToString())
            {
                case "row_count":
                    SetControlState(ConfigState.rowCount);
                    break;
                case "elapsed_time":
                    SetControlState(ConfigState.elapsedTime);
                    break;
                case "io_cost":
                    SetControlState(ConfigState.ioCost);
                    break;
                case "tempdb_space":
                    SetControlState(ConfigState.tempdbSpace);
                    break;
                // A caption outside the four known types leaves the editor states as they are.
                default:
                    return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only during an explicit dispose, then lets the
            // base class release the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the editors. It wires the login and application combos to one shared
        /// handler and the type combo to its own handler. The limit value starts at 1, with a range
        /// of 1 to 999999.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbRangeName = new TrlListComboBox();
            this.cbAppName = new TrlListComboBox();
            this.cbLoginUser = new TrlListComboBox();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.cbLimitType = new TrlListComboBox();
            this.cbAction = new TrlListComboBox();
            this.ceEnforced1 = new DevExpress.XtraEditors.CheckEdit();
            this.ceEnforced2 = new DevExpress.XtraEditors.CheckEdit();
            this.ceScope1 = new DevExpress.XtraEditors.CheckEdit();
            this.ceScope2 = new DevExpress.XtraEditors.CheckEdit();
            this.ceScope3 = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.seLimitValue = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbRangeName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLoginUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLimitType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAction.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnforced1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnforced2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceScope1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceScope2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceScope3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLimitValue.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(18, 67);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(205, 13);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "Specify a time range for this resource limit:";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(18, 44);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(89, 13);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "Application  Name:";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(18, 18);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(59, 13);
            this.labelControl1.TabIndex = 8;
            this.labelControl1.Text = "Login Name:";
            // 
            // cbRangeName
            // 
            this.cbRangeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbRangeName, "");
            this.helpTopicProvider.SetHelpTopic(this.cbRangeName, "");
            this.cbRangeName.Location = new System.Drawing.Point(113, 85);
            this.cbRangeName.Name = "cbRangeName";
            this.cbRangeName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRangeName.Size = new System.Drawing.Size(251, 20);
            this.cbRangeName.TabIndex = 4;
            this.cbRangeName.Trl = null;
            this.cbRangeName.TrlWithOwner = null;
            // 
            // cbAppName
            // 
            this.cbAppName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbAppName, "");
            this.helpTopicProvider.SetHelpTopic(this.cbAppName, "");
            this.cbAppName.Location = new System.Drawing.Point(113, 41);
            this.cbAppName.Name = "cbAppName";
            this.cbAppName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAppName.Size = new System.Drawing.Size(251, 20);
            this.cbAppName.TabIndex = 3;
            this.cbAppName.Trl = null;
            this.cbAppName.TrlWithOwner = null;
            this.cbAppName.SelectedIndexChanged += new System.EventHandler(this.cbLoginAndApp_SelectedIndexChanged);
            // 
            // cbLoginUser
            // 
            this.cbLoginUser.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbLoginUser, "");
            this.helpTopicProvider.SetHelpTopic(this.cbLoginUser, "");
            this.cbLoginUser.Location = new System.Drawing.Point(113, 15);
            this.cbLoginUser.Name = "cbLoginUser";
            this.cbLoginUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbLoginUser.Size = new System.Drawing.Size(251, 20);
            this.cbLoginUser.TabIndex = 5;
            this.cbLoginUser.Trl = null;
            this.cbLoginUser.TrlWithOwner = null;
            this.cbLoginUser.SelectedIndexChanged += new System.EventHandler(this.cbLoginAndApp_SelectedIndexChanged);
            // 
            // labelControl5
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl5, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl5, "");
            this.labelControl5.Location = new System.Drawing.Point(18, 152);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(54, 13);
            this.labelControl5.TabIndex = 11;
            this.labelControl5.Text = "Limit value:";
            // 
            // labelControl4
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl4, "");
            this.labelControl4.Location = new System.Drawing.Point(18, 124);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(74, 13);
            this.labelControl4.TabIndex = 12;
            this.labelControl4.Text = "Resource type:";
            // 
            // cbLimitType
            // 
            this.cbLimitType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbLimitType, "");
            this.helpTopicProvider.SetHelpTopic(this.cbLimitType, "");
            this.cbLimitType.Location = new System.Drawing.Point(113, 124);
            this.cbLimitType.Name = "cbLimitType";
            this.cbLimitType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbLimitType.Size = new System.Drawing.Size(251, 20);
            this.cbLimitType.TabIndex = 10;
            this.cbLimitType.Trl = null;
            this.cbLimitType.TrlWithOwner = null;
            this.cbLimitType.SelectedIndexChanged += new System.EventHandler(this.cbLimitType_SelectedIndexChanged);
            // 
            // cbAction
            // 
            this.cbAction.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.cbAction, "");
            this.helpTopicProvider.SetHelpTopic(this.cbAction, "");
            this.cbAction.Location = new System.Drawing.Point(113, 241);
            this.cbAction.Name = "cbAction";
            this.cbAction.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbAction.Size = new System.Drawing.Size(251, 20);
            this.cbAction.TabIndex = 4;
            this.cbAction.Trl = null;
            this.cbAction.TrlWithOwner = null;
            // 
            // ceEnforced1
            // 
            this.helpTopicProvider.SetHelpFile(this.ceEnforced1, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEnforced1, "");
            this.ceEnforced1.Location = new System.Drawing.Point(111, 200);
            this.ceEnforced1.Name = "ceEnforced1";
            this.ceEnforced1.Properties.Caption = "Before execution";
            this.ceEnforced1.Size = new System.Drawing.Size(116, 19);
            this.ceEnforced1.TabIndex = 21;
            // 
            // ceEnforced2
            // 
            this.helpTopicProvider.SetHelpFile(this.ceEnforced2, "");
            this.helpTopicProvider.SetHelpTopic(this.ceEnforced2, "");
            this.ceEnforced2.Location = new System.Drawing.Point(243, 200);
            this.ceEnforced2.Name = "ceEnforced2";
            this.ceEnforced2.Properties.Caption = "During execution";
            this.ceEnforced2.Size = new System.Drawing.Size(111, 19);
            this.ceEnforced2.TabIndex = 21;
            // 
            // ceScope1
            // 
            this.helpTopicProvider.SetHelpFile(this.ceScope1, "");
            this.helpTopicProvider.SetHelpTopic(this.ceScope1, "");
            this.ceScope1.Location = new System.Drawing.Point(111, 282);
            this.ceScope1.Name = "ceScope1";
            this.ceScope1.Properties.Caption = "Query";
            this.ceScope1.Size = new System.Drawing.Size(61, 19);
            this.ceScope1.TabIndex = 21;
            // 
            // ceScope2
            // 
            this.helpTopicProvider.SetHelpFile(this.ceScope2, "");
            this.helpTopicProvider.SetHelpTopic(this.ceScope2, "");
            this.ceScope2.Location = new System.Drawing.Point(178, 282);
            this.ceScope2.Name = "ceScope2";
            this.ceScope2.Properties.Caption = "Query Batch";
            this.ceScope2.Size = new System.Drawing.Size(102, 19);
            this.ceScope2.TabIndex = 21;
            // 
            // ceScope3
            // 
            this.helpTopicProvider.SetHelpFile(this.ceScope3, "");
            this.helpTopicProvider.SetHelpTopic(this.ceScope3, "");
            this.ceScope3.Location = new System.Drawing.Point(284, 282);
            this.ceScope3.Name = "ceScope3";
            this.ceScope3.Properties.Caption = "Transaction";
            this.ceScope3.Size = new System.Drawing.Size(99, 19);
            this.ceScope3.TabIndex = 21;
            // 
            // labelControl6
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl6, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl6, "");
            this.labelControl6.Location = new System.Drawing.Point(18, 223);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(188, 13);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "What to do when the limit is exceeded?";
            // 
            // labelControl7
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
            this.labelControl7.Location = new System.Drawing.Point(18, 266);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(142, 13);
            this.labelControl7.TabIndex = 11;
            this.labelControl7.Text = "Specify the scope of the limit.";
            // 
            // labelControl8
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl8, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl8, "");
            this.labelControl8.Location = new System.Drawing.Point(18, 183);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(362, 13);
            this.labelControl8.TabIndex = 11;
            this.labelControl8.Text = "Specify whether the limit is enforced before and/or during query execution.";
            // 
            // seLimitValue
            // 
            this.seLimitValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.seLimitValue.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.seLimitValue, "");
            this.helpTopicProvider.SetHelpTopic(this.seLimitValue, "");
            this.seLimitValue.Location = new System.Drawing.Point(113, 149);
            this.seLimitValue.Name = "seLimitValue";
            this.seLimitValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seLimitValue.Properties.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            0});
            this.seLimitValue.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.seLimitValue.Size = new System.Drawing.Size(251, 20);
            this.seLimitValue.TabIndex = 22;
            // 
            // ResourceLimitAddControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.seLimitValue);
            this.Controls.Add(this.ceEnforced2);
            this.Controls.Add(this.ceScope1);
            this.Controls.Add(this.ceScope3);
            this.Controls.Add(this.ceScope2);
            this.Controls.Add(this.ceEnforced1);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.labelControl6);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.cbLimitType);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cbAction);
            this.Controls.Add(this.cbRangeName);
            this.Controls.Add(this.cbAppName);
            this.Controls.Add(this.cbLoginUser);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ResourceLimitAddControl";
            this.Size = new System.Drawing.Size(392, 321);
            ((System.ComponentModel.ISupportInitialize)(this.cbRangeName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAppName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLoginUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbLimitType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbAction.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnforced1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceEnforced2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceScope1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceScope2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ceScope3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seLimitValue.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
