// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;
namespace DevExpress.XtraGrid.FilterEditor
{
    /// <summary>The filter editor dialog of a grid view.</summary>
    public class FilterBuilder : Form
    {
        public FilterBuilder()
        {
            FilterControl = new DevExpress.XtraEditors.FilterControl { Dock = DockStyle.Fill, Multiline = true };
            Controls.Add(FilterControl);
        }

        public DevExpress.XtraEditors.FilterControl FilterControl { get; private set; }
    }
}
