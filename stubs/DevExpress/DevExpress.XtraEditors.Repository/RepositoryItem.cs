// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Editor settings for a grid cell or bar item.</summary>
    public partial class RepositoryItem : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public string Name { get; set; }
        public object Tag { get; set; }
        public bool ReadOnly { get; set; }
        public event EventHandler EditValueChanged;
        /// <summary>Tells the handlers that the editor (the sender) holds a new value.</summary>
        internal void RaiseEditValueChanged(object editor) { EditValueChanged?.Invoke(editor, EventArgs.Empty); }
        public event DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler ParseEditValue;
        public event DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler FormatEditValue;
        public virtual string EditorTypeName { get { return GetType().Name.Replace("RepositoryItem", ""); } }
    }
}
