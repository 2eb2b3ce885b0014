using System;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.DB2Wrapper;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe
{
    /// <summary>
    /// Sets the impact priority (throttling) of running LUW utilities: each utility node
    /// (UTILITY/schema/id/type/priority/partition) gets the priority chosen, through the
    /// administrative API on its partition.
    /// </summary>
    public class UtilityControlForm : Form
    {
        private readonly ListBox utilityList = new ListBox { Dock = DockStyle.Fill };
        private readonly NumericUpDown priority = new NumericUpDown { Minimum = 0, Maximum = 100, Value = 50, Width = 60 };
        private TrlCollection trlList;

        public UtilityControlForm()
        {
            Text = Global.GetString("Utility Impact Priority");
            Size = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button close = new Button { Text = Global.GetString("Close"), DialogResult = DialogResult.Cancel };
            Button apply = new Button { Text = Global.GetString("Set Priority"), Width = 100 };
            apply.Click += (s, e) => SetPriority();
            close.Click += (s, e) => Close();
            buttons.Controls.Add(close);
            buttons.Controls.Add(apply);
            buttons.Controls.Add(priority);
            buttons.Controls.Add(new Label { Text = Global.GetString("Priority:"), AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            Controls.Add(utilityList);
            Controls.Add(buttons);
            CancelButton = close;
        }

        public IConnection Connection { get; set; }

        /// <summary>The utility nodes whose priority is set.</summary>
        public TrlCollection TrlList
        {
            get { return trlList; }
            set
            {
                trlList = value;
                utilityList.Items.Clear();
                if (value != null)
                    foreach (ITrl trl in value)
                    {
                        string[] parts = Parts(trl);
                        utilityList.Items.Add(string.Format("{0} {1} ({2})", parts[0], parts[1], parts[2]));
                    }
            }
        }

        /// <summary>Id, type, priority and partition of a utility node.</summary>
        private static string[] Parts(ITrl trl)
        {
            string[] path = trl.Location.TrimEnd('/').Split('/');
            string[] parts = new string[4];
            for (int i = 0; i < 4; i++)
                parts[i] = path.Length >= 4 - i ? TrlParser.Decode(path[path.Length - 4 + i]) : string.Empty;
            return parts;
        }

        private void SetPriority()
        {
            if (trlList == null || Connection == null)
                return;
            ConnectMediator options = Connection.ConnectOptions;
            UtilityControl control = new UtilityControl(null, options == null ? null : options.UserName, 0);
            string password = options == null || options.Password == null ? string.Empty : Encryption.Decrypt(options.Password);
            try
            {
                foreach (ITrl trl in trlList)
                {
                    string[] parts = Parts(trl);
                    int partition;
                    int.TryParse(parts[3], out partition);
                    control.SetUtilImpact(password, partition, Convert.ToInt32(parts[0]), (int)priority.Value);
                }
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
