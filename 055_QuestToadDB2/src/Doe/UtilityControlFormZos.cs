using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Controls running z/OS utilities: the selected utilities (by UTILID) are stopped with
    /// -TERM UTILITY(utilid); the view's node is refreshed afterwards.
    /// </summary>
    public class UtilityControlFormZos : Form
    {
        private readonly ListBox utilityList = new ListBox { Dock = DockStyle.Fill };
        private List<FastRow> selectedList;

        public UtilityControlFormZos()
        {
            Text = Global.GetString("Terminate Utilities");
            Size = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button close = new Button { Text = Global.GetString("Close"), DialogResult = DialogResult.Cancel };
            Button terminate = new Button { Text = Global.GetString("Terminate"), Width = 100 };
            terminate.Click += (s, e) => Terminate();
            close.Click += (s, e) => Close();
            buttons.Controls.Add(close);
            buttons.Controls.Add(terminate);
            Controls.Add(utilityList);
            Controls.Add(buttons);
            CancelButton = close;
        }

        public IConnection Connection { get; set; }

        /// <summary>The utility rows chosen in the view (each with its UTILID).</summary>
        public List<FastRow> SelectedList
        {
            get { return selectedList; }
            set
            {
                selectedList = value;
                utilityList.Items.Clear();
                if (value != null)
                    foreach (FastRow row in value)
                        utilityList.Items.Add(CommandFor(row));
            }
        }

        /// <summary>The nodes whose data is refreshed after the utilities are stopped.</summary>
        public TrlCollection TrlList { get; set; }

        private static string CommandFor(FastRow row)
        {
            return "-TERM UTILITY(" + row["UTILID"].ToString().Trim() + ")";
        }

        private void Terminate()
        {
            if (selectedList == null || Connection == null)
                return;
            StringBuilder answers = new StringBuilder();
            foreach (FastRow row in selectedList)
            {
                string command = CommandFor(row);
                try
                {
                    foreach (string line in Quest.Toad.DB2.Dov.DB2CancelThreadForm.Run(Connection, command))
                        answers.AppendLine(line);
                }
                catch (Exception ex)
                {
                    answers.AppendLine(command + ": " + ex.Message);
                }
            }
            if (TrlList != null)
                foreach (ITrl trl in TrlList)
                {
                    CachedTrl cached = trl as CachedTrl;
                    if (cached != null)
                        cached.InvalidateCache();
                }
            MessageBox.Show(this, answers.ToString(), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
        }
    }
}
