/*
 * Shows a data source in a modal, read-only grid dialog with OK and Cancel buttons. The static
 * EditValue factory creates the form, binds the source, applies the grid options and can widen one
 * column by a factor. It then blocks in ShowDialog and returns the form, so the caller can read
 * DialogResult and call GetSelectedValue for the focused row after the dialog closes. With a null
 * data source the form is returned without being shown, and its DialogResult is Cancel.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Conn;
using Quest.Toad.Db;

namespace Quest.Toad.Oracle.Doe.Common.Editors
{
    public sealed class DataTableEditor : Quest.Toad.Gui.BaseDialogForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components ;

        private System.Windows.Forms.Label labelTitle;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private Quest.Toad.Grid.ToadGridControl grid;


        /// <summary>
        /// Uses an explicit cast, so it throws if the main view is not a GridView.
        /// SetDefaultGridProperties instead uses an 'as' check and skips a view of another kind.
        /// </summary>
        public DevExpress.XtraGrid.Views.Grid.GridView gridView1
        {
            get
            {
                return (DevExpress.XtraGrid.Views.Grid.GridView)grid.GridControl.MainView;
            }
        }

        public DataTableEditor()
        {
            InitializeComponent();
        }

        public static DataTableEditor EditValue(object dataSource)
        {
            // An empty column name makes the other overload skip stretchColumn. The factor 1.0
            // would leave the width unchanged anyway.
            return DataTableEditor.EditValue(dataSource, "", 1.0f);
        }
        public static DataTableEditor EditValue(object dataSource, string wideColumnName, float wideMultiplication)
        {
            DataTableEditor frm = new DataTableEditor();
            // Preset so that a null data source, where the dialog never opens, still reads as
            // Cancel to the caller.
            frm.DialogResult = DialogResult.Cancel;

            if (dataSource != null)
            {
                frm.grid.DataSource = dataSource;
                // Called after DataSource is assigned, so the column count checked inside reflects
                // the bound columns rather than an empty view.
                frm.SetDefaultGridProperties(frm.grid.GridControl, true);
                if (!string.IsNullOrEmpty(wideColumnName))
                    frm.stretchColumn(wideColumnName, wideMultiplication);
                // Blocks until the form closes. The form is returned afterwards without being
                // disposed, so the caller can still query the grid.
                frm.ShowDialog();
            }

            return frm;
        }

        private void SetDefaultGridProperties(DevExpress.XtraGrid.GridControl grid, bool readOnly)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (gv != null)
            {
                gv.OptionsMenu.EnableColumnMenu = false;
                gv.OptionsMenu.EnableFooterMenu = false;
                gv.OptionsMenu.EnableGroupPanelMenu = false;
                gv.OptionsView.ShowGroupPanel = false;
                gv.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
                gv.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
                gv.OptionsCustomization.AllowFilter = false;
                gv.OptionsView.ShowFooter = false;

                if (readOnly) 
                {
                    gv.OptionsBehavior.Editable = false;
                    gv.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
                }
                else
                {
                    gv.OptionsBehavior.Editable = true;
                }


                // When there are more than five columns, auto width is turned off. The columns
                // then keep their own widths and the grid scrolls sideways instead of squeezing
                // every column into the visible area.
                if (gv.Columns != null && gv.Columns.Count > 5)
                {
                    gv.OptionsView.ColumnAutoWidth = false;
                }

            }
        }
        /// <summary>
        /// Compares the trimmed, upper-cased caption or name against columnName and scales only the
        /// first column that matches. For example, width 75 with factor 1.5 gives (int)112.5 = 112.
        /// If no column matches, nothing changes.
        /// </summary>
        private void stretchColumn(string columnName, float wideMultiplication)
        {
            foreach (DevExpress.XtraGrid.Columns.GridColumn gcol in gridView1.Columns)
            {
                if (gcol.Caption.Trim().ToUpper() == columnName.Trim().ToUpper() ||
                    gcol.Name.Trim().ToUpper() == columnName.Trim().ToUpper())
                {
                    gcol.Width = (int)(gcol.Width * wideMultiplication);
                    break;
                }
            }
        }

        /// <summary>
        /// Reads the cell of fieldName in the focused row. Any exception from the lookup is
        /// swallowed, so a null result means either a null cell or a failed lookup.
        /// </summary>
        public object GetSelectedValue(string fieldName)
        {
            object res = null;
            try
            {
                int n = gridView1.FocusedRowHandle;
                res = gridView1.GetRowCellValue(n, fieldName);
            }
            catch
            {
            }

            return res;
        }

        #region Event Handlers

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Hides the group panel again when the grid loads, alongside the same setting in
        /// SetDefaultGridProperties.
        /// </summary>
        private void grid_Load(object sender, EventArgs e)
        {
            gridView1.OptionsView.ShowGroupPanel = false;
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataTableEditor));
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.helpTopicProvider.SetHelpFile(this.labelTitle, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTitle, "");
            this.labelTitle.Name = "labelTitle";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.helpTopicProvider.SetHelpFile(this.buttonOK, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonOK, "");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.helpTopicProvider.SetHelpFile(this.buttonCancel, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowDeleteRow = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowInsertRow = true;
            this.grid.AllowOpenAsChart = false;
            this.grid.AllowOpenInPivotGrid = false;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Enable;
            resources.ApplyResources(this.grid, "grid");
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Enable;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.DefaultSchema = null;
            this.grid.DisposeOldSource = false;
            this.grid.Editable = true;
            this.grid.ForceReadAll = false;
            this.grid.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.UseEmbeddedNavigator = false;
            this.grid.Load += new System.EventHandler(this.grid_Load);
            // 
            // DataTableEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DataTableEditor";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
