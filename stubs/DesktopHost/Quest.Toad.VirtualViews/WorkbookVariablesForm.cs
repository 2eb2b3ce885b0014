// Stand-in for the desktop host's workbook variables dialog: a grid of the variables (name, comment, type, value, used by) to edit.
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.VirtualViews
{
    public class WorkbookVariablesForm : Form
    {
        private readonly DataGridView grid = new DataGridView();
        private readonly CheckBox promptOnRun = new CheckBox();

        public WorkbookVariablesForm()
        {
            Text = "Workbook Variables";
            StartPosition = FormStartPosition.CenterParent;
            Width = 640;
            Height = 360;
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            promptOnRun.Text = "Prompt for variables on run";
            promptOnRun.AutoSize = true;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(promptOnRun);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool PromptOnRun
        {
            get { return promptOnRun.Checked; }
            set { promptOnRun.Checked = value; }
        }

        /// <summary>
        /// Shows the variables table (columns Ref, Name, Comment, DataTypeString, Value, Used) for
        /// editing; Comment and Value can be changed. The row of the selected parameter is made current.
        /// </summary>
        public DialogResult ShowDialog(DataTable variables, IDataParameter selected)
        {
            grid.DataSource = variables;
            grid.DataBindingComplete += (s, e) =>
            {
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.ReadOnly = column.DataPropertyName != "Comment" && column.DataPropertyName != "Value";
                    if (column.DataPropertyName == "Ref")
                        column.Visible = false;
                }
                if (selected != null)
                {
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        DataRowView view = row.DataBoundItem as DataRowView;
                        if (view != null && string.Equals(view["Name"] as string, selected.ParameterName))
                            grid.CurrentCell = row.Cells["Value"];
                    }
                }
            };
            DialogResult result = ShowDialog();
            if (result == DialogResult.OK)
                grid.EndEdit();
            return result;
        }
    }
}
