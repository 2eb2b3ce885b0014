/*
 * Pairs a navigator grid docked at the top with a permission grid that fills the rest, so a caller
 * can pick a navigator row and tick permission checkboxes for it. The caller fills both grids
 * through the FastTable setters and listens for navigator focus changes through the forwarded
 * event. When a permission cell starts changing, the handler clears the competing Grant, With
 * Grant and Revoke columns on the focused permission row. It then records the permission table
 * under the navigator's focused row in a dictionary that callers read back through
 * DictionaryFastRowMapFastTable.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.Util;

using DevExpress.XtraGrid.Views.Base;
using Quest.FastData;

#endregion 

namespace Quest.Toad.SAP.Doe.Base.Controls
{
    public class PermissionPickerControl : BaseUserControl
    {
        private IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControlNavigator;
        private SqlFetchGridControl sqlFetchGridControlNavigator;
        private DevExpress.XtraEditors.GroupControl groupControlPermission;
        private SqlFetchGridControl sqlFetchGridControlPermission;

        /// <summary>
        /// Maps a navigator row to the permission table that was bound while that row was focused.
        /// Only the cell-changing handler adds or overwrites entries, and nothing here removes
        /// them.
        /// </summary>
        private Dictionary<FastRow, FastTable> dicFRMapFT = new Dictionary<FastRow, FastTable>();

        #region Constructor

        public PermissionPickerControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SqlFetchGridControlNavigatorCaption
        {
            get
            {
                return groupControlNavigator.Text;
            }
            set
            {
                groupControlNavigator.Text = value;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SqlFetchGridControlPermissionCaption
        {
            get
            {
                return groupControlPermission.Text;
            }
            set
            {
                groupControlPermission.Text = value;
            }
        }
        /// <summary>
        /// Subscriptions go straight to the navigator GridView's FocusedRowChanged, so handlers
        /// receive the GridView as sender. A null handler is ignored on add, while remove passes
        /// any value through.
        /// </summary>
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public event FocusedRowChangedEventHandler SqlFetchGridControlNavigatorFocusedChanged
        {
            add
            {
                if (value != null)
                    this.sqlFetchGridControlNavigator.GridView.FocusedRowChanged += value;
            }
            remove
            {
                this.sqlFetchGridControlNavigator.GridView.FocusedRowChanged -= value;
            }
        }

        /// <summary>
        /// Write-only: there is no getter, so callers read the navigator data back through the grid
        /// itself.
        /// </summary>
        public FastTable SqlFetchGridControlNavigatorFastTable
        {
            set
            {
                this.SqlFetchGridControlNavigator.DataSource = value;
            }
        }

        public FastTable SqlFetchGridControlPermissionFastTable
        {
            get
            {
                // The cast throws if the permission grid was given a data source other than a
                // FastTable; a null source comes back as null.
                return (FastTable)this.SqlFetchGridControlPermission.DataSource;
            }
            set
            {
                this.SqlFetchGridControlPermission.DataSource = value;
            }
        }

        public SqlFetchGridControl SqlFetchGridControlNavigator
        {
            get
            {
                return sqlFetchGridControlNavigator;
            }
        }

        public SqlFetchGridControl SqlFetchGridControlPermission
        {
            get
            {
                return sqlFetchGridControlPermission;
            }
        }

        public Dictionary<FastRow, FastTable> DictionaryFastRowMapFastTable
        {
            get
            {
                return dicFRMapFT;
            }
        }

        /// <summary>
        /// Writes the same group caption as SqlFetchGridControlNavigatorCaption, so whichever is
        /// set last wins.
        /// </summary>
        public string TopGroupCaption
        {
            set
            {
                groupControlNavigator.Text = value;
            }
        }
        #endregion 

        #region Public Functions

        public FastRow GetSqlFetchGridControlNavigatorFastRow(int rowHandle)
        {
            // The cast assumes the navigator grid is bound to data whose row objects are FastRow
            // instances.
            FastRow row = (FastRow)SqlFetchGridControlNavigator.GridView.GetRow(rowHandle);

            return row;
        }

        public FastRow CurrentSqlFetchGridControlNavigatorFastRow()
        {
            FastRow row = (FastRow)SqlFetchGridControlNavigator.GridView.GetRow(SqlFetchGridControlNavigator.GridView.FocusedRowHandle);

            return row;
        }


        public FastRow CurrentSqlFetchGridControlPermissionFastRow()
        {
            FastRow row = (FastRow)SqlFetchGridControlPermission.GridView.GetRow(SqlFetchGridControlPermission.GridView.FocusedRowHandle);

            return row;
        }
        #endregion

        #region Feature_GrantRevokePermissions(Task_I_02)

        /// <summary>
        /// Makes the three permission columns mutually exclusive on the edited row. For example,
        /// ticking Revoke on a row with Grant and With Grant both true sets both to false. Every
        /// column other than Revoke and Grant, With Grant included, falls into the last branch.
        /// Each write is guarded by Contains, so tables without a given column are simply skipped.
        /// </summary>
        private void sqlFetchGridControlPermission_GridView_CellValueChanging(object sender, CellValueChangedEventArgs e)
        {
            string columnName = e.Column.FieldName;
            // The row comes from the focused handle, not from e.RowHandle, so the row being edited
            // must also be the focused one.
            FastRow row = CurrentSqlFetchGridControlPermissionFastRow();
            FastTable table = this.SqlFetchGridControlPermissionFastTable;
            if ("Revoke".Equals(columnName))
            {
                if (table.Columns.Contains("Grant"))
                {
                    row["Grant"] = false;               
                }
                if (table.Columns.Contains("With Grant"))
                {
                    row["With Grant"] = false;
                }
            }
            else if ("Grant".Equals(columnName))
            {
                if (table.Columns.Contains("With Grant"))
                {
                    row["With Grant"] = false;
                }
                if (table.Columns.Contains("Revoke"))
                {
                    row["Revoke"] = false;
                }
            }
            else
          {
                if (table.Columns.Contains("Grant"))
                {
                    row["Grant"] = false;
                }
                if (table.Columns.Contains("Revoke"))
                {
                    row["Revoke"] = false;
                }
            }

            // The stored value is the same FastTable object that is bound to the grid. If a caller
            // later binds a different table, this entry still refers to the earlier one.
            FastRow keyRow = CurrentSqlFetchGridControlNavigatorFastRow();
            DictionaryFastRowMapFastTable[keyRow] = (FastTable)sqlFetchGridControlPermission.DataSource;

            // The neighbouring cells were written straight into the row, so the grid is refreshed
            // to repaint them.
            sqlFetchGridControlPermission.RefreshDataSource();
        }
        #endregion 

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.groupControlNavigator = new DevExpress.XtraEditors.GroupControl();
            this.sqlFetchGridControlNavigator = new SqlFetchGridControl();
            this.groupControlPermission = new DevExpress.XtraEditors.GroupControl();
            this.sqlFetchGridControlPermission = new SqlFetchGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlNavigator)).BeginInit();
            this.groupControlNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlNavigator.GridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlPermission)).BeginInit();
            this.groupControlPermission.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlPermission)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlPermission.GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControlNavigator
            // 
            this.groupControlNavigator.Controls.Add(this.sqlFetchGridControlNavigator);
            this.groupControlNavigator.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.groupControlNavigator, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlNavigator, "");
            this.groupControlNavigator.Location = new System.Drawing.Point(0, 0);
            this.groupControlNavigator.Name = "groupControlNavigator";
            this.groupControlNavigator.Size = new System.Drawing.Size(398, 144);
            this.groupControlNavigator.TabIndex = 0;
            this.groupControlNavigator.Text = "Tables";
            // 
            // sqlFetchGridControlNavigator
            // 
            this.sqlFetchGridControlNavigator.Connection = null;
            this.sqlFetchGridControlNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFetchGridControlNavigator.GridView.GridControl = this.sqlFetchGridControlNavigator;
            this.sqlFetchGridControlNavigator.GridView.Name = "gridView";
            this.sqlFetchGridControlNavigator.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControlNavigator.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControlNavigator.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControlNavigator, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControlNavigator, "");
            this.sqlFetchGridControlNavigator.Location = new System.Drawing.Point(2, 21);
            this.sqlFetchGridControlNavigator.MainView = this.sqlFetchGridControlNavigator.GridView;
            this.sqlFetchGridControlNavigator.Name = "sqlFetchGridControlNavigator";
            this.sqlFetchGridControlNavigator.Parameters = null;
            this.sqlFetchGridControlNavigator.Size = new System.Drawing.Size(394, 121);
            this.sqlFetchGridControlNavigator.Sql = null;
            this.sqlFetchGridControlNavigator.TabIndex = 0;
            this.sqlFetchGridControlNavigator.Trl = null;
            this.sqlFetchGridControlNavigator.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControlNavigator.GridView});
            // 
            // groupControlPermission
            // 
            this.groupControlPermission.Controls.Add(this.sqlFetchGridControlPermission);
            this.groupControlPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.groupControlPermission, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControlPermission, "");
            this.groupControlPermission.Location = new System.Drawing.Point(0, 144);
            this.groupControlPermission.Name = "groupControlPermission";
            this.groupControlPermission.Size = new System.Drawing.Size(398, 196);
            this.groupControlPermission.TabIndex = 1;
            this.groupControlPermission.Text = "Permissions";
            // 
            // sqlFetchGridControlPermission
            // 
            this.sqlFetchGridControlPermission.Connection = null;
            this.sqlFetchGridControlPermission.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFetchGridControlPermission.GridView.GridControl = this.sqlFetchGridControlPermission;
            this.sqlFetchGridControlPermission.GridView.Name = "gridView";
            this.sqlFetchGridControlPermission.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControlPermission.GridView.OptionsSelection.MultiSelect = true;
            this.sqlFetchGridControlPermission.GridView.OptionsView.ShowGroupPanel = false;
            this.sqlFetchGridControlPermission.GridView.CellValueChanging += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.sqlFetchGridControlPermission_GridView_CellValueChanging);
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControlPermission, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControlPermission, "");
            this.sqlFetchGridControlPermission.Location = new System.Drawing.Point(2, 21);
            this.sqlFetchGridControlPermission.MainView = this.sqlFetchGridControlPermission.GridView;
            this.sqlFetchGridControlPermission.Name = "sqlFetchGridControlPermission";
            this.sqlFetchGridControlPermission.Parameters = null;
            this.sqlFetchGridControlPermission.Size = new System.Drawing.Size(394, 173);
            this.sqlFetchGridControlPermission.Sql = null;
            this.sqlFetchGridControlPermission.TabIndex = 0;
            this.sqlFetchGridControlPermission.Trl = null;
            this.sqlFetchGridControlPermission.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControlPermission.GridView});
            // 
            // PermissionPickerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControlPermission);
            this.Controls.Add(this.groupControlNavigator);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "PermissionPickerControl";
            this.Size = new System.Drawing.Size(398, 340);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlNavigator)).EndInit();
            this.groupControlNavigator.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlNavigator.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlPermission)).EndInit();
            this.groupControlPermission.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlPermission.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControlPermission)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion 

    }
}
