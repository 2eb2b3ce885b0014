// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Windows.Forms;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB
{
    /// <summary>
    /// The connection panel of the hub provider: host and port of the hub, the hub user and password, the database
    /// to start in. The local hub's settings (GetBundledDatabaseMediator) are shown when nothing else is set.
    /// </summary>
    public partial class CloudDBConnectionControl : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Settings of the local hub, given to the constructor. RefreshUI shows their host, port
        /// and user instead of the options' own when the options have no host. When this is null,
        /// the options are always shown.
        /// </summary>
        private readonly CloudDBConnectMediator bundled;
        private readonly string subProviderType;
        private readonly TextBox host = new TextBox();
        private readonly NumericUpDown port = new NumericUpDown { Minimum = 0, Maximum = 65535 };
        private readonly TextBox user = new TextBox();
        private readonly TextBox password = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox database = new TextBox();
        /// <summary>
        /// The options last passed to RefreshUI. RefreshUI sets this before filling the boxes, so
        /// the change events raised while filling already carry the new options.
        /// </summary>
        private ConnectMediator current;

        public CloudDBConnectionControl(CloudDBConnectMediator mediator, string subProviderType)
        {
            bundled = mediator;
            this.subProviderType = subProviderType;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            AddRow(layout, "Host", host);
            AddRow(layout, "Port", port);
            AddRow(layout, "User", user);
            AddRow(layout, "Password", password);
            AddRow(layout, "Database", database);
            Controls.Add(layout);
            // TextChanged also fires when code sets Text, so RefreshUI itself raises OnChange once
            // for each field whose value changes.
            foreach (Control c in new Control[] { host, port, user, password, database })
                c.TextChanged += (s, e) => OnChange(new ConnectionPanelEventArgs(current));
        }

        private static void AddRow(TableLayoutPanel layout, string label, Control control)
        {
            control.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        public override void RefreshUI(ConnectMediator connectOptions)
        {
            current = connectOptions;
            // Falls back to bundled only when the options have no host. For example, an empty Host
            // with bundled set shows bundled's host, port and user, while the password and
            // database still come from the options.
            ConnectMediator shown = string.IsNullOrEmpty(connectOptions.Host) && bundled != null ? bundled : connectOptions;
            host.Text = shown.Host ?? string.Empty;
            // A non-positive port in the shown settings falls back to the options' port. The
            // result is clamped to 0..65535 because NumericUpDown throws on a value outside
            // Minimum..Maximum. For example, bundled Port 0 with options Port 3306 shows 3306.
            port.Value = Math.Max(0, Math.Min(65535, shown.Port > 0 ? shown.Port : connectOptions.Port));
            user.Text = shown.UserName ?? string.Empty;
            // The password is stored encrypted. It is decrypted only for display, and SaveChanges
            // encrypts it again.
            password.Text = Encryption.Decrypt(connectOptions.Password) ?? string.Empty;
            database.Text = connectOptions.Database ?? string.Empty;
        }

        public override void SaveChanges(ConnectMediator connectOptions)
        {
            // Every field is written back, so a form filled from bundled settings saves those
            // settings into the options.
            connectOptions.Host = host.Text.Trim();
            connectOptions.Port = (int)port.Value;
            connectOptions.UserName = user.Text.Trim();
            connectOptions.Password = Encryption.Encrypt(password.Text);
            // A blank or whitespace-only database is saved as null. Host and user are trimmed but
            // are kept even when empty, and the password is encrypted untrimmed.
            connectOptions.Database = database.Text.Trim().Length == 0 ? null : database.Text.Trim();
        }
    }
}
