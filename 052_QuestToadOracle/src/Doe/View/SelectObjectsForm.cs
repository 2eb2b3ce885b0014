/*
 * Modal dialog that shows a caller-supplied data source in a read-only grid and lets the user pick
 * a row. StartShow binds the data, applies the grid defaults and enables OK only when there are
 * rows. It then blocks in ShowDialog. After it returns, the caller checks DialogResult and reads
 * fields of the focused row through GetValueFromSelectedRow.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.View
{
    public sealed class SelectObjectsForm : Quest.Toad.Gui.BaseDialogForm
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private System.Windows.Forms.Label labelTitle;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;

        public SelectObjectsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataRowCount is read after binding, so a source with no rows leaves OK disabled and only
        /// Cancel can close with a result.
        /// </summary>
        public void StartShow(object dataSource)
        {
            this.grid.DataSource = dataSource;
            SetDefaultGridProperties(grid, true);
            gridView1.OptionsView.ShowIndicator = false;

            if (this.gridView1.DataRowCount < 1)
            {
                this.buttonOK.Enabled = false;
            }
            else
            {
                this.buttonOK.Enabled = true;
            }

            this.ShowDialog();
        }

        /// <summary>
        /// Returns null when no cell value is found and also when the grid throws, because any
        /// exception is swallowed. A null value stored in the cell looks the same.
        /// </summary>
        public object GetValueFromSelectedRow(string fieldName)
        {
            object result = null;
            try
            {
                int focusedRow = gridView1.FocusedRowHandle;
                result = gridView1.GetRowCellValue(focusedRow, fieldName);
            }
            catch
            {}
            return result;
        }

        #region Set Default Grid Properties

        /// <summary>
        /// Does nothing unless the main view is a GridView. The read-only branch also hides the
        /// focus rectangle, so only row selection shows.
        /// </summary>
        private static void SetDefaultGridProperties(GridControl grid, bool readOnly)
        {
            GridView view = grid.MainView as GridView;
            if(view != null)
            {
                view.OptionsMenu.EnableColumnMenu = false;
                view.OptionsMenu.EnableFooterMenu = false;
                view.OptionsView.ShowFooter = false;
                view.OptionsMenu.EnableGroupPanelMenu = false;
                view.OptionsView.ShowGroupPanel = false;
                view.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
                view.OptionsView.ShowVerticalLines = DefaultBoolean.True;
                view.OptionsCustomization.AllowFilter = false;
                if (readOnly)
                {
                    view.OptionsBehavior.Editable = false;
                    view.FocusRectStyle = DrawFocusRectStyle.None;
                }
                else
                {
                    view.OptionsBehavior.Editable = true;
                }

                // With six or more columns, auto width is turned off so the columns keep their own
                // widths instead of being squeezed into the grid's width.
                if (view.Columns != null && view.Columns.Count > 5)
                {
                    view.OptionsView.ColumnAutoWidth = false;
                }
            }
        }
        #endregion

        #region Events handlers

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectObjectsForm));
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.labelTitle = new System.Windows.Forms.Label();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            resources.ApplyResources(this.grid, "grid");
            this.grid.EmbeddedNavigator.Name = "";
            helpTopicProvider.SetHelpFile(this.grid, "");
            helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.MainView = this.gridView1;
            this.grid.Name = "grid";
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grid;
            this.gridView1.Name = "gridView1";
            // 
            // labelTitle
            // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            helpTopicProvider.SetHelpFile(this.labelTitle, "");
            helpTopicProvider.SetHelpTopic(this.labelTitle, "");
            this.labelTitle.Name = "labelTitle";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            helpTopicProvider.SetHelpFile(this.buttonOK, "");
            helpTopicProvider.SetHelpTopic(this.buttonOK, "");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            helpTopicProvider.SetHelpFile(this.buttonCancel, "");
            helpTopicProvider.SetHelpTopic(this.buttonCancel, "");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.grid);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.Name = "SelectObjectsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
