using System;
using System.Collections;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Controls
{
    /// <summary>
    /// A list of parameters with the selected one's properties beside it, and Add and Remove.
    /// Derived controls hold the list and make new items (CreateParameter).
    /// </summary>
    public abstract class ParameterListControl : BaseUserControlWithTrl
    {
        private readonly ListBox listParameters;
        private readonly PropertyGrid propertyGrid;

        protected ParameterListControl()
        {
            listParameters = new ListBox { Dock = DockStyle.Left, Width = 180 };
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            ToolStrip tools = new ToolStrip { Dock = DockStyle.Top };
            tools.Items.Add(new ToolStripButton(Quest.Toad.Util.Global.GetString("Add"), null, (s, e) => NewParameter()));
            tools.Items.Add(new ToolStripButton(Quest.Toad.Util.Global.GetString("Remove"), null, (s, e) => RemoveSelected()));
            listParameters.SelectedIndexChanged += (s, e) => propertyGrid.SelectedObject = listParameters.SelectedItem;
            propertyGrid.PropertyValueChanged += (s, e) => RefreshList();
            Controls.Add(propertyGrid);
            Controls.Add(listParameters);
            Controls.Add(tools);
        }

        /// <summary>
        /// The parameters edited.
        /// </summary>
        protected abstract IList ParameterList { get; }

        /// <summary>
        /// A new parameter for the object the control edits.
        /// </summary>
        protected abstract object CreateParameter();

        /// <summary>
        /// Adds a new parameter and selects it.
        /// </summary>
        public void NewParameter()
        {
            if (Trl == null)
                return;
            object parameter = CreateParameter();
            ParameterList.Add(parameter);
            RefreshList();
            listParameters.SelectedItem = parameter;
        }

        protected void RefreshList()
        {
            object selected = listParameters.SelectedItem;
            listParameters.Items.Clear();
            foreach (object parameter in ParameterList)
                listParameters.Items.Add(parameter);
            if (selected != null && listParameters.Items.Contains(selected))
                listParameters.SelectedItem = selected;
        }

        private void RemoveSelected()
        {
            if (listParameters.SelectedItem == null)
                return;
            ParameterList.Remove(listParameters.SelectedItem);
            RefreshList();
        }
    }
}
