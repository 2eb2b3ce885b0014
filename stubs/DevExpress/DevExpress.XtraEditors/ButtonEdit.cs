// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>A text editor with side buttons (the buttons are raised through Properties.ButtonClick).</summary>
    public partial class ButtonEdit : TextEdit
    {
        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemButtonEdit(); }
        public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }
        public event DevExpress.XtraEditors.Controls.ButtonPressedEventHandler ButtonClick
        {
            add { Properties.ButtonClick += value; }
            remove { Properties.ButtonClick -= value; }
        }
        public void PerformClick(DevExpress.XtraEditors.Controls.EditorButton button)
        {
            Properties.RaiseButtonClick(new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(button));
        }
    }
}
