/*
 * A drop-down of tablespace names for one connection. Assigning Connection clears the list and
 * reloads it from a TABLESPACELIST query. TablespaceName reads and writes the shown text, and
 * TablespaceChanged forwards the combo box's SelectedIndexChanged event.
 */
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl;
using Quest.Toad.Trl;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.DB2.Doe
{
    public sealed partial class TablespaceListControl : BaseUserControl
    {
        #region Private Members
        private Connection connection;
        #endregion

        #region Constructor

        /// <summary> 
        /// Constructor
        /// </summary> 
        public TablespaceListControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Interface
        [Browsable(false)]
        public Connection Connection
        {
            get { return connection; }
            set
            {
                // Assigning the same connection again does nothing. Assigning null clears the list
                // and leaves it empty.
                if (connection != value)
                {
                    connection = value;
                    cbTablespace.Items.Clear();
                    if (connection != null)
                    {
                        ITrl typeTrl = connection.TypeTrl;

                        TrlParser parser = new TrlParser(typeTrl);
                        parser.Type = "TABLESPACELIST";
                        // The schema filter comes from the combo box's current text, trimmed.
                        parser.Schema = cbTablespace.Text.Trim();

                        // Connection returns the field just assigned, so the query runs against
                        // the new connection.
                        TablespaceListTrl trlList = new TablespaceListTrl(parser.Trl, parser, Connection);
                        foreach (ITrl trl in trlList.GetTrls())
                        {
                            // The combo box is Sorted in the designer, so names show in
                            // alphabetical order whatever order the query returns them in.
                            cbTablespace.Items.Add(trl.Name);
                        }
                    }
                }
            }
        }

        [Description("Tablespace Name")]
        [Category("Database")]
        public string TablespaceName 
        {
            get { return cbTablespace.Text; }
            set { cbTablespace.Text = value; }
        }

        [Description("ListBox Control")]
        public ComboBox ListBoxControl 
        {
            get { return cbTablespace; }
        }
        #endregion

        #region Event Handlers
        private void cbTablespace_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Events
        [Browsable(true)]
        public event System.EventHandler TablespaceChanged
        {
            // Handlers attach straight to the combo box, so the sender is cbTablespace, not this
            // control.
            add { this.cbTablespace.SelectedIndexChanged += value; }
            remove { this.cbTablespace.SelectedIndexChanged -= value; }
        }
        #endregion

    }
}
