/*
 * Shows a read-only SQL script for a SAP HANA object in an embedded editor, with check boxes to
 * put a header and a drop statement before the source. DataUpdated rebuilds the whole text from
 * the base class's _trl through AppendHeaderScript, Drop and Source. It runs when data changes,
 * when either check box changes, and when the options splitter is toggled. CreateControl reuses an
 * existing instance of this type. CreateTrl wraps the show TRL in a SAPHanaShowTrl that uses
 * CreateControl as its view factory. The first popup-menu query adds an "Open in Editor" item that
 * copies the script into a new editor on the same connection.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using NJFLib.Controls;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

#endregion

namespace Quest.Toad.SAPHana.Dov
{
    public class GenericScriptViewControl : BaseScriptViewControl
    {
        private IContainer components;
        private PanelControl panelControl1;
        private CollapsibleSplitter collapsibleSplitter1;
        private EditorControl _editorControl;
        private GroupControl scriptOptionsGroup;
        private CheckEdit ceHeader;
        private CheckEdit ceDrop;

        protected override EditorControl EditorControl
        {
            get { return _editorControl; }
        }

        public GenericScriptViewControl()
        {
            InitializeComponent();
            // The editor's document is also made read-only at runtime, on top of the designer's
            // ReadOnly flag, so the generated script cannot be typed over.
            _editorControl.Editor.Document.ReadOnly = true;
            _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// The handler removes itself at the end, so it runs once per control and the "Open in
        /// Editor" item is added to the popup menu only once.
        /// </summary>
        void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            BarButtonItem itemSend = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278);
            itemSend.ItemClick += itemSend_ItemClick;
            itemSend.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            itemSend.Category = _editorControl.BarManager.Categories["Edit"];
            itemSend.Visibility = BarItemVisibility.OnlyInRuntime;
            BarItemLink itemLinksend = _editorControl.PopupMenu.AddItem(itemSend);
            itemLinksend.BeginGroup = true;

            _editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// Order matters: the header comes first, then the drop line, then the trimmed source with
        /// one trailing newline. For example, if Drop returns D, the drop line is "D;\n".
        /// </summary>
        protected override void DataUpdated(object sender, EventArgs args)
        {
            base.DataUpdated(sender, args);
            StringBuilder sb = new StringBuilder();

            if (ceHeader.Checked)
                AppendHeaderScript(sb);

            if (ceDrop.Checked)
                sb.AppendFormat("{0};\n", Drop(_trl));

            sb.AppendLine(Source(_trl).Trim());

            // LoadString replaces the editor's content, so each rebuild starts from empty text
            // rather than appending.
            _editorControl.LoadString(sb.ToString());
        }

        protected override void LoadOptions()
        {
            // The options panel starts hidden; the user must expand the splitter to reach the
            // check boxes.
            collapsibleSplitter1.Collapse();
            // The handler is removed before it is added, so calling LoadOptions again still leaves
            // exactly one subscription. The ceHeader subscription made in InitializeComponent is
            // replaced rather than doubled.
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ceDrop.CheckStateChanged -= scriptOptionsUpdate;
            ceDrop.CheckStateChanged += scriptOptionsUpdate;
        }

        void scriptOptionsUpdate(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary>
        /// The new editor gets a copy of the current script text and this view's connection, and is
        /// then opened as a document in the main form.
        /// </summary>
        void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditorForm editor = new EditorForm();
            editor.ReceiveSql(_editorControl.Editor.Text);
            editor.Connection = _trl.Connection;
            Global.MainForm.AddDocument(editor);
        }

        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        public static Control CreateControl(ITrl trl, Control oldControl)
        {
            // A control of another type, or null, causes a fresh control to be built; either way,
            // the control is bound to the given trl before it is returned.
            var control = oldControl as GenericScriptViewControl;
            if (control == null)
                control = new GenericScriptViewControl();
            control.Trl = trl;
            return control;
        }

        public static ITrl CreateTrl(ITrl showTrl, IConnection conn)
        {
            var trl = new SAPHanaShowTrl(showTrl, conn, CreateControl, SAPHanaShowTrl.ShowViewTypes.SCRIPT);
            trl.Name = Global.GetString("Script");
            return trl;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The splitter's ControlToHide is panelControl1, which holds the option group, so
        /// collapsing the splitter hides both check boxes.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GenericScriptViewControl));
            this.panelControl1 = new PanelControl();
            this.scriptOptionsGroup = new GroupControl();
            this.ceDrop = new CheckEdit();
            this.ceHeader = new CheckEdit();
            this.collapsibleSplitter1 = new CollapsibleSplitter();
            this._editorControl = new EditorControl();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
            ((ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // panelControl1
            //
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.BorderStyle = BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Name = "panelControl1";
            //
            // scriptOptionsGroup
            //
            resources.ApplyResources(this.scriptOptionsGroup, "scriptOptionsGroup");
            this.scriptOptionsGroup.Controls.Add(this.ceDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            //
            // ceDrop
            //
            resources.ApplyResources(this.ceDrop, "ceDrop");
            this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
            this.ceDrop.Name = "ceDrop";
            this.ceDrop.Properties.Caption = resources.GetString("ceDrop.Properties.Caption");
            //
            // ceHeader
            //
            resources.ApplyResources(this.ceHeader, "ceHeader");
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = resources.GetString("ceHeader.Properties.Caption");
            this.ceHeader.CheckedChanged += new EventHandler(this.scriptOptionsUpdate);
            //
            // collapsibleSplitter1
            //
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.panelControl1;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = VisualStyles.XP;
            this.collapsibleSplitter1.SplitterStateToggled += new EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
            //
            // _editorControl
            //
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            resources.ApplyResources(this._editorControl, "_editorControl");
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            this._editorControl.ReplaceContentOnFileDrop = false;
            this._editorControl.UseGlobalSettings = false;
            //
            // GenericScriptViewControl
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "GenericScriptViewControl";
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((ISupportInitialize)(this.ceDrop.Properties)).EndInit();
            ((ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
