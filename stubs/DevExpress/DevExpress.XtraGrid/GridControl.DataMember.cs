// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid
{
    public partial class GridControl
    {
        private string dataMember;

        /// <summary>The table of a DataSet data source that the grid shows.</summary>
        public string DataMember
        {
            get { return dataMember; }
            set
            {
                dataMember = value;
                System.Data.DataSet dataSet = DataSource as System.Data.DataSet;
                if (dataSet != null && !string.IsNullOrEmpty(value) && dataSet.Tables.Contains(value))
                    DataSource = dataSet.Tables[value];
            }
        }

        /// <summary>The tooltip controller of the grid (null when it has none).</summary>
        public DevExpress.Utils.ToolTipController GetToolTipController() { return ToolTipController; }
    }
}
