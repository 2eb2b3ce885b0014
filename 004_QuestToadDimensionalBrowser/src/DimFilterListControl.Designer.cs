using DevExpress.XtraEditors;
using System.ComponentModel;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Quest.Toad.Util;
using Quest.Analytics.Model;

namespace Quest.Toad.DimensionalBrowser
{
    partial class DimFilterListControl
    {
        private IContainer components = null;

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
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.valuesColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.textEdit1 = new DevExpress.XtraEditors.TextEdit();
            this.closeButton = new DevExpress.XtraEditors.SimpleButton();
            this.toadTreeList1 = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toadTreeList1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxEdit1
            // 
            this.comboBoxEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxEdit1.EditValue = "Include selected";
            this.comboBoxEdit1.Location = new System.Drawing.Point(4, 6);
            this.comboBoxEdit1.Margin = new System.Windows.Forms.Padding(4, 6, 4, 4);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] {
            "Include selected",
            "Exclude selected"});
            this.comboBoxEdit1.Size = new System.Drawing.Size(600, 22);
            this.comboBoxEdit1.TabIndex = 0;
            this.comboBoxEdit1.EditValueChanged += new System.EventHandler(this.comboBoxEdit1_EditValueChanged);
            // 
            // valuesColumn
            // 
            this.valuesColumn.Caption = "Values";
            this.valuesColumn.FieldName = "Values";
            this.valuesColumn.MinWidth = 32;
            this.valuesColumn.Name = "valuesColumn";
            this.valuesColumn.Visible = true;
            this.valuesColumn.VisibleIndex = 0;
            // 
            // textEdit1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textEdit1, 2);
            this.textEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textEdit1.Location = new System.Drawing.Point(4, 36);
            this.textEdit1.Margin = new System.Windows.Forms.Padding(4);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.NullValuePrompt = "Search";
            this.textEdit1.Properties.NullValuePromptShowForEmptyValue = true;
            this.textEdit1.Size = new System.Drawing.Size(632, 22);
            this.textEdit1.TabIndex = 5;
            // 
            // closeButton
            // 
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.Location = new System.Drawing.Point(612, 4);
            this.closeButton.Margin = new System.Windows.Forms.Padding(4);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(24, 24);
            this.closeButton.TabIndex = 6;
            // 
            // toadTreeList1
            // 
            this.toadTreeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.tableLayoutPanel1.SetColumnSpan(this.toadTreeList1, 2);
            this.toadTreeList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toadTreeList1.FixedLineWidth = 3;
            this.toadTreeList1.Location = new System.Drawing.Point(4, 66);
            this.toadTreeList1.Margin = new System.Windows.Forms.Padding(4);
            this.toadTreeList1.MinWidth = 27;
            this.toadTreeList1.Name = "toadTreeList1";
            this.toadTreeList1.OptionsBehavior.AutoNodeHeight = false;
            this.toadTreeList1.OptionsBehavior.Editable = false;
            this.toadTreeList1.OptionsFind.AllowIncrementalSearch = true;
            this.toadTreeList1.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.toadTreeList1.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            this.toadTreeList1.OptionsView.ShowButtons = false;
            this.toadTreeList1.OptionsView.ShowColumns = false;
            this.toadTreeList1.OptionsView.ShowHorzLines = false;
            this.toadTreeList1.OptionsView.ShowIndicator = false;
            this.toadTreeList1.OptionsView.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.None;
            this.toadTreeList1.RowHeight = 21;
            this.toadTreeList1.Size = new System.Drawing.Size(632, 469);
            this.toadTreeList1.TabIndex = 4;
            this.toadTreeList1.TreeLevelWidth = 24;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.MinWidth = 43;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 100;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.textEdit1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.toadTreeList1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxEdit1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.closeButton, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(640, 539);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // DimFilterListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DimFilterListControl";
            this.Size = new System.Drawing.Size(640, 539);
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toadTreeList1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
