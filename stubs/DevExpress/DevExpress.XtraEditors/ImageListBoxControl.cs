// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A list with images (a WinForms ListBox).</summary>
    public partial class ImageListBoxControl : BaseImageListBoxControl, System.ComponentModel.ISupportInitialize
    {
        public object ImageList { get; set; }
        public int ItemCount { get { return Items.Count; } }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
