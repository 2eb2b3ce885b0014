// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>A drop-down of the saved connections; choosing one raises ConnectionModified, closing the list raises Closed.</summary>
    public class ConnectionComboBox : ComboBox
    {
        public ConnectionComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DisplayMember = "Name";
            DropDown += delegate { Reload(); };
            DropDownClosed += delegate { if (Closed != null) Closed(this, new ClosedEventArgs(PopupCloseMode.Normal)); };
            SelectedIndexChanged += delegate
            {
                if (ConnectionModified != null) ConnectionModified(this, new ConnectHierarchyEventArgs(SelectedConnectionOptions));
            };
        }

        public event EventHandler<ConnectHierarchyEventArgs> ConnectionModified;
        public event ClosedEventHandler Closed;

        public ConnectMediator SelectedConnectionOptions { get { return SelectedItem as ConnectMediator; } }

        public void SelectConnection(Quest.Toad.Db.IConnectMediator connection)
        {
            ConnectMediator mediator = connection as ConnectMediator;
            Reload();
            if (mediator != null && !Items.Contains(mediator))
                Items.Add(mediator);
            SelectedItem = mediator;
        }

        private void Reload()
        {
            object selected = SelectedItem;
            BeginUpdate();
            Items.Clear();
            foreach (ConnectMediator m in ConnectionHierarchy.Instance.Items)
                Items.Add(m);
            if (selected != null && !Items.Contains(selected))
                Items.Add(selected);
            EndUpdate();
            SelectedItem = selected;
        }
    }
}
