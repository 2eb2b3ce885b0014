/*
 * Shows a node collection read-only in a modal dialog: the constructor builds a two-column list
 * with one row per node, and Execute creates the form, shows it modally and disposes it once the
 * dialog returns.
 */
using System.Linq;
using System.Windows.Forms;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>Shows the nodes of a collection (name and kind) in a modal list, from the property grid.</summary>
    public class CNSNodesCollectionUIEditorForm : Form
    {
        private readonly ListView m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public CNSNodesCollectionUIEditorForm(NodeCollection nodes)
        {
            Text = "Objects";
            Width = 480;
            Height = 360;
            StartPosition = FormStartPosition.CenterParent;
            m_list.Columns.Add("Name", 260);
            m_list.Columns.Add("Type", 160);
            // Null nodes are skipped, so they leave no empty row; an empty collection shows just
            // the column headers.
            foreach (var node in nodes.Where(n => n != null))
                m_list.Items.Add(new ListViewItem(new[] { node.Name, node.ItemType.ToString() }));
            Controls.Add(m_list);
        }

        public static void Execute(NodeCollection nodes)
        {
            using (var form = new CNSNodesCollectionUIEditorForm(nodes))
                form.ShowDialog();
        }
    }
}
