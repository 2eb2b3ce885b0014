using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    /// <summary>
    /// Tree of one table and its columns (each node's Tag is the column TRL), as used to pick the
    /// columns joined in a join index.
    /// </summary>
    public class TableTreeListControl : DevExpress.XtraTreeList.TreeList
    {
        private ITrl _tableTrl;

        public ITrl Trl { get; set; }

        /// <summary>The table shown; setting it lists its columns under it.</summary>
        public ITrl TableTrl
        {
            get { return this._tableTrl; }
            set
            {
                this._tableTrl = value;
                this.ClearNodes();
                if (value == null) return;
                TreeListNode tableNode = this.AppendNode(new object[] { value.Name }, null);
                tableNode.Tag = value;
                var columnList = value as ITrlColumnList;
                if (columnList != null)
                {
                    foreach (ITrl column in columnList.GetColumnTrls())
                    {
                        this.AppendNode(new object[] { column.Name }, tableNode).Tag = column;
                    }
                }
                this.ExpandAll();
            }
        }

        /// <summary>The name of the table shown, or empty.</summary>
        public string TableName
        {
            get { return this._tableTrl == null ? string.Empty : this._tableTrl.Name; }
        }
    }
}
