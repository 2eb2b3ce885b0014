/*
 * A read-only tree that shows tables as root nodes, each with one child node per column. Add
 * accepts only the ASE or SA table Trl types. Each node's Tag holds its Trl, and SelectedTrl reads
 * it back from the focused node. Clear removes all nodes.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class MultiTableTreeListControl : DevExpress.XtraTreeList.TreeList
    {
        private TreeListColumn _treeColumn;

        private System.ComponentModel.IContainer components = null;

        public MultiTableTreeListControl()
        {
            InitializeComponent();
            // The tree has a single visible column, added here, which holds every node's text. Its
            // caption comes from Global.GetString.
            this.StateImageList = Toad.Util.Global.ImageList;
            this.OptionsBehavior.Editable = false;
            this.OptionsView.ShowIndicator = false;
            _treeColumn = base.Columns.Add();
            _treeColumn.Caption = Toad.Util.Global.GetString("Table");
            _treeColumn.Visible = true;
        }

        public void Add(Toad.Trl.ITrl trl)
        {
            if (trl == null)
                return;

            // Any other Trl type gets a single root node holding an error text and no Tag.
            // SelectedTrl returns null when that node is focused.
            if (!(trl is Quest.Toad.SAP.Trl.ASE.Table.TableTrl) && !(trl is Quest.Toad.SAP.Trl.SA.Table.TableTrl))
            {
                this.AppendNode(new object[] { "Passing in trl is not the type Trl.ASE.Table.TableTrl or Trl.SA.Table.TableTrl" }, null);
                return;
            }

            // The caption joins the parser's first Extra entry and the name with a dot, e.g. "dba"
            // and "t1" give "dba.t1". -1 makes it a root node.
            TreeListNode node = this.AppendNode(new object[] { trl.Parser.Extra[0]+"."+trl.Name }, -1, 111, 111, 111);
            node.Tag = trl;
            // The Trl is cast to ITrlColumnList to get its column Trls. Both accepted table types
            // are used through this cast.
            TrlCollection coll = (trl as ITrlColumnList).GetColumnTrls();
            foreach (ITrl i in coll)
            {
                string datatype = string.Empty;

                // A column that is not the ASE column type is cast to the SA one, and that cast
                // throws for any other type.
                if (i is Quest.Toad.SAP.Trl.ASE.Column.ColumnTrl)
                    datatype = ( (Quest.Toad.SAP.Trl.ASE.Column.ColumnTrl)i).Datatype;
                else
                    datatype = ((Quest.Toad.SAP.Trl.SA.Column.ColumnTrl)i).Datatype;

                // Primary-key columns get a different image index from other columns. Each child
                // node is added under the table node's Id and tagged with its column Trl.
                if (i.PrimaryKey())
                {
                    this.AppendNode(new object[] { i.Name + " (" + datatype + ")" },
                    node.Id, 58, 58, 58).Tag = i;
                }
                else
                {
                    this.AppendNode(new object[] { i.Name + " (" + datatype + ")" },
                    node.Id, 157, 157, 157).Tag = i;

                }
            }
            // The whole tree is expanded after each Add, including tables added earlier.
            this.ExpandAll();
        }

        public void Clear()
        {
            this.ClearNodes();
        }

        /// <summary>
        /// Returns either a table Trl or a column Trl, depending on which node has focus.
        /// </summary>
        public Toad.Trl.ITrl SelectedTrl
        {
            get
            {
                if (FocusedNode != null)
                    return ((Toad.Trl.ITrl)FocusedNode.Tag);
                else
                    return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
