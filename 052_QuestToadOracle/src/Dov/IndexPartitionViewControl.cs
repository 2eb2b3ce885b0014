/*
 * Shows the partitions of one index, by name and high value in partition order, in a grid, and
 * fills a label with the COLUMN_NAME values read from a second Trl. Init fills the shared Sql
 * object with a DBA and a non-DBA query text, and CreateTrl hands that same object to every list
 * Trl it builds, together with the schema and object name parsed from the URI. CreateControl is
 * the display callback: it reuses or creates the control, then initGrid binds the Trl's FastTable,
 * locks every column against editing and builds the column list.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Controls;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.Grid;
using Quest.Toad.Db;


using Quest.Toad.Oracle.Trl;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using Quest.FastData;
using Quest.Toad.Oracle.Trl.Indexes;

namespace Quest.Toad.Oracle.Dov
{
    /// <summary>
    /// Summary description for IndexPartitionViewControl.
    /// </summary>
    public sealed class IndexPartitionViewControl : BaseUserControl
    {
        /// <summary>
        /// One Sql instance shared by every Trl this class creates; it starts empty and Init adds
        /// its query texts.
        /// </summary>
        private static readonly Sql sqlStatement = new Sql(typeof(IndexTrl), "Partitions", "Partitions");
        /// <summary>
        /// Both queries take the index owner as :f1 and the index name as :f2, so rows come back in
        /// PARTITION_POSITION order; this one reads the DBA view, the next one ALL_IND_PARTITIONS.
        /// </summary>
        private static string queryTextDba =
          "SELECT PARTITION_NAME, HIGH_VALUE FROM SYS.DBA_IND_PARTITIONS WHERE INDEX_OWNER = :f1 AND INDEX_NAME = :f2 ORDER BY INDEX_NAME, PARTITION_POSITION";
        private static string queryTextUser =
          "SELECT PARTITION_NAME, HIGH_VALUE FROM SYS.ALL_IND_PARTITIONS WHERE INDEX_OWNER = :f1 AND INDEX_NAME = :f2 ORDER BY INDEX_NAME, PARTITION_POSITION";
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ToadGridControl grid;
        private System.Windows.Forms.Label labelColumns;
        private System.Windows.Forms.Label label1;

        public IndexPartitionViewControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public static void Init()
        {
            // The two texts are added with the same "Oracle" and "8.1" arguments and differ only
            // in the DBA or NONDBA tag.
            sqlStatement.Add(IndexPartitionViewControl.queryTextDba, "Oracle", "8.1", "DBA");
            sqlStatement.Add(IndexPartitionViewControl.queryTextUser, "Oracle", "8.1", "NONDBA");
        }

        public static ITrl CreateTrl(string uri, Quest.Toad.Db.IConnection conn, string description)
        {
            ShowTrl trl;
            trl = new ShowListTrl(uri, conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateChildTrl));
            trl.Name = Global.GetString("Partitions");
            trl.Sql = IndexPartitionViewControl.sqlStatement;
            trl.Description = description;

            TrlParser parser = new TrlParser(uri);
            // The schema comes first and the object name second, in the same order as the owner
            // (:f1) and index name (:f2) placeholders in the queries.
            trl.Parameters = new object[]{
                parser.Schema,
                parser.DatabaseObject,
            };
            return trl;
        }

        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, Control oldControl)
        {
            // The old control is reused only if it is of this type; null or any other control gets
            // a new instance, and initGrid runs in both cases.
            IndexPartitionViewControl ctrl = oldControl as IndexPartitionViewControl;

            if (ctrl == null)
            {
                ctrl = new IndexPartitionViewControl();
            }

            ctrl.initGrid(trl);

            return ctrl;
        }

        private void initGrid(ShowTrl trl)
        {
            grid.DataSource = trl.FastTable;

            GridView view = this.grid.GridControl.MainView as GridView;

            // The settings below apply only when the main view is a GridView; any other view still
            // gets the data and the label text.
            if (view != null && view.Columns != null)
            {
                view.OptionsMenu.EnableColumnMenu = false;
                view.OptionsMenu.EnableFooterMenu = false;
                view.OptionsView.ShowFooter = false;
                view.OptionsMenu.EnableGroupPanelMenu = false;
                view.OptionsView.ShowGroupPanel = false;
                view.OptionsCustomization.AllowFilter = false;

                view.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
                view.OptionsBehavior.Editable = true;

                foreach (GridColumn column in view.Columns)
                {
                    if (column.FieldName == "PARTITION_NAME")
                    {
                        // Widens the partition name column by a tenth, truncated to whole pixels:
                        // a width of 75 becomes 82 (82.5 cut down).
                        column.Width = (int)(column.Width * 1.1);
                        column.Caption = "Partition Name";
                    }

                    if (column.FieldName == "HIGH_VALUE")
                    {
                        column.Caption = "Max Value";
                    }

                    // The view stays Editable, so locking is done per column here and no cell
                    // accepts edits.
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.ReadOnly = true;
                }
            }
            // The column list comes from a second Trl located under this Trl's location plus a
            // fixed suffix, on the same connection.
            IndexPartitionColumnsTrl columnTrl = new IndexPartitionColumnsTrl(
                trl.Location + "/IndexPartitionColumnsTrl",
                trl.Connection);

            StringBuilder sb = new StringBuilder();

            // A null table or one with no rows shows the localized "None" string instead of an
            // empty label.
            if (columnTrl.FastTable != null && columnTrl.FastTable.Rows.Count > 0)
            {
                int i = 0;
                foreach (FastRow row in columnTrl.FastTable.Rows)
                {
                    // Only the first name is added bare; each later one gets a ", " prefix, so
                    // rows A, B, C give "A, B, C".
                    if (i == 0)
                    {
                        sb.Append(row["COLUMN_NAME"].ToString());
                    }
                    else
                    {
                        sb.Append(", ").Append(row["COLUMN_NAME"].ToString());
                    }
                    i++;
                }
            }
            else
            {
                sb.Append(Global.GetString("None"));
            }

            this.labelColumns.Text = sb.ToString();
        }

        /// <summary>
        /// Returns null for every parent and row; CreateTrl passes this as the child callback of
        /// the list Trl.
        /// </summary>
        public static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            return null;
        }

        #region Component Designer generated code
        /// <summary>
        /// The designer container is disposed only when disposing is true; the base class is called
        /// in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexPartitionViewControl));
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            this.labelColumns = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowCardView = true;
            this.grid.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowGridView = true;
            this.grid.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowOpenInTableBrowser = true;
            this.grid.AllowSaveToXSD = true;
            this.grid.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
            resources.ApplyResources(this.grid, "grid");
            this.grid.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disable;
            this.grid.AutoPopulateColumns = true;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = true;
            this.grid.Connection = null;
            this.grid.DataSource = null;
            this.grid.Editable = true;
            this.grid.ForceReadAll = false;
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.Name = "grid";
            this.grid.ShowContextMenu = true;
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.FullEditing;
            this.grid.ShowNavigatorPanelEditButtons = false;
            this.grid.UseEmbeddedNavigator = false;
            // 
            // labelColumns
            // 
            resources.ApplyResources(this.labelColumns, "labelColumns");
            this.labelColumns.BackColor = System.Drawing.Color.Transparent;
            this.helpTopicProvider.SetHelpFile(this.labelColumns, "");
            this.helpTopicProvider.SetHelpTopic(this.labelColumns, "");
            this.labelColumns.Name = "labelColumns";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // IndexPartitionViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelColumns);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IndexPartitionViewControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
