// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a combo box editor.</summary>
    public partial class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox() { Items = new ComboBoxItemCollection(); }
        public ComboBoxItemCollection Items { get; private set; }
        public bool Sorted { get; set; }
        public int DropDownRows { get; set; }
        public event System.ComponentModel.CancelEventHandler QueryPopUp;
        public event ClosedEventHandler Closed;
        internal void RaiseClosed(object editor) { Closed?.Invoke(editor, new ClosedEventArgs(DevExpress.XtraEditors.PopupCloseMode.Normal)); }
        internal void RaiseQueryPopUp(System.ComponentModel.CancelEventArgs e) { QueryPopUp?.Invoke(this, e); }
    }
}
