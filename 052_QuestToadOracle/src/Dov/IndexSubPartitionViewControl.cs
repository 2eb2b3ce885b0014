/*
 * Shows the subpartitions of one index in a grid, with their partition, last analyzed time,
 * tablespace and row count, and fills a label with the COLUMN_NAME values read from a second Trl.
 * Init formats one query template twice, once per dictionary view, into a shared Sql object, and
 * CreateTrl gives that object to each list Trl along with the schema and object name parsed from
 * the URI. CreateControl is the display callback: it reuses or creates the control, then initGrid
 * binds the data, locks the columns and builds the column list.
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
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.FastData;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;

namespace Quest.Toad.Oracle.Dov
{
    /// <summary>
    /// Summary description for IndexSubPartitionViewControl.
    /// </summary>
    public sealed class IndexSubPartitionViewControl : BaseUserControl
    {
        /// <summary>
        /// One Sql instance shared by every Trl this class creates; it is empty until Init adds the
        /// two formatted texts.
        /// </summary>
        private static readonly Sql sqlStatement = new Sql(typeof(IndexTrl), "Subpartitions", "Subpartitions");
        /// <summary>
        /// {0} takes the view name from Init, the quoted aliases name the result columns, and nvl
        /// turns a missing NUM_ROWS into -1, so a subpartition with no row count shows -1; rows are
        /// sorted by partition, then subpartition position.
        /// </summary>
        private static string queryText =
@"SELECT SUBPARTITION_NAME ""Subpartition Name"", PARTITION_NAME ""Partition Name"", LAST_ANALYZED ""Last Analyzed"", TABLESPACE_NAME ""Tablespace Name"", nvl(NUM_ROWS, -1) ""Num Rows"" FROM SYS.{0} WHERE INDEX_OWNER = :f1 AND INDEX_NAME = :f2 ORDER BY INDEX_NAME, PARTITION_NAME, SUBPARTITION_POSITION";

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToadGridControl grid;
        private System.Windows.Forms.Label labelColumns;
        private System.Windows.Forms.Label label1;

        public IndexSubPartitionViewControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public static void Init()
        {
            // The DBA text reads DBA_IND_SUBPARTITIONS and the NONDBA text reads
            // ALL_IND_SUBPARTITIONS; the rest of the query is identical.
            sqlStatement.Add(string.Format(IndexSubPartitionViewControl.queryText, "DBA_IND_SUBPARTITIONS"), "Oracle", "8.1", "DBA");
            sqlStatement.Add(string.Format(IndexSubPartitionViewControl.queryText, "ALL_IND_SUBPARTITIONS"), "Oracle", "8.1", "NONDBA");
        }

        public static ITrl CreateTrl(string uri, Quest.Toad.Db.IConnection conn, string description)
        {
            ShowTrl trl;
            trl = new ShowListTrl(uri, conn, new ShowTrlCallback(CreateControl), new CreateTrlCallback(CreateChildTrl));
            trl.Name = Global.GetString("Subpartitions");
            trl.Sql = IndexSubPartitionViewControl.sqlStatement;
            trl.Description = description;

            TrlParser parser = new TrlParser(uri);
            // The schema comes first and the object name second, in the same order as the owner
            // (:f1) and index name (:f2) placeholders.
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
            IndexSubPartitionViewControl ctrl = oldControl as IndexSubPartitionViewControl;

            if (ctrl == null)
            {
                ctrl = new IndexSubPartitionViewControl();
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
                        // GroupIndex 0 makes a matching column the first, outermost grouping level
                        // of the view.
                        column.GroupIndex = 0;
                    }

                    // The view stays Editable, so every column is locked here and no cell accepts
                    // edits.
                    column.OptionsColumn.AllowEdit = false;
                    column.OptionsColumn.ReadOnly = true;
                }
            }

            // The column list comes from a second Trl located under this Trl's location plus a
            // fixed suffix, on the same connection.
            IndexSubpartitionColumnsTrl columnTrl = new IndexSubpartitionColumnsTrl(
                trl.Location + "/IndexSubpartitionColumnsTrl",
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
                    // rows A, B give "A, B".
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndexSubPartitionViewControl));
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
            // IndexSubPartitionViewControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelColumns);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.grid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IndexSubPartitionViewControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
