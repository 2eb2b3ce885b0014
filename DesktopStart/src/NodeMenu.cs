using System;
using System.Windows.Forms;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace DesktopStart
{
    /// <summary>
    /// The host browser's object menu on a node (right click): Drop (the drop dialog of the node's plug-in, else the
    /// node's drop script), Rename (its rename script for the name typed), Create like (the node's editor on a new object
    /// like it), Lock and Unlock (hub objects, through the hub client's lock helper), Open (a published automation script, in
    /// the automation designer as opened from the hub).
    /// </summary>
    public static class NodeMenu
    {
        public static void Attach(TreeView tree, Action<Action> run, Action<TreeNode> refresh, Func<ITrl, Quest.Toad.Doe.DropEditForm> dropDialog, Func<bool> editable, Action createLike)
        {
            var menu = new ContextMenuStrip { Name = "nodeMenu" };
            ITrl trl = null;
            TreeNode node = null;
            var drop = menu.Items.Add("Drop", null, (s, e) => run(() =>
            {
                var dialog = dropDialog(trl);
                if (dialog != null)
                {
                    // the plug-in's drop dialog: the node, its drop options and script; its OK drops it
                    using (dialog)
                    {
                        dialog.Open(trl, true);
                        if (dialog.ShowDialog(tree.FindForm()) == DialogResult.OK) refresh(node.Parent);
                    }
                    return;
                }
                if (Ask("Drop " + trl.Name + "?")) { Execute(trl, ((ITrlDrop)trl).GetDropSql(null)); refresh(node.Parent); }
            }));
            var rename = menu.Items.Add("Rename...", null, (s, e) => run(() =>
            {
                string name = Prompt("Rename " + trl.Name, trl.Name);
                if (string.IsNullOrEmpty(name) || name == trl.Name) return;
                Execute(trl, ((ITrlRename)trl).GetRenameSQL(name));
                var post = trl as ITrlPostRename;
                if (post != null && post.GetPostRenameSQL(name) != null) Execute(trl, post.GetPostRenameSQL(name));
                refresh(node.Parent);
            }));
            var createLikeItem = menu.Items.Add("Create like...", null, (s, e) => run(createLike));
            var lockItem = menu.Items.Add("Lock", null, (s, e) => run(() => { Quest.Toad.CloudDB.Trl.LockUnlock.LockObject(trl, new[] { trl }, false); refresh(node); }));
            var unlockItem = menu.Items.Add("Unlock", null, (s, e) => run(() => { Quest.Toad.CloudDB.Trl.LockUnlock.UnlockObject(trl, new[] { trl }, false); refresh(node); }));
            // the script as the hub keeps its file, in a new automation window opened from the hub (its Publish republishes it)
            var open = menu.Items.Add("Open", null, (s, e) => run(() => Quest.Toad.Automation.AutomationForm.DoOpenFromServer(HubFile(trl), trl, new System.Collections.Generic.List<Quest.Toad.ConnectionManager.ConnectMediator>())));
            tree.NodeMouseClick += (s, e) =>
            {
                if (e.Button != MouseButtons.Right) return;
                node = e.Node;
                trl = node.Tag as ITrl;
                if (trl == null) return;
                tree.SelectedNode = node;
                bool hubObject = trl is ITrlLockable || trl is Quest.Toad.CloudDB.Trl.CloudDatabaseTrl && !string.IsNullOrEmpty(new TrlParser(trl).DatabaseObject);
                drop.Enabled = trl is ITrlDrop;
                rename.Enabled = trl is ITrlRename;
                createLikeItem.Enabled = editable();
                lockItem.Enabled = unlockItem.Enabled = hubObject;
                open.Visible = trl is Quest.Toad.CloudDB.Trl.CloudAutomationScriptTrl;
                menu.Show(tree, e.Location);
            };
        }

        private static void Execute(ITrl trl, string sql)
        {
            ((Connection)trl.Connection).Execute(sql);
            LiveCache.InvalidateCache(trl.Location, true);
        }

        /// <summary>A hub object's file: its blob's chunks in order.</summary>
        private static System.IO.MemoryStream HubFile(ITrl trl)
        {
            var file = new System.IO.MemoryStream();
            using (System.Data.IDataReader reader = ((Connection)trl.Connection).Query("SELECT data FROM hub_information_schema.hub_get_blob_data WHERE database_name = ? AND blob_name = ? ORDER BY chunk", trl.Parser.Schema, trl.Parser.DatabaseObject))
                while (reader.Read()) { var chunk = (byte[])reader[0]; file.Write(chunk, 0, chunk.Length); }
            return file;
        }

        private static bool Ask(string question)
        {
            return MessageBox.Show(question, "Drop", MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        private static string Prompt(string title, string value)
        {
            using (var form = new Form { Text = title, Width = 360, Height = 120, StartPosition = FormStartPosition.CenterParent, Name = "renameForm" })
            {
                var box = new TextBox { Text = value, Dock = DockStyle.Top, Name = "newName" };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(box);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog() == DialogResult.OK ? box.Text.Trim() : null;
            }
        }
    }
}
