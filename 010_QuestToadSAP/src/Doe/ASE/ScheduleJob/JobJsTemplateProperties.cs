/*
 * Displays a job template's parameters (name, default value and documentation) in a grid. The
 * constructor builds a separate three-column view, binds an empty list so the grid starts with no
 * rows, and copies that column layout onto the grid's main view. Assigning Trl rebinds the grid to
 * the parameters of the wrapped job template, reapplies the grid options and copies the columns
 * again. CreateControl reuses an existing instance when one is passed in, so callers can switch
 * the displayed object without building a new control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Quest.Toad.Controls;
using Quest.Toad.Grid;
using Quest.Toad.Main;
using Quest.Toad.SAP.Trl;
using Quest.Toad.SAP.Trl.ASE.ScheduledJobs;
using Quest.Toad.Trl;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.SAP.Doe.ASE.Table;
using Quest.Toad.Util;
using Quest.Toad.XtraControls;

namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    public class JobJsTemplateProperties: BaseUserControl
    {
        /// <summary>
        /// Holds the column definitions only; it serves as the layout that gridView is synchronized
        /// from after every rebind.
        /// </summary>
        private GridView baseView;
        private GridView gridView;
        private GridColumn gridColumnName;
        private GridColumn gridColumnValue;
        private GridColumn gridColumnDescription;
        private ITrl m_trl;
        private ToadGridControl mainGrid;

        public JobJsTemplateProperties()
        {
            InitializeComponent();

            // The grid's own main view, which is the one actually shown; the cast requires the
            // grid to be using a GridView.
            gridView = (GridView)mainGrid.GridControl.MainView;
            gridView.SynchronizeData(baseView);

            baseView = new GridView();
            baseView.Columns.AddRange(new GridColumn[3]
                {
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn()
                }
            );
            gridColumnName = baseView.Columns[0];

            // Each FieldName must match a property name on JsTemplateparameter for the column to
            // pick up values from the bound list.
            gridColumnName.FieldName = "Name";
            gridColumnName.Caption = "Name";

            SetColumnOptions(gridColumnName);

            gridColumnName.VisibleIndex = 0;

            gridColumnValue = baseView.Columns[1];
            gridColumnValue.FieldName = "defaultValue";
            gridColumnValue.Caption = "defaultValue";

            SetColumnOptions(gridColumnValue);

            gridColumnValue.VisibleIndex = 1;

            gridColumnDescription = baseView.Columns[2];
            gridColumnDescription.FieldName = "Documentation";
            gridColumnDescription.Caption = "Documentation";

            SetColumnOptions(gridColumnDescription);

            gridColumnDescription.VisibleIndex = 2;

            // An empty typed list gives the grid its row type, so it shows no rows until Trl is
            // assigned.
            mainGrid.DataSource = new List<JsTemplateparameter>();
            InitGridView(mainGrid);
            // Runs after the data source and options are set, so the displayed view ends up with
            // the three columns defined on baseView.
            gridView.SynchronizeData(baseView);
        }


        /// <summary>
        /// Setting a non-null value reloads the grid at once; setting null keeps the rows already
        /// shown.
        /// </summary>
        public ITrl Trl
        {
            get
            {
                return m_trl;
            }
            set
            {
                m_trl = value;
                if (m_trl != null)
                    DataUpdated(null, null);
            }
        }

        /// <summary>
        /// Unwraps the assigned object to the job template and binds its Parameters list. The data
        /// source is first cleared so the old binding is dropped before the new list is attached,
        /// then grid options and column layout are applied again in the same order as in the
        /// constructor.
        /// </summary>
        private void DataUpdated(object sender, EventArgs args)
        {

            JobJSTemplateTrl trl = ((SybaseShowTrl)m_trl).InternalTrl as JobJSTemplateTrl;


            mainGrid.DataSource = null;
            mainGrid.DataSource = trl.Template.Parameters;
            InitGridView(mainGrid);

            gridView.SynchronizeData(baseView);
        }

        /// <summary>
        /// Takes an object and casts it to ToadGridControl. Grouping, sorting and the navigator
        /// stay on, while column, footer and group menus, filtering and column moving are turned
        /// off.
        /// </summary>
        private static void InitGridView(object toadGridControl)
        {
            ToadGridControl toadGridControl2 = (ToadGridControl)toadGridControl;
            GridView gridView = (GridView)toadGridControl2.GridControl.MainView;
            toadGridControl2.AllowGroup = SettingOverride.True;
            toadGridControl2.AllowCardView = false;
            toadGridControl2.ShowNavigatorPanel = SettingOverride.True;
            toadGridControl2.AllowSort = SettingOverride.True;
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsBehavior.AutoSelectAllInEditor = true;
            gridView.FocusRectStyle = DrawFocusRectStyle.None;
            gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            gridView.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            gridView.OptionsView.ShowFooter = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView.OptionsSelection.MultiSelect = false;
            gridView.OptionsNavigation.UseTabKey = true;
            gridView.OptionsCustomization.AllowColumnMoving = false;           
            gridView.OptionsCustomization.AllowColumnResizing = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nothing in this class assigns it, so Dispose simply passes on to the base class.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Reuses oldControl when it is already this type, otherwise creates a new one; either way,
        /// assigning Trl loads the new object's parameters.
        /// </summary>
        public static Control CreateControl(ITrl trl, Control oldControl)
        {
            JobJsTemplateProperties control = (oldControl as JobJsTemplateProperties) ?? new JobJsTemplateProperties();
            control.Trl = trl;
            return control;
        }

        /// <summary>
        /// Allows resizing and sorting on one column but blocks grouping, merging and filtering,
        /// which keeps the column in line with the grid-level filter setting.
        /// </summary>
        private static void SetColumnOptions(GridColumn gridColumn)
        {
            gridColumn.OptionsColumn.AllowSize = true;
            gridColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            gridColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            gridColumn.OptionsFilter.AllowAutoFilter = false;
            gridColumn.OptionsFilter.AllowFilter = false;
            gridColumn.OptionsColumn.AllowSort = DefaultBoolean.True;
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainGrid = new Quest.Toad.Grid.ToadGridControl();
            this.SuspendLayout();
            // 
            // mainGrid
            // 
            this.mainGrid.AllowSendToLocalStorage = true;
            this.mainGrid.AllowSendToVisualization = true;
            this.mainGrid.AllowTransformAndCleanse = true;
            this.mainGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.mainGrid.ConfirmationRowDeletion = true;
            this.mainGrid.Connection = null;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.mainGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.mainGrid, "");
            this.mainGrid.Location = new System.Drawing.Point(0, 0);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.ShowContextMenu = false;
            this.mainGrid.ShowNavigatorPanelEditButtons = true;
            this.mainGrid.Size = new System.Drawing.Size(550, 445);
            this.mainGrid.TabIndex = 5;
            this.mainGrid.UseEmbeddedNavigator = true;
            // 
            // JobJsTemplateProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainGrid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "JpbJsTemplateProperties";
            this.Size = new System.Drawing.Size(550, 445);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
