/*
 * Shows trigger rows in a grid, with a read-only SQL editor docked below that displays the source
 * of the selected row. Focus, selection and data source changes all lead to DisplayTriggerScript,
 * which turns the row into a TRL through CreateTrlCallback and reads its Source. CheckControl
 * decides whether an existing control can be kept for a new TRL or whether a fresh one is built.
 * The toolbar carries a SQL format button, and the editor's context menu gains an "Open in Editor"
 * item that copies the script into a new editor document.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Dov;
using Quest.Toad.Editor;
using Quest.Toad.Formatting;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using ActiproSoftware.SyntaxEditor;

namespace Quest.Toad.SAP.Dov
{
    public sealed class BaseTriggerViewControl : BaseGridViewControl
    {
        private readonly IContainer components;
        private Splitter splitterControl1;
        private EditorControl editorControl1;
        private Bar _toolbar;

        public EditorControl EditorControl
        {
            get { return editorControl1; }
        }

        /// <summary>
        /// Text is shown only when the index is non-negative, the view is a GridView, it has rows
        /// and exactly one row is selected. With two selected rows, for instance, the editor is
        /// cleared. If those checks pass but the row is null, the existing text is left in place.
        /// </summary>
        private void DisplayTriggerScript(int rowIndex)
        {
            if (rowIndex >= 0 && Grid.GridView is DevExpress.XtraGrid.Views.Grid.GridView)
            {
                var view = (DevExpress.XtraGrid.Views.Grid.GridView)Grid.GridControl.DefaultView;
                if (view.RowCount > 0 && view.SelectedRowsCount == 1)
                {
                    var row = (FastRow)view.GetRow(rowIndex);

                    if (row != null)
                    {
                        // The callback's TRL must implement ITrlSource, or this cast throws.
                        var trl = (ITrlSource)CreateTrlCallback(Trl, row);

                        editorControl1.Editor.Text = trl.Source;
                    }
                    return;
                }
            }

            editorControl1.Editor.Text = string.Empty;
        }

        #region Event Handlers

        /// <summary>
        /// The handler unsubscribes itself after adding the item, so the menu entry is added once,
        /// at the first popup. Staying subscribed would add another copy on every later popup.
        /// </summary>
        private void BarManager_QueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            var item = new BarButtonItem(editorControl1.BarManager, Global.GetString("Open in Editor"), 278)
            {
                PaintStyle = BarItemPaintStyle.CaptionGlyph,
                Category = editorControl1.BarManager.Categories["Edit"],
                Visibility = BarItemVisibility.OnlyInRuntime,
            };
            item.ItemClick += itemSend_ItemClick;

            var link = editorControl1.PopupMenu.AddItem(item);
            link.BeginGroup = true;

            editorControl1.BarManager.QueryShowPopupMenu -= BarManager_QueryShowPopupMenu;
        }

        /// <summary>
        /// The whole document is replaced with the formatted SQL, with trailing whitespace trimmed.
        /// Painting is suspended around the replacement and the caret is then moved to the start.
        /// Without a TRL or connection, nothing happens.
        /// </summary>
        private void formatterButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Trl == null || Trl.Connection == null)
                return;

            editorControl1.Editor.SuspendPainting();

            editorControl1.Editor.Document.ReplaceText(DocumentModificationType.Insert, 0, editorControl1.Editor.Document.Length,
                SqlFormatter.FormatText((Trl.Connection as Db.Connection).Parser, editorControl1.Editor.Document.Text).TrimEnd());

            editorControl1.Editor.Caret.Offset = 0; // Put the caret at the beginning.

            editorControl1.Editor.ResumePainting();
        }

        private void grid_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Negative row handles are skipped and leave the shown script unchanged.
            if (e.FocusedRowHandle >= 0)
                DisplayTriggerScript(e.FocusedRowHandle);
        }

        private void grid_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            if (e.ControllerRow >= 0)
                DisplayTriggerScript(e.ControllerRow);
        }

        /// <summary>
        /// Opens a new editor document holding the SQL from the embedded editor, bound to this
        /// control's connection.
        /// </summary>
        private void itemSend_ItemClick(object sender, ItemClickEventArgs e)
        {
            var editorForm = new EditorForm();

            editorForm.ReceiveSql(editorControl1.SendSql());
            editorForm.Connection = Trl.Connection;

            Global.MainForm.AddDocument(editorForm);
        }

        /// <summary>
        /// Keeps oldControl only when it shows an equivalent TRL with the same callback. Two
        /// non-BaseSqlTrl TRLs must have the same runtime type, and two BaseSqlTrl TRLs must also
        /// have equal Statement text. A mix of one of each always gets a new control. In every
        /// returned case the script for row 0 is refreshed.
        /// </summary>
        public static BaseTriggerViewControl CheckControl(ITrl trl, Control oldControl, CreateTrlCallback createTrlCallback)
        {
            var result = oldControl as BaseTriggerViewControl;

            if (result != null)
            {
                var oldTrl = result.Trl as BaseSqlTrl;
                var newTrl = trl as BaseSqlTrl;

                if (oldTrl == null && newTrl == null)
                {
                    if (result.Trl != null && trl.GetType() == result.Trl.GetType() && result.CreateTrlCallback == createTrlCallback)
                    {
                        result.DisplayTriggerScript(0);
                        return result;
                    }
                }
                else if (oldTrl != null && newTrl != null && oldTrl.GetType() == newTrl.GetType() && oldTrl.Statement == newTrl.Statement && result.CreateTrlCallback == createTrlCallback)
                {
                    result.DisplayTriggerScript(0);
                    return result;
                }
            }

            result = new BaseTriggerViewControl(trl, createTrlCallback);
            result.DisplayTriggerScript(0);

            return result;
        }

        #endregion Event Handlers

        /// <summary>
        /// The trls argument is not used. Only a BaseTriggerViewControl sender has its full editor
        /// text sent to a new editor document on its connection.
        /// </summary>
        public static void SendScriptToEditor(object sender, ITrl[] trls)
        {
            if (sender is BaseTriggerViewControl)
            {
                var triggerControl = (BaseTriggerViewControl)sender;
                var text = triggerControl.EditorControl.Editor.Text;
                var editorForm = new EditorForm();
                editorForm.ReceiveSql(text);
                editorForm.Connection = triggerControl.Trl.Connection;
                Global.MainForm.AddDocument(editorForm);
            }
        }

        #region Constructors

        /// <summary>
        /// The base constructor receives the callback that DisplayTriggerScript later uses. The
        /// format button is disabled when MapValidation.IsSAPFreeware() returns true, and it goes
        /// onto the toolbar from the Toolbar property.
        /// </summary>
        public BaseTriggerViewControl(ITrl trl, CreateTrlCallback createTrl) : base(createTrl)
        {
            InitializeComponent();

            Grid.GridView.FocusedRowChanged += grid_FocusedRowChanged;
            Grid.GridView.SelectionChanged += grid_SelectionChanged;
            Grid.GridView.DataSourceChanged += GridView_DataSourceChanged;

            // EDIT BOXES            
            editorControl1.Editor.Document.ReadOnly = true;
            editorControl1.Connection = trl.Connection;
            editorControl1.BarManager.QueryShowPopupMenu += BarManager_QueryShowPopupMenu;

            // TOOLBAR
            var formatSqlCode = ActionFormatCodeItem.CreateFormatCodeControl();
            formatSqlCode.ItemClick += formatterButton_ItemClick;
            formatSqlCode.Enabled = !MapValidation.IsSAPFreeware();
            formatSqlCode.MergeOrder = -1000;
            Toolbar.AddItem(formatSqlCode);            
        }

        private void GridView_DataSourceChanged(object sender, EventArgs e)
        {
            // Moving to the first row after new data arrives lets the focused-row handler show a
            // script without a click.
            if (Grid.GridView.RowCount > 0)
                Grid.GridView.MoveFirst();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        #endregion Constructors

        #region Public properties

        /// <summary>
        /// This is a fixed key that is the same for every instance.
        /// </summary>
        public override string InvocationPoint
        {
            get
            {
                return "SYBASE.SCRIPT.TRIGGERS";
            }
        }

        /// <summary>
        /// The base toolbar is preferred when it exists. Otherwise a top-docked bar that cannot be
        /// customized or closed is created once and cached in _toolbar.
        /// </summary>
        public override Bar Toolbar
        {
            get
            {
                if (base.Toolbar != null)
                    return base.Toolbar;
                if (_toolbar != null)
                    return _toolbar;

                _toolbar = new Bar(BarManager)
                               {
                                   DockStyle = BarDockStyle.Top,
                                   CanDockStyle = BarCanDockStyle.Top,
                                   OptionsBar =
                                       {
                                           AllowQuickCustomization = false,
                                           DisableClose = true,
                                           DisableCustomization = true,
                                           DrawDragBorder = false,
                                           UseWholeRow = true
                                       }
                               };

                return _toolbar;
            }
        }

        #endregion Public properties

        private void InitializeComponent()
        {
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.editorControl1 = new Quest.Toad.Editor.EditorControl();
            this.SuspendLayout();
            // 
            // _grid
            // 
            helpTopicProvider.SetHelpTopic(this.Grid, "");
            this.Grid.Size = new System.Drawing.Size(608, 307);
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            helpTopicProvider.SetHelpFile(this.splitterControl1, "");
            helpTopicProvider.SetHelpTopic(this.splitterControl1, "");
            this.splitterControl1.Location = new System.Drawing.Point(0, 539);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new System.Drawing.Size(608, 5);
            this.splitterControl1.TabIndex = 1;
            this.splitterControl1.TabStop = false;
            // 
            // editorControl1
            // 
            this.editorControl1.AllowDrop = true;
            this.editorControl1.Connection = null;
            this.editorControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            helpTopicProvider.SetHelpTopic(this.editorControl1, "");
            this.editorControl1.Location = new System.Drawing.Point(0, 307);
            this.editorControl1.Name = "editorControl1";
            this.editorControl1.ReadOnly = true;
            this.editorControl1.Size = new System.Drawing.Size(608, 232);
            this.editorControl1.TabIndex = 2;
            // 
            // BaseTriggerViewControl
            // 
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.editorControl1);
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BaseTriggerViewControl";
            this.Controls.SetChildIndex(this.Grid, 0);
            this.ResumeLayout(false);

        }
    }
}
