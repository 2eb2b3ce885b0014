/*
 * Shows the script for a SAP HANA table in a read-only embedded editor, with header and drop
 * options held in a collapsible panel. DataUpdated reads the table from the SAPHanaShowTrl's
 * InternalTrl. When drop is checked, it wraps the source with a DROP TABLE statement before it and
 * with statements for the non-blank column and table comments after it, both built through
 * SAPHanaSqlBuilder. The script is rebuilt when data changes, when a check box changes, or when
 * the splitter toggles. The "Open in Editor" popup item is added only when
 * MapValidation.IsSAPFreeware() returns false. CreateControl and CreateTrl plug the view into a
 * SAPHanaShowTrl, reusing an existing instance of this control where one is given.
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
using Quest.Toad.Map;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using HanaTable = Quest.Toad.SAPHana.Trl.SAPHana.Table;

#endregion

namespace Quest.Toad.SAPHana.Dov.Table
{
    public class TableScriptViewControl : BaseScriptViewControl
    {
        private IContainer components;
        private PanelControl panelControl1;
        private CollapsibleSplitter collapsibleSplitter1;
        private EditorControl _editorControl;
        private GroupControl scriptOptionsGroup;
        private CheckEdit ceHeader;
        private CheckEdit ckDrop;

        protected override EditorControl EditorControl
        {
            get { return _editorControl; }
        }

        public TableScriptViewControl()
        {
            InitializeComponent();
            _editorControl.Editor.Document.ReadOnly = true;
            _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
        }

        void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            // The handler unsubscribes whether or not the item was added, so in the freeware case
            // the item is never offered on later menus either.
            if (MapValidation.IsSAPFreeware() == false)
            {
                BarButtonItem itemSend = new BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                itemSend.ItemClick += itemSend_ItemClick;
                itemSend.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                itemSend.Category = _editorControl.BarManager.Categories["Edit"];
                itemSend.Visibility = BarItemVisibility.OnlyInRuntime;
                BarItemLink itemLinksend = _editorControl.PopupMenu.AddItem(itemSend);
                itemLinksend.BeginGroup = true;
            }
            _editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
        }

        protected override void DataUpdated(object sender, EventArgs args)
        {
            base.DataUpdated(sender, args);
            // Both casts throw InvalidCastException unless Trl is a SAPHanaShowTrl whose
            // InternalTrl is a TableTrl, so this view only works for tables.
            HanaTable.TableTrl table = (HanaTable.TableTrl) ((SAPHanaShowTrl) this.Trl).InternalTrl;
            StringBuilder sb = new StringBuilder();

            if (ceHeader.Checked)
                AppendHeaderScript(sb);

            if (ckDrop.Checked)
            {
                SQL.SAPHanaSqlBuilder b = new SQL.SAPHanaSqlBuilder(_trl.Connection);
                // The text already ends in ";\r\n" and AppendLine adds another newline, so a blank
                // line separates the drop statement from the source.
                sb.AppendLine(b.DropTable(table) + ";\r\n");
            }

            sb.AppendLine(Source(_trl).Trim());

            // Comment statements are emitted only together with the drop. Without drop, the script
            // is just the optional header plus the source.
            if (ckDrop.Checked)
            {
                // A second builder in Batch mode collects every comment statement; its ToString
                // output is appended once after the loop.
                SQL.SAPHanaSqlBuilder b = new SQL.SAPHanaSqlBuilder(_trl.Connection){Batch = true};
                TrlCollection tc = table.GetColumnTrls();
                foreach (ITrl childtrl in tc.GetTrls())
                {
                    // Because of Trim, a comment made only of spaces counts as empty and produces
                    // no statement for that column.
                    if (!string.IsNullOrEmpty((childtrl as ColumnTrl).Comment.Trim()))
                    {
                        b.CommentColumn(_trl.Parser.Schema, table.Name, childtrl as ColumnTrl);
                    }
                }
                // The table comment is added after all column comments, so it appears last in the
                // script.
                if (!string.IsNullOrEmpty(table.TableData.Comment.Trim()))
                    b.CommentTable(_trl.Parser.Schema, table.Name, table.TableData.Comment);
                
                sb.AppendLine(b.ToString());
            }

            _editorControl.LoadString(sb.ToString());
        }

        /// <summary>
        /// Both check boxes use CheckedChanged, and each handler is removed before it is added.
        /// Repeated calls therefore keep exactly one subscription, including the one made in
        /// InitializeComponent.
        /// </summary>
        protected override void LoadOptions()
        {
            collapsibleSplitter1.Collapse();
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ckDrop.CheckedChanged -= scriptOptionsUpdate;
            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ckDrop.CheckedChanged += scriptOptionsUpdate;
        }

        /// <summary>
        /// Opens a new editor document that holds a copy of the script text and is bound to this
        /// view's connection.
        /// </summary>
        void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            EditorForm editor = new EditorForm();
            editor.ReceiveSql(_editorControl.Editor.Text);
            editor.Connection = _trl.Connection;
            Global.MainForm.AddDocument(editor);
        }

        void scriptOptionsUpdate(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e)
        {
            DataUpdated(null, null);
        }

        /// <summary>
        /// A null or differently typed oldControl gets a new TableScriptViewControl; in every case,
        /// trl is assigned before the control is returned.
        /// </summary>
        public static Control CreateControl(ITrl trl, Control oldControl)
        {
            var control = oldControl as TableScriptViewControl;
            if (control == null)
                control = new TableScriptViewControl();
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// The wrapper is named with the localized "Script" string and uses the SCRIPT view type,
        /// with CreateControl as its factory.
        /// </summary>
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
        /// The splitter hides panelControl1, which holds the option group, and toggling the
        /// splitter fires the handler that rebuilds the script.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TableScriptViewControl));
            this.panelControl1 = new PanelControl();
            this.scriptOptionsGroup = new GroupControl();
            this.ckDrop = new CheckEdit();
            this.ceHeader = new CheckEdit();
            this.collapsibleSplitter1 = new CollapsibleSplitter();
            this._editorControl = new EditorControl();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((ISupportInitialize)(this.ckDrop.Properties)).BeginInit();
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
            this.scriptOptionsGroup.Controls.Add(this.ckDrop);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            //
            // ckDrop
            //
            this.helpTopicProvider.SetHelpFile(this.ckDrop, "");
            this.helpTopicProvider.SetHelpTopic(this.ckDrop, "");
            resources.ApplyResources(this.ckDrop, "ckDrop");
            this.ckDrop.Name = "ckDrop";
            this.ckDrop.Properties.Caption = resources.GetString("ckDrop.Properties.Caption");
            this.ckDrop.CheckedChanged += new EventHandler(this.scriptOptionsUpdate);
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
            // TableScriptViewControl
            //
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableScriptViewControl";
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((ISupportInitialize)(this.ckDrop.Properties)).EndInit();
            ((ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
