// Stand-in for the desktop host's report designer document: the design panel with its report, and the field list.
using System.Windows.Forms;
using DevExpress.XtraReports.UI;

namespace Quest.Toad.DataReport
{
    public partial class ReportDesignerForm : Form
    {
        public ReportDesignerForm()
        {
            Panel = new ReportDesignPanel();
            FieldList = new ReportFieldList();
        }

        public ReportDesignPanel Panel { get; private set; }

        public ReportFieldList FieldList { get; private set; }
    }
}
