/*
 * Shows the data of a BackgroundCachedTrl as a read-only tree list and exposes it to the action
 * framework through IExtendedSimpleExtensible. Assigning Trl subscribes to the trl's Updated event
 * and loads its data at once. Each update goes through ToadTreeListDataSource, which rebuilds the
 * columns from the FastTable and rebinds the list. The toolbar, popup menu and bar manager are all
 * null, so actions reach this control only through its invocation point, selection count and data
 * trls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Columns;
using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using Quest.Toad.Notification;
using Quest.Toad.TreeList;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Dov
{
   public sealed class BasicTreeListControl : BaseUserControl, IExtendedSimpleExtensible
   {
      /// <summary>
      /// The source trl, kept in step with the Updated subscription by the Trl setter; null means
      /// no data is bound.
      /// </summary>
      private BackgroundCachedTrl trl;
      private System.ComponentModel.IContainer components;
      private Quest.Toad.TreeList.ToadTreeList toadTreeList;
      private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;

      public BasicTreeListControl()
      {
         InitializeComponent();
         toadTreeList.SelectImageList = Quest.Toad.Util.Global.ImageList;
         // Registers with the notification manager right after the designer setup, so
         // notifications can reach a fully built control.
         NotificationManager.AddSubscriber(this);
      }

      #region ISimpleExtensible Members

      public DevExpress.XtraBars.Bar Toolbar
      {
         get { return null; }
      }

      public PopupMenu PopupMenu
      {
         get { return null; }
      }
      public DevExpress.XtraBars.BarManager BarManager
      {
         get { return null; }
      }

      public string InvocationPoint
      {
         get
         {
            // With a trl the point has the form "ORACLE.<Type>.<DatabaseObject>", so type T and
            // object O give "ORACLE.T.O"; with no trl it is null.
            if (trl != null)
            {
               TrlParser parser = new TrlParser(trl);
               return "ORACLE." + parser.Type + "." + parser.DatabaseObject;
            }
            return null;
         }
      }

      public string ModuleName
      {
         get { return "DatabaseBrowser"; }
      }

      public int GetSelCount()
      {
         return toadTreeList.Selection.Count;
      }

      public ITrl[] GetDataTrls()
      {
         return new ITrl[] { trl };
      }
        #endregion

      #region IExtendedSimpleExtensible Members

      public Control MainControl
      {
         get { return toadTreeList; }
      }

      #endregion

      public BackgroundCachedTrl Trl
      {
          get
          {
              return trl;
          }
          set
          {
              // Detaches from the previous trl first, so a replaced trl no longer pushes its
              // updates into this control.
              if (trl != null)
                  trl.Updated -= TrlUpdated;

              trl = value;
              if (trl != null)
              {
                  trl.Updated += TrlUpdated;
                  // Loads the current data right away instead of waiting for the next Updated
                  // event.
                  TrlUpdated(this, null);
              }
          }
      }
     
      /// <summary>
      /// Static handlers with an (object, ITrl[]) signature; they act only when the sender is a
      /// BasicTreeListControl and ignore the trls.
      /// </summary>
      public static void ExpandAll(object sender, ITrl[] trls)
      {
          BasicTreeListControl ctl = sender as BasicTreeListControl;
          if (ctl != null)
              ctl.toadTreeList.ExpandAll();
      }
      public static void CollapseAll(object sender, ITrl[] trls)
      {
          BasicTreeListControl ctl = sender as BasicTreeListControl;
          if (ctl != null)
              ctl.toadTreeList.CollapseAll();
      }

      public object ToadTreeListDataSource
        {
            get
            {
                return this.toadTreeList.DataSource;
            }

            set
            {
                FastTable t = value as FastTable;
                // Existing nodes are cleared and repainted before the busy indicator starts, so
                // old rows are gone while the new table loads.
                this.toadTreeList.Nodes.Clear();
                this.toadTreeList.Refresh();

                using (new Busy())
                {
                    this.toadTreeList.BeginUpdate();
                    this.toadTreeList.Columns.Clear();

                    int colCount = 0;
                    // One column per FastColumn, in table order, with matching absolute and
                    // visible index; for three source columns that gives indexes 0, 1 and 2, each
                    // 75 pixels wide until BestFitColumns resizes them.
                    foreach (FastColumn col in t.Columns)
                    {
                        TreeListColumn tlc = this.toadTreeList.Columns.Add();
                        tlc.Name = col.ColumnName;
                        tlc.Caption = col.Caption;
                        tlc.Width = 75;
                        tlc.AbsoluteIndex = colCount;
                        tlc.VisibleIndex = colCount;
                        ++colCount;
                    }

                    // The data source is bound only after the columns exist, then the columns are
                    // populated, sized and initialized inside the BeginUpdate/EndUpdate pair.
                    this.toadTreeList.DataSource = t;
                    this.toadTreeList.PopulateColumns();
                    this.toadTreeList.BestFitColumns();
                    this.toadTreeList.ForceInitialize();
                    this.toadTreeList.ExpandAll();
                    // The tree is first expanded and then collapsed, so it ends up fully
                    // collapsed.
                    this.toadTreeList.CollapseAll();
                    this.toadTreeList.EndUpdate();
                }
            }
        }

        #region Private section
      private void TrlUpdated(object sender, EventArgs e)
      {
         if (trl != null)
            ToadTreeListDataSource = trl.Data;
      }

        #endregion

        #region Component Designer generated code
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
               components.Dispose();
         }
            // Runs whether or not disposing is true; going through the setter removes the Updated
            // handler from the current trl.
            this.Trl = null;
            base.Dispose(disposing);
      }

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicTreeListControl));
            this.toadTreeList = new Quest.Toad.TreeList.ToadTreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.toadTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // toadTreeList
            // 
            this.toadTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            resources.ApplyResources(this.toadTreeList, "toadTreeList");
            this.helpTopicProvider.SetHelpFile(this.toadTreeList, "");
            this.helpTopicProvider.SetHelpTopic(this.toadTreeList, "");
            this.toadTreeList.Name = "toadTreeList";
            this.toadTreeList.OptionsBehavior.Editable = false;
            // 
            // treeListColumn1
            // 
            resources.ApplyResources(this.treeListColumn1, "treeListColumn1");
            this.treeListColumn1.Name = "treeListColumn1";
            // 
            // BasicTreeListControl
            // 
            this.Controls.Add(this.toadTreeList);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "BasicTreeListControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.toadTreeList)).EndInit();
            this.ResumeLayout(false);

        }
      #endregion
   }
}
