// Stand-in for the desktop host's connection dialog: pick one of the saved connections and open it.
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionForm : Form
    {
        private readonly ListBox list = new ListBox();

        public ConnectionForm(ConnectMediator selected)
        {
            Text = "Connections";
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 320;
            list.Dock = DockStyle.Fill;
            foreach (ConnectMediator mediator in ConnectionHierarchy.Instance.Items)
                list.Items.Add(mediator);
            if (selected != null)
                list.SelectedItem = ConnectionHierarchy.FindFirstConnection(selected);
            list.DoubleClick += (s, e) => { if (list.SelectedItem != null) DialogResult = DialogResult.OK; };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "Connect", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public ConnectMediator SelectedMediator
        {
            get { return list.SelectedItem as ConnectMediator; }
        }

        /// <summary>The opened connection the user picked, or null when cancelled.</summary>
        public static IConnection ShowConnectionDialog(ConnectMediator selected, bool allowMultiple, bool connect)
        {
            using (ConnectionForm form = new ConnectionForm(selected))
            {
                if (form.ShowDialog() != DialogResult.OK || form.SelectedMediator == null)
                    return null;
                return ConnectionFacade.GetConnection(form.SelectedMediator, connect);
            }
        }

        public static IConnection ShowConnectionDialog(ConnectMediator selected, string caption, bool allowMultiple, bool connect)
        {
            using (ConnectionForm form = new ConnectionForm(selected))
            {
                if (!string.IsNullOrEmpty(caption))
                    form.Text = caption;
                if (form.ShowDialog() != DialogResult.OK || form.SelectedMediator == null)
                    return null;
                return ConnectionFacade.GetConnection(form.SelectedMediator, connect);
            }
        }

        /// <summary>Opens the picked connection and makes it the current one.</summary>
        public static void ShowConnectionDialogAndSetCurrent()
        {
            Connection connection = ShowConnectionDialog(null, false, true) as Connection;
            if (connection != null)
                Global.CurrentConnection = connection;
        }
    }
}
