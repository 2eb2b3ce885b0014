// Own code: the wizard page that picks the source and the target of a compare or migration (each a registered
// DB2 connection or DDL script files), with the project description and the link to the load log.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.ConnectionManager;
using Quest.Toad.DB2;
using Quest.Toad.Db;

namespace DorleRia.General.UI
{
    public class ConnectToDBPage : WizardBaseSC
    {
        private readonly TextBox m_tbDescription = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 40 };

        public ConnectToDBPage(CNSParameters link, ICNSCommander commander) : base(link)
        {
            Commander = commander;
            DualConnect = new DualConnectPanel { Dock = DockStyle.Fill };
            LinkLog = new HyperLinkEdit { Dock = DockStyle.Bottom, Height = 18 };
            Controls.Add(DualConnect);
            Controls.Add(m_tbDescription);
            Controls.Add(LinkLog);
            DualConnect.ConnectionChanged += (s, e) => ApplyConnections();
            if (commander != null)
                commander.CmdStop += OnCmdStop;
        }

        /// <summary>Once both sides are chosen the commander takes their connection options (its servers are made from them).</summary>
        private void ApplyConnections()
        {
            if (Commander == null || DualConnect.SourceConnOpts == null || DualConnect.TargetConnOpts == null)
                return;
            Commander.SetConnectParams(ConnMediatorToOpt(DualConnect.SourceConnOpts), true, LogicalCommandArgs.Empty);
            Commander.SetConnectParams(ConnMediatorToOpt(DualConnect.TargetConnOpts), false, LogicalCommandArgs.Empty);
            // The wizard's arguments describe the sides too (progress, summary, the script hand-off): a DDL side
            // as the unregistered side without a server that the DDL compare entry also starts with.
            ConnectDlgEventArgs args = ConnectArgs as ConnectDlgEventArgs;
            if (args != null)
            {
                ConnectParams side = DDLConnectParams(DualConnect.SourceConnOpts);
                if (side != null) args.Connect1 = side;
                side = DDLConnectParams(DualConnect.TargetConnOpts);
                if (side != null) args.Connect2 = side;
            }
        }

        /// <summary>The wizard's connect parameters of a DDL side (its script files), null for a database side.</summary>
        private static ConnectParams DDLConnectParams(ConnectMediator mediator)
        {
            ConnectionOptions options = ConnMediatorToOpt(mediator);
            if (options.ConnectionType != ConnectionTypeInd.DDLFile)
                return null;
            return new ConnectParams { ConnectionType = ConnectionTypeInd.UnRegisteredD, Path = options.Path };
        }

        /// <summary>
        /// A server made from a side's connection options becomes the parameters' source or target; with both, the
        /// parameters raise their state change (the wizard then connects both and sets up the filter).
        /// </summary>
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
            if (typeCmd != typeof(CNSCmdSetConnectParams) || e.ExecutionResult != LogicalCommandResult.Successful || LinkParameters == null)
                return;
            MethodInvoker apply = () =>
            {
                if ((bool)oParams[1]) LinkParameters.SourceServer = (ICNSNode)oParams[2];
                else LinkParameters.TargetServer = (ICNSNode)oParams[2];
                if (LinkParameters.Connected)
                    LinkParameters.RaiseRefreshStates();
            };
            if (InvokeRequired) BeginInvoke(apply); else apply();
        }

        public ICNSCommander Commander { get; private set; }
        public DualConnectPanel DualConnect { get; private set; }
        public HyperLinkEdit LinkLog { get; private set; }
        public object ConnectArgs { get; set; }

        public string ProjectDescription
        {
            get { return m_tbDescription.Text; }
            set { m_tbDescription.Text = value ?? string.Empty; }
        }

        /// <summary>The host connection for the engine's connection options (a DDL-file one or a database one).</summary>
        public ConnectMediator ConnectionOptions2ConnectMediator(ConnectionOptions options)
        {
            if (options == null)
                return null;
            DB2ConnectMediator mediator = new DB2ConnectMediator();
            if (options.ConnectionType == ConnectionTypeInd.DDLFile || options.ConnectionType == ConnectionTypeInd.DDL)
            {
                mediator.ExtraParameters["isDDL"] = "Yes";
                mediator.ExtraParameters["DDLFiles"] = (options.Path ?? string.Empty).TrimEnd(';') + ";";
                mediator.ExtraParameters["DDLProvider"] = options.DbType ?? "DB2";
                return mediator;
            }
            mediator.Host = options.DataSource;
            int port;
            if (int.TryParse(options.Port, out port))
                mediator.Port = port;
            mediator.Database = options.CurrentDB ?? options.DBAlias;
            mediator.UserName = options.Login;
            mediator.Password = options.Password;
            mediator.Schema = options.CurrentSchema;
            return mediator;
        }

        /// <summary>A DDL-file connection for the DB2 version of the given connection.</summary>
        public ConnectMediator CreateDDLConnectionMediator(IConnection connection)
        {
            DB2ConnectMediator mediator = new DB2ConnectMediator();
            mediator.ExtraParameters["isDDL"] = "Yes";
            mediator.ExtraParameters["DDLFiles"] = string.Empty;
            mediator.ExtraParameters["DDLProvider"] = "DB2";
            return mediator;
        }

        /// <summary>The engine's connection options for a host connection (DDL files, or a DB2 database).</summary>
        public static ConnectionOptions ConnMediatorToOpt(ConnectMediator mediator)
        {
            if (mediator == null)
                return null;
            string isDDL;
            if (mediator.ExtraParameters.TryGetValue("isDDL", out isDDL) && isDDL == "Yes")
            {
                string files, provider;
                mediator.ExtraParameters.TryGetValue("DDLFiles", out files);
                mediator.ExtraParameters.TryGetValue("DDLProvider", out provider);
                return new ConnectionOptions
                {
                    ConnectionType = ConnectionTypeInd.DDLFile,
                    Path = string.Join(";", (files ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)),
                    IsFake = true,
                    DbType = string.IsNullOrEmpty(provider) || provider == "DB2" ? "DB2/LINUXX8664" : provider
                };
            }
            return new ConnectionOptions
            {
                ConnectionType = ConnectionTypeInd.Standard,
                DataSource = mediator.Host,
                Port = mediator.Port > 0 ? mediator.Port.ToString() : null,
                CurrentDB = mediator.Database,
                Login = mediator.UserName,
                Password = mediator.Password,
                CurrentSchema = mediator.Schema
            };
        }
    }

    /// <summary>The source and the target of a compare: each a host connection, or DDL script files picked here.</summary>
    public class DualConnectPanel : UserControl
    {
        private readonly SideConnectPanel m_source = new SideConnectPanel("Source") { Dock = DockStyle.Top };
        private readonly SideConnectPanel m_target = new SideConnectPanel("Target") { Dock = DockStyle.Top };

        public event EventHandler ConnectionChanged;

        public DualConnectPanel()
        {
            Controls.Add(m_target);
            Controls.Add(m_source);
            m_source.Changed += (s, e) => OnConnectionChanged();
            m_target.Changed += (s, e) => OnConnectionChanged();
        }

        /// <summary>Only DDL scripts are offered (compare of DDL with objects).</summary>
        public bool IsDDLMode { get; set; }
        public bool ParentsLoading { get; set; }

        public bool SourceConnIsReadOnly
        {
            get { return !m_source.Enabled; }
            set { m_source.Enabled = !value; }
        }

        public ConnectMediator SourceConnOpts { get { return m_source.Mediator; } set { m_source.Mediator = value; } }
        public ConnectMediator TargetConnOpts { get { return m_target.Mediator; } set { m_target.Mediator = value; } }

        private void OnConnectionChanged()
        {
            if (ConnectionChanged != null)
                ConnectionChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>One side of the dual connect panel: what it connects to, and a button to pick DDL script files.</summary>
    public class SideConnectPanel : GroupBox
    {
        private readonly Label m_label = new Label { Dock = DockStyle.Fill };
        private readonly Button m_btnDDL = new Button { Dock = DockStyle.Right, Width = 110, Text = "DDL scripts..." };
        private ConnectMediator m_mediator;

        public event EventHandler Changed;

        public SideConnectPanel(string caption)
        {
            Text = caption;
            Height = 56;
            Controls.Add(m_label);
            Controls.Add(m_btnDDL);
            m_btnDDL.Click += OnPickDDL;
        }

        public ConnectMediator Mediator
        {
            get { return m_mediator; }
            set
            {
                m_mediator = value;
                m_label.Text = Describe(value);
                if (Changed != null)
                    Changed(this, EventArgs.Empty);
            }
        }

        private static string Describe(ConnectMediator mediator)
        {
            if (mediator == null)
                return "(none)";
            string files;
            if (mediator.ExtraParameters.TryGetValue("DDLFiles", out files))
                return "DDL: " + files.TrimEnd(';');
            return mediator.DescriptionShort;
        }

        private void OnPickDDL(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Multiselect = true, Filter = "SQL scripts (*.sql;*.ddl)|*.sql;*.ddl|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                DB2ConnectMediator mediator = new DB2ConnectMediator();
                mediator.ExtraParameters["isDDL"] = "Yes";
                mediator.ExtraParameters["DDLProvider"] = "DB2";
                mediator.ExtraParameters["DDLFiles"] = string.Join(";", dialog.FileNames) + ";";
                Mediator = mediator;
            }
        }
    }
}
