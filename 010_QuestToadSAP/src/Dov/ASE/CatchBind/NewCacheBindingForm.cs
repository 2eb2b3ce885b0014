/*
 * Runs sp_bindcache for one named cache from a small modal form. The constructor shows only the
 * fields the binding kind needs and prefills the database. The OK handler then picks the call's
 * parameter count from that same kind and executes it on the connection. OK closes the form only
 * when the call succeeds, so after the error box the user's entries stay in place.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Dov.ASE.CatchBind
{
    /// <summary>
    /// Binds a database, table or index to a named data cache (sp_bindcache): the user names
    /// the object, OK runs the binding on the connection.
    /// </summary>
    public class NewCacheBindingForm : Form
    {
        private readonly CacheBindingObjectType _bindType;
        private readonly string _cacheName;
        private readonly IConnection _connection;
        private readonly TextBox txtDatabase = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox txtObject = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox txtIndex = new TextBox { Dock = DockStyle.Top };

        public NewCacheBindingForm(CacheBindingObjectType bindType, ITrl trl, string cacheName, IConnection connection)
        {
            _bindType = bindType;
            _cacheName = cacheName;
            _connection = connection;
            this.Text = Global.GetString("Bind to cache ") + cacheName;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Global.GetString("OK") };
            ok.Click += (s, e) => this.Bind();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.CancelButton = cancel;
            // A database binding needs only the database box, a table binding adds the table box,
            // and only an index binding shows the index box as well.
            txtObject.Visible = bindType != CacheBindingObjectType.Database;
            txtIndex.Visible = bindType == CacheBindingObjectType.Index;
            // Top-docked controls are added bottom to top because WinForms places the last added
            // Top control highest, so the form reads Database, Table, Index from the top.
            this.Controls.Add(txtIndex);
            // Each label copies its box's Visible, so these lines must stay after the Visible
            // assignments above.
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Index:"), Visible = txtIndex.Visible });
            this.Controls.Add(txtObject);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Table (owner.table):"), Visible = txtObject.Visible });
            this.Controls.Add(txtDatabase);
            this.Controls.Add(new Label { Dock = DockStyle.Top, Text = Global.GetString("Database:") });
            this.Controls.Add(buttons);
            // Prefills the database from the TRL's schema; a null TRL or parser leaves the box
            // empty.
            if (trl != null && trl.Parser != null) txtDatabase.Text = trl.Parser.Schema;
        }

        private void Bind()
        {
            try
            {
                // The cast is inside the try, so a connection of another type ends in the error
                // box like a failed call.
                var connection = (Connection)_connection;
                switch (_bindType)
                {
                    case CacheBindingObjectType.Database:
                        connection.Execute("exec sp_bindcache ?, ?", _cacheName, txtDatabase.Text);
                        break;
                    case CacheBindingObjectType.Table:
                        connection.Execute("exec sp_bindcache ?, ?, ?", _cacheName, txtDatabase.Text, txtObject.Text);
                        break;
                    // Index bindings, and any other kind, pass cache, database, table and index in
                    // that order.
                    default:
                        connection.Execute("exec sp_bindcache ?, ?, ?, ?", _cacheName, txtDatabase.Text, txtObject.Text, txtIndex.Text);
                        break;
                }
                // Reached only when Execute did not throw; setting DialogResult closes a form
                // shown with ShowDialog.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
