/*
 * Browses a synonym whose target is read through a database link. SynonymDBLinkTrl reads the
 * target owner, name and optional link from the location's extra parts and builds its description
 * from them. It exposes two children, a column list and a data view. SynonymDBLInkViewControl
 * builds the column list as a ShowListTrl whose SQL reads the dictionary views on the remote side
 * of the link. It shows that list in a read-only grid of eight columns and turns grid rows into
 * column Trls. Binding a Trl to the control subscribes to its Updated event, which refreshes the
 * grid; clearing the binding unsubscribes.
 */
using DevExpress.XtraVerticalGrid.Rows;
using Quest.Toad.Dov;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.Controls;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Cache;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using GridView = DevExpress.XtraGrid.Views.Grid.GridView;
using Quest.Toad.Util;
using System.Drawing;
using DevExpress.XtraVerticalGrid;
using Quest.Toad.Grid;
using NJFLib.Controls;
using System.Data;
using System.Linq;


namespace Quest.Toad.Oracle.Trl.Synonyms.SynonymOnDbLink
{
    /// <summary>
    /// Summary description for SynonymDBLinkTrl
    /// </summary>
 
    public class SynonymDBLinkTrl : ObjectTrl, ITrlColumnList
    {
        /// <summary>
        /// Caches the result of GetSynonymType, where null means not yet found. If the query
        /// returns no row, the value stays null and the next call queries again.
        /// </summary>
        private string synonymType = null;

        public SynonymDBLinkTrl(string location, IConnection connection)
            : base(location, connection)
        {
            Name = Parser.DatabaseObject;

            // Example: extra parts SCOTT, EMP, REMOTE give SCOTT.EMP@REMOTE, while SCOTT, EMP with
            // no link give SCOTT.EMP. At least two extra parts are required.
            string objectRef;
            if (!string.IsNullOrEmpty(DBLink))
                objectRef = string.Format("{0}.{1}@{2}", Parser.Extra[0], Parser.Extra[1], DBLink);
            else
                objectRef = string.Format("{0}.{1}", Parser.Extra[0], Parser.Extra[1]);
            // Public synonyms are marked as not system objects, and their description leaves out
            // the schema.
            if (Parser.Schema == "PUBLIC")
            {
                SystemObject = false;
                Description = Global.GetString("Public Synonym {0} for {1}", Name, objectRef);
            }
            else
            {
                Description = Global.GetString("Synonym {0}.{1} for {2}", Parser.Schema, Name, objectRef);
            }
        }
        private string DBLink
        {
            get
            {
                // An empty string stands for "no link", whether the third extra part is missing or
                // empty.
                if (Parser.Extra.Length > 2 && !string.IsNullOrEmpty(Parser.Extra[2]))
                    return Parser.Extra[2];
                else
                    return string.Empty;
            }
        }

        private string GetSynonymType()
        {
            if (synonymType == null)
            {
                // This reads Extra[2] directly rather than DBLink, so it expects a third extra
                // part. Name and owner are bound in the order :name, :owner.
                string sql = string.Format(@"SELECT object_type FROM dba_objects@{0} WHERE subobject_name is NULL AND object_name = :name AND owner = :owner", Parser.Extra[2]);
                IDataReader reader = Connection.Query(sql, Parser.Extra[1], Parser.Extra[0]);
                if (reader.Read())
                    synonymType = reader.GetString(0);
                reader.Close();
            }
            return synonymType;
        }

        public override int ImageIndex
        {
            get { return (int)SchemaImageIndex.Synonym; }
        }

        public override TrlCollection GetTrls()
        {
            // The columns child reuses this synonym's description as its label text. The data
            // child gets its own help file and topic.
            return new TrlCollection(
                SynonymDBLInkViewControl.CreateTrl(Location + "/" + "COLUMNS", Connection, Description),
                TableDataViewControl.CreateTrl(Location + "/" + "DATA", Connection, "Toad.chm", @"Database_Browser\Data.htm")
                );
        }

        public TrlCollection GetColumnTrls()
        {
            // The cast holds because CreateTrl always builds a ShowListTrl. The returned children
            // come from that list's rows, one per column of the target.
            ShowListTrl trl = (ShowListTrl)SynonymDBLInkViewControl.CreateTrl(Location + "/" + "COLUMNS", Connection, Description);

            return (trl.GetTrls());
        }


    }

 
    /// <summary>
    /// Description of SynonymDBLInkViewControl.
    /// </summary>
    public sealed class SynonymDBLInkViewControl : BaseUserControl
   {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Holds the Trl currently bound to the grid. It is always set through the Trl property so
        /// the Updated handler stays paired with it.
        /// </summary>
        BaseSqlTrl trl = null;

        /// <summary>
        /// Records the parser type of the last Trl shown. CreateControl compares it to decide
        /// whether the control can be reused, and InvocationPoint is built from it.
        /// </summary>
        private string type;


        /// <summary>
        /// Drags the first column of each selected row, joined by ", ". A grid view contributes
        /// every selected row, and a card view contributes only the focused row. Any other view
        /// returns before the default rows are cleared, so the drag keeps whatever rows it had.
        /// </summary>
        private void grid_GridDragStart(object sender, GridDragStartEventArgs args)
        {
            args.RowSeparator = ", ";
            args.EntireRow = false;
            args.Column = 0;
            int[] ids;
            if (grid.CurrentView is DevExpress.XtraGrid.Views.Grid.GridView)
                ids = ((DevExpress.XtraGrid.Views.Grid.GridView)grid.CurrentView).GetSelectedRows();
            else if (grid.CurrentView is DevExpress.XtraGrid.Views.Card.CardView)
                ids = new int[] { ((DevExpress.XtraGrid.Views.Card.CardView)grid.CurrentView).FocusedRowHandle };
            else
                return;

            args.Rows.Clear();
            for (int i = 0; i < ids.Length; i++)
                args.AddRow(grid.CurrentView.GetRow(ids[i]));
        }

        public static ITrl CreateTrl(string uri, IConnection conn, string description)
        {
            TrlParser parser = new TrlParser(uri);
            string db_link;
            // The same rule as DBLink: an empty string when the third extra part is absent or
            // empty.
            if (parser.Extra.Length > 2 && !string.IsNullOrEmpty(parser.Extra[2]))
                db_link = parser.Extra[2];
            else
                db_link = string.Empty;
            ShowTrl trl = new ShowListTrl(uri, conn,
                new ShowTrlCallback(CreateControl),
                new CreateTrlCallback(CreateChildTrl));
            trl.Name = Global.GetString("Columns");
            trl.Statement = GetSqlStatement(db_link);
            trl.Description = description;
            string owner = parser.Extra[0];
            string name = parser.Extra[1];
            // Target owner and name fill :f1 and :f2. Each placeholder appears in both halves of
            // the union, so the two values apply to both branches.
            trl.Parameters = new object[] { owner, name };
            return trl;
        }

        static ITrl CreateChildTrl(ITrl parent, FastRow row)
        {
            string name = row["Name"] as string;
            string type = row["Datatype"] as string;
            string comment = row["Comments"] as string;
            // Nullable is upper-cased and trimmed, and any T or Y in it counts as nullable. For
            // example, "Y" gives true, "N" gives false, and " true" gives true.
            string nullable = row["Nullable"].ToString().ToUpper().Trim();
            bool isNullable = (!string.IsNullOrEmpty(nullable)) && nullable.IndexOfAny(new char[] { 'T', 'Y' }) >= 0;
            object dataDefault = row["Data Default"];
            SynonymDBLinkColumnTrl ret = new SynonymDBLinkColumnTrl(parent.Location + "/" + TrlParser.Encode(name), comment, type, isNullable, parent.Connection,
                                          Global.GetString("Column {0}", row[0]), dataDefault != null ? dataDefault.ToString() : null);
            // The query fills Primary Key with the column's position in the primary key and leaves
            // it null otherwise. Any non-empty text therefore marks a key column.
            ret.PrimaryKey = !string.IsNullOrEmpty(row["Primary Key"].ToString());
            return ret;
        }
        public static Control CreateControl(ShowTrl trl, Control oldControl)
        {
            SynonymDBLInkViewControl control = oldControl as SynonymDBLInkViewControl;
            TrlParser parser = new TrlParser(trl);
            // The old control is reused only when it is this control type and was last used for
            // the same parser type. Otherwise a fresh control is built.
            if (control == null || control.type != parser.Type)
            {
                control = new SynonymDBLInkViewControl();
            }
            control.lbltableAnalyzed.Text = trl.Description;
            control.type = parser.Type;
            // Assigning Trl binds the grid to the list's table and hooks its Updated event.
            control.Trl = trl;
            return control;
        }

        private static string GetSqlStatement(string db_link)
        {

            // The first branch takes NUMBER columns with data_length 22, null precision and scale
            // 0, and reports them as INTEGER when there is no type owner. The second branch takes
            // every other column by negating those tests, and it also includes a null scale. The
            // type suffix uses the precision when one exists: (p), or (p,s) when the scale is
            // non-zero. Otherwise it uses (char_length) when the length is non-zero. For example,
            // NUMBER 10,2 gives NUMBER(10,2) and VARCHAR2 with length 30 gives VARCHAR2(30).
            // nvl('', x) yields x because Oracle treats '' as NULL. Order by 1 sorts by column_id.
            const string sqlTable = @" select a.column_id ""ID"", 
               a.column_name ""Name"",
               decode (a.data_type_owner,
                 null, 'INTEGER',
                 a.data_type_owner || '.' || a.data_type) || decode
                 (a.data_precision,
               null,
               decode
                 (a.char_length,
               null,
               '',
               0,
               '', 
               '(' || a.char_length || ')'), 
               '(' || a.data_precision || decode 
                 (a.data_scale, 
               null, 
               ')', 
               0, 
               ')', 
               ',' || a.data_scale || ')')) 
                 ""Datatype"", 
               decode(c.constraint_type, 'P', c.position, null) ""Primary Key"", 
               a.nullable ""Nullable"", 
               a.data_default ""Data Default"", 
               nvl ('', b.comments) ""Comments"", 
               nvl ('', a.last_analyzed) ""Analyzed"" 
        from  
            all_tab_columns@{0} a,  
            all_col_comments@{0} b,  
            (select  
              c.owner, 
              c.table_name, 
              c.column_name, 
              c.position, 
              d.constraint_type 
            from  
              all_cons_columns@{0} c,  
              all_constraints@{0} d 
            where  
              c.owner = :f1 
              and c.table_name = :f2 
              and c.owner = d.owner 
              and d.constraint_name = c.constraint_name 
              and d.constraint_type = 'P' 
            ) c 
        where     a.owner = b.owner 
              and a.table_name = b.table_name 
        and a.column_name = b.column_name
              and a.data_length = 22
              and a.data_precision is null
              and a.data_scale = 0
              and a.data_type = 'NUMBER'
              and a.owner = :f1
              and a.table_name = :f2
              and a.owner = c.owner(+)
              and a.table_name = c.table_name(+)
              and a.column_name = c.column_name(+)
        union all 
        select a.column_id ""ID"", 
               a.column_name ""Name"", 
               decode (a.data_type_owner, 
                 null, a.data_type, 
                 a.data_type_owner || '.' || a.data_type) || decode 
                 (a.data_precision, 
               null, 
               decode 
                 (a.char_length, 
               null, 
               '', 
               0, 
               '', 
               '(' || a.char_length || ')'), 
               '(' || a.data_precision || decode 
                 (a.data_scale, 
               null, 
               ')', 
               0, 
               ')', 
               ',' || a.data_scale || ')')) 
                 ""Datatype"", 
               decode(c.constraint_type, 'P', c.position, null) ""Primary Key"", 
               a.nullable ""Nullable"", 
               a.data_default ""Data Default"", 
               nvl ('', b.comments) ""Comments"", 
               nvl ('', a.last_analyzed) ""Analyzed"" 
        from  
            all_tab_columns@{0} a,  
            all_col_comments@{0} b,  
            (select  
              c.owner, 
              c.table_name, 
              c.column_name, 
              c.position, 
              d.constraint_type 
            from  
              all_cons_columns@{0} c,  
              all_constraints@{0} d 
            where  
              c.owner = :f1 
              and c.table_name = :f2 
              and c.owner = d.owner 
              and d.constraint_name = c.constraint_name 
              and d.constraint_type = 'P' 
            ) c 
        where     a.owner = b.owner 
              and a.table_name = b.table_name 
              and a.column_name = b.column_name 
              and (   data_length != 22 
                   or data_precision is not null 
                   or data_scale != 0 
                   or data_scale is null 
                   or data_type != 'NUMBER') 
              and a.owner = :f1 
              and a.table_name = :f2 
              and a.owner = c.owner(+) 
              and a.table_name = c.table_name(+) 
              and a.column_name = c.column_name(+) 
        order by 1 ";
            // Every {0} becomes the link name, so each dictionary view is read on the remote side
            // of that link.
            string sql = string.Format(sqlTable, db_link);

            return sql;
        }
        private void grid_Layout(object sender, LayoutEventArgs e)
        {
            // The column order is reapplied on every grid layout pass.
            SetViewOrTableColumns(type);
        }

        private void SetViewOrTableColumns(string objectType)
        {
            // If the view has no columns yet, nothing is set. Otherwise the code assumes the eight
            // columns made by InitializeColumns and puts each at the display position equal to its
            // index.
            if (grid.CurrentView.Columns.Count == 0)
                return;

            grid.CurrentView.Columns[0].VisibleIndex = 0;
            grid.CurrentView.Columns[1].VisibleIndex = 1;
            grid.CurrentView.Columns[2].VisibleIndex = 2;
            grid.CurrentView.Columns[3].VisibleIndex = 3;
            grid.CurrentView.Columns[4].VisibleIndex = 4;
            grid.CurrentView.Columns[5].VisibleIndex = 5;
            grid.CurrentView.Columns[6].VisibleIndex = 6;
            grid.CurrentView.Columns[7].VisibleIndex = 7;

        }

        #region ToadGridControl Init

        private void InitializeColumns()
        {
            // The check editor is registered with the grid before column 4 uses it as its
            // ColumnEdit.
            this.grid.GridControl.RepositoryItems.AddRange(new RepositoryItem[] {
                    this.repItemCheckNullable});
            // 
            // gridView GridView
            // 
            this.grid.GridView.Columns.AddRange(new GridColumn[] {
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn(),
                    new GridColumn()});

            this.grid.GridView.OptionsBehavior.Editable = false;

            // Field names match the aliases in GetSqlStatement, so the grid binds each column to
            // the right query value. Only the Datatype column shows a different caption.
            grid.CurrentView.Columns[0].Caption = grid.CurrentView.Columns[0].FieldName = "ID";
            grid.CurrentView.Columns[0].OptionsColumn.ReadOnly = true;

            grid.CurrentView.Columns[1].Caption = grid.CurrentView.Columns[1].FieldName = "Name";
            grid.CurrentView.Columns[1].OptionsColumn.ReadOnly = true;

            grid.CurrentView.Columns[2].Caption = "Type";
            grid.CurrentView.Columns[2].FieldName = "Datatype";
            grid.CurrentView.Columns[2].OptionsColumn.ReadOnly = true;

            grid.CurrentView.Columns[3].Caption = grid.CurrentView.Columns[3].FieldName = "Primary Key";
            grid.CurrentView.Columns[3].OptionsColumn.ReadOnly = true;

            // The check editor maps 'Y' and 'N'. It inverts the Nullable value so that NOT NULL
            // columns show checked under the caption "Not Null".
            grid.CurrentView.Columns[4].Caption = "Not Null";
            grid.CurrentView.Columns[4].FieldName = "Nullable";
            grid.CurrentView.Columns[4].ColumnEdit = repItemCheckNullable;

            grid.CurrentView.Columns[5].Caption = grid.CurrentView.Columns[5].FieldName = "Data Default";
            grid.CurrentView.Columns[5].OptionsColumn.ReadOnly = true;

            grid.CurrentView.Columns[6].Caption = grid.CurrentView.Columns[6].FieldName = "Comments";
            grid.CurrentView.Columns[6].OptionsColumn.ReadOnly = true;

            grid.CurrentView.Columns[7].Caption = grid.CurrentView.Columns[7].FieldName = "Analyzed";
            grid.CurrentView.Columns[7].OptionsColumn.ReadOnly = true;
        }

        private DevExpress.XtraEditors.Repository.PersistentRepository persRepository;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repItemCheckNullable;
        /// <summary>
        /// Constructor
        /// </summary>
        public SynonymDBLInkViewControl()
            : base()
        {
            // The InitializeComponent() call is required for Windows Forms designer support.
            InitializeComponent();
            // This runs after InitializeComponent because the grid and the check editor are
            // created there.
            InitializeColumns();

            // Multi-select lets GetSelectedRows return several rows, which drag, GetSelCount and
            // GetDataTrls all rely on.
            if (grid.GridView is GridView)
                ((GridView)this.grid.GridView).OptionsSelection.MultiSelect = true;

            // Keeps the fixed column order after any layout change.
            grid.Layout += new LayoutEventHandler(grid_Layout);

            helpTopicProvider.SetHelpFile(this, "Toad.chm");
            helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Database_Browser.htm");
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Clearing Trl unhooks the Updated handler, so the Trl no longer references this
                // control once it is disposed.
                Trl = null;
            }
            base.Dispose(disposing);
        }
        private BaseSqlTrl Trl
        {
            get { return trl; }
            set
            {
                // The old handler is removed before the new Trl is stored, so one control never
                // listens to two Trls. Setting null leaves the grid's current data source in
                // place.
                if (trl != null)
                {
                    trl.Updated -= new EventHandler(TrlUpdated);
                }
                trl = value;
                if (trl != null)
                {
                    trl.Updated += new EventHandler(TrlUpdated);
                    grid.DataSource = trl.FastTable;
                }
            }
        }
        private void TrlUpdated(object sender, EventArgs e)
        {
            if (trl != null)
            {
                // Clearing the data source first makes the grid rebind even when FastTable returns
                // the same object.
                grid.DataSource = null;
                grid.DataSource = trl.FastTable;
            }
        }

        private Quest.Toad.Grid.ToadGridControl grid = null;


        private MemoEdit memtablecomment;
        private CollapsibleSplitter collapsibleSplitter1;
        private Panel pnlpanel1;
        private ToadLabel lbltableAnalyzed;
        #region Designer genereated code

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SynonymDBLInkViewControl));
            this.memtablecomment = new DevExpress.XtraEditors.MemoEdit();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.pnlpanel1 = new System.Windows.Forms.Panel();
            this.lbltableAnalyzed = new Quest.Toad.Controls.ToadLabel();
            this.persRepository = new DevExpress.XtraEditors.Repository.PersistentRepository(this.components);
            this.repItemCheckNullable = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grid = new Quest.Toad.Grid.ToadGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.memtablecomment.Properties)).BeginInit();
            this.pnlpanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckNullable)).BeginInit();
            this.SuspendLayout();
            // 
            // memtablecomment
            // 
            resources.ApplyResources(this.memtablecomment, "memtablecomment");
            this.helpTopicProvider.SetHelpFile(this.memtablecomment, "");
            this.helpTopicProvider.SetHelpTopic(this.memtablecomment, "");
            this.memtablecomment.Name = "memtablecomment";
            this.memtablecomment.Properties.AllowFocused = false;
            this.memtablecomment.Properties.ReadOnly = true;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.memtablecomment;
            resources.ApplyResources(this.collapsibleSplitter1, "collapsibleSplitter1");
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.XP;
            // 
            // pnlpanel1
            // 
            this.pnlpanel1.Controls.Add(this.lbltableAnalyzed);
            resources.ApplyResources(this.pnlpanel1, "pnlpanel1");
            this.helpTopicProvider.SetHelpFile(this.pnlpanel1, "");
            this.helpTopicProvider.SetHelpTopic(this.pnlpanel1, "");
            this.pnlpanel1.Name = "pnlpanel1";
            // 
            // lbltableAnalyzed
            // 
            resources.ApplyResources(this.lbltableAnalyzed, "lbltableAnalyzed");
            this.helpTopicProvider.SetHelpFile(this.lbltableAnalyzed, "");
            this.helpTopicProvider.SetHelpTopic(this.lbltableAnalyzed, "");
            this.lbltableAnalyzed.Name = "lbltableAnalyzed";
            // 
            // persRepository
            // 
            this.persRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
                    this.repItemCheckNullable});
            // 
            // repItemCheckNullable
            // 
            this.repItemCheckNullable.Name = "repItemCheckNullable";
            this.repItemCheckNullable.ReadOnly = true;
            this.repItemCheckNullable.ValueChecked = "N";
            this.repItemCheckNullable.ValueUnchecked = "Y";
            // 
            // grid
            // 
            this.grid.AllowFooter = Quest.Toad.Grid.SettingOverride.True;
            this.grid.AllowOpenInReportDesigner = true;
            this.grid.AllowSendToVisualization = false;
            this.grid.AllowTransformAndCleanse = false;
            this.grid.AutoPopulateColumns = false;
            this.grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.grid.ColumnAutoWidth = false;
            this.grid.CommandResult = null;
            this.grid.ConfirmationRowDeletion = true;
            resources.ApplyResources(this.grid, "grid");
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.IsProfilingMenuItemVisible = false;
            this.grid.IsPublishingMenuItemVisible = false;
            this.grid.IsToadDimensionalItemVisible = false;
            this.grid.Name = "grid";
            this.grid.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.False;
            this.grid.UseEmbeddedNavigator = true;
            // 
            // SynonymDBLInkViewControl
            // 
            this.Controls.Add(this.grid);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.memtablecomment);
            this.Controls.Add(this.pnlpanel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SynonymDBLInkViewControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.memtablecomment.Properties)).EndInit();
            this.pnlpanel1.ResumeLayout(false);
            this.pnlpanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repItemCheckNullable)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion



        /// <summary>
        /// The Invocation point for the User command module
        /// </summary>
        public string InvocationPoint
        {
            // For example, a type of TABLE gives ORACLE.TABLE.COLUMN. A type that was never set
            // gives ORACLE..COLUMN.
            get { return "ORACLE." + type + ".COLUMN"; }
        }

        /// <summary>
        /// The module name for the User command module
        /// </summary>
        public string ModuleName
        {
            get { return "DatabaseBrowser"; }
        }

        /// <summary>
        /// Number of selected rows in the grid
        /// </summary>
        /// <returns>The number</returns>
        public int GetSelCount()
        {
            DevExpress.XtraGrid.Views.Grid.GridView dxGrid = grid.GridView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (dxGrid != null)
            {
                // Returns 0 when the view is not a grid view or it reports no selection.
                int[] selectedIndexes = dxGrid.GetSelectedRows();
                if (selectedIndexes != null)
                    return selectedIndexes.Length;
                else
                    return 0;
            }
            else
                return 0;
        }

        /// <summary>
        /// To facilitate the working of the command CMDGetTRL in the User command
        /// module
        /// </summary>        
        public ITrl[] GetDataTrls()
        {
            DevExpress.XtraGrid.Views.Grid.GridView dxGrid = grid.GridView as DevExpress.XtraGrid.Views.Grid.GridView;
            if (dxGrid != null)
            {
                int[] selectedIndexes = dxGrid.GetSelectedRows();
                if (selectedIndexes != null)
                {
                    ITrl[] temp = new ITrl[selectedIndexes.Length];
                    for (int i = 0; i < selectedIndexes.Length; i++)
                        temp[i] = CreateChildTrl(trl, ToadGridControl.GetFastRow(dxGrid, selectedIndexes[i]));
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        ///  To facilitate the working of the command CMDPrintIt in the User command
        /// module
        /// </summary>        
        public Control MainControl
        {
            get { return grid.GridControl; }
        }

        /// <summary>
        ///  To facilitate the working of the command CMDPrintIt in the User command
        /// module
        /// </summary>  
        public DevExpress.XtraBars.Bar Toolbar
        {
            // This control supplies no toolbar.
            get { return null; }
        }

        /// <summary>
        ///  To facilitate the working of the command CMDPrintIt in the User command
        /// module.
        /// </summary>  
        public DevExpress.XtraBars.PopupMenu PopupMenu
        {
            get { return this.grid.PopupMenu; }
        }

        /// <summary>
        ///  To facilitate the working of the command CMDPrintIt in the User command
        /// module.
        /// </summary>  
        public DevExpress.XtraBars.BarManager BarManager
        {
            get { return this.grid.BarManager; }
        }
    }
}
