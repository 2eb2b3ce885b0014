// Stand-in for the desktop host's report field list: a tree of the report data source's tables and columns.
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.DataReport
{
    public class ReportFieldList : TreeView
    {
        public void UpdateDataSource(IDesignerHost host, DataSet dataSet)
        {
            Nodes.Clear();
            if (dataSet == null)
                return;
            foreach (DataTable table in dataSet.Tables)
            {
                TreeNode node = Nodes.Add(table.TableName);
                foreach (DataColumn column in table.Columns)
                    node.Nodes.Add(column.ColumnName);
            }
        }
    }
}
