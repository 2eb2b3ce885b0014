// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>Whether the form's property grid may show its category toolbar.</summary>
        protected virtual bool CanUseShowPaletteCategory() { return false; }

        /// <summary>Lets the form run its script itself; false leaves it to the script engine.</summary>
        protected virtual bool HandleScriptExecution(ScriptEngine engine, ScriptInfo script, List<CommandResult> results) { return false; }

        /// <summary>Called once the form is loaded and shown.</summary>
        protected virtual void OnInitializedAndShown() { }

        private CheckBox _useTempTables;
        private CheckBox UseTempTablesBox
        {
            get
            {
                if (_useTempTables == null)
                {
                    _useTempTables = new CheckBox { Text = "Use temporary tables", AutoSize = true, Top = 10, Left = 480, Visible = false };
                    _buttons.Controls.Add(_useTempTables);
                }
                return _useTempTables;
            }
        }

        /// <summary>Whether the script keeps the data of a rebuilt object in temporary tables (the form's check box).</summary>
        public bool UseTempTables { get { return UseTempTablesBox.Checked; } set { UseTempTablesBox.Checked = value; } }
        /// <summary>Show the "Use temporary tables" check box.</summary>
        public bool ShowUseTempTablesButton { get { return UseTempTablesBox.Visible; } set { UseTempTablesBox.Visible = value; } }
        /// <summary>Let the user change the "Use temporary tables" check box.</summary>
        public bool EnableUseTempTablesButton { get { return UseTempTablesBox.Enabled; } set { UseTempTablesBox.Enabled = value; } }

        /// <summary>Raised when an object the form edits gets another node location (renamed, or removed).</summary>
        public event System.EventHandler<Quest.Toad.Trl.RenamedTrlArgs> RenamedTrl;

        protected virtual void OnRenamedTrl(object sender, Quest.Toad.Trl.RenamedTrlArgs args)
        {
            if (RenamedTrl != null) RenamedTrl(sender, args);
        }

        /// <summary>The text of the OK button (Execute, or Send to Editor).</summary>
        public string OKButtonText
        {
            get { Control ok = _buttons.Controls["buttonOK"]; return ok != null ? ok.Text : null; }
            set { Control ok = _buttons.Controls["buttonOK"]; if (ok != null) ok.Text = value; }
        }

        /// <summary>Keep the progress bar running while the form works in the background.</summary>
        public bool KeepMarqueeBar { get; set; }

        /// <summary>Show the Load/Save template buttons; their clicks raise the events below.</summary>
        public bool ShowLoadSaveTemplateButtons
        {
            get { return _templateButtons != null; }
            set
            {
                if (value && _templateButtons == null)
                {
                    _templateButtons = new[]
                    {
                        new Button { Text = "Load...", Width = 80, Top = 6, Left = 184 },
                        new Button { Text = "Save...", Width = 80, Top = 6, Left = 272 },
                        new Button { Text = "Save as default", Width = 110, Top = 6, Left = 360 }
                    };
                    _templateButtons[0].Click += (s, e) => { if (LoadTemplateClicked != null) LoadTemplateClicked(this, e); };
                    _templateButtons[1].Click += (s, e) => { if (SaveTemplateClicked != null) SaveTemplateClicked(this, e); };
                    _templateButtons[2].Click += (s, e) => { if (SaveDefaultTemplateClicked != null) SaveDefaultTemplateClicked(this, e); };
                    _buttons.Controls.AddRange(_templateButtons);
                }
                else if (!value && _templateButtons != null)
                {
                    foreach (Button b in _templateButtons) _buttons.Controls.Remove(b);
                    _templateButtons = null;
                }
            }
        }
        private Button[] _templateButtons;

        public event System.EventHandler LoadTemplateClicked;
        public event System.EventHandler SaveTemplateClicked;
        public event System.EventHandler SaveDefaultTemplateClicked;

        /// <summary>Lets the user work with the form again.</summary>
        protected virtual void EnableUI() { foreach (Control c in Controls) c.Enabled = true; UseWaitCursor = false; }

        /// <summary>Keeps the user out of the form while it works.</summary>
        protected virtual void DisableUI() { foreach (Control c in Controls) if (c != _buttons) c.Enabled = false; UseWaitCursor = true; }

        /// <summary>The Cancel button of the form's button panel: closes the form without running anything.</summary>
        protected virtual void buttonPanelControl_CancelButtonClick(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
    }
}
