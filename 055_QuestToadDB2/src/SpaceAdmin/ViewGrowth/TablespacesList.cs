using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Controls;

namespace Quest.Toad.DB2.SpaceAdmin.ViewGrowth
{
    /// <summary>
    /// The drop-down list of tablespaces whose space history is charted: each tablespace (per
    /// database partition) can be checked; with several checked, the sum mode charts their total.
    /// </summary>
    public class TablespacesList : BaseUserControl
    {
        private readonly CheckedListBox listTablespaces;
        private readonly CheckBox checkSum;
        private List<CaptureSpaceTsObject> dataSource;
        private bool updating;

        public TablespacesList()
        {
            listTablespaces = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            checkSum = new CheckBox { Dock = DockStyle.Bottom, Text = "Sum of the selected tablespaces" };
            Controls.Add(listTablespaces);
            Controls.Add(checkSum);
            listTablespaces.ItemCheck += (s, e) => BeginInvokeSelectionChanged();
            checkSum.CheckedChanged += (s, e) => OnSelectionChanged();
        }

        /// <summary>Raised when the checked tablespaces or the sum mode change.</summary>
        public event EventHandler SelectionChanged;

        public List<CaptureSpaceTsObject> DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                updating = true;
                listTablespaces.Items.Clear();
                if (value != null)
                    foreach (CaptureSpaceTsObject ts in value)
                        listTablespaces.Items.Add(new Item(ts), ts.Selected);
                updating = false;
            }
        }

        /// <summary>Whether several checked tablespaces are charted as one total.</summary>
        public bool IsSumModeEnabled
        {
            get { return checkSum.Checked; }
        }

        /// <summary>The checked tablespaces by their key (name:partition).</summary>
        public Dictionary<string, CaptureSpaceTsObject> SelectedItems
        {
            get
            {
                Dictionary<string, CaptureSpaceTsObject> result = new Dictionary<string, CaptureSpaceTsObject>();
                foreach (Item item in listTablespaces.CheckedItems)
                    result[Key(item.Tablespace)] = item.Tablespace;
                return result;
            }
        }

        /// <summary>
        /// Checks the tablespaces marked Selected; on a menu change the current checks are kept.
        /// </summary>
        public void SelectNodes(bool changeMenu, bool isMainMenu)
        {
            if (changeMenu)
                return;
            updating = true;
            for (int i = 0; i < listTablespaces.Items.Count; i++)
                listTablespaces.SetItemChecked(i, ((Item)listTablespaces.Items[i]).Tablespace.Selected);
            updating = false;
        }

        /// <summary>
        /// Checks the tablespaces named (when names are given) and gives the checked names joined
        /// by ", " for the drop-down's text.
        /// </summary>
        public string GetSelectionString(string[] names)
        {
            if (names != null)
            {
                HashSet<string> wanted = new HashSet<string>(names, StringComparer.Ordinal);
                updating = true;
                for (int i = 0; i < listTablespaces.Items.Count; i++)
                    listTablespaces.SetItemChecked(i, wanted.Contains(((Item)listTablespaces.Items[i]).Tablespace.Name));
                updating = false;
            }
            List<string> checkedNames = new List<string>();
            foreach (Item item in listTablespaces.CheckedItems)
                if (!checkedNames.Contains(item.Tablespace.Name))
                    checkedNames.Add(item.Tablespace.Name);
            return string.Join(", ", checkedNames.ToArray());
        }

        private static string Key(CaptureSpaceTsObject ts)
        {
            return ts.TablespaceName + ":" + ts.TablespacePartition;
        }

        private void BeginInvokeSelectionChanged()
        {
            // ItemCheck is raised before the check state changes, so the event is raised after it.
            if (!updating && IsHandleCreated)
                BeginInvoke(new Action(OnSelectionChanged));
        }

        private void OnSelectionChanged()
        {
            if (!updating && SelectionChanged != null)
                SelectionChanged(this, EventArgs.Empty);
        }

        private sealed class Item
        {
            public Item(CaptureSpaceTsObject tablespace)
            {
                Tablespace = tablespace;
            }

            public CaptureSpaceTsObject Tablespace { get; private set; }

            public override string ToString()
            {
                return Tablespace.NumParts > 1 ? Tablespace.Name + " (" + Tablespace.TablespacePartition + ")" : Tablespace.Name;
            }
        }
    }
}
