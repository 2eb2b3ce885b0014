/*
 * Builds the SQL Server connect panel as a two-column table of captions and inputs, fills it from
 * the connection settings and writes edits back. Every input and the authentication box raise
 * OnConnectionChanged when they change. RefreshUI decrypts the password into its box and
 * SaveChanges encrypts it again. A blank password or database is saved as null.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer
{
    /// <summary>The connect panel of SQL Server: server, port, authentication, user, password and database.</summary>
    public class SqlServerConnectionControl : BaseConnectionPropertiesPanel
    {
        private readonly TextBox _server = new TextBox { Name = "serverText" };
        private readonly NumericUpDown _port = new NumericUpDown { Name = "portNumber", Minimum = 1, Maximum = 65535, Value = SqlServerConnectMediator.DefaultPort };
        private readonly CheckBox _windowsAuthentication = new CheckBox { Name = "windowsAuthCheck", AutoSize = true };
        private readonly TextBox _user = new TextBox { Name = "userText" };
        private readonly TextBox _password = new TextBox { Name = "passwordText", UseSystemPasswordChar = true };
        private readonly TextBox _database = new TextBox { Name = "databaseText" };

        public SqlServerConnectionControl()
        {
            // Six auto-sized rows sit beside a fixed 130 pixel caption column. The Windows
            // authentication box goes in column 1 of row 2 with no caption.
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, RowCount = 6, Padding = new Padding(4) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            for (int row = 0; row < layout.RowCount; row++)
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _windowsAuthentication.Text = Global.GetString("Windows authentication");
            _windowsAuthentication.CheckedChanged += delegate
            {
                // Windows authentication disables the user and password boxes, because
                // GetConnectString leaves both out then.
                _user.Enabled = _password.Enabled = !_windowsAuthentication.Checked;
                OnConnectionChanged();
            };
            AddRow(layout, 0, "Server name", _server);
            AddRow(layout, 1, "Port", _port);
            layout.Controls.Add(_windowsAuthentication, 1, 2);
            AddRow(layout, 3, "User", _user);
            AddRow(layout, 4, "Password", _password);
            AddRow(layout, 5, "Database", _database);
            Controls.Add(layout);
            Height = 190;
        }

        private void AddRow(TableLayoutPanel layout, int row, string caption, Control control)
        {
            layout.Controls.Add(new Label { Text = Global.GetString(caption), AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            // Each input raises OnConnectionChanged on every text change, including the changes
            // RefreshUI makes.
            control.TextChanged += delegate { OnConnectionChanged(); };
            layout.Controls.Add(control, 1, row);
        }

        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            base.InitUI(connectOptions, displayStyle);
            RefreshUI(connectOptions);
        }

        public override void RefreshUI(ConnectMediator connectOptions)
        {
            if (connectOptions == null)
                return;
            _server.Text = connectOptions.HostName ?? string.Empty;
            // The port is clamped to 1..65535, and a zero or negative port falls back to 1433: 0
            // shows 1433 and 70000 shows 65535.
            _port.Value = Math.Max(_port.Minimum, Math.Min(_port.Maximum, connectOptions.Port > 0 ? connectOptions.Port : SqlServerConnectMediator.DefaultPort));
            // Setting Checked raises CheckedChanged only when the value changes, and that handler
            // sets whether the user and password boxes are enabled.
            _windowsAuthentication.Checked = connectOptions.WindowsAuthentication;
            _user.Text = connectOptions.UserName ?? string.Empty;
            _password.Text = string.IsNullOrEmpty(connectOptions.Password) ? string.Empty : Encryption.Decrypt(connectOptions.Password);
            _database.Text = connectOptions.Database ?? string.Empty;
        }

        public override void SaveChanges(ConnectMediator connectOptions)
        {
            connectOptions.HostName = _server.Text.Trim();
            // The port is saved exactly as shown, so 1433 is stored explicitly; GetConnectString
            // still leaves it out of the string.
            connectOptions.Port = (int)_port.Value;
            connectOptions.WindowsAuthentication = _windowsAuthentication.Checked;
            connectOptions.UserName = _user.Text.Trim();
            connectOptions.Password = _password.Text.Length == 0 ? null : Encryption.Encrypt(_password.Text);
            connectOptions.Database = _database.Text.Trim().Length == 0 ? null : _database.Text.Trim();
        }
    }
}
