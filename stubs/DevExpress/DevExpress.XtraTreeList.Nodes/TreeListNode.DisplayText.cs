// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>The text of the node's value in the column with the field name.</summary>
        public string GetDisplayText(string fieldName)
        {
            int col = TreeList == null ? -1 : TreeList.Columns.FindIndex(c => c.FieldName == fieldName);
            return System.Convert.ToString(col < 0 ? null : GetValue(col));
        }
    }
}
