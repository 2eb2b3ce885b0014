/*
 * Collects the three inputs for a new execution class: a typed name, a priority picked from High,
 * Medium or Low, and an engine group chosen from a list fetched by SQL. The static constructor
 * builds that SQL once for all instances. Setting Trl hands both the Trl and the query to the
 * engine group combo, so that list depends on Trl having been set. Callers read the choices back
 * through three string properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.ExecutionClass
{
    public class ExecutionClassAddControl : BaseUserControl
    {
        /// <summary>
        /// Shared by every instance; holds one query text registered under three ASE versions,
        /// 11.0.0, 12.0.0 and 15.0.0.
        /// </summary>
        private static readonly Sql SqlEngineGroups;
        ITrl trl;
        private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchComboBox sqlFetchComboBox_engineGroup;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit_executionClassPriority;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit textEdit_executionClassName;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        static ExecutionClassAddControl()
        {
            SqlEngineGroups = new Sql(typeof(ExecutionClassAddControl), "SqlEngineGroups", "List engine groups for execution class");

            // The query unions two fixed names with each name read from the
            // master.dbo.sysattributes rows the WHERE clause matches; since UNION drops
            // duplicates, a stored name equal to a fixed one appears only once.
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(@"select 'ANYENGINE' as name ");
            builder.AppendLine(@"union  ");
            builder.AppendLine(@"select 'LASTONLINE' as name  ");
            builder.AppendLine(@"union ");
            builder.AppendLine(@"SELECT object_cinfo as name  ");
            builder.AppendLine(@"FROM master.dbo.sysattributes ");
            builder.AppendLine(@"WHERE class = 6 AND attribute = 1 AND object_type = 'EG' ");
            SqlEngineGroups.Add(builder.ToString(), "ASE", "11.0.0");
            SqlEngineGroups.Add(builder.ToString(), "ASE", "12.0.0");
            SqlEngineGroups.Add(builder.ToString(), "ASE", "15.0.0");

        }

        public ExecutionClassAddControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent, because the priority combo must exist before items
            // are added to it.
            this.Init_ComboxEdit_ExecutionClassPriority();
        }

        private   void   Init_ComboxEdit_ExecutionClassPriority()
        {
            this.comboBoxEdit_executionClassPriority.Properties.Items.Add("High");
            this.comboBoxEdit_executionClassPriority.Properties.Items.Add("Medium");
            this.comboBoxEdit_executionClassPriority.Properties.Items.Add("Low");

            // Clearing the text leaves no priority preselected, so ExecutionClassPriority returns
            // an empty string until the user picks one.
            this.comboBoxEdit_executionClassPriority.Text = String.Empty;
        }

        public ITrl Trl
        {
            get
            {
                return trl;
            }
            set
            {
                // A null value is ignored and the previous Trl stays in place, so the engine group
                // combo keeps its earlier source.
                if (value == null)
                {
                    return;
                }
                this.trl = value;
                // The combo receives the Trl first and then the shared engine group query.
                this.sqlFetchComboBox_engineGroup.Trl = this.Trl;
                this.sqlFetchComboBox_engineGroup.Sql = SqlEngineGroups;
            }
        }

        public string ExecutionClassName
        {
            get
            {
                // Returns an empty string instead of throwing when the editor has not been
                // created.
                if (null == this.textEdit_executionClassName)
                {
                    return string.Empty;
                }
                return this.textEdit_executionClassName.Text;
            }
        }

        public string ExecutionClassPriority
        {
            get
            {
                if (null == this.comboBoxEdit_executionClassPriority)
                {
                    return string.Empty;
                }
                return this.comboBoxEdit_executionClassPriority.Text;
            }
        }

        public string EngineGroupName
        {
            get
            {
                if (null == this.sqlFetchComboBox_engineGroup)
                {
                    return string.Empty;
                }
                return this.sqlFetchComboBox_engineGroup.Text;

            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.sqlFetchComboBox_engineGroup = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchComboBox();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxEdit_executionClassPriority = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.textEdit_executionClassName = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchComboBox_engineGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_executionClassPriority.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_executionClassName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // sqlFetchComboBox_engineGroup
            // 
            this.sqlFetchComboBox_engineGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sqlFetchComboBox_engineGroup.Connection = null;
            helpTopicProvider.SetHelpFile(this.sqlFetchComboBox_engineGroup, "");
            helpTopicProvider.SetHelpTopic(this.sqlFetchComboBox_engineGroup, "");
            this.sqlFetchComboBox_engineGroup.Location = new System.Drawing.Point(125, 67);
            this.sqlFetchComboBox_engineGroup.Name = "sqlFetchComboBox_engineGroup";
            this.sqlFetchComboBox_engineGroup.Parameters = null;
            this.sqlFetchComboBox_engineGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.sqlFetchComboBox_engineGroup.Size = new System.Drawing.Size(215, 20);
            this.sqlFetchComboBox_engineGroup.Sql = null;
            this.sqlFetchComboBox_engineGroup.TabIndex = 11;
            this.sqlFetchComboBox_engineGroup.Trl = null;
            // 
            // labelControl3
            // 
            helpTopicProvider.SetHelpFile(this.labelControl3, "");
            helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(52, 70);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(67, 13);
            this.labelControl3.TabIndex = 10;
            this.labelControl3.Text = "Engine group:";
            // 
            // comboBoxEdit_executionClassPriority
            // 
            this.comboBoxEdit_executionClassPriority.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(this.comboBoxEdit_executionClassPriority, "");
            helpTopicProvider.SetHelpTopic(this.comboBoxEdit_executionClassPriority, "");
            this.comboBoxEdit_executionClassPriority.Location = new System.Drawing.Point(125, 41);
            this.comboBoxEdit_executionClassPriority.Name = "comboBoxEdit_executionClassPriority";
            this.comboBoxEdit_executionClassPriority.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit_executionClassPriority.Size = new System.Drawing.Size(215, 20);
            this.comboBoxEdit_executionClassPriority.TabIndex = 9;
            // 
            // labelControl2
            // 
            helpTopicProvider.SetHelpFile(this.labelControl2, "");
            helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(5, 44);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(114, 13);
            this.labelControl2.TabIndex = 8;
            this.labelControl2.Text = "Execution class priority:";
            // 
            // textEdit_executionClassName
            // 
            this.textEdit_executionClassName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            helpTopicProvider.SetHelpFile(this.textEdit_executionClassName, "");
            helpTopicProvider.SetHelpTopic(this.textEdit_executionClassName, "");
            this.textEdit_executionClassName.Location = new System.Drawing.Point(125, 15);
            this.textEdit_executionClassName.Name = "textEdit_executionClassName";
            this.textEdit_executionClassName.Size = new System.Drawing.Size(215, 20);
            this.textEdit_executionClassName.TabIndex = 7;
            // 
            // labelControl1
            // 
            helpTopicProvider.SetHelpFile(this.labelControl1, "");
            helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(13, 18);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(106, 13);
            this.labelControl1.TabIndex = 6;
            this.labelControl1.Text = "Execution class name:";
            // 
            // ExecutionClassAddControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sqlFetchComboBox_engineGroup);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.comboBoxEdit_executionClassPriority);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.textEdit_executionClassName);
            this.Controls.Add(this.labelControl1);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ExecutionClassAddControl";
            this.Size = new System.Drawing.Size(348, 104);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchComboBox_engineGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit_executionClassPriority.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_executionClassName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
