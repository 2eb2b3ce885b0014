// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public BorderStyles ButtonsStyle { get; set; }
    }
}
