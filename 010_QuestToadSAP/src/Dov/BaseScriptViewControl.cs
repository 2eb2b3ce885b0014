/*
 * Base control for panes that show a database object's script in an editor, with a top toolbar
 * that holds a format-code button. Subclasses must override EditorControl and may override
 * LoadOptions and SaveOptions. Assigning Trl loads the shared script settings for the object's
 * parser type, pushes the connection and schema into the editor, and subscribes to the object's
 * Updated event so that each change saves the options again. Source and Drop return script text
 * for any ITrl that supports it, and an empty string otherwise.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.ActionManagement;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.Imaging;
using Quest.Toad.SAP.Settings;

namespace Quest.Toad.SAP.Dov
{
    public class BaseScriptViewControl : BaseUserControl, IExtendedSimpleExtensible
    {
        private BarManager _barManager;
        private Bar _bar;
        protected BaseScriptSettings _scriptSettings;
        protected ITrl _trl;
        private System.ComponentModel.IContainer components;
        private readonly object _optionsLock = new object();


        /// <summary>
        /// The BarManager is created with components, so Dispose releases it along with the bar.
        /// </summary>
        protected BaseScriptViewControl()
        {
            InitializeComponent();

            _barManager = new BarManager(components);
            _barManager.Form = this;
            _barManager.Images = Global.ImageList;

            _bar = new Bar(_barManager);
            _bar.DockStyle = BarDockStyle.Top;
            _bar.CanDockStyle = BarCanDockStyle.Top;
            _bar.DockStyle = BarDockStyle.Top;
            _bar.OptionsBar.AllowQuickCustomization = false;
            _bar.OptionsBar.DisableClose = true;
            _bar.OptionsBar.DisableCustomization = true;
            _bar.OptionsBar.DrawDragBorder = false;
            _bar.OptionsBar.UseWholeRow = true;

            BarItem formatter = ActionFormatCodeItem.CreateFormatCodeControl();
            formatter.ItemClick += new ItemClickEventHandler(formatterButton_ItemClick);
            formatter.Enabled = !Map.MapValidation.IsSAPFreeware(); // Disable formatting code for freeware.
            _bar.AddItem(formatter);
        }

        /// <summary>
        /// Returns null here; the format button, GetSelCount, MainControl and the Trl setter all
        /// dereference it, so subclasses must return a real editor.
        /// </summary>
        protected virtual EditorControl EditorControl
        {
            get
            {
                return null;
            }
        }


        protected virtual void SaveOptions()
        {
        }

        protected virtual void LoadOptions()
        {
        }

        /// <summary>
        /// Runs from the Updated event and once directly from the Trl setter with null arguments;
        /// the lock keeps SaveOptions from overlapping the settings load in the setter.
        /// </summary>
        protected virtual void DataUpdated(object sender, EventArgs args)
        {
            lock (_optionsLock)
            {
                SaveOptions();
            }

        }

        /// <summary>
        /// The settings table is shared and keyed by parser type, so every control for the same
        /// object type gets the same BaseScriptSettings instance. The first control for a new type
        /// creates and registers a default instance. Trl and its Parser must be non-null.
        /// </summary>
        private void InitScriptSettings()
        {
            System.Collections.Hashtable scriptSettings = SybaseSettings.Instance.ScriptSettings;
            if (scriptSettings.ContainsKey(Trl.Parser.Type))
            {
                _scriptSettings = (BaseScriptSettings)scriptSettings[Trl.Parser.Type];
            }
            else
            {
                _scriptSettings = new BaseScriptSettings();
                scriptSettings.Add(Trl.Parser.Type, _scriptSettings);
            }
        }


        #region Formatting

        /// <summary>
        /// Replaces the whole document with the formatted text, trimmed at the end, while painting
        /// is suspended. The Replace then shortens each run of blank lines: "a\r\n\r\n\r\nb"
        /// becomes "a\r\n\r\nb", because matches are taken from the left without overlap.
        /// </summary>
        private void formatterButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Trl == null || Trl.Connection == null) return;

            EditorControl.Editor.SuspendPainting();

            EditorControl.Editor.Document.ReplaceText(ActiproSoftware.SyntaxEditor.DocumentModificationType.Replace,
                0, EditorControl.Editor.Document.Length, SqlFormatter.FormatText((Trl.Connection as Connection).Parser, EditorControl.Editor.Document.Text).TrimEnd());
            EditorControl.Editor.Caret.Offset = 0;
            EditorControl.Editor.Text = EditorControl.Editor.Text.Replace("\r\n\r\n", "\r\n");
            EditorControl.Editor.ResumePainting();
        }

        #endregion Formatting

        #region IExtendedSimpleExtensible Members

        /// <summary>
        /// Returns a one-element array even when no Trl has been assigned.
        /// </summary>
        public ITrl[] GetDataTrls()
        {
            return new ITrl[] { _trl };
        }

        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        public int GetSelCount()
        {
            return EditorControl.SendSql().Length;
        }

        public Control MainControl
        {
            get { return EditorControl; }
        }

        public string InvocationPoint
        {
            get { return "SYBASE.SCRIPT"; }
        }

        public Bar Toolbar
        {
            get { return _bar; }
        }

        public PopupMenu PopupMenu
        {
            get { return null; }
        }

        public BarManager BarManager
        {
            get { return _barManager; }
        }

        /// <summary>
        /// The handler is detached from the old object first, so that object no longer saves
        /// options into this control. Settings are loaded before the first DataUpdated call, which
        /// then saves them back. Assigning null only detaches the handler and leaves the editor's
        /// connection and the help topic unchanged.
        /// </summary>
        public ITrl Trl
        {
            set
            {
                if (_trl is ITrlUpdate) ((ITrlUpdate)_trl).Updated -= DataUpdated;
                _trl = value;

                if (null != _trl)
                {
                    lock (_optionsLock)
                    {
                        InitScriptSettings();
                        LoadOptions();
                    }
                    DataUpdated(null, null);
                }

                if (_trl is ITrlUpdate) ((ITrlUpdate)_trl).Updated += DataUpdated;

                ITrlHelpTopic trlHelp = _trl as ITrlHelpTopic;
                if (null != _trl)
                {
                    EditorControl.Connection = _trl.Connection;
                    EditorControl.SelectedDatabase = _trl.Parser.Schema;
                }
                if (null != trlHelp)
                {
                    helpTopicProvider.SetHelpFile(this, trlHelp.HelpFile);
                    helpTopicProvider.SetHelpTopic(this, trlHelp.HelpTopic);
                }
            }
            get { return _trl; }
        }

        #endregion IExtendedSimpleExtensible Members

        public virtual string Source(ITrl trl)
        {
            ITrlSource source = trl as ITrlSource;
            if (source == null)
            {
                return String.Empty;
            }
            return source.Source;
        }

        /// <summary>
        /// Returns the object's drop SQL built with Batch off, or an empty string when the object
        /// does not implement ITrlDrop.
        /// </summary>
        public virtual string Drop(ITrl trl)
        {
            ITrlDrop drop = trl as ITrlDrop;
            if (drop == null)
            {
                return String.Empty;
            }
            return drop.GetDropSql(new Quest.Toad.SAP.SQL.AseSqlBuilder(trl.Connection) { Batch = false });
        }

        /// <summary>
        /// Same as Drop(trl), and also passes the set-user flag and the user name to the builder.
        /// </summary>
        public virtual string Drop(ITrl trl, bool setuser, string user)
        {
            ITrlDrop drop = trl as ITrlDrop;
            if (drop == null)
            {
                return String.Empty;
            }
            return drop.GetDropSql(new Quest.Toad.SAP.SQL.AseSqlBuilder(trl.Connection) { Batch = false, EnableSetUser = setuser, User = user });
        }

        /// <summary>
        /// Writes one header line with the parser type, the object and the current local time,
        /// ending in "\n" only.
        /// </summary>
        protected void AppendHeaderScript(StringBuilder sb)
        {
            sb.AppendFormat("/****** Object: {0} [{1}] - Script Date: {2} ******/\n", Trl.Parser.Type, Trl.Parser.DatabaseObject, DateTime.Now);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
