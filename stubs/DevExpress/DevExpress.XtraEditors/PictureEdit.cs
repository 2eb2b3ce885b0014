// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>An image box (a WinForms PictureBox).</summary>
    public partial class PictureEdit : PictureBox
    {
        public PictureEdit() { Properties = new RepositoryItemPictureEdit(); SizeMode = PictureBoxSizeMode.CenterImage; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public RepositoryItemPictureEdit Properties { get; private set; }
        public IStyleController StyleController { get; set; }
        public string ToolTip { get; set; }
        public object EditValue { get { return Image; } set { Image = value as System.Drawing.Image; } }
    }
}
