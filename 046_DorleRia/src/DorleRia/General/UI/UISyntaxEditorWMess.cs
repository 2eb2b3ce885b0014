/*
 * Combines a read-only syntax editor and a message grid in one control, with a splitter between
 * them. They are built in InitializeComponent and then adjusted in MyInitializeComponent. Callers
 * fill the grid by assigning an ArrayList to BindArray, and each item supplies the column values
 * by field name. DoCheckMessageState shows or hides the message area and raises StateChanged, and
 * the Resize handler keeps the message panel from being taller than the control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Summary description for UISyntaxEditorWMess.
    /// </summary>
    public class UISyntaxEditorWMess : UserControlStyled
    {
        private System.Windows.Forms.Panel panelMain;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelMess;

        #region resized
        private DevExpress.XtraGrid.GridControl gsMessages;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectType;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectName;
        private DevExpress.XtraGrid.Columns.GridColumn gcAlertType;
        private DevExpress.XtraGrid.Columns.GridColumn gcAlertName;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.BarManager manager;

        private DevExpress.XtraEditors.SplitterControl splitterMain;
        private UISyntaxEditor uiSyntaxEditor1;
        private DevExpress.XtraGrid.Columns.GridColumn gcType;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        #endregion

        /// <summary>
        /// List bound to the grid, set only through BindArray. Dispose clears it, and since
        /// BindArray keeps the caller's reference, the caller's ArrayList is emptied too.
        /// </summary>
        private ArrayList array = null;

        /// <summary>
        /// Size seen at the previous Resize; while its width or height is 0, the handler applies
        /// the initial 40% panel height.
        /// </summary>
        private Size oldSize = new Size();
        #region change delegates
        public event EventHandler StateChanged = null;
        #endregion

        public UISyntaxEditorWMess()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent because it reads the columns created there by index.
            MyInitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (array != null)
                {
                    array.Clear();
                    array = null;
                }
                if (components != null)
                {
                    components.Dispose();
                }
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
            SEDocumentAdv seDocumentAdv1 = new SEDocumentAdv();
            this.panelMain = new System.Windows.Forms.Panel();
            this.uiSyntaxEditor1 = new DorleRia.General.UI.UISyntaxEditor();
            this.splitterMain = new DevExpress.XtraEditors.SplitterControl();
            this.panelMess = new System.Windows.Forms.Panel();
            this.gsMessages = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAlertType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAlertName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiSyntaxEditor1)).BeginInit();
            this.panelMess.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gsMessages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.uiSyntaxEditor1);
            this.panelMain.Controls.Add(this.splitterMain);
            this.panelMain.Controls.Add(this.panelMess);
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 0);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(275, 225);
            this.panelMain.TabIndex = 0;
            // 
            // uiSyntaxEditor1
            // 
            this.uiSyntaxEditor1.Dock = System.Windows.Forms.DockStyle.Fill;
            seDocumentAdv1.ComparedDocs = null;
            seDocumentAdv1.ReadOnly = true;
            this.uiSyntaxEditor1.Document = seDocumentAdv1;
            this.uiSyntaxEditor1.HighlightBackColor = System.Drawing.SystemColors.WindowText;
            this.uiSyntaxEditor1.HighlightForeColor = System.Drawing.SystemColors.Window;
            this.uiSyntaxEditor1.HighlightModificationBackColor = System.Drawing.SystemColors.WindowText;
            this.uiSyntaxEditor1.HighlightModificationForeColor = System.Drawing.SystemColors.Window;
            this.uiSyntaxEditor1.IndicatorMarginVisible = false;
            this.uiSyntaxEditor1.LineNumberMarginVisible = true;
            this.uiSyntaxEditor1.LineNumberMarginWidth = 30;
            this.uiSyntaxEditor1.Location = new System.Drawing.Point(0, 0);
            this.uiSyntaxEditor1.Name = "uiSyntaxEditor1";
            this.uiSyntaxEditor1.Size = new System.Drawing.Size(275, 179);
            this.uiSyntaxEditor1.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.uiSyntaxEditor1.TabIndex = 14;
            // 
            // splitterMain
            // 
            this.splitterMain.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterMain.Location = new System.Drawing.Point(0, 179);
            this.splitterMain.Name = "splitterMain";
            this.splitterMain.Size = new System.Drawing.Size(275, 6);
            this.splitterMain.TabIndex = 13;
            this.splitterMain.TabStop = false;
            // 
            // panelMess
            // 
            this.panelMess.Controls.Add(this.gsMessages);
            this.panelMess.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMess.Location = new System.Drawing.Point(0, 185);
            this.panelMess.Name = "panelMess";
            this.panelMess.Size = new System.Drawing.Size(275, 40);
            this.panelMess.TabIndex = 9;
            // 
            // gsMessages
            // 
            this.gsMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gsMessages.EmbeddedNavigator
            // 
            this.gsMessages.EmbeddedNavigator.Name = "";
            this.gsMessages.Location = new System.Drawing.Point(0, 0);
            this.gsMessages.MainView = this.gridView1;
            this.gsMessages.Name = "gsMessages";
            this.gsMessages.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEdit1});
            this.gsMessages.Size = new System.Drawing.Size(275, 40);
            this.gsMessages.TabIndex = 12;
            this.gsMessages.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcObjectType,
            this.gcObjectName,
            this.gcAlertType,
            this.gcAlertName,
            this.gcType});
            this.gridView1.GridControl = this.gsMessages;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gcObjectType
            // 
            this.gcObjectType.Caption = "Object type";
            this.gcObjectType.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcObjectType.FieldName = "MSSQLObject";
            this.gcObjectType.MinWidth = 17;
            this.gcObjectType.Name = "gcObjectType";
            this.gcObjectType.OptionsColumn.ReadOnly = true;
            this.gcObjectType.OptionsFilter.AllowFilter = false;
            this.gcObjectType.Visible = true;
            this.gcObjectType.VisibleIndex = 1;
            this.gcObjectType.Width = 17;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AutoHeight = false;
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.ReadOnly = true;
            // 
            // gcObjectName
            // 
            this.gcObjectName.Caption = "Object name";
            this.gcObjectName.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcObjectName.FieldName = "ObjectName";
            this.gcObjectName.Name = "gcObjectName";
            this.gcObjectName.OptionsColumn.AllowEdit = false;
            this.gcObjectName.OptionsColumn.ReadOnly = true;
            this.gcObjectName.Visible = true;
            this.gcObjectName.VisibleIndex = 2;
            this.gcObjectName.Width = 66;
            // 
            // gcAlertType
            // 
            this.gcAlertType.Caption = "Alert type";
            this.gcAlertType.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcAlertType.FieldName = "AlertType";
            this.gcAlertType.Name = "gcAlertType";
            this.gcAlertType.OptionsColumn.ReadOnly = true;
            this.gcAlertType.OptionsFilter.AllowFilter = false;
            this.gcAlertType.Visible = true;
            this.gcAlertType.VisibleIndex = 3;
            this.gcAlertType.Width = 35;
            // 
            // gcAlertName
            // 
            this.gcAlertName.Caption = "Alert text";
            this.gcAlertName.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcAlertName.FieldName = "AlertName";
            this.gcAlertName.Name = "gcAlertName";
            this.gcAlertName.OptionsColumn.ReadOnly = true;
            this.gcAlertName.OptionsFilter.AllowFilter = false;
            this.gcAlertName.Visible = true;
            this.gcAlertName.VisibleIndex = 4;
            this.gcAlertName.Width = 93;
            // 
            // gcType
            // 
            this.gcType.ColumnEdit = this.repositoryItemPictureEdit1;
            this.gcType.FieldName = "AlertImage";
            this.gcType.Name = "gcType";
            this.gcType.OptionsColumn.AllowEdit = false;
            this.gcType.OptionsColumn.AllowFocus = false;
            this.gcType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcType.OptionsColumn.AllowMove = false;
            this.gcType.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcType.OptionsColumn.ReadOnly = true;
            this.gcType.OptionsColumn.ShowInCustomizationForm = false;
            this.gcType.OptionsFilter.AllowFilter = false;
            this.gcType.Visible = true;
            this.gcType.VisibleIndex = 0;
            this.gcType.Width = 26;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // UISyntaxEditorWMess
            // 
            this.Controls.Add(this.panelMain);
            this.Name = "UISyntaxEditorWMess";
            this.Size = new System.Drawing.Size(275, 225);
            this.Resize += new System.EventHandler(this.UISyntaxEditorWMess_Resize);
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiSyntaxEditor1)).EndInit();
            this.panelMess.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gsMessages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region delegate processing

        private void DoStateChange()
        {
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        #endregion
        /// <summary>
        /// Columns[0] to [3] follow the AddRange order: Object type, Object name, Alert type and
        /// Alert text. The image column at index 4 keeps its width of 26. With ColumnAutoWidth off,
        /// these widths are kept instead of being fitted to the grid.
        /// </summary>
        private void MyInitializeComponent()
        {
            this.gcObjectName.OptionsFilter.AllowAutoFilter = false;
            this.gcObjectName.OptionsFilter.AllowFilter = false;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.Columns[0].Width = 100;
            this.gridView1.Columns[1].Width = 200;
            this.gridView1.Columns[2].Width = 200;
            this.gridView1.Columns[3].Width = 400;
        }
        #region private void UISyntaxEditorWMess_Resize
        /// <summary>
        /// On the first resize oldSize is empty, so the panel gets 40% of the height, e.g. 225
        /// gives 90. After that the panel only changes when the control gets shorter than it, and
        /// then it keeps its old share. For example, old height 225, panel 90 and new height 60
        /// give 60 * (90 / 225) = 24.
        /// </summary>
        private void UISyntaxEditorWMess_Resize(object sender, EventArgs e)
        {
            if (oldSize.Width > 0 && oldSize.Height > 0)
            {
                if (this.Height < this.panelMess.Height)
                    this.panelMess.Height =
                        (int)(this.Height * (this.panelMess.Height / (double)oldSize.Height));
            }
            else
                this.panelMess.Height = this.Height * 40 / 100;
            // Recorded after every resize so the next call can compute the panel's share against
            // it.
            oldSize = this.Size;
        }
        #endregion private void UISyntaxEditorWMess_Resize

        #region public method DoCheckMessageState
        /// <summary>
        /// Splitter and panel are always shown or hidden together, and StateChanged is raised in
        /// both branches, even when the visibility already matched.
        /// </summary>
        public void DoCheckMessageState(bool newstate)
        {
            if (newstate)
            {
                this.splitterMain.Visible = true;
                this.panelMess.Visible = true;
                DoStateChange();
            }
            else
            {
                this.splitterMain.Visible = false;
                this.panelMess.Visible = false;
                DoStateChange();
            }
        }
        #endregion public method DoCheckMessageState
        #region public UISyntaxEditor SyntaxEditor
        public UISyntaxEditor SyntaxEditor
        {
            get
            {
                return this.uiSyntaxEditor1;
            }
        }
        #endregion public UISyntaxEditor SyntaxEditor
        #region public BarManager Manager
        public DevExpress.XtraBars.BarManager Manager
        {
            set { this.manager = value; }
            get { return this.manager; }
        }
        #endregion public BarManager Manager
        #region public ArrayList BindArray
        /// <summary>
        /// Rebinds the grid on every set; the columns read MSSQLObject, ObjectName, AlertType,
        /// AlertName and AlertImage from each item.
        /// </summary>
        public ArrayList BindArray
        {
            set
            {
                this.array = value;
                this.gsMessages.DataSource = this.array;
            }
            get { return this.array; }
        }
        public DevExpress.XtraGrid.GridControl Grid
		{
            get { return gsMessages; }
		}
        #endregion public ArrayList BindArray

        #region public string ObjectTypeName
        /// <summary>
        /// Renames the column bound to MSSQLObject.
        /// </summary>
        public string ObjectTypeName
        {
            set
            {
                this.gcObjectType.Caption = value;
            }
            get
            {
                return this.gcObjectType.Caption;
            }
        }
        #endregion
    }
}
