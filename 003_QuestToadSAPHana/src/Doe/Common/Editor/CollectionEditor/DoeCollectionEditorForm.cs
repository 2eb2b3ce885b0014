/*
 * Shows a caller's list in a dialog and edits it in place. Each element is wrapped in an ItemData
 * for the list box, and selecting one puts its NodeData in the property grid. Add and Remove
 * change the caller's IList first and then the list box. New elements come from
 * CreateItemInstanceHandler, called with ItemObjectType. Set Collection and the handler before
 * showing the form, since the list box is filled only when Collection is assigned.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.SAPHana.Doe.Common.Editor.CollectionEditor
{
    /// <summary>
    /// Edits a collection in place: its items on the left (each an ItemData), the selected item's
    /// properties on the right, with Add and Remove. New items come from
    /// CreateItemInstanceHandler. A read-only form (Editable false) only shows the items.
    /// </summary>
    public class DoeCollectionEditorForm : Form
    {
        private readonly ListBox listItems;
        private readonly PropertyGrid propertyGrid;
        private readonly Button buttonAdd;
        private readonly Button buttonRemove;
        private IList collection;
        private bool editable = true;

        public DoeCollectionEditorForm()
        {
            listItems = new ListBox { Dock = DockStyle.Left, Width = 200, DisplayMember = "Text" };
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };
            buttonAdd = new Button { Text = Quest.Toad.Util.Global.GetString("Add") };
            buttonRemove = new Button { Text = Quest.Toad.Util.Global.GetString("Remove") };
            Button buttonClose = new Button { Text = Quest.Toad.Util.Global.GetString("Close"), DialogResult = DialogResult.OK };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow the first control added sits at the right edge, so the row
            // reads Add, Remove, Close from left to right.
            buttons.Controls.Add(buttonClose);
            buttons.Controls.Add(buttonRemove);
            buttons.Controls.Add(buttonAdd);
            // Docking is laid out from the last control added to the first, so the button row
            // takes the bottom, the list the left side, and the grid fills what remains; changing
            // this order changes the layout.
            Controls.Add(propertyGrid);
            Controls.Add(listItems);
            Controls.Add(buttons);
            AcceptButton = buttonClose;
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterParent;

            listItems.SelectedIndexChanged += (s, e) =>
            {
                ItemData item = listItems.SelectedItem as ItemData;
                propertyGrid.SelectedObject = item != null ? item.NodeData : null;
            };
            buttonAdd.Click += buttonAdd_Click;
            buttonRemove.Click += buttonRemove_Click;
        }

        /// <summary>
        /// Makes a new item for the collection; null means items cannot be added.
        /// </summary>
        public Func<ToadObjectType, object> CreateItemInstanceHandler { get; set; }

        /// <summary>
        /// The kind of object new items are made for.
        /// </summary>
        public ToadObjectType ItemObjectType { get; set; }

        public bool Editable
        {
            get { return editable; }
            set
            {
                editable = value;
                // Read-only disables only the buttons and the grid; the list box stays enabled, so
                // items can still be selected.
                buttonAdd.Enabled = buttonRemove.Enabled = value;
                propertyGrid.Enabled = value;
            }
        }

        public IList Collection
        {
            get { return collection; }
            set
            {
                collection = value;
                // Replacing the collection rebuilds the list from scratch; null leaves it empty,
                // and Add and Remove then do nothing.
                listItems.Items.Clear();
                if (value != null)
                {
                    foreach (object item in value)
                        listItems.Items.Add(new ItemData(item) { Text = Convert.ToString(item) });
                }
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (collection == null || CreateItemInstanceHandler == null)
                return;
            object item = CreateItemInstanceHandler(ItemObjectType);
            if (item == null)
                return;
            collection.Add(item);
            // Items.Add returns the new index, so the added item becomes the selection and its
            // properties appear in the grid at once.
            listItems.SelectedIndex = listItems.Items.Add(new ItemData(item) { Text = Convert.ToString(item) });
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            ItemData item = listItems.SelectedItem as ItemData;
            if (collection == null || item == null)
                return;
            collection.Remove(item.NodeData);
            listItems.Items.Remove(item);
        }
    }
}
