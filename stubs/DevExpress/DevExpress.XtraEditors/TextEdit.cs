// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor (a WinForms TextBox); EditValue is its text.</summary>
    public partial class TextEdit : TextBox
    {
        public TextEdit() { Properties = CreateProperties(); }

        protected virtual RepositoryItemTextEdit CreateProperties() { return new RepositoryItemTextEdit(); }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemTextEdit Properties { get; private set; }

        public event EventHandler EditValueChanged;
        /// <summary>
        /// Declared but never raised by this stub, unlike DevExpress, which raises
        /// EditValueChanging before the value changes.
        /// </summary>
        public event ChangingEventHandler EditValueChanging;
        public ToolTipController ToolTipController { get; set; }
        public string ToolTip { get; set; }
        public object OldEditValue { get; private set; }
        public bool IsModified { get { return Modified; } set { Modified = value; } }

        public virtual object EditValue
        {
            // EditValue always reads back as a string here, and as an empty string after null or
            // DBNull is assigned, whereas DevExpress keeps the object that was assigned.
            get { return Text; }
            set { Text = value == null || value == DBNull.Value ? string.Empty : Convert.ToString(value); }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
            OldEditValue = Text;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (Properties.PasswordChar != '\0') PasswordChar = Properties.PasswordChar;
            if (Properties.MaxLength > 0) MaxLength = Properties.MaxLength;
            ReadOnly = ReadOnly || Properties.ReadOnly;
        }

        public void SelectAll(bool dummy) { SelectAll(); }
    }
}
