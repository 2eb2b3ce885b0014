using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using Quest.Toad.Controls;
using Quest.Toad.Gui;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using System.Drawing;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Dov {
  /// <summary>
  /// Oracle TriggerControl
  /// </summary>
  public sealed class TableTriggerViewControl : BaseUserControl, Quest.Toad.ActionManagement.IExtendedSimpleExtensible {
    // ------------------------------------------------------------------
    // Trl
    private BaseSqlTrl trl;

    public static ITrl CreateTrl(string uri, Connection conn, string description) {
      Quest.Toad.Oracle.Trl.Triggers.TriggerListTrl t = new Quest.Toad.Oracle.Trl.Triggers.TriggerListTrl(uri,conn);
      return t;
    }

    public static ITrl CreateChildTrl(ITrl parent, FastRow row) {
      return Quest.Toad.Oracle.Trl.Triggers.TriggerListTrl.CreateTrl(parent,row);
    }


    public string InvocationPoint => "ORACLE.TABLE.TRIGGERS";

    public string ModuleName => "DatabaseBrowser";
    
    public int GetSelCount() {
      if (grid.MainView is GridView view) {
        var selRowHandle = view.GetSelectedRows();
        if (selRowHandle != null) return selRowHandle.Length;
      }
      
      return 0;
    }
    
    public ITrl[] GetDataTrls() {
      if (grid.MainView is GridView view) {
        var selRowHandle = view.GetSelectedRows();
        if (selRowHandle != null) {
          var trls = new ITrl[selRowHandle.Length];
          for (var i = 0; i < selRowHandle.Length; i++) {
            trls[i] = CreateChildTrl(trl, Grid.ToadGridControl.GetFastRow(view, selRowHandle[i]));
          }
          return trls;
        }
      }

      return null;
    }  
    
    public Control MainControl => grid;
    
    public DevExpress.XtraBars.Bar Toolbar => null;
    
    public DevExpress.XtraBars.PopupMenu PopupMenu => popupMenu1;
    
    public DevExpress.XtraBars.BarManager BarManager => barManager1;


    private void UpdateSettings() {
      Quest.Toad.Grid.GridSettings gs = Quest.Toad.Grid.GridSettings.Instance;
      Quest.Toad.Util.GridStyleSchemeManager.ApplyStyle(gs.StyleScheme, grid.MainView);
      grid.ForceInitialize();
    }
    
    public BaseSqlTrl Trl {
      get { return trl; }
      set {
        if (trl != null) trl.Updated -= TrlUpdated;
        trl = value;
        if (trl != null) {
          trl.Updated += TrlUpdated;
          TrlUpdated(null, null);
        }
      }
    } 
    
    private void TrlUpdated(object sender, EventArgs e) {
      if (trl != null) {
        grid.DataSource = trl.FastTable;
        UpdateSettings();
      }
    }
    
    private void GetTriggerSource(FastRow row) {
      editor.Editor.Text = GetTriggerText(row);
    }
#region Trigger List

    private string GetTriggerText(FastRow row) {
      var source = string.Empty;
      if (row != null) {
        var triggerInfo = (Quest.Toad.Oracle.Trl.Triggers.TriggerTrl)CreateChildTrl(trl, row);
        source = triggerInfo.Source;
      }
      return source;
    }
#endregion

#region Grid Events
    //---------------
    // Grid Events
    //---------------

    private void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      var row = Grid.ToadGridControl.GetFastRow(gridView1, e.FocusedRowHandle);
      
      this.GetTriggerSource(row);
    }
#endregion

#region Trigger Control Callbacks
    // ------------------------------------------------------------------
    // Data Grid Event Handlers
    // ------------------------------------------------------------------
    public static void EnableTrigger(object sender, ITrl[] trls) {
      AlterTriggers(sender, trls, true);
    }
    

    public static void DisableTrigger(object sender, ITrl[] trls) {
      AlterTriggers(sender, trls, false);
    }

    public static void OpenTriggerInSQLEditor(object sender, ITrl[] trls) {
      if (trls == null || trls.Length == 0 || trls[0] == null) return;

      var info = (Quest.Toad.Oracle.Trl.Triggers.TriggerTrl)trls[0];
      var source = string.Empty;
      
      if (info != null) source = info.Source;

      SqlDocument sqldoc = SqlDocument.NewSqlDocument();
      sqldoc.ReceiveSql(source);
    }

    public static void AlterTriggers(object sender, ITrl[] trls, bool bEnable) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      string pstrAction = bEnable ? "ENABLE" : "DISABLE";

      var scheme = new OracleScheme();

      try {
        foreach (ITrl sqlTrl in trls) {
          // ------------------------------------------------------------------
          // Build Alter SQL
          TrlParser p = new TrlParser(sqlTrl);
          string strSql = string.Format("ALTER TRIGGER {0}.{1} {2}",
              scheme.Quote(sqlTrl.Connection, p.Schema, true), scheme.Quote(sqlTrl.Connection,p.DatabaseObject, true), pstrAction);

          // ------------------------------------------------------------------
          // Alter Trigger
          try {
            try {
              sqlTrl.Connection.Execute(strSql, null);
              sb.Append(Global.GetString("{0} of {1}.{2} was successful.\n", pstrAction, p.Schema, p.DatabaseObject));
                
              NotificationManager.DBObjectAlert(sender, sqlTrl, ObjectActivity.Modified, null);
            }
            catch (System.Reflection.TargetInvocationException exc) {
              var orcex = exc.InnerException as Devart.Data.Oracle.OracleException;
              if (orcex != null) throw orcex;

              throw;
            }
          }
          catch (Devart.Data.Oracle.OracleException e) {
            sb.Append(Global.GetString("\n{0} of {1}.{2} was not successful and had the following error.\n{3}\n",
              pstrAction, p.Schema, p.DatabaseObject, e.Message));
          }

        }

        var currNode = sender as TableTriggerViewControl;

        if (currNode != null) {
           var sqlTrl = currNode.Trl;

           if (sqlTrl != null) {
             NotificationManager.DBObjectAlert(sender, sqlTrl, ObjectActivity.Modified, null);
           }
        }
      }
      finally {
        Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.Confirmations.MessageBox,
          Quest.Toad.Gui.Confirmations.ConfirmationButtons.MB_OK,
          Global.ApplicationTitle, sb.ToString());
      }
    }
#endregion

#region GridControl specific
    private void grid_DoubleClick(object sender, EventArgs e)
    {
      var currHitInfo = gridView1.CalcHitInfo(grid.PointToClient(Control.MousePosition));
      
      //Check if we are in a row
      if (currHitInfo.InRow) {
        var row = Grid.ToadGridControl.GetFastRow(gridView1, currHitInfo.RowHandle);

        if (row != null) {
          var link = CreateChildTrl(trl, row);
          Quest.Toad.Dov.BaseGridViewControl.FollowLink(link);
        }
      }
    }

    private void grid_Click(object sender, EventArgs e) {
    }

    private void grid_MouseHover(object sender, EventArgs e) {
      var currHitInfo = gridView1.CalcHitInfo(grid.PointToClient(Control.MousePosition));
      
      //Check if we are in a row
      if (currHitInfo.InRow) {
        var row = Grid.ToadGridControl.GetFastRow(gridView1, currHitInfo.RowHandle);

        if (row != null) {
          var link = CreateChildTrl(trl, row);

          if (link != null) {
            grid.Cursor = Cursors.Hand;
            return;
          }
        } else {
          grid.Cursor = Cursors.Default;
          return;
        }
      } else {
        grid.Cursor = Cursors.Default;
      }
    }
    #endregion
#region Windows Form Designer generated code.
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      NotificationManager.RemoveSubscriber(this);
      Trl = null;
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public TableTriggerViewControl() {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
      NotificationManager.AddSubscriber(this);
    }

    private Editor.EditorControl editor;
    private DevExpress.XtraGrid.GridControl grid;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
    private DevExpress.XtraBars.BarManager barManager1;
    private DevExpress.XtraBars.BarDockControl barDockControlTop;
    private DevExpress.XtraBars.BarDockControl barDockControlBottom;
    private DevExpress.XtraBars.BarDockControl barDockControlLeft;
    private DevExpress.XtraBars.BarDockControl barDockControlRight;
    private DevExpress.XtraBars.PopupMenu popupMenu1;
    private GridColumn colOWNER;
    private GridColumn colTRIGGER_NAME;
    private GridColumn colTRIGGER_TYPE;
    private GridColumn colTRIGGERING_EVENT;
    private GridColumn colTABLE_OWNER;
    private GridColumn colBASE_OBJECT_TYPE;
    private GridColumn colTABLE_NAME;
    private GridColumn colCOLUMN_NAME;
    private GridColumn colREFERENCING_NAMES;
    private GridColumn colWHEN_CLAUSE;
    private GridColumn colSTATUS;
    private GridColumn colDESCRIPTION;
    private GridColumn colACTION_TYPE;
    private GridColumn colTRIGGER_BODY;
    private GridColumn colOBJECT_ID;
    private GridColumn colSTATUS1;
    private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;

    private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableTriggerViewControl));
            this.editor = new Quest.Toad.Editor.EditorControl();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colOWNER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTRIGGER_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTRIGGER_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTRIGGERING_EVENT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTABLE_OWNER = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colBASE_OBJECT_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTABLE_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCOLUMN_NAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colREFERENCING_NAMES = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWHEN_CLAUSE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSTATUS = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDESCRIPTION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colACTION_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTRIGGER_BODY = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colOBJECT_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSTATUS1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // editor
            // 
            this.editor.AllowBreakpoints = false;
            this.editor.AllowDrop = true;
            resources.ApplyResources(this.editor, "editor");
            this.editor.Encoding = null;
            this.helpTopicProvider.SetHelpFile(this.editor, "");
            this.helpTopicProvider.SetHelpTopic(this.editor, "");
            this.editor.Name = "editor";
            this.editor.ReadOnly = true;
            // 
            // grid
            // 
            resources.ApplyResources(this.grid, "grid");
            this.grid.EmbeddedNavigator.Name = "";
            this.helpTopicProvider.SetHelpFile(this.grid, "");
            this.helpTopicProvider.SetHelpTopic(this.grid, "");
            this.grid.MainView = this.gridView1;
            this.grid.Name = "grid";
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            this.grid.MouseHover += new System.EventHandler(this.grid_MouseHover);
            this.grid.Click += new System.EventHandler(this.grid_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colOWNER,
            this.colTRIGGER_NAME,
            this.colTRIGGER_TYPE,
            this.colTRIGGERING_EVENT,
            this.colTABLE_OWNER,
            this.colBASE_OBJECT_TYPE,
            this.colTABLE_NAME,
            this.colCOLUMN_NAME,
            this.colREFERENCING_NAMES,
            this.colWHEN_CLAUSE,
            this.colSTATUS,
            this.colDESCRIPTION,
            this.colACTION_TYPE,
            this.colTRIGGER_BODY,
            this.colOBJECT_ID,
            this.colSTATUS1});
            this.gridView1.GridControl = this.grid;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsDetail.AllowOnlyOneMasterRowExpanded = true;
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            // 
            // colOWNER
            // 
            resources.ApplyResources(this.colOWNER, "colOWNER");
            this.colOWNER.Name = "colOWNER";
            // 
            // colTRIGGER_NAME
            // 
            resources.ApplyResources(this.colTRIGGER_NAME, "colTRIGGER_NAME");
            this.colTRIGGER_NAME.Name = "colTRIGGER_NAME";
            // 
            // colTRIGGER_TYPE
            // 
            resources.ApplyResources(this.colTRIGGER_TYPE, "colTRIGGER_TYPE");
            this.colTRIGGER_TYPE.Name = "colTRIGGER_TYPE";
            // 
            // colTRIGGERING_EVENT
            // 
            resources.ApplyResources(this.colTRIGGERING_EVENT, "colTRIGGERING_EVENT");
            this.colTRIGGERING_EVENT.Name = "colTRIGGERING_EVENT";
            // 
            // colTABLE_OWNER
            // 
            resources.ApplyResources(this.colTABLE_OWNER, "colTABLE_OWNER");
            this.colTABLE_OWNER.Name = "colTABLE_OWNER";
            // 
            // colBASE_OBJECT_TYPE
            // 
            resources.ApplyResources(this.colBASE_OBJECT_TYPE, "colBASE_OBJECT_TYPE");
            this.colBASE_OBJECT_TYPE.Name = "colBASE_OBJECT_TYPE";
            // 
            // colTABLE_NAME
            // 
            resources.ApplyResources(this.colTABLE_NAME, "colTABLE_NAME");
            this.colTABLE_NAME.Name = "colTABLE_NAME";
            // 
            // colCOLUMN_NAME
            // 
            resources.ApplyResources(this.colCOLUMN_NAME, "colCOLUMN_NAME");
            this.colCOLUMN_NAME.Name = "colCOLUMN_NAME";
            // 
            // colREFERENCING_NAMES
            // 
            resources.ApplyResources(this.colREFERENCING_NAMES, "colREFERENCING_NAMES");
            this.colREFERENCING_NAMES.Name = "colREFERENCING_NAMES";
            // 
            // colWHEN_CLAUSE
            // 
            resources.ApplyResources(this.colWHEN_CLAUSE, "colWHEN_CLAUSE");
            this.colWHEN_CLAUSE.Name = "colWHEN_CLAUSE";
            // 
            // colSTATUS
            // 
            resources.ApplyResources(this.colSTATUS, "colSTATUS");
            this.colSTATUS.Name = "colSTATUS";
            // 
            // colDESCRIPTION
            // 
            resources.ApplyResources(this.colDESCRIPTION, "colDESCRIPTION");
            this.colDESCRIPTION.Name = "colDESCRIPTION";
            // 
            // colACTION_TYPE
            // 
            resources.ApplyResources(this.colACTION_TYPE, "colACTION_TYPE");
            this.colACTION_TYPE.Name = "colACTION_TYPE";
            // 
            // colTRIGGER_BODY
            // 
            resources.ApplyResources(this.colTRIGGER_BODY, "colTRIGGER_BODY");
            this.colTRIGGER_BODY.Name = "colTRIGGER_BODY";
            // 
            // colOBJECT_ID
            // 
            resources.ApplyResources(this.colOBJECT_ID, "colOBJECT_ID");
            this.colOBJECT_ID.Name = "colOBJECT_ID";
            // 
            // colSTATUS1
            // 
            resources.ApplyResources(this.colSTATUS1, "colSTATUS1");
            this.colSTATUS1.Name = "colSTATUS1";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.grid;
            this.gridView2.Name = "gridView2";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlTop, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlTop, "");
            // 
            // barDockControlBottom
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlBottom, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlBottom, "");
            // 
            // barDockControlLeft
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlLeft, "");
            // 
            // barDockControlRight
            // 
            this.helpTopicProvider.SetHelpFile(this.barDockControlRight, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControlRight, "");
            // 
            // popupMenu1
            // 
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this.editor;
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
            // TableTriggerViewControl
            // 
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.editor);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TableTriggerViewControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.TableTriggerViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion

        private void TableTriggerViewControl_Load(object sender, EventArgs e)
        {
            Size editorSize = new Size(this.editor.Size.Width, this.editor.Size.Height);
            editorSize.Height = (this.Size.Height / 5) * 4;
            this.editor.Size = editorSize;
        }
    }
}
