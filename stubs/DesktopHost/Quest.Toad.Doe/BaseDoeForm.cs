// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Doe.Base;

namespace Quest.Toad.Doe
{
    /// <summary>
    /// Base of the object editors: pages of fields, an SQL page showing the generated script (GetScript),
    /// and OK, which runs the script (Execute) and closes the editor when it succeeds.
    /// </summary>
    public partial class BaseDoeForm : Quest.Toad.Gui.BaseForm, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        protected IContainer components;
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();

        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly TabPage _sqlPage = new TabPage("SQL");
        private readonly TextBox _sqlText = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), WordWrap = false };
        private readonly Panel _buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
        private readonly ListBox _errors = new ListBox { Dock = DockStyle.Bottom, Height = 60, Visible = false };
        private ITrl _trl;

        public BaseDoeForm()
        {
            Pages = new DoePageCollection();
            // A page's tab is made at once; the page moves into it later (MovePagesToTabs), because
            // designer code adds the pages to the form's controls and orders them after adding them to Pages.
            Pages.PageAdded += p => { var tp = new TabPage(string.IsNullOrEmpty(p.Text) ? p.Name : p.Text) { Tag = p }; _tabs.TabPages.Insert(Math.Max(0, _tabs.TabPages.Count - (ShowSqlPage ? 1 : 0)), tp); };
            Pages.PageRemoved += p => { foreach (TabPage tp in _tabs.TabPages) if (tp.Tag == p) { _tabs.TabPages.Remove(tp); break; } };
            TopPanel = new Panel { Dock = DockStyle.Top, Height = 64 };
            SqlPageControl.Controls.Add(_sqlText);
            _sqlPage.Tag = SqlPageControl;
            _tabs.TabPages.Add(_sqlPage);
            _tabs.SelectedIndexChanged += (s, e) => { if (_tabs.SelectedTab == _sqlPage) RefreshSql(); };
            var ok = new Button { Text = "OK", Width = 80, Top = 6, Left = 8, Name = "buttonOK" };
            var cancel = new Button { Text = "Cancel", Width = 80, Top = 6, Left = 96, DialogResult = DialogResult.Cancel };
            ok.Click += (s, e) => { if (Execute()) { DialogResult = DialogResult.OK; Close(); } };
            cancel.Click += buttonPanelControl_CancelButtonClick;   // a modeless editor closes too
            _buttons.Controls.Add(ok);
            _buttons.Controls.Add(cancel);
            _errors.SelectedIndexChanged += (s, e) => { var err = _errors.SelectedItem as ScriptError; if (err != null) OnSelectErrorContext(err); };
            Controls.Add(_tabs);
            Controls.Add(TopPanel);
            Controls.Add(_errors);
            Controls.Add(_buttons);
            _tabs.BringToFront();   // the pages fill what the top panel and the button row leave
            CancelButton = cancel;
            Size = new Size(760, 560);
            StartPosition = FormStartPosition.CenterParent;
        }

        public DoePageCollection Pages { get; private set; }
        /// <summary>The panel above the pages (the editor's name fields); a form may give its own.</summary>
        public Panel TopPanel
        {
            get { return _topPanel; }
            set
            {
                if (_topPanel != null && _topPanel != value) Controls.Remove(_topPanel);
                _topPanel = value;
                if (value != null) { value.Dock = DockStyle.Top; if (!Controls.Contains(value)) { Controls.Add(value); value.BringToFront(); _tabs.BringToFront(); } }
            }
        }
        private Panel _topPanel;
        public bool ShowRefresh { get; set; }
        public bool ShowSqlPage { get { return _tabs.TabPages.Contains(_sqlPage); } set { if (!value) _tabs.TabPages.Remove(_sqlPage); else if (!_tabs.TabPages.Contains(_sqlPage)) _tabs.TabPages.Add(_sqlPage); } }

        public event SelectErrorContextHandler SelectErrorContext;

        /// <summary>The object edited (its TRL names the object; a list TRL for a new one).</summary>
        public virtual ITrl Trl
        {
            get { return _trl; }
            set
            {
                _trl = value;
                Connection = value == null ? null : value.Connection as Connection;
                if (value != null && string.IsNullOrEmpty(DatabaseObject)) DatabaseObject = value.Parser.DatabaseObject;
            }
        }

        public Connection Connection { get; set; }
        public string DatabaseType { get; set; }
        public string DatabaseObject { get; set; }
        public bool IsAlter { get; set; }
        public bool IsCreateLike { get; set; }
        /// <summary>A new object, not one like an existing one (IsCreateLike) nor the object altered (IsAlter).</summary>
        public bool IsCreate { get { return !IsAlter && !IsCreateLike; } set { IsAlter = !value; } }

        /// <summary>Opens the editor on a TRL: IsAlter when the TRL names an existing object this editor handles.</summary>
        public void Open(ITrl trl, bool alter)
        {
            MovePagesToTabs();
            IsAlter = alter;
            Trl = trl;
            Initialize();
        }

        /// <summary>Puts each page into its tab (the pages the designer code left on the form).</summary>
        protected void MovePagesToTabs()
        {
            foreach (TabPage tp in _tabs.TabPages)
            {
                var p = tp.Tag as Control;
                if (p == null || p.Parent == tp) continue;
                p.Dock = DockStyle.Fill;
                tp.Text = string.IsNullOrEmpty(p.Text) ? p.Name : p.Text;
                tp.Controls.Add(p);
            }
        }

        protected override void OnLoad(EventArgs e) { MovePagesToTabs(); base.OnLoad(e); }

        protected virtual void Initialize() { }
        /// <summary>Whether the editor opens the node: by default a node of the type it creates and alters (TrlType).</summary>
        protected virtual bool HandleType(ITrl trl) { return TrlType != null && TrlType.IsInstanceOfType(trl); }
        public bool CanHandle(ITrl trl) { return HandleType(trl); }
        public virtual ScriptInfo GetScript() { return new ScriptInfo(); }

        /// <summary>The generated script as text (what the SQL page shows).</summary>
        public string GetScriptText()
        {
            ScriptInfo si = GetScript();
            if (si == null) return string.Empty;
            if (si.Errors.Count > 0) return string.Join(Environment.NewLine, si.Errors.Select(e => "-- " + e));
            return si.ToString();
        }

        protected void RefreshSql()
        {
            try { _sqlText.Text = GetScriptText().Replace("\n", Environment.NewLine); }
            catch (Exception ex) { _sqlText.Text = "-- " + ex.Message; }
        }

        /// <summary>Shows the script's errors; true when there are none.</summary>
        protected bool CheckErrors(ScriptInfo script)
        {
            _errors.Items.Clear();
            foreach (var e in script.Errors) _errors.Items.Add(e);
            _errors.Visible = script.Errors.Count > 0;
            return script.Errors.Count == 0;
        }

        protected virtual void OnSelectErrorContext(ScriptError error)
        {
            SelectErrorContext?.Invoke(this, new SelectErrorContextArgs(error));
            if (error.Control != null) error.Control.Focus();
        }

        protected virtual ScriptEngine CreateScriptEngine()
        {
            return new ScriptEngine(Connection, Connection.Db(ConnectionType.Edit));
        }

        /// <summary>Runs the script; true when every statement succeeded.</summary>
        public virtual bool Execute()
        {
            ScriptInfo script = ScriptModifier(GetScript());
            if (script == null || !CheckErrors(script)) return false;
            ScriptEngine engine = CreateScriptEngine();
            foreach (var r in engine.ExecuteScript(script.ToString()))
            {
                if (r.Exception != null)
                {
                    ScriptFailed(engine);
                    MessageBox.Show(this, r.Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            ScriptSuccessfull(engine);
            foreach (var ni in script.NotificationInfo)
                Quest.Toad.Notification.NotificationManager.DBObjectAlert(this, ni.Trl, ni.Activity, ni.CreateStatement, ni.AlterStatement, ni.Data);
            return true;
        }

        protected virtual void ScriptSuccessfull(ScriptEngine engine) { engine.Connection.CommitConnection(engine.DbConnection); }
        protected virtual void ScriptFailed(ScriptEngine engine) { engine.Connection.RollbackConnection(engine.DbConnection); }
    }
}
