// The hub client's own code, missing from the sources; written from its callers.
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>Picks the hub folder an object is published in (none: the top level).</summary>
    public partial class FolderMoveControl : UserControl
    {
        /// <summary>
        /// Each hub folder's node carries its folder id in Tag. The "(no folder)" node's Tag is
        /// null.
        /// </summary>
        public readonly TreeView FolderSelectionList = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        public readonly Button okButton = new Button { Text = "OK" };
        public readonly Button cancelButton = new Button { Text = "Cancel" };
        /// <summary>
        /// Kept from Initialize. CreateWorkbookFolder needs it, so Initialize must be called first.
        /// </summary>
        private IConnection connection;

        public FolderMoveControl()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            Controls.Add(FolderSelectionList);
            Controls.Add(buttons);
        }

        public void Initialize(IConnection connection) { Initialize(connection, null); }

        /// <summary>Lists the hub's folders and selects the given one.</summary>
        public void Initialize(IConnection connection, int? folderIdentifier)
        {
            this.connection = connection;
            FolderSelectionList.Nodes.Clear();
            // This node has no Tag, so selecting it gives a null SelectedFolderIdent and an empty
            // SelectedFolderName.
            var root = FolderSelectionList.Nodes.Add("(no folder)");
            var nodes = new System.Collections.Generic.Dictionary<int, TreeNode>();
            var parents = new System.Collections.Generic.Dictionary<int, int?>();
            // All folders are read before any node is attached, so a child may come before its
            // parent in the results.
            using (IDataReader reader = connection.Query("SELECT folder_id, folder_name, folder_parent FROM hub_information_schema.ui_folders ORDER BY folder_id"))
            {
                while (reader.Read())
                {
                    int id = reader.GetInt32(0);
                    nodes[id] = new TreeNode(reader.GetString(1)) { Tag = id };
                    parents[id] = reader.IsDBNull(2) ? (int?)null : reader.GetInt32(2);
                }
            }
            foreach (var pair in nodes)
            {
                TreeNode parent;
                // A folder with no parent, or whose parent was not returned, goes at the top level
                // next to "(no folder)", not under it.
                int? p = parents[pair.Key];
                (p.HasValue && nodes.TryGetValue(p.Value, out parent) ? parent.Nodes : FolderSelectionList.Nodes).Add(pair.Value);
            }
            TreeNode selected;
            // A null or unknown folderIdentifier selects the "(no folder)" node.
            FolderSelectionList.SelectedNode = folderIdentifier.HasValue && nodes.TryGetValue(folderIdentifier.Value, out selected) ? selected : root;
        }

        /// <summary>
        /// Unboxes the folder id from Tag. It gives null for the root node or when nothing is
        /// selected.
        /// </summary>
        public int? SelectedFolderIdent { get { var n = FolderSelectionList.SelectedNode; return n == null ? null : n.Tag as int?; } }
        public string SelectedFolderName { get { var n = FolderSelectionList.SelectedNode; return n == null || n.Tag == null ? string.Empty : n.Text; } }
        /// <summary>The node of the selected folder (null: no folder).</summary>
        public ITrl SelectedFolderTrl { get; set; }
        /// <summary>
        /// Depends only on the type of SelectedFolderTrl, which callers set. It is unrelated to the
        /// tree selection.
        /// </summary>
        public bool SelectedFolderSecured { get { return SelectedFolderTrl is Trl.CloudDBSecuredFolderTrl; } }

        /// <summary>The sub-folder of the selected folder with the name (null: none).</summary>
        public TreeNode GetSubfolder(string name)
        {
            var n = FolderSelectionList.SelectedNode;
            if (n == null) return null;
            // Searches one level deep with an exact, case-sensitive name match. The first match
            // wins.
            foreach (TreeNode child in n.Nodes) if (child.Text == name) return child;
            return null;
        }

        /// <summary>The folder the workbook's files go in (a sub-folder named after it); false when it could not be made.</summary>
        public bool CreateWorkbookFolder(string name, int? parentFolder, bool overwrite, out int? folderId)
        {
            // folderId starts as the parent, so a failed lookup leaves it pointing there.
            folderId = parentFolder;
            // A null parent is passed as DBNull to the procedure.
            connection.Execute("CALL hub_information_schema.ui_folder_create(?, ?)", name, parentFolder.HasValue ? (object)parentFolder.Value : System.DBNull.Value);
            // Takes the highest id among folders with this name. For example, ids 4, 9 and 12
            // named "Sales" give 12, which is the new folder only if ids rise with creation. The
            // cast throws unless connection is a Connection.
            object id = ((Connection)connection).QueryScalar("SELECT MAX(folder_id) FROM hub_information_schema.ui_folders WHERE folder_name = ?", name);
            if (id == null || id == System.DBNull.Value) return false;
            folderId = System.Convert.ToInt32(id);
            return true;
        }
    }
}
