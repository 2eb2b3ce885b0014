using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace DesktopStart
{
    /// <summary>
    /// The main window: pick a provider, fill in its own connection panel and connect; browse the nodes
    /// its Trl classes list (tree on the left, the selected node's tabs on the right); open the editors
    /// registered for a node, or an SQL editor on the connection.
    /// </summary>
    public sealed class MainWindow : ToadMainForm
    {
        private readonly PluginLoader loader;
        private readonly ComboBox providerBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, Name = "providerBox" };
        private readonly Button connectButton = new Button { Text = "Connect", Name = "connectButton", AutoSize = true };
        private readonly Button editButton = new Button { Text = "Edit object...", Name = "editButton", AutoSize = true, Enabled = false };
        private readonly Button sqlButton = new Button { Text = "SQL editor", Name = "sqlButton", AutoSize = true, Enabled = false };
        private readonly Button dimButton = new Button { Text = "Dimensional viewer", Name = "dimButton", AutoSize = true, Enabled = false };
        private readonly Button publishButton = new Button { Text = "Publish to hub...", Name = "publishButton", AutoSize = true, Enabled = false };
        private readonly Button cmdButton = new Button { Text = "Commands", Name = "cmdButton", AutoSize = true };
        private readonly Button automationButton = new Button { Text = "Automation", Name = "automationButton", AutoSize = true };
        private readonly Button optionsButton = new Button { Text = "Options", Name = "optionsButton", AutoSize = true };
        private readonly Button importButton = new Button { Text = "Import connections", Name = "importButton", AutoSize = true, Visible = false };
        private readonly Label status = new Label { AutoSize = true, Name = "status", Padding = new Padding(6, 6, 0, 0) };
        private readonly Panel connectPanel = new Panel { Dock = DockStyle.Top, Height = 300, Name = "connectPanel", AutoScroll = true };
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 320, Name = "tree", HideSelection = false };
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill, Name = "tabs" };
        private BaseConnectionPropertiesPanel panel;
        private ConnectMediator mediator;
        private Connection connection;

        public MainWindow(PluginLoader loader)
        {
            this.loader = loader;
            Text = "Toad desktop (start)";
            Width = 1100; Height = 760;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34, Name = "bar" };
            bar.Controls.AddRange(new Control[] { new Label { Text = "Provider:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) }, providerBox, connectButton, editButton, sqlButton, dimButton, publishButton, cmdButton, automationButton, optionsButton, status });
            Controls.Add(tabs);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(tree);
            Controls.Add(connectPanel);
            Controls.Add(bar);
            bar.MinimumSize = new Size(0, bar.Height); bar.AutoSize = true; // a long status (a connection error) wraps onto a second row instead of under the connection panel
            // The host's connection manager "Import": a provider's importer of another tool's saved connections.
            bar.Controls.Add(importButton); bar.Controls.SetChildIndex(importButton, bar.Controls.IndexOf(status));
            importButton.Click += (s, e) => Run(ImportConnections);
            providerBox.SelectedIndexChanged += (s, e) => importButton.Visible = ((ProviderItem)providerBox.SelectedItem).Provider.CreateImporter(null) != null;
            foreach (Provider p in Provider.Providers) providerBox.Items.Add(new ProviderItem(p));
            providerBox.SelectedIndexChanged += (s, e) => ShowPanel();
            connectButton.Click += (s, e) => Run(ConnectNow);
            editButton.Click += (s, e) => Run(() => EditSelected());
            sqlButton.Click += (s, e) => Run(() => { var ed = new Quest.Toad.Editor.EditorForm { Connection = connection }; AddDocument(ed); });
            // The host's "send to Dimensional Viewer" action (004 has no start step of its own): loads the selected object.
            Quest.Toad.ActionManagement.ActionManager.Register(new Quest.Toad.ActionManagement.ActionEntry("ToadDimensional.ToadDimensionalSendObject",
                new Quest.Toad.ActionManagement.ActionInvoker((s, a) => { Quest.Toad.DimensionalBrowser.DimEngine.StartLoad(s, (ITrl[])a); return null; })) { Guid = Guid.NewGuid() });
            dimButton.Click += (s, e) => Run(DimensionalViewSelected);
            // The host's publish action on the selected node (019's wizard; it publishes through an open hub connection).
            publishButton.Click += (s, e) => Run(() => { if (tree.SelectedNode != null && tree.SelectedNode.Tag is ITrl) Quest.Toad.CloudDB.Publishing.PublishingWizardAero.PublishObject(this, (ITrl)tree.SelectedNode.Tag); });
            // Plug-in commands (plugins.txt "command" lines): handlers (sender, ITrl[]) run on the selected node;
            // a handler taking one file name (open a saved project) gets the file picked in an open-file dialog.
            var cmdMenu = new ContextMenuStrip { Name = "cmdMenu" };
            foreach (var c in loader.Commands) { var m = c.Value; cmdMenu.Items.Add(c.Key, null, (s, e) => Run(() => InvokeCommand(m))); }
            cmdButton.Click += (s, e) => cmdMenu.Show(cmdButton, 0, cmdButton.Height);
            cmdButton.Visible = cmdMenu.Items.Count > 0;
            // The host's "new automation script" document: 067's designer (toolbox, design surface, properties).
            automationButton.Click += (s, e) => Run(() => AddDocument(new Quest.Toad.Automation.AutomationForm()));
            // The host's Options window: the plug-ins' option pages (plugins.txt "options" lines).
            optionsButton.Click += (s, e) => Run(() => OptionsWindow.ShowOptions(this, loader.OptionPages));
            optionsButton.Visible = loader.OptionPages.Count > 0;
            // The host's module toolbars (plugins.txt "toolbar" lines) on the main window's bar manager.
            HostToolbars.Attach(this, loader.Toolbars, m => Run(() => InvokeCommand(m)));
            tree.BeforeExpand += (s, e) => Run(() => Expand(e.Node));
            // the object menu of a node (drop, through its plug-in's drop dialog where it has one; rename, lock): the node is listed again after it
            NodeMenu.Attach(tree, Run, RefreshNode, loader.DropDialogFor, () => editButton.Enabled, () => EditSelected(true));
            // An editor's or a plug-in's alert on an object it made, changed or dropped: the nodes that list it are listed again.
            EventHandler<Quest.Toad.Notification.DBObjectEventArgs> objectChanged = (s, e) =>
            {
                if (IsHandleCreated && e.Trl != null) BeginInvoke((Action)(() => Run(() => HoldersOf(e.Trl.Location).ForEach(RefreshNode))));
            };
            Quest.Toad.Notification.NotificationManager.ObjectChanged += objectChanged;
            FormClosed += (s, e) => Quest.Toad.Notification.NotificationManager.ObjectChanged -= objectChanged;
            tree.AfterSelect += (s, e) => Run(() => ShowNode(e.Node.Tag as ITrl));
            if (providerBox.Items.Count > 0) providerBox.SelectedIndex = 0;
        }

        public override Connection Connection { get { return connection; } }

        private sealed class ProviderItem
        {
            public ProviderItem(Provider p) { Provider = p; }
            public Provider Provider { get; }
            public override string ToString() { return Provider.DisplayName; }
        }

        private void Run(Action action)
        {
            try { action(); }
            catch (Exception ex)
            {
                // A handler run by reflection (Commands, toolbars) fails wrapped: its own error is shown, as the host shows it.
                if (ex is System.Reflection.TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                status.Text = ex.GetType().Name + ": " + ex.Message.Split('\r', '\n')[0]; // one line: a long error (nested client traces) would fill the window
                Console.Error.WriteLine(ex);
            }
        }

        private void ShowPanel()
        {
            Run(() =>
            {
                connectPanel.Controls.Clear();
                connectPanel.Height = 300; // shown again for a further connection
                connectPanel.Visible = true;
                var provider = ((ProviderItem)providerBox.SelectedItem).Provider;
                mediator = provider.CreateMediator();
                mediator.Provider = provider;
                panel = provider.CreateConnectionPanel(provider);
                panel.Dock = DockStyle.Fill;
                connectPanel.Controls.Add(panel);
                panel.InitUI(mediator, ConnectionFormStyle.Normal);
                status.Text = provider.DisplayName;
            });
        }

        /// <summary>Connects with the command line's connection options (as -batch takes them) and opens the -open node.</summary>
        public void ConnectFromArguments(string[] args)
        {
            Run(() =>
            {
                string provider = null, open = null;
                var sets = new System.Collections.Generic.List<string>();
                for (int i = 0; i + 1 < args.Length; i++)
                {
                    switch (args[i].ToLowerInvariant())
                    {
                        case "-provider": provider = args[++i]; break;
                        case "-set": sets.Add(args[++i]); break;
                        case "-password": sets.Add("Password=" + Encryption.Encrypt(args[++i])); break;
                        case "-open": open = args[++i]; break;
                    }
                }
                bool edit = args.Contains("-editor", StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < providerBox.Items.Count; i++)
                    if (string.Equals(((ProviderItem)providerBox.Items[i]).Provider.Type, provider, StringComparison.OrdinalIgnoreCase)) providerBox.SelectedIndex = i;
                ShowConnection(Batch.Connect(provider, null, sets, true));
                if (open != null) SelectPath(open);
                if (open != null && edit) EditSelected();
                if (open != null && args.Contains("-dimensional", StringComparer.OrdinalIgnoreCase)) DimensionalViewSelected();
            });
        }

        /// <summary>
        /// Runs the provider's importer (Read, PruneConnectionList, Import into the saved connections) and
        /// lists what it added; the one picked is loaded into the connection panel.
        /// </summary>
        private void ImportConnections()
        {
            var provider = ((ProviderItem)providerBox.SelectedItem).Provider;
            ConnectionImporter importer = provider.CreateImporter(mediator);
            if (importer == null) { status.Text = provider.DisplayName + ": no connections to import"; return; }
            importer.Read();
            importer.PruneConnectionList();
            importer.Import();
            status.Text = "Imported " + importer.FoundMediators.Count + " connection(s)";
            var menu = new ContextMenuStrip { Name = "importMenu" };
            foreach (ConnectMediator m in importer.FoundMediators)
            {
                ConnectMediator found = m;
                menu.Items.Add(found.DescriptionLong, null, (s, e) => Run(() => { found.Provider = provider; mediator = found; panel.RefreshUI(mediator); }));
            }
            if (menu.Items.Count > 0) menu.Show(importButton, 0, importButton.Height);
        }

        /// <summary>Expands the tree along a node name path (a/b/c) and selects the last node.</summary>
        private void SelectPath(string path)
        {
            TreeNodeCollection nodes = tree.Nodes[0].Nodes;
            TreeNode found = null;
            foreach (string part in path.Split('/'))
            {
                found = nodes.Cast<TreeNode>().FirstOrDefault(n => string.Equals(n.Text, part, StringComparison.OrdinalIgnoreCase));
                if (found == null) return;
                found.Expand();
                nodes = found.Nodes;
            }
            tree.SelectedNode = found;
        }

        private void ConnectNow()
        {
            panel.SaveChanges(mediator);
            // kept among the host's saved and open connections, where the publish action finds the hub connection
            Quest.Toad.ConnectionManager.ConnectionHierarchy.Instance.Add(mediator);
            Connection opened;
            // a connection error in the host's error window, over the panel, which stays for another try
            try { opened = (Connection)ConnectionFacade.GetConnection(mediator, false); }
            catch (Exception ex) { using (var form = new Quest.Toad.Exceptions.ExceptionForm(ex)) form.ShowDialog(this); throw; }
            ShowConnection(opened);
        }

        private void ShowConnection(Connection opened)
        {
            connection = opened;
            Global.CurrentConnection = connection;
            status.Text = "Connected: " + connection.TypeTrl.Location;
            connectPanel.Height = 0;
            connectPanel.Visible = false; // Mono gives a docked panel its first height back at the next layout (e.g. when the toolbars change)
            tree.Nodes.Clear();
            var root = new TreeNode(connection.TypeTrl.Name) { Tag = connection.TypeTrl };
            AddChildren(root, connection.TypeTrl);
            tree.Nodes.Add(root);
            root.Expand();
            sqlButton.Enabled = true;
            dimButton.Enabled = true;
            publishButton.Enabled = true;
        }

        /// <summary>Lists a node's children again, from the database (the object menu's refresh).</summary>
        private void RefreshNode(TreeNode n)
        {
            if (n == null || !(n.Tag is ITrl)) return;
            Quest.Toad.Cache.LiveCache.InvalidateCache(((ITrl)n.Tag).Location, true);
            (n.Tag as BaseTrl)?.Refresh();
            n.Collapse(); n.Nodes.Clear(); AddChildren(n, (ITrl)n.Tag); Expand(n); n.Expand(); // listed here: an open node left without children raises no BeforeExpand
            ShowNode(tree.SelectedNode == null ? null : tree.SelectedNode.Tag as ITrl);
        }

        /// <summary>
        /// The listed nodes that hold an object: those that list an object beside it (at the same parent location, in every
        /// folder that lists it), else the deepest node above it.
        /// </summary>
        private System.Collections.Generic.List<TreeNode> HoldersOf(string location)
        {
            var holders = new System.Collections.Generic.List<TreeNode>();
            string parent = ParentOf(location);
            TreeNode above = null;
            var nodes = new System.Collections.Generic.Stack<TreeNode>(tree.Nodes.Cast<TreeNode>());
            while (nodes.Count > 0)
            {
                TreeNode n = nodes.Pop();
                string at = (n.Tag as ITrl)?.Location;
                if (at == null) continue;
                if (n.Nodes.Cast<TreeNode>().Any(c => c.Tag is ITrl && ParentOf(((ITrl)c.Tag).Location) == parent)) holders.Add(n);
                if (location.StartsWith(at.TrimEnd('/') + "/", StringComparison.Ordinal) && (above == null || at.Length > ((ITrl)above.Tag).Location.Length)) above = n;
                foreach (TreeNode child in n.Nodes) nodes.Push(child);
            }
            if (holders.Count == 0 && above != null) holders.Add(above);
            return holders;
        }

        private static string ParentOf(string location)
        {
            string path = (location ?? string.Empty).TrimEnd('/');
            return path.Substring(0, Math.Max(path.LastIndexOf('/'), 0));
        }

        private static void AddChildren(TreeNode node, ITrl trl)
        {
            if (!IsTab(trl)) node.Nodes.Add(new TreeNode("...") { Name = "placeholder" });
        }

        private void Expand(TreeNode node)
        {
            if (node.Nodes.Count != 1 || node.Nodes[0].Name != "placeholder") return;
            node.Nodes.Clear();
            foreach (ITrl child in Nodes.Children((ITrl)node.Tag))
            {
                if (IsTab(child)) continue;
                var n = new TreeNode(child.Name) { Tag = child };
                AddChildren(n, child);
                node.Nodes.Add(n);
            }
        }

        private static bool IsTab(ITrl trl) { return trl is ITrlShow || trl is ITrlShowExtended; }

        /// <summary>Shows the node's tabs (its children that show themselves), or its rows.</summary>
        private void ShowNode(ITrl trl)
        {
            tabs.TabPages.Clear();
            if (trl == null) return;
            status.Text = trl.Location;
            editButton.Enabled = loader.EditorsFor(trl).Any();
            foreach (ITrl tab in Nodes.Children(trl).Where(IsTab))
                    AddTab(tab.Name, ShowTab(tab));
            if (tabs.TabPages.Count == 0 && IsTab(trl)) AddTab(trl.Name, ShowTab(trl));
            if (tabs.TabPages.Count == 0 && trl is CachedTrl && ((CachedTrl)trl).Data is FastTable)
                AddTab(trl.Name, new DataGridView { DataSource = ((FastTable)((CachedTrl)trl).Data).ToDataTable(), ReadOnly = true });
        }

        private static Control ShowTab(ITrl tab)
        {
            try
            {
                Control c = tab is ITrlShowExtended ? ((ITrlShowExtended)tab).Show(null) : ((ITrlShow)tab).Show();
                return c ?? new Label { Text = "(nothing to show)" };
            }
            catch (Exception ex) { return new TextBox { Multiline = true, ReadOnly = true, Text = ex.ToString(), ScrollBars = ScrollBars.Both }; }
        }

        private void AddTab(string name, Control control)
        {
            var page = new TabPage(name) { Name = "tab" + tabs.TabPages.Count };
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            tabs.TabPages.Add(page);
        }

        private void InvokeCommand(System.Reflection.MethodInfo m)
        {
            if (!m.IsStatic) { InvokeOnDocument(m); return; }
            if (m.GetParameters().Length == 0) { m.Invoke(null, null); return; } // a document's command, on the active document (067's Run, Save)
            // a handler taking connections (019's publish connections): the connection of the selected node, as the host's connection manager hands on its selection
            if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(System.Collections.Generic.List<ConnectMediator>))
            {
                var selected = tree.SelectedNode != null ? tree.SelectedNode.Tag as ITrl : null;
                if (selected != null && selected.Connection != null) m.Invoke(null, new object[] { new System.Collections.Generic.List<ConnectMediator> { (ConnectMediator)selected.Connection.ConnectOptions } });
                return;
            }
            if (m.GetParameters().Length == 1)
            {
                using (var dlg = new OpenFileDialog { Title = m.Name })
                    if (dlg.ShowDialog(this) == DialogResult.OK) m.Invoke(null, new object[] { dlg.FileName });
                return;
            }
            m.Invoke(null, new object[] { this, tree.SelectedNode != null && tree.SelectedNode.Tag is ITrl ? new[] { (ITrl)tree.SelectedNode.Tag } : new ITrl[0] });
        }

        /// <summary>
        /// A command naming a document type's own method (067's Stop, Open): it runs on the active document when that is
        /// of the type; one taking a file name opens the file picked in an open-file dialog in a new document of the
        /// type, as the host's File Open does.
        /// </summary>
        private void InvokeOnDocument(System.Reflection.MethodInfo m)
        {
            if (m.GetParameters().Length == 0)
            {
                if (m.ReflectedType.IsInstanceOfType(ActiveDocument)) m.Invoke(ActiveDocument, null);
                return;
            }
            string file;
            using (var dlg = new OpenFileDialog { Title = m.Name, Filter = FileAssociations.DialogFilterForClass(m.ReflectedType.FullName) })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK) return;
                file = dlg.FileName;
            }
            var document = (Form)Activator.CreateInstance(m.ReflectedType);
            AddDocument(document);
            if (!document.IsDisposed) m.Invoke(document, new object[] { file });
        }

        /// <summary>
        /// Shows a document as the host stand-in does; the host's active document (Global.MainForm.ActiveDocument, which
        /// a document's commands act on) is the document shown or activated last.
        /// </summary>
        public override void AddDocument(Form document)
        {
            bool shown = document.Parent is MdiDocumentForm;
            base.AddDocument(document);
            var active = document as Quest.Toad.Gui.Module.IDocumentForm;
            var window = document.Parent as Form;
            if (active == null || window == null || document.IsDisposed) return;
            if (!shown)
            {
                window.Activated += (s, e) => { if (!document.IsDisposed && ActiveDocument != active) ActiveDocument = active; };
                document.FormClosed += (s, e) => { Documents.Remove(document as DocumentForm); if (ActiveDocument == active) ActiveDocument = null; };
            }
            ActiveDocument = active;
        }

        /// <summary>Opens the Dimensional Viewer on the selected table or view (its data is loaded in the background).</summary>
        private void DimensionalViewSelected()
        {
            var trl = tree.SelectedNode == null ? null : tree.SelectedNode.Tag as ITrl;
            if (trl == null) return;
            Quest.Toad.ActionManagement.ActionManager.GetActionByName("ToadDimensional.ToadDimensionalSendObject").Invoker.Invoke(this, new[] { trl });
        }

        /// <summary>Opens the selected node's editor: on the object, or (create-like) on a new object like it, named in the editor.</summary>
        private void EditSelected(bool createLike = false)
        {
            var trl = tree.SelectedNode == null ? null : tree.SelectedNode.Tag as ITrl;
            if (trl == null) return;
            trl = PluginLoader.EditTarget(trl);
            var form = loader.EditorsFor(trl).FirstOrDefault();
            if (form == null) return;
            form.Connection = connection;
            form.IsCreateLike = createLike;
            form.Open(trl, !createLike);
            AddDocument(form);
        }
    }
}
