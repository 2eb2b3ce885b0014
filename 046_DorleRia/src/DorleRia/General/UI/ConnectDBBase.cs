// Own code: the base of the panels that connect to a database by server (host), port, database and login, with
// the schema to use; what they hold is read and written as ConnectParams.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Lays out six labelled editors in fixed rows and copies their text into a ConnectParams
    /// object when asked. Any edit raises DataChanged unless a bulk load has set InProgress.
    /// </summary>
    public class ConnectDBBase : Base.UCBaseDC
    {
        private readonly ComboBoxEdit m_cbServer = new ComboBoxEdit();
        private readonly TextBox m_tbPort = new TextBox();
        private readonly ComboBoxEdit m_cbDatabase = new ComboBoxEdit();
        private readonly TextBox m_tbLogin = new TextBox();
        private readonly TextBox m_tbPassword = new TextBox { UseSystemPasswordChar = true };
        private readonly ComboBoxEdit m_cbSchema = new ComboBoxEdit();
        /// <summary>
        /// Refreshed from the editors only when ConnectParameters is read. DataChanged hands out
        /// this same object, so handlers needing the current text should read ConnectParameters.
        /// </summary>
        private ConnectParams m_connectParameters = new ConnectParams();

        public event ServerEventHandler DataChanged;
        public event RegisterServerEventHandler RegisterNewServer;

        /// <summary>Fills the server list (set by the dialog that owns the panel).</summary>
        public FillComboEventHandler FillServerItems;
        /// <summary>Fills the database list of the chosen server.</summary>
        public FillComboEventHandler FillDBItems;

        public ConnectDBBase()
        {
            // Rows start at 4 and are 26 px apart: Server at 4, Port 30, Database 56, User 82,
            // Password 108, Schema 134. Labels sit 3 px lower so they line up with the 20 px
            // editors.
            int y = 4;
            foreach (Control[] row in new[]
            {
                new Control[] { new Label { Text = "Server" }, m_cbServer },
                new Control[] { new Label { Text = "Port" }, m_tbPort },
                new Control[] { new Label { Text = "Database" }, m_cbDatabase },
                new Control[] { new Label { Text = "User" }, m_tbLogin },
                new Control[] { new Label { Text = "Password" }, m_tbPassword },
                new Control[] { new Label { Text = "Schema" }, m_cbSchema }
            })
            {
                row[0].SetBounds(4, y + 3, 70, 18);
                row[1].SetBounds(78, y, 160, 20);
                // The right anchor widens the editors with the panel, while the labels stay 70 px
                // wide.
                row[1].Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                Controls.Add(row[0]);
                Controls.Add(row[1]);
                y += 26;
            }
            // One handler serves all six fields; only a change in the server box reports
            // HostIsChanged as true.
            EventHandler changed = (s, e) => OnDataChanged(s == m_cbServer);
            m_cbServer.TextChanged += changed;
            m_tbPort.TextChanged += changed;
            m_cbDatabase.TextChanged += changed;
            m_tbLogin.TextChanged += changed;
            m_tbPassword.TextChanged += changed;
            m_cbSchema.TextChanged += changed;
            // Placeholder shown for "no schema"; the Schema getter reads it back as an empty
            // string.
            EmptySchemaText = "<NONE>";
        }

        public ComboBoxEdit ServersList { get { return m_cbServer; } }
        public ComboBoxEdit SchemaList { get { return m_cbSchema; } }
        /// <summary>
        /// These setters store null as an empty string.
        /// </summary>
        public string DataSource { get { return m_cbServer.Text; } set { m_cbServer.Text = value ?? string.Empty; } }
        public string Port { get { return m_tbPort.Text; } set { m_tbPort.Text = value ?? string.Empty; } }
        public string CurrentDB { get { return m_cbDatabase.Text; } set { m_cbDatabase.Text = value ?? string.Empty; } }
        public string Login { get { return m_tbLogin.Text; } set { m_tbLogin.Text = value ?? string.Empty; } }
        public string Password { get { return m_tbPassword.Text; } set { m_tbPassword.Text = value ?? string.Empty; } }
        /// <summary>
        /// Reading maps the placeholder to empty, so a box showing &lt;NONE&gt; counts as no schema
        /// in ThreeStateFillStatus. Writing stores the text as given, including the placeholder
        /// itself.
        /// </summary>
        public string Schema { get { return m_cbSchema.Text == EmptySchemaText ? string.Empty : m_cbSchema.Text; } set { m_cbSchema.Text = value ?? string.Empty; } }
        public string EmptySchemaText { get; set; }
        public bool HideSchemas { get { return !m_cbSchema.Visible; } set { m_cbSchema.Visible = !value; } }
        public bool FilledByOtherThread { get; set; }
        /// <summary>Set while the fields are loaded; no DataChanged is raised meanwhile.</summary>
        public bool InProgress { get; set; }
        public bool Refreshing { get; set; }

        public ConnectParams ConnectParameters
        {
            // Copies the editor texts into the held object before returning it. The caller gets
            // the panel's own instance, not a copy.
            get { ApplyConnection(m_connectParameters); return m_connectParameters; }
            // Null is replaced by a fresh ConnectParams. The given object is kept by reference and
            // its values are pushed into the editors.
            set { m_connectParameters = value ?? new ConnectParams(); PrepareConnection(m_connectParameters); }
        }

        /// <summary>
        /// Checked in order: a missing server or database gives NotFilled even when the schema is
        /// also empty. EmptySchema is returned only while the schema box is visible.
        /// </summary>
        public ConnectDialogFillStatus ThreeStateFillStatus
        {
            get
            {
                if (DataSource.Length == 0 || CurrentDB.Length == 0)
                    return ConnectDialogFillStatus.NotFilled;
                if (!HideSchemas && Schema.Length == 0)
                    return ConnectDialogFillStatus.EmptySchema;
                return ConnectDialogFillStatus.Filled;
            }
        }

        public bool IsFilled { get { return ThreeStateFillStatus == ConnectDialogFillStatus.Filled; } }

        /// <summary>Asks the owner to fill the server list; false when nobody fills it.</summary>
        public bool FillServerComboBox(ComboBoxEdit sender, bool bRefresh)
        {
            if (FillServerItems == null)
                return false;
            FillServerItems(sender, new ComboEventArgs());
            return true;
        }

        public void PrepareConnection(ConnectParams connect)
        {
            // InProgress suppresses the six per-field DataChanged events, and one event with
            // HostIsChanged true follows. The finally block clears the flag even if a setter
            // throws, but then the closing event is not raised.
            InProgress = true;
            try
            {
                DataSource = connect.DataSource;
                Port = connect.Port;
                CurrentDB = connect.CurrentDB;
                Login = connect.Login;
                Password = connect.Password;
                // Goes through the Schema setter, so an empty CurrentSchema leaves the box empty
                // rather than showing the placeholder.
                Schema = connect.CurrentSchema;
            }
            finally
            {
                InProgress = false;
            }
            OnDataChanged(true);
        }

        /// <summary>
        /// Reads through the getters, so a placeholder schema is stored as an empty string.
        /// </summary>
        public void ApplyConnection(ConnectParams connect)
        {
            connect.DataSource = DataSource;
            connect.Port = Port;
            connect.CurrentDB = CurrentDB;
            connect.Login = Login;
            connect.Password = Password;
            connect.CurrentSchema = Schema;
        }

        protected void DoRegisterNewServer(RegisterServerEventArgs args)
        {
            if (RegisterNewServer != null)
                RegisterNewServer(this, args);
        }

        private void OnDataChanged(bool hostChanged)
        {
            // Also returns early when nobody is subscribed. The args carry the held ConnectParams,
            // which holds the latest edits only after ConnectParameters has been read.
            if (InProgress || DataChanged == null)
                return;
            DataChanged(this, new ServerEventArgs { ConnectParameters = m_connectParameters, HostIsChanged = hostChanged });
        }
    }
}
