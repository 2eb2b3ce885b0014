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
    public class UtilityControlForm : DB2CommandListForm
    {
        private readonly NumericUpDown priority = new NumericUpDown { Minimum = 0, Maximum = 100, Value = 50, Width = 60 };
        private TrlCollection trlList;

        public UtilityControlForm()
            : base("Utility Impact Priority", "Set Priority", 100)
        {
            buttons.Controls.Add(priority);
            buttons.Controls.Add(new Label { Text = Global.GetString("Priority:"), AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
        }

        /// <summary>The utility nodes whose priority is set.</summary>
        public TrlCollection TrlList
        {
            get { return trlList; }
            set
            {
                trlList = value;
                ListItems(value, Describe);
            }
        }

        /// <summary>The list line of a utility node: its id, type and priority.</summary>
        private static string Describe(ITrl trl)
        {
            string[] parts = Parts(trl);
            return string.Format("{0} {1} ({2})", parts[0], parts[1], parts[2]);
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

        protected override void RunAction()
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
