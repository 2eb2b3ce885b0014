/*
 * Builds a read-only SQL script that recreates a database, and shows it in an embedded editor.
 * DataUpdated rebuilds the whole script from scratch whenever data changes, a script-option
 * checkbox changes or the options splitter toggles. The script has an optional header, an optional
 * drop block, optional device creation, the create statement from the base class and optional
 * database option settings. LoadOptions and SaveOptions copy checkbox and splitter state to and
 * from _scriptSettings. CreateTrl registers CreateControl as the factory for this view, and the
 * editor's popup menu gains an "Open in Editor" item that copies the script into a new editor
 * document.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Sybase.Data.AseClient;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Device;
using Quest.Toad.SAP.Util;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Dov.ASE.Database {
   public class DatabaseScriptViewControl : BaseScriptViewControl {

      private System.ComponentModel.IContainer components;
      private DevExpress.XtraEditors.CheckEdit ceDbOptions;
      private DevExpress.XtraEditors.PanelControl panelControl1;
      private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
      private EditorControl _editorControl;
      private DevExpress.XtraEditors.GroupControl scriptOptionsGroup;
      private DevExpress.XtraEditors.CheckEdit ceHeader;
      private DevExpress.XtraEditors.CheckEdit ceDrop;
      private DevExpress.XtraEditors.CheckEdit chkDevice;

      #region Business Methods

      /// <summary>
      /// Runs on the first popup only: it adds the "Open in Editor" item and then unhooks itself,
      /// so later popups don't add duplicate items. In SAP freeware mode no item is added, but the
      /// handler is still removed.
      /// </summary>
      private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e) {
         if( !Toad.Map.MapValidation.IsSAPFreeware() ) {
            // Create a popup menu item with a caption and image.
            var button = new
                BarButtonItem(_editorControl.BarManager, Global.GetString("Open in Editor"), 278);
            button.ItemClick += itemSend_ItemClick;
            button.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            button.Category = _editorControl.BarManager.Categories["Edit"];
            button.Visibility = BarItemVisibility.OnlyInRuntime;

            var link = _editorControl.PopupMenu.AddItem(button);
            link.BeginGroup = true;
         }
         _editorControl.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
      }

      protected override void DataUpdated(object sender, EventArgs args) {
         base.DataUpdated(sender, args);
         // IQ and SQL Anywhere connections hide the Database Options checkbox. This changes only
         // Visible; the option block below tests Checked.
         if(Trl.Connection.Provider is IQProvider || Trl.Connection.Provider is SQLAnywhereProvider) {
            ceDbOptions.Visible = false;
         } else {
            ceDbOptions.Visible = true;
         }
         StringBuilder sb = new StringBuilder();
         if(ceHeader.Checked) {
            AppendHeaderScript(sb);
         }
         // Only Sybase provider connections get a leading "use master" batch.
         if(Trl.Connection.Provider is SybaseProvider) {
            sb.AppendFormat("use master\n{0}\n\n", Trl.Connection.BatchTerminator);
         }
         // drop database
         if(ceDrop.Checked) {
            // The schema name goes unquoted into the banner and the sysdatabases string literal,
            // but is passed through QuotedUtil for the drop statement itself.
            sb.AppendFormat("/***** drop {0} database if exists *****/\n", Trl.Parser.Schema);
            sb.AppendFormat("if exists (select * from master.dbo.sysdatabases where name = '{0}')\n", Trl.Parser.Schema);
            sb.AppendFormat("\tdrop database {0}\n", QuotedUtil.Quote(Trl.Connection, Trl.Parser.Schema, true));
            sb.AppendLine(Trl.Connection.BatchTerminator).AppendLine();
         }
         // create devices
         if(chkDevice.Checked) {
            sb.AppendLine("/***** create device *****/");
            List<Device> deviceList = new List<Device>();
            // For each row, column 0 is a size in KB turned into MB, column 2 is the device name,
            // column 3 the physical name, and columns 4 and 5 fill Cntrltype and Vdevno. With name
            // data1 and size 100, DeviceName becomes "[data1] = '100M'".
            using(IDataReader reader = Trl.Connection.Query(DatabaseListTrl.DatabaseDeviceInfo.String(Trl.Connection, false), Trl.Parser.Schema)) {
               while(reader.Read()) {
                  double size = Quest.Toad.SAP.Util.HelperFunctions.ConvertKB((AseDecimal) reader.GetValue(0), Quest.Toad.SAP.Util.HelperFunctions.FileSizeUoM.MB);
                  deviceList.Add(new Device() { DeviceName = string.Format("[{0}] = '{1}{2}'", reader.GetString(2), size, "M"),
                                                Name = reader.GetString(2), PhysName = reader.GetString(3), Cntrltype = reader.GetInt32(4), Vdevno = reader.GetInt32(5), Size = size});
               }
            }
            DeviceListTrl devices = new DeviceListTrl(Trl.Connection);
            // Records device names already scripted, so a device that appears in several rows is
            // emitted once; only the first row's size is kept.
            Dictionary<string, double> d = new Dictionary<string, double>();
            foreach(Device dev in deviceList) {
               if(!d.ContainsKey(dev.Name)) {
                  d.Add(dev.Name, dev.Size);
                  string name = dev.Name;
                  // Every device Trl on the connection is scanned for each new name. The match
                  // ignores case, and each matching Trl's Source is appended followed by the batch
                  // terminator.
                  foreach(DeviceTrl trl in devices.GetTrls()) {
                     if(trl.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)) {
                        sb.Append(trl.Source);
                        sb.AppendLine(Trl.Connection.BatchTerminator);
                     }
                  }
               }
            }
         }
         // create the database
         sb.AppendFormat("/***** create {0} database *****/\n", Trl.Parser.Schema);
         // The create database statement itself comes from the base class for the current Trl.
         sb.AppendLine(base.Source(this._trl));
         if(ceDbOptions.Checked) {
            sb.AppendFormat("\n/***** database options for {0} *****/\n", Trl.Parser.Schema);
            AseSqlBuilder builder = new AseSqlBuilder(Trl.Connection) { Batch = true };
            // Wraps the schema in a fresh DatabaseTrl so DatabaseOption can load the database's
            // current option values through SetData.
            DatabaseOptionTrl dbTrl = (DatabaseOptionTrl) DatabaseOptionTrl.CreateTrl(new DatabaseTrl(Trl.Connection, Trl.Parser.Schema, null, null), Trl.Connection);
            Quest.Toad.SAP.Doe.ASE.Database.DatabaseOption dbOptions = new Quest.Toad.SAP.Doe.ASE.Database.DatabaseOption();
            dbOptions.SetData(dbTrl, null);
            // Each flag is written as lowercase text: a bool prints "True", which becomes "true".
            builder.SetDbOption(Trl.Parser.Schema, "abort tran on log full", dbOptions.AbortOnTransactionLogFull.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "allow nulls by default", dbOptions.AllowNullsByDefault.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "async log service", dbOptions.AsyncLogService.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "auto identity", dbOptions.AutoIdentity.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "dbo use only", dbOptions.DBOUseOnly.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "ddl in tran", dbOptions.DDLInTransaction.ToString().ToLower());
            // "delayed commit" is scripted only for servers at version 15.0 or later.
            if(Trl.Connection.Version >= new DatabaseVersion(15, 0, 0)) {
               builder.SetDbOption(Trl.Parser.Schema, "delayed commit", dbOptions.DelayedCommit.ToString().ToLower());
            }
            builder.SetDbOption(Trl.Parser.Schema, "identity in nonunique index", dbOptions.IdentityInNonUniqueIndex.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "no chkpt on recovery", dbOptions.NoCheckpointOnRecovery.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "no free space acctg", dbOptions.NoFreeSpaceAcctg.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "read only", dbOptions.ReadOnly.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "scratch database", dbOptions.ScratchDatabase.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "select into/bulkcopy/pllsort", dbOptions.SelectIntoBulkCopy.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "single user", dbOptions.SingleUser.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "trunc log on chkpt", dbOptions.TruncateLogOnCheckpoint.ToString().ToLower());
            builder.SetDbOption(Trl.Parser.Schema, "unique auto_identity index", dbOptions.UniqueAutoIdentityIndex.ToString().ToLower());
            // "trunc log on chkpt" has been deprecated on 15.0
            if(Trl.Connection.Version < new DatabaseVersion(15, 0, 0) && !string.IsNullOrEmpty(builder.ToString())) {
               builder.AppendLine(string.Format("checkpoint {0}", Trl.Parser.Schema)).AppendLine(Trl.Connection.BatchTerminator);
            }
            sb.Append(builder.ToString());
         }
         // Replaces the editor's whole content with the rebuilt script.
         _editorControl.LoadString(sb.ToString());
      }

      #endregion

      #region Event Handlers

      /// <summary>
      /// Copies the current script text into a new editor form bound to the same connection and
      /// opens it as a main-form document.
      /// </summary>
      private void itemSend_ItemClick(object sender, ItemClickEventArgs e) {
         EditorForm form = new EditorForm();
         form.ReceiveSql(_editorControl.Editor.Text);
         form.Connection = _trl.Connection;
         Global.MainForm.AddDocument(form);
      }

      #endregion

      #region Instance Properties

      protected override EditorControl EditorControl {
         get { return _editorControl; }
      }

      /// <summary>
      /// Only the splitter state and the Header, Drop and Database Options checkboxes are stored;
      /// the Devices checkbox isn't saved here.
      /// </summary>
      protected override void SaveOptions() {
         _scriptSettings.OptionsExpanded = !collapsibleSplitter1.IsCollapsed;
         _scriptSettings.IncludeHeader = ceHeader.Checked;
         _scriptSettings.IncludeDrop = ceDrop.Checked;
         _scriptSettings.IncludeDatabaseOptions = ceDbOptions.Checked;
      }

      /// <summary>
      /// The checkbox handlers are detached while values are restored. Otherwise each assignment
      /// would fire scriptOptionsUpdate and rebuild the script, including its database queries, up
      /// to three times.
      /// </summary>
      protected override void LoadOptions() {
         if(_scriptSettings.OptionsExpanded) {
            collapsibleSplitter1.Expand();
         } else {
            collapsibleSplitter1.Collapse();
         }
         // unhook events
         ceHeader.CheckedChanged -= scriptOptionsUpdate;
         ceDrop.CheckedChanged -= scriptOptionsUpdate;
         ceDbOptions.CheckedChanged -= scriptOptionsUpdate;
         ceHeader.Checked = _scriptSettings.IncludeHeader;
         ceDrop.Checked = _scriptSettings.IncludeDrop;
         ceDbOptions.Checked = _scriptSettings.IncludeDatabaseOptions;
         // hook events
         ceHeader.CheckedChanged += scriptOptionsUpdate;
         ceDrop.CheckedChanged += scriptOptionsUpdate;
         ceDbOptions.CheckedChanged += scriptOptionsUpdate;
      }

      /// <summary>
      /// An existing DatabaseScriptViewControl is reused and only given the new Trl; any other old
      /// control is replaced with a new instance.
      /// </summary>
      public static System.Windows.Forms.Control CreateControl(ITrl trl, System.Windows.Forms.Control oldControl) {
         DatabaseScriptViewControl control = oldControl as DatabaseScriptViewControl ?? new DatabaseScriptViewControl();
         control.Trl = trl;
         return control;
      }

      /// <summary>
      /// Wraps the given show Trl under the "SCRIPT" key with a localized "Script" name, using
      /// CreateControl to build or reuse the view.
      /// </summary>
      public static ITrl CreateTrl(ITrl showTrl, IConnection conn) {
         SybaseShowTrl result = new SybaseShowTrl(showTrl, conn, CreateControl, "SCRIPT") { Name = Global.GetString("Script") };
         return result;
      }

      #endregion

      #region Constructors

      public DatabaseScriptViewControl() {
         this.InitializeComponent();
         this._editorControl.Editor.Document.ReadOnly = true; // script should never allow user updates
         // Hooks the one-shot popup handler that adds the "Open in Editor" item.
         _editorControl.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;
      }

      #endregion

      /// <summary>
      /// Shared by all four checkboxes; any change rebuilds the full script.
      /// </summary>
      private void scriptOptionsUpdate(object sender, EventArgs e) {
         DataUpdated(null, null);
      }

      /// <summary>
      /// Collapsing or expanding the options panel also rebuilds the script.
      /// </summary>
      private void collapsibleSplitter1_SplitterStateToggled(object sender, EventArgs e) {
         DataUpdated(null, null);
      }

      /// <summary>
      /// Disposes designer components only on an explicit dispose, then lets the base class release
      /// its own resources.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if(disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Lays out a 56-pixel option panel at the top, a non-resizable splitter below it that hides
      /// or shows that panel, and the editor filling the rest. Header starts checked and the other
      /// checkboxes start unchecked.
      /// </summary>
      private void InitializeComponent() {
         this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
         this.scriptOptionsGroup = new DevExpress.XtraEditors.GroupControl();
         this.ceDrop = new DevExpress.XtraEditors.CheckEdit();
         this.ceDbOptions = new DevExpress.XtraEditors.CheckEdit();
         this.ceHeader = new DevExpress.XtraEditors.CheckEdit();
         this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
         this._editorControl = new EditorControl();
         this.chkDevice = new DevExpress.XtraEditors.CheckEdit();
         ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
         this.panelControl1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).BeginInit();
         this.scriptOptionsGroup.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ceDbOptions.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkDevice.Properties)).BeginInit();
         this.SuspendLayout();
         //
         // panelControl1
         //
         this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
         this.panelControl1.Controls.Add(this.scriptOptionsGroup);
         this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
         this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
         this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
         this.panelControl1.Location = new System.Drawing.Point(0, 0);
         this.panelControl1.Name = "panelControl1";
         this.panelControl1.Size = new System.Drawing.Size(626, 56);
         this.panelControl1.TabIndex = 2;
         //
         // scriptOptionsGroup
         //
         this.scriptOptionsGroup.Controls.Add(this.chkDevice);
         this.scriptOptionsGroup.Controls.Add(this.ceDrop);
         this.scriptOptionsGroup.Controls.Add(this.ceDbOptions);
         this.scriptOptionsGroup.Controls.Add(this.ceHeader);
         this.scriptOptionsGroup.Dock = System.Windows.Forms.DockStyle.Fill;
         this.helpTopicProvider.SetHelpFile(this.scriptOptionsGroup, "");
         this.helpTopicProvider.SetHelpTopic(this.scriptOptionsGroup, "");
         this.scriptOptionsGroup.Location = new System.Drawing.Point(0, 0);
         this.scriptOptionsGroup.Name = "scriptOptionsGroup";
         this.scriptOptionsGroup.Size = new System.Drawing.Size(626, 56);
         this.scriptOptionsGroup.TabIndex = 0;
         this.scriptOptionsGroup.Text = "Script Options";
         //
         // ceDrop
         //
         this.helpTopicProvider.SetHelpFile(this.ceDrop, "");
         this.helpTopicProvider.SetHelpTopic(this.ceDrop, "");
         this.ceDrop.Location = new System.Drawing.Point(86, 25);
         this.ceDrop.Name = "ceDrop";
         this.ceDrop.Properties.AutoWidth = true;
         this.ceDrop.Properties.Caption = "Drop";
         this.ceDrop.Size = new System.Drawing.Size(46, 19);
         this.ceDrop.TabIndex = 5;
         this.ceDrop.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
         //
         // ceDbOptions
         //
         this.helpTopicProvider.SetHelpFile(this.ceDbOptions, "");
         this.helpTopicProvider.SetHelpTopic(this.ceDbOptions, "");
         this.ceDbOptions.Location = new System.Drawing.Point(151, 25);
         this.ceDbOptions.Name = "ceDbOptions";
         this.ceDbOptions.Properties.AutoWidth = true;
         this.ceDbOptions.Properties.Caption = "Database Options";
         this.ceDbOptions.Size = new System.Drawing.Size(109, 19);
         this.ceDbOptions.TabIndex = 4;
         this.ceDbOptions.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
         //
         // ceHeader
         //
         this.ceHeader.EditValue = true;
         this.helpTopicProvider.SetHelpFile(this.ceHeader, "");
         this.helpTopicProvider.SetHelpTopic(this.ceHeader, "");
         this.ceHeader.Location = new System.Drawing.Point(5, 25);
         this.ceHeader.Name = "ceHeader";
         this.ceHeader.Properties.AutoWidth = true;
         this.ceHeader.Properties.Caption = "Header";
         this.ceHeader.Size = new System.Drawing.Size(58, 19);
         this.ceHeader.TabIndex = 2;
         this.ceHeader.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
         //
         // collapsibleSplitter1
         //
         this.collapsibleSplitter1.AnimationDelay = 20;
         this.collapsibleSplitter1.AnimationStep = 20;
         this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
         this.collapsibleSplitter1.ControlToHide = this.panelControl1;
         this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
         this.collapsibleSplitter1.ExpandParentForm = false;
         this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
         this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
         this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
         this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 56);
         this.collapsibleSplitter1.Name = "collapsibleSplitter1";
         this.collapsibleSplitter1.SplitterResizeable = false;
         this.collapsibleSplitter1.TabIndex = 1;
         this.collapsibleSplitter1.TabStop = false;
         this.collapsibleSplitter1.UseAnimations = false;
         this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
         this.collapsibleSplitter1.SplitterStateToggled += new System.EventHandler(this.collapsibleSplitter1_SplitterStateToggled);
         //
         // _editorControl
         //
         this._editorControl.AllowDrop = true;
         this._editorControl.AutoList = true;
         this._editorControl.Dock = System.Windows.Forms.DockStyle.Fill;
         this._editorControl.EditorForm = null;
         this._editorControl.Encoding = null;
         this.helpTopicProvider.SetHelpFile(this._editorControl, "");
         this.helpTopicProvider.SetHelpTopic(this._editorControl, "");
         this._editorControl.HighlightDateRangeLabels = false;
         this._editorControl.HighPerformanceMode = false;
         this._editorControl.Location = new System.Drawing.Point(0, 65);
         this._editorControl.Name = "_editorControl";
         this._editorControl.ReadOnly = true;
         this._editorControl.Size = new System.Drawing.Size(626, 294);
         this._editorControl.TabIndex = 0;
         //
         // chkDevice
         //
         this.helpTopicProvider.SetHelpFile(this.chkDevice, "");
         this.helpTopicProvider.SetHelpTopic(this.chkDevice, "");
         this.chkDevice.Location = new System.Drawing.Point(282, 25);
         this.chkDevice.Name = "chkDevice";
         this.chkDevice.Properties.AutoWidth = true;
         this.chkDevice.Properties.Caption = "Devices";
         this.chkDevice.Size = new System.Drawing.Size(60, 19);
         this.chkDevice.TabIndex = 5;
         this.chkDevice.CheckedChanged += new System.EventHandler(this.scriptOptionsUpdate);
         //
         // DatabaseScriptViewControl
         //
         this.Controls.Add(this._editorControl);
         this.Controls.Add(this.collapsibleSplitter1);
         this.Controls.Add(this.panelControl1);
         this.helpTopicProvider.SetHelpFile(this, "");
         this.helpTopicProvider.SetHelpTopic(this, "");
         this.Name = "DatabaseScriptViewControl";
         this.Size = new System.Drawing.Size(626, 359);
         ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
         this.panelControl1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.scriptOptionsGroup)).EndInit();
         this.scriptOptionsGroup.ResumeLayout(false);
         this.scriptOptionsGroup.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.ceDrop.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ceDbOptions.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.ceHeader.Properties)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.chkDevice.Properties)).EndInit();
         this.ResumeLayout(false);
      }

   }
}
