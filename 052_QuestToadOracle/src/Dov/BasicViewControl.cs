/*
 * Shows an Oracle object list as a grid and hooks it into the action framework. CreateTrl builds a
 * ShowListTrl whose callbacks point back to CreateControl and CreateChildTrl; the trl then calls
 * CreateControl to get a control for its FastTable, and that method can reuse the previous
 * control. Selection queries and the popup menu, bar manager and main control all go through the
 * embedded ToadGridControl.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.Grid;

namespace Quest.Toad.Oracle.Dov
{
   public sealed class BasicViewControl : BaseUserControl, IExtendedSimpleExtensible 
   {
      public BasicViewControl()
      {
         InitializeComponent();
         // Every interface member reads the grid through this field.
         grid = this.toadGridControl1;
      }

      public static void Init()
      {
      }

      public string InvocationPoint
      {
         get
         {
            TrlParser parser = new TrlParser(trl);
            // The first extra TRL segment, when there is one, narrows the point: type T with Extra
            // {"X"} gives "ORACLE.T.X", while no extras give "ORACLE.T".
            if (parser.Extra != null && parser.Extra.Length > 0)
               return "ORACLE." + parser.Type + "." + parser.Extra[0];

            return "ORACLE." + parser.Type;
         }
      }

      public string ModuleName
      {
         get { return "DatabaseBrowser"; }
      }

      public int GetSelCount()
      {
         // Only the row grid view reports a selection; any other view, such as the card view,
         // counts as 0.
         if (grid.GridView is GridView)
         {
            GridView view = (GridView)grid.GridView;
            int[] selRows = view.GetSelectedRows();
            if (selRows != null)
               return selRows.Length;
            return 0;
         }
         return 0;
      }

      public ITrl[] GetDataTrls()
      {
         if (grid.GridView is GridView)
         {
            GridView view = (GridView)grid.GridView;
            // Yields one trl per selected row, in selection order; a view that is not a GridView
            // gives null rather than an empty array.
            int[] selRows = view.GetSelectedRows();
            if (selRows != null)
            {
               ITrl[] trls = new ITrl[selRows.Length];
               for (int i = 0; i < selRows.Length; i++)
               {
                  trls[i] = CreateChildTrl(trl, ToadGridControl.GetFastRow(view, selRows[i]));
               }
               return trls;
            }
         }
         return null;
      }

      public static ITrl CreateTrl(string uri, Connection conn, string description)
      {
         // The URI, connection and both callbacks are handed to the trl, which later calls
         // CreateControl to build the display.
         ShowListTrl trl = new ShowListTrl(uri, conn,
             new ShowTrlCallback(CreateControl),
             new CreateTrlCallback(CreateChildTrl));

         trl.Description = description;

            TrlParser parser = new TrlParser(uri);

         // Schema and object name parsed from the URI become the trl's parameters.
         trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };

         return trl;
      }

      public static ITrl CreateChildTrl(ITrl parent, FastRow row)
      {
         return null;
      }

      public static Control CreateControl(ShowTrl trl, Control oldControl)
      {
         BasicViewControl ctl = oldControl as BasicViewControl;
         TrlParser parser = new TrlParser(trl);
         // The old control is reused only if it is a BasicViewControl for the same parsed type;
         // otherwise a new one is built and its type recorded.
         if (ctl == null || ctl.type != parser.Type)
            ctl = new BasicViewControl();
         ctl.type = parser.Type;

         // The grid is bound to the trl's FastTable before the trl is stored, so the invocation
         // point and child trls follow the latest call.
         ctl.toadGridControl1.DataSource = trl.FastTable;
         ctl.trl = trl;

         return ctl;
      }
      public DevExpress.XtraBars.Bar Toolbar
      {
         get { return null; }
      }

      public PopupMenu PopupMenu
      {
         get { return grid.PopupMenu; }
      }

      public BarManager BarManager
      {
         get { return grid.BarManager; }
      }

      public Control MainControl
      {
         get { return grid.GridControl;  }
      }
      
      #region Private stuff

      private ToadGridControl grid;
      private string type;
      private ITrl trl;
      #endregion

        #region Component Designer generated code

      private System.ComponentModel.IContainer components;
      private Quest.Toad.Grid.ToadGridControl toadGridControl1;
       
       protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
               components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicViewControl));
            this.toadGridControl1 = new Quest.Toad.Grid.ToadGridControl();
            this.SuspendLayout();
            // 
            // toadGridControl1
            // 
            this.toadGridControl1.AllowCardView = true;
            this.toadGridControl1.AllowFilter = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControl1.AllowFooter = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControl1.AllowGridView = true;
            this.toadGridControl1.AllowGroup = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControl1.AllowOpenInTableBrowser = true;
            this.toadGridControl1.AllowSaveToXSD = true;
            this.toadGridControl1.AllowSort = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControl1.AutoBestFit = Quest.Toad.Grid.SettingOverride.Disable;
            this.toadGridControl1.AutoPopulateColumns = true;
            this.toadGridControl1.ColumnAutoWidth = true;
            this.toadGridControl1.Connection = null;
            this.toadGridControl1.DataSource = null;
            resources.ApplyResources(this.toadGridControl1, "toadGridControl1");
            this.toadGridControl1.Editable = true;
            this.helpTopicProvider.SetHelpFile(this.toadGridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl1, "");
            this.toadGridControl1.Name = "toadGridControl1";
            this.toadGridControl1.ShowContextMenu = true;
            this.toadGridControl1.ShowNavigatorPanel = Quest.Toad.Grid.SettingOverride.Hide;
            this.toadGridControl1.ShowNavigatorPanelEditButtons = false;
            this.toadGridControl1.UseEmbeddedNavigator = false;
            // 
            // BasicViewControl
            // 
            this.Controls.Add(this.toadGridControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BasicViewControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);

        }

      #endregion
    }
}
