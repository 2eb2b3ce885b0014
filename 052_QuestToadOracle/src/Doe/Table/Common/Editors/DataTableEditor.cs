/*
 * Modal grid dialog that shows a data source read-only and lets the user pick a row. The static
 * EditValue builds the dialog, binds the data, applies fixed grid options, optionally widens one
 * column and shows the dialog. The caller then checks DialogResult on the returned dialog and
 * reads a cell of the focused row with GetSelectedValue. The gridView1 property reaches the grid's
 * main view, and the other members rely on it.
 */
namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
  using System;

  using System.Drawing;
  using System.Windows.Forms;

  [CLSCompliant( false )]
  public sealed class DataTableEditor : Gui.BaseDialogForm
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Label labelTitle;
    private DevExpress.XtraEditors.SimpleButton buttonOK;
    private DevExpress.XtraEditors.SimpleButton buttonCancel;
    private Quest.Toad.Grid.ToadGridControl grid;

    public DataTableEditor()
    {
      InitializeComponent();
    }

    public DevExpress.XtraGrid.Views.Grid.GridView gridView1
    {
      // The cast throws if the main view is anything other than a GridView.
      get { return (DevExpress.XtraGrid.Views.Grid.GridView)this.grid.GridControl.MainView; }
    }

    #region Edition logic
    public static DataTableEditor EditValue(object dataSource)
    {
      // Uses no widened column; a factor of 1.0 would leave widths unchanged anyway.
      return DataTableEditor.EditValue(dataSource, "", 1.0F);
    }

    public static DataTableEditor EditValue(object dataSource, string wideColumnName, float wideMultiplication)
    {
      DataTableEditor dlg = new DataTableEditor();
      // Preset to Cancel so that a null data source, for which no dialog is shown, still reads as
      // cancelled to the caller.
      dlg.DialogResult = DialogResult.Cancel;

      if (dataSource != null)
      {
        dlg.grid.DataSource = dataSource;

        // Always read-only here, so the dialog is for choosing a row, not for editing data.
        SetDefaultGridProperties(dlg.grid.GridControl, true);

        if (!String.IsNullOrEmpty(wideColumnName))
          dlg.stretchColumn(wideColumnName, wideMultiplication);

        dlg.ShowDialog();
      }
      // The dialog is returned after it closes, so the caller can still read its DialogResult and
      // its focused row.
      return dlg;
    }


    /// <summary>
    /// Acts only on a GridView main view and leaves any other view as it is. With more than five
    /// columns, automatic column width is turned off so that columns keep their own widths instead
    /// of being fitted to the form.
    /// </summary>
    private static void SetDefaultGridProperties(DevExpress.XtraGrid.GridControl grid, bool readOnly)
    {
      DevExpress.XtraGrid.Views.Grid.GridView view = grid.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
      if (view != null)
      {
        view.OptionsMenu.EnableColumnMenu = false;
        view.OptionsMenu.EnableFooterMenu = false;
        view.OptionsMenu.EnableGroupPanelMenu = false;
        view.OptionsView.ShowGroupPanel = false;
        view.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
        view.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.True;
        view.OptionsView.ShowFooter = false;
        view.OptionsCustomization.AllowFilter = false;

        if (readOnly)
        {
          view.OptionsBehavior.Editable = false;
          view.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
        }
        else
          view.OptionsBehavior.Editable = true;

        if(view.Columns != null )
          if(view.Columns.Count > 5 )
            view.OptionsView.ColumnAutoWidth = false;
      }
    }

    /// <summary>
    /// Scales only the first column whose caption or name equals columnName, ignoring case and
    /// surrounding spaces, and then stops; if nothing matches, nothing changes. The cast truncates,
    /// so a width of 75 with a factor of 1.5 gives 112.
    /// </summary>
    private void stretchColumn(string columnName, float wideMultiplication)
    {
      foreach( DevExpress.XtraGrid.Columns.GridColumn gc in this.gridView1.Columns )
      {
        if(String.Compare(gc.Caption.Trim(), columnName.Trim(), true) == 0 ||
          String.Compare(gc.Name.Trim(), columnName.Trim(), true) == 0 )
        {
          gc.Width = (int)(gc.Width * wideMultiplication);
          return;
        }
      }
    }

    public object GetSelectedValue( string fieldName )
    {
      object retVal = null;
      // Any exception while reading the focused row's cell is swallowed, so a failed lookup
      // returns null just like an empty cell does.
      try
      {
        int handle = this.gridView1.FocusedRowHandle;
        retVal = this.gridView1.GetRowCellValue( handle, fieldName);
      }
      catch
      {
      }
      return retVal;
    }


    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
      this.Close();
    }

    private void buttonCancel_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    private void grid_Load(object sender, System.EventArgs e)
    {
      // Hides the group panel again when the grid loads, in addition to the same setting in
      // SetDefaultGridProperties.
      this.gridView1.OptionsView.ShowGroupPanel = false;
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Oracle.Doe.Table.Common.Editors.DataTableEditor));
      this.labelTitle = new System.Windows.Forms.Label();
      this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
      this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
      this.grid = new Quest.Toad.Grid.ToadGridControl();
      this.SuspendLayout();
      // 
      // labelTitle
      // 
            resources.ApplyResources(this.labelTitle, "labelTitle");
            helpTopicProvider.SetHelpFile(labelTitle, "");
            helpTopicProvider.SetHelpTopic(labelTitle, "");
            this.labelTitle.Name = "labelTitle";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            helpTopicProvider.SetHelpFile(buttonOK, "");
            helpTopicProvider.SetHelpTopic(buttonOK, "");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            helpTopicProvider.SetHelpFile(buttonCancel, "");
            helpTopicProvider.SetHelpTopic(buttonCancel, "");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.True;
            resources.ApplyResources(this.grid, "grid");
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.Editable = true;
            this.grid.ForceReadAll = false;
            helpTopicProvider.SetHelpFile(grid, "");
            helpTopicProvider.SetHelpTopic(grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = false;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.True;
            this.grid.ShowNavigatorPanelEditButtons = true;
            this.grid.UseEmbeddedNavigator = true;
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
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "DataTableEditor";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.ResumeLayout(false);
    }
    #endregion
  }
}
