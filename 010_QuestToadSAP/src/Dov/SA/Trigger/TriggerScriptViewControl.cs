/*
 * Shows a read-only SQL script for one trigger, rebuilt in DataUpdated from the trigger source
 * plus an optional header and an optional COMMENT ON TRIGGER statement. The Header and Comments
 * check boxes trigger each rebuild, and SaveOptions and LoadOptions persist them in
 * _scriptSettings. CreateTrl wraps a show trl with CreateControl as its factory, and CreateControl
 * builds or reuses this control and assigns Trl. A context-menu item, added on the first popup
 * query unless the product is freeware, copies the script into a new editor document on the same
 * connection.
 */
namespace Quest.Toad.SAP.Dov.SA.Trigger {

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text;
    using Toad.Util;
    using Quest.Toad.SAP.Trl.SA.Trigger;
    using Quest.Toad.Trl;
    using Quest.Toad.SAP.Trl;
    using Quest.Toad.Db;
    using Quest.Toad.Map;
    using Quest.Toad.Gui;
    using Quest.Toad.Editor;
    using NJFLib.Controls;

    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;

    public class TriggerScriptViewControl : BaseScriptViewControl {

        private IContainer components;
        private GroupControl scriptOptionsGroup;
        private CheckEdit ceComments;
        private CheckEdit ceHeader;
        private CollapsibleSplitter collapsibleSplitter1;
        private EditorControl _editorControl;

        public TriggerScriptViewControl() {
            InitializeComponent();
            // The text is regenerated on every data or option change, so edits would be lost
            // anyway; the document is locked.
            this._editorControl.Editor.Document.ReadOnly = true;
            _editorControl.BarManager.QueryShowPopupMenu += new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
        }

        protected override EditorControl EditorControl { get { return _editorControl; } }

        /// <summary>
        /// Runs only once: the handler unsubscribes itself at the end, so Open in Editor is added
        /// to the popup menu a single time rather than on every opening.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e) {
            if (!MapValidation.IsSAPFreeware()) {
                BarButtonItem itemSend = new BarButtonItem(this._editorControl.BarManager, Global.GetString("Open in Editor"), 278);
                itemSend.ItemClick += new ItemClickEventHandler(itemSend_ItemClick);
                itemSend.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                itemSend.Category = this._editorControl.BarManager.Categories["Edit"];
                itemSend.Visibility = BarItemVisibility.OnlyInRuntime;
                BarItemLink itemlink = this._editorControl.PopupMenu.AddItem(itemSend);
                itemlink.BeginGroup = true;
            }
            _editorControl.BarManager.QueryShowPopupMenu -= new QueryShowPopupMenuEventHandler(BarManager_QueryShowPopupMenu);
            
        }

        protected override void DataUpdated(object sender, EventArgs args) {
            base.DataUpdated(sender, args);

            StringBuilder sb = new StringBuilder();
            if (ceHeader.Checked) {
                AppendHeaderScript(sb);
            }
            // The source is trimmed first so trailing whitespace can't hide an existing semicolon;
            // a source ending in END plus spaces and a line break becomes END, then END;.
            sb.Append(Source(_trl).Trim());
            if (!sb.ToString().EndsWith(";")) {
                sb.Append(";");
            }
            sb.AppendLine();

            if (ceComments.Checked) {
                // Remarks are placed between quotes, with single quotes doubled.
                SybaseTrlParser parser = new SybaseTrlParser(_trl);
                TriggerData objTrg = parser.ExtraData<TriggerData>();

                // The name is built as creator.table.trigger, each part in double quotes; a null
                // Remarks gives an empty comment string.
                sb.AppendLine(string.Format("\nCOMMENT ON TRIGGER \"{0}\".\"{1}\".\"{2}\" IS '{3}';",
                    objTrg.Creator, objTrg.TableName,
                    this._trl.Parser.DatabaseObject, (objTrg.Remarks ?? string.Empty).Replace("'", "''")));
            }
            // Replaces the whole editor text, so nothing of the previous script is kept.
            _editorControl.LoadString(sb.ToString());

        }

        /// <summary>
        /// Stores the panel state and both check boxes so LoadOptions can restore them.
        /// </summary>
        protected override void SaveOptions() {
            _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
            _scriptSettings.IncludeHeader = ceHeader.Checked;
            _scriptSettings.IncludeComments = ceComments.Checked;
        }

        protected override void LoadOptions() {
            if (_scriptSettings.OptionsExpanded) {
                collapsibleSplitter1.Expand();
            } else {
                collapsibleSplitter1.Collapse();
            }

            //this avoids updating necessarily twice
            ceHeader.CheckedChanged -= scriptOptionsUpdate;
            ceComments.CheckedChanged -= scriptOptionsUpdate;

            // With the handlers detached, neither assignment starts a rebuild; they are reattached
            // afterwards so user clicks rebuild again.
            ceHeader.Checked = _scriptSettings.IncludeHeader;
            ceComments.Checked = _scriptSettings.IncludeComments;
            
            ceHeader.CheckedChanged += scriptOptionsUpdate;
            ceComments.CheckedChanged += scriptOptionsUpdate;
            
        }

        /// <summary>
        /// Sends the generated script text, not the raw source, to a new editor form bound to the
        /// trigger's connection and opens it as a main-window document.
        /// </summary>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e) {
            EditorForm form = new EditorForm();
            form.ReceiveSql(_editorControl.Editor.Text);
            form.Connection = this._trl.Connection;
            Global.MainForm.AddDocument(form);
        }

        #region Public
        /// <summary>
        /// Reuses oldControl when it is already this type; assigning Trl then loads the new trigger
        /// into it.
        /// </summary>
        public static Control CreateControl(ITrl trl, Control oldControl) {
            TriggerScriptViewControl curControl = oldControl as TriggerScriptViewControl ?? new TriggerScriptViewControl();
            curControl.Trl = trl;
            return curControl;
        }

        public static ITrl CreateTrl(ITrl showTrl, IConnection conn) {
            // The returned trl carries CreateControl as its view factory and is titled with the
            // localized Script caption.
            SybaseShowTrl trl = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT");
            trl.Name = Global.GetString("Script");
            return trl;
        }
        #endregion

        /// <summary>
        /// Any check-box change regenerates the whole script from scratch.
        /// </summary>
        private void scriptOptionsUpdate(object sender, EventArgs e) {
            DataUpdated(null, null);
        }

        private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e) {
            DataUpdated(null, null);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.scriptOptionsGroup = new GroupControl();
            this.ceComments = new CheckEdit();
            this.ceHeader = new CheckEdit();
            this.collapsibleSplitter1 = new CollapsibleSplitter();
            this._editorControl = new EditorControl();
            ((ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
            this.scriptOptionsGroup.SuspendLayout();
            ((ISupportInitialize)(this.ceComments.Properties)).BeginInit();
            ((ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // scriptOptionsGroup
            // 
            this.scriptOptionsGroup.Controls.Add(this.ceComments);
            this.scriptOptionsGroup.Controls.Add(this.ceHeader);
            this.scriptOptionsGroup.Dock = DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
            this.scriptOptionsGroup.Location = new Point(0, 0);
            this.scriptOptionsGroup.Name = "scriptOptionsGroup";
            this.scriptOptionsGroup.Size = new Size(679, 56);
            this.scriptOptionsGroup.TabIndex = 5;
            this.scriptOptionsGroup.Text = "Script Options";
            // 
            // ceComments
            // 
            this.helpTopicProvider.SetHelpFile(this.ceComments, "");
            this.helpTopicProvider.SetHelpTopic(this.ceComments, "");
            this.ceComments.Location = new Point(77, 25);
            this.ceComments.Name = "ceComments";
            this.ceComments.Properties.Caption = "Comments";
            this.ceComments.Size = new Size(75, 19);
            this.ceComments.TabIndex = 5;
            this.ceComments.CheckedChanged += new EventHandler(this.scriptOptionsUpdate);
            // 
            // ceHeader
            // 
            this.ceHeader.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
            this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
            this.ceHeader.Location = new Point(5, 25);
            this.ceHeader.Name = "ceHeader";
            this.ceHeader.Properties.Caption = "Header";
            this.ceHeader.Size = new Size(66, 19);
            this.ceHeader.TabIndex = 0;
            this.ceHeader.CheckedChanged += new EventHandler(this.scriptOptionsUpdate);
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.scriptOptionsGroup;
            this.collapsibleSplitter1.Dock = DockStyle.Top;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = Color.Lavender;
            this.collapsibleSplitter1.ImeMode = ImeMode.NoControl;
            this.collapsibleSplitter1.Location = new Point(0, 56);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.SplitterResizeable = false;
            this.collapsibleSplitter1.TabIndex = 8;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = VisualStyles.XP;
            // 
            // _editorControl
            // 
            this._editorControl.AllowDrop = true;
            this._editorControl.AutoList = true;
            this._editorControl.Dock = DockStyle.Fill;
            this._editorControl.EditorForm = null;
            this._editorControl.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this._editorControl, "");
            this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
            this._editorControl.HighlightDateRangeLabels = false;
            this._editorControl.HighPerformanceMode = false;
            this._editorControl.Location = new Point(0, 65);
            this._editorControl.Name = "_editorControl";
            this._editorControl.ReadOnly = true;
            this._editorControl.Size = new Size(679, 383);
            this._editorControl.TabIndex = 9;
            // 
            // TriggerScriptViewControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._editorControl);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.scriptOptionsGroup);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TriggerScriptViewControl";
            this.Size = new Size(679, 448);
            ((ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
            this.scriptOptionsGroup.ResumeLayout(false);
            ((ISupportInitialize)(this.ceComments.Properties)).EndInit();
            ((ISupportInitialize)(this.ceHeader.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
