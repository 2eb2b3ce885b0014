// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public bool AllowGrayed { get; set; }
        public System.Drawing.Image PictureChecked { get; set; }
        public System.Drawing.Image PictureGrayed { get; set; }
        public System.Drawing.Image PictureUnchecked { get; set; }
        public object ValueGrayed { get; set; }
    }
}
