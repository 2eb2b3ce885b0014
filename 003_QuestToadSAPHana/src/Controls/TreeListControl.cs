/*
 * A DevExpress TreeList that shows one Trl as a root node with its direct children under it, each
 * node tagged with its Trl. Setting Trl rebuilds the whole tree, and SelectedNames and Count read
 * only the children of the first root node.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAPHana.Controls
{
    public class TreeListControl : DevExpress.XtraTreeList.TreeList {
        private ITrl trl;
        private System.ComponentModel.IContainer components;

        public ITrl Trl {
            get { return trl; }
            set {
                // In design mode the setter returns before clearing, so both the nodes and the
                // stored Trl stay unchanged.
                if (Global.InDesignMode)
                    return;
                Nodes.Clear();
                // A null value empties the tree but keeps the previous value in the trl field.
                if (value == null)
                    return;
                trl = value;
                // Parent id -1 makes this a root node; the same image index is used for the
                // normal, selected and state images.
                var rootNode = AppendNode(new object[] { Trl.Name }, -1, 93, 93, 93);
                rootNode.Tag = trl;
                // Only one level is loaded, because grandchildren are never requested.
                TrlCollection collection = trl.GetTrls();
                foreach (var child in collection) {
                    var node = AppendNode(new object[] { child.Name }, rootNode.Id, 93, 93, 93);
                    node.Tag = child;
                }
                ExpandAll();
            }
        }

        public string[] SelectedNames {
            get {
                List<string> list = new List<string>();
                if (Nodes.Count == 0)
                    return list.ToArray();
                // Every child of the root is returned, whatever the selection; a non-empty
                // "specialValue" cell is appended after a space, e.g. child "C1" with value "ASC"
                // gives "C1 ASC". Each child's Tag must hold an ITrl or the cast throws.
                foreach (TreeListNode child in Nodes[0].Nodes) {
                    string name = ((ITrl) child.Tag).Name;
                    if (child.GetValue("specialValue") != null && !string.IsNullOrEmpty(child.GetValue("specialValue").ToString()))
                        list.Add(name + " " + child.GetValue("specialValue").ToString());
                    else
                        list.Add(name);
                }
                return list.ToArray();
            }
        }

        public int Count {
            get { return Nodes.Count == 0 ? 0 : Nodes[0].Nodes.Count; }
        }

        public TreeListControl() {
            InitializeComponent();
            // Set after InitializeComponent so the image indexes used in the Trl setter resolve
            // against Global.ImageList.
            StateImageList = Global.ImageList;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
