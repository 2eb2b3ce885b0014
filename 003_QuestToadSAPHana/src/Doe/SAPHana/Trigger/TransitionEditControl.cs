/*
 * Binds a trigger's transition settings to two controls. The combo box writes the chosen variable
 * type into the TriggerEditData given to LoadData, and the grid edits its TransitionCollection
 * directly. The grid is disabled while the type is NONE.
 */
using System;
using System.Windows.Forms;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// The trigger editor's transition page: whether the variables are rows or tables (or none),
    /// and a list of NEW/OLD variable names, edited straight into the editor's TriggerEditData.
    /// </summary>
    public class TransitionEditControl : UserControl
    {
        private readonly ComboBox cbVariableType;
        private readonly DataGridView grid;
        private TriggerEditData data;

        public TransitionEditControl()
        {
            cbVariableType = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
            // The items are the enum values themselves, so the selection can be cast back to
            // TransitionVariableType.
            cbVariableType.Items.AddRange(new object[] { TransitionVariableType.NONE, TransitionVariableType.ROW, TransitionVariableType.TABLE });
            cbVariableType.SelectedIndexChanged += cbVariableType_SelectedIndexChanged;

            grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            // The combo column lists the TransitionType values and has that ValueType, so a bound
            // Type value matches one of its entries.
            grid.Columns.Add(new DataGridViewComboBoxColumn { DataPropertyName = "Type", HeaderText = Quest.Toad.Util.Global.GetString("Transition"), DataSource = Enum.GetValues(typeof(TransitionType)), ValueType = typeof(TransitionType) });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Name", HeaderText = Quest.Toad.Util.Global.GetString("Name") });

            Controls.Add(grid);
            Controls.Add(cbVariableType);
        }

        public void LoadData(TriggerEditData editData)
        {
            data = editData;
            // Setting the selection raises SelectedIndexChanged; data is already assigned, so the
            // handler writes the same type back.
            cbVariableType.SelectedItem = data.VariableType;
            grid.DataSource = data.TransitionCollection;
            grid.Enabled = data.VariableType != TransitionVariableType.NONE;
        }

        private void cbVariableType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Before LoadData there is nothing to write to.
            if (data == null || cbVariableType.SelectedItem == null)
                return;
            data.VariableType = (TransitionVariableType)cbVariableType.SelectedItem;
            grid.Enabled = data.VariableType != TransitionVariableType.NONE;
        }
    }
}
