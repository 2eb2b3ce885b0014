/*
 * Shows a profile's generated script in a read-only editor and rebuilds the text whenever the data
 * or the script options change. CreateTrl wraps a show translator in a SybaseShowTrl whose
 * callback is CreateControl. CreateControl reuses or creates this control and assigns the
 * translator. DataUpdated then builds the script: an optional header, a switch to master, and the
 * trimmed source of _trl, with batch terminators between the parts. LoadOptions and SaveOptions
 * copy the header, drop and splitter state to and from _scriptSettings, and CreateProfileToEditor
 * opens a new editor prefilled with a profile-creation snippet.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using NJFLib.Controls;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Profile;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Dov.ASE.Profile {
    public partial class ProfileScriptViewControl : BaseScriptViewControl{
        public ProfileScriptViewControl() {
            InitializeComponent();

            // The options group is both hidden and disabled, so users cannot toggle the checkboxes
            // here; their values come from the designer defaults or from LoadOptions.
            _editorControl.Editor.Document.ReadOnly = true;
            _editorControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
            this.scriptOptionsGroup.Enabled = false;
            this.scriptOptionsGroup.Visible = false;
        }

        protected override EditorControl EditorControl {
            get { return _editorControl; }
        }

        /// <summary>
        /// The handler unsubscribes itself at the end, so the "Open in Editor" item is added at
        /// most once, on the first popup request; when the freeware check is true nothing is added,
        /// but the handler is still removed.
        /// </summary>
        void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e) {
            if(!MapValidation.IsSAPFreeware()) {
                BarButtonItem item = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                item.ItemClick += new ItemClickEventHandler(itemSend_ItemClick);
                item.PaintStyle = BarItemPaintStyle.CaptionInMenu;
                item.Category = _editorControl.BarManager.Categories["Edit"];
                item.Visibility = BarItemVisibility.OnlyInRuntime;
                BarItemLink link = _editorControl.PopupMenu.AddItem(item);
                link.BeginGroup = true;
            }
            _editorControl.BarManager.QueryShowPopupMenu -= new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }

        /// <summary>
        /// Copies the current script text into a new editor document bound to the connection of
        /// _trl, so the read-only script can be edited there.
        /// </summary>
        void itemSend_ItemClick(object sender, ItemClickEventArgs e) {
            EditorForm form = new EditorForm();
            form.ReceiveSql(_editorControl.Editor.Text);

            form.Connection = _trl.Connection;
            Global.MainForm.AddDocument(form);
        }

        /// <summary>
        /// Only the splitter state and the Header and Drop checkboxes are stored; Users and Roles
        /// are not written to the settings.
        /// </summary>
        protected override void SaveOptions() {
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeDrop = ceDrop.Checked;
        }

        /// <summary>
        /// The sender is tried as an ObjectPaletteControl first and then as a MainForm; for any
        /// other sender type no editor is opened.
        /// </summary>
        public static void CreateProfileToEditor(Object sender, ITrl[] trls) {
            ObjectPaletteControl ctl = sender as ObjectPaletteControl;
            if(ctl != null) {
                EditorForm form = new EditorForm();
                form.InsertSnippet("createprofile");
                form.Connection = ctl.Connection;
                form.SetConnection(ctl.Connection);
                form.SelectedDatabase = ctl.Connection.DefaultSchema;
                Global.MainForm.AddDocument(form);
                return;
            }

            MainForm mainctl = sender as MainForm;
            if(mainctl != null) {
                EditorForm form = new EditorForm();
                form.InsertSnippet("createprofile");
                form.Connection = mainctl.Connection;
                form.SetConnection(mainctl.Connection);
                form.SelectedDatabase = mainctl.Connection.DefaultSchema;
                Global.MainForm.AddDocument(form);
            }
        }

        /// <summary>
        /// Restores the splitter first; the Expand or Collapse call may fire SplitterStateToggled,
        /// which regenerates the script.
        /// </summary>
        protected override void LoadOptions() {
            if(_scriptSettings.OptionsExpanded) {
                collapsibleSplitter1.Expand();
            } else {
                collapsibleSplitter1.Collapse();
            }

            //! We need to do this otherwise we get a re-enetrant call to DataUpdated, which would cause the script
            //! to be generated twice. (In Toad, CheckEdit.Checked += DataUpdated, which is the cleanest way to handle
            //! updating the script.)
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ceDrop.CheckedChanged -= scriptOptionsUpdate;
            ceUsers.CheckedChanged -= scriptOptionsUpdate;
            ceRoles.CheckedChanged -= scriptOptionsUpdate;

            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceDrop.Checked = _scriptSettings.IncludeDrop;

            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ceDrop.CheckedChanged += scriptOptionsUpdate;
            ceUsers.CheckedChanged += scriptOptionsUpdate;
            ceRoles.CheckedChanged += scriptOptionsUpdate;
        }

        /// <summary>
        /// Every checkbox change rebuilds the whole script rather than patching the existing text.
        /// </summary>
        void scriptOptionsUpdate(object sender, EventArgs e) { DataUpdated(null, null); }

        void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e) {
            DataUpdated(null, null);
        }

        /// <summary>
        /// The output is the header when Header is checked, then "use master", the terminator and a
        /// blank line, then the trimmed source, the terminator and another blank line; for example,
        /// with Header unchecked the text starts with "use master".
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args) {
            //! Get base class to assign to our member
            base.DataUpdated(sender, args);

            StringBuilder sb = new StringBuilder();

            if(ceHeader.Checked) {
                AppendHeaderScript(sb);
            }

            sb.AppendFormat("use master\n{0}\n\n", this.Trl.Connection.BatchTerminator);

            ProfileTrl profiletrl = (ProfileTrl)((SybaseShowTrl)this.Trl).InternalTrl;

            // Trimming keeps stray leading or trailing blank lines in the source from separating
            // it from its terminator line.
            sb.AppendLine(Source(_trl).Trim());                         
            sb.AppendLine(this.Trl.Connection.BatchTerminator).AppendLine();

            _editorControl.LoadString(sb.ToString());
        }

        /// <summary>
        /// A control of this type passed as oldControl is reused, so only Trl is reassigned when
        /// the shown object changes.
        /// </summary>
        public static Control CreateControl(ITrl trl, Control oldControl) {
            ProfileScriptViewControl control = oldControl as ProfileScriptViewControl;
            if(control == null) {
                control = new ProfileScriptViewControl();
            }

            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Tags the wrapper "SCRIPT" and passes CreateControl as the callback that builds its view;
        /// the display name is localized through Global.GetString.
        /// </summary>
        public static ITrl CreateTrl(ITrl showTrl, IConnection conn) {
            SybaseShowTrl trl = new SybaseShowTrl(showTrl, conn, new ShowTrlCallback(CreateControl), "SCRIPT") {
                Name = Global.GetString("Script")
            };
            return trl;
        }
    }
}
