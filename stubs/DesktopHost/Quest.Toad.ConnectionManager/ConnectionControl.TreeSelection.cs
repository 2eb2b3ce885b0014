// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Linq;
using DevExpress.XtraBars;
using Quest.Toad.Db;
using Quest.Toad.Grouping;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionControl
    {
        /// <summary>The columns the connection tree can show.</summary>
        public enum ColumnNames { Name, Server, User, Database, Category }

        private IConnection connection;
        private ConnectMediator chosen;

        /// <summary>The open connection of the node chosen (set by the owner, else the open connection of the node picked in the tree).</summary>
        public IConnection Connection
        {
            get { return connection ?? (chosen == null ? null : ConnectionFacade.OpenConnections.FirstOrDefault(c => c.ConnectOptions != null && c.ConnectOptions.IsEqual(chosen))); }
            set { connection = value; }
        }

        /// <summary>Raised when another connection node is chosen.</summary>
        public event EventHandler<ConnectionControlSelectionArgs> FocusChange;

        public bool ToolBarVisible { get; set; } = true;
        public BarItemVisibility DocumentsItemVisible { get; set; }
        public BarItemVisibility NewGroupConnectionVisible { get; set; }
        public BarItemVisibility PropertiesVisible { get; set; }
        public BarItemVisibility ReconnectVisible { get; set; }
        public BarItemVisibility SecurityMigrationVisible { get; set; }
        public BarItemVisibility SelectColumnsVisibility { get; set; }
        public BarItemVisibility SetCurrentConnectionVisible { get; set; }

        private ConnectMediator onlyGroupOf;

        /// <summary>Shows only the connections of the mediator's kind.</summary>
        public void HideAllGroupsExceptThisOne(ConnectMediator mediator) { onlyGroupOf = mediator; }

        public void ShowColumns(params ColumnNames[] columns) { }

        /// <summary>When shown, the tree lists the saved connections (of the kind kept by HideAllGroupsExceptThisOne); picking one raises FocusChange.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible) return;
            ConnectionTree.FocusedNodeChanged -= TreeNodeChosen;
            ConnectionTree.ClearNodes();
            foreach (ConnectMediator m in ConnectionHierarchy.Instance.Items.Where(m => onlyGroupOf == null || onlyGroupOf.GetType().IsInstanceOfType(m)))
                ConnectionTree.AppendNode(new object[] { m.Name }, null).Tag = m;
            ConnectionTree.FocusedNodeChanged += TreeNodeChosen;
        }

        private void TreeNodeChosen(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            var mediator = e.Node == null ? null : e.Node.Tag as ConnectMediator;
            if (mediator == null) return;
            connection = null;
            chosen = mediator;
            FocusChange?.Invoke(this, new ConnectionControlSelectionArgs(new ConnHostNode(mediator)));
        }

        /// <summary>Chooses the node of the saved connection (raising FocusChange when asked).</summary>
        public void SelectTreeNode(ConnectMediator mediator, bool raiseEvent)
        {
            if (mediator == null) return;
            var node = new ConnHostNode(mediator);
            Connection = ConnectionFacade.OpenConnections.FirstOrDefault(c => c.ConnectOptions != null && c.ConnectOptions.IsEqual(mediator));
            if (raiseEvent) FocusChange?.Invoke(this, new ConnectionControlSelectionArgs(node));
        }
    }
}
