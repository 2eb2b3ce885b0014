/*
 * Wraps a table-type column editor in an OK/Cancel dialog. Trl and Columns pass straight through
 * to the editor control. OK closes with the edits kept, and Cancel calls the control's UndoChanges
 * before closing. GetScript renders the current columns as a TABLE (...) type clause.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Services;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Function
{
    public class TableTypeDefineForm : Toad.Gui.BaseDialogForm
    {
        private System.ComponentModel.IContainer components;
        private TableTypeColumnControl tableTypeColumnControl;
        private DevExpress.XtraEditors.SimpleButton buttonOk;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;

        public TableTypeDefineForm()
        {
            InitializeComponent();
        }


        public Toad.Trl.ITrl Trl
        {
            get { return tableTypeColumnControl.Trl; }
            set { tableTypeColumnControl.Trl = value; }
        }

        public List<TableTypeColumnProperties> Columns
        {
            get { return tableTypeColumnControl.Columns; }
            set { tableTypeColumnControl.Columns = value; }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modal dialog and leaves Columns as edited for the
            // caller.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The control's UndoChanges runs before the dialog closes, so a caller reading Columns
            // after Cancel sees the result of that undo.
            tableTypeColumnControl.UndoChanges();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Builds "TABLE (" followed by each column's "name type", then ")". For columns A INTEGER
        /// and B NVARCHAR this gives "TABLE (A INTEGER, B NVARCHAR)", and an empty list gives
        /// "TABLE ()". Only DataType.Name is written.
        /// </summary>
        public string GetScript()
        {
            StringBuilder script = new StringBuilder();
            script.Append("TABLE ");
            script.Append("(");

            for (int i = 0; i < Columns.Count; i++)
            {
                TableTypeColumnProperties column = Columns[i];
                // The separator goes before every column except the first, so there is no trailing
                // comma.
                if (i > 0)
                {
                    script.Append(", ");
                }
                script.Append(String.Format("{0} {1}", column.ParameterName, column.DataType.Name));
            }

            script.Append(")");

            return script.ToString();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tableTypeColumnControl = new Quest.Toad.SAPHana.Doe.SAPHana.Function.TableTypeColumnControl();
            this.buttonOk = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // helpTopicProvider
            // 
            this.helpTopicProvider.SetHelpFile(this.tableTypeColumnControl, "");
            this.helpTopicProvider.SetHelpTopic(this.tableTypeColumnControl, "");
            // 
            // tableTypeColumnControl
            // 
            this.tableTypeColumnControl.Location = new System.Drawing.Point(-1, 2);
            this.tableTypeColumnControl.Name = "tableTypeColumnControl";
            this.tableTypeColumnControl.Size = new System.Drawing.Size(327, 263);
            this.tableTypeColumnControl.TabIndex = 0;
            this.tableTypeColumnControl.Trl = null;
            // 
            // buttonOk
            // 
            this.globalImageListManager.SetGlobalImages(this.buttonOk, null);
            this.helpTopicProvider.SetHelpFile(this.buttonOk, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonOk, "");
            this.buttonOk.Location = new System.Drawing.Point(200, 271);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(60, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.globalImageListManager.SetGlobalImages(this.buttonCancel, null);
            this.helpTopicProvider.SetHelpFile(this.buttonCancel, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
            this.buttonCancel.Location = new System.Drawing.Point(266, 271);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(60, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // TableTypeDefineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(327, 300);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.tableTypeColumnControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableTypeDefineForm";
            this.Text = "TableTypeDefineForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
