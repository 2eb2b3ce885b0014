/*
 * Shows a dialog listing the servers from the interfaces file as check boxes, all checked at
 * first, with an optional login shared by all of them. The parameterless constructor loads the
 * entries through LoadEntries. After the dialog closes, the caller reads the choice through
 * GetSelected, UserEnabled, Username and Password; Password converts between the box's plain text
 * and the encrypted form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Quest.Toad.SAP.Util;
using Quest.Toad.Util;

namespace Quest.Toad.SAP
{
    /// <summary>
    /// Lists the servers of the interfaces file (sql.ini, or the Unix interfaces layout) so the
    /// user can pick the ones to add as connections, optionally with one user and password for all.
    /// </summary>
    public class SQLInterfaceImportForm : Form
    {
        private readonly CheckedListBox listServers;
        private readonly CheckBox checkUser;
        private readonly TextBox textUser;
        private readonly TextBox textPassword;
        private readonly Button okButton;
        private readonly Button cancelButton;

        public SQLInterfaceImportForm()
            : this(LoadEntries())
        {
        }

        public SQLInterfaceImportForm(IEnumerable<QueryEntry> entries)
        {
            listServers = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (QueryEntry entry in entries)
                listServers.Items.Add(entry, true);

            checkUser = new CheckBox { Text = Global.GetString("Use this login for all connections"), AutoSize = true };
            textUser = new TextBox { Width = 160, Enabled = false };
            textPassword = new TextBox { Width = 160, Enabled = false, UseSystemPasswordChar = true };
            // The user and password boxes are editable only while the shared-login box is checked.
            checkUser.CheckedChanged += (s, e) => textUser.Enabled = textPassword.Enabled = checkUser.Checked;

            FlowLayoutPanel login = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            login.Controls.Add(checkUser);
            login.Controls.Add(new Label { Text = Global.GetString("User"), AutoSize = true });
            login.Controls.Add(textUser);
            login.Controls.Add(new Label { Text = Global.GetString("Password"), AutoSize = true });
            login.Controls.Add(textPassword);

            okButton = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK };
            cancelButton = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            // In a right-to-left flow, Cancel is added first and so ends up rightmost, with OK to
            // its left.
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            // The list is added first, so docking places the two bottom panels before it and the
            // list fills the space left. The buttons panel, added last, sits at the very bottom.
            Controls.Add(listServers);
            Controls.Add(login);
            Controls.Add(buttons);
            // Enter presses OK and Esc presses Cancel. When the form is shown modally, either
            // button closes it with its own DialogResult.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Width = 480;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            Text = Global.GetString("Import servers from the interfaces file");
        }

        /// <summary>
        /// The entries of the interfaces file in either layout, each server once.
        /// </summary>
        private static List<QueryEntry> LoadEntries()
        {
            List<QueryEntry> entries = SqlInterface.GetInterfaceServerList();
            // Entries from sql.ini come first. A Unix-layout entry is added only if no entry
            // already has its server name, ignoring case, so the sql.ini entry wins on a
            // duplicate.
            foreach (QueryEntry entry in SqlInterface.GetInterfaceServerListForUnix())
            {
                if (!entries.Any(e => string.Equals(e.ServerName, entry.ServerName, StringComparison.OrdinalIgnoreCase)))
                    entries.Add(entry);
            }
            return entries;
        }

        public bool UserEnabled
        {
            get { return checkUser.Checked; }
            set { checkUser.Checked = value; }
        }

        public string Username
        {
            get { return textUser.Text; }
            set { textUser.Text = value; }
        }

        /// <summary>
        /// The password as a mediator keeps it (encrypted).
        /// </summary>
        public string Password
        {
            // Each read encrypts the current text, and the setter expects the encrypted form. The
            // value is returned whether or not the shared login is enabled.
            get { return Encryption.Encrypt(textPassword.Text); }
            set { textPassword.Text = Encryption.Decrypt(value); }
        }

        public QueryEntry[] GetSelected()
        {
            // Returns the checked entries in list order, or an empty array when none is checked.
            return listServers.CheckedItems.Cast<QueryEntry>().ToArray();
        }
    }
}
