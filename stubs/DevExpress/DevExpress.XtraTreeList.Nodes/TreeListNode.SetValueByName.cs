// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNode
    {
        /// <summary>Sets the value of the column with that field name (or caption).</summary>
        public void SetValue(string columnName, object value)
        {
            if (TreeList == null) return;
            for (int i = 0; i < TreeList.Columns.Count; i++)
            {
                var c = TreeList.Columns[i];
                if (c.FieldName == columnName || c.Caption == columnName || c.Name == columnName) { SetValue(i, value); return; }
            }
        }
    }
}
