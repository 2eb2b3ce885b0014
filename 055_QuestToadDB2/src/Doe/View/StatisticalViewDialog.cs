/*
 * Builds DB2 SQL that turns query optimization on or off for chosen views and can add a RUNSTATS
 * command for each one. When the form loads, each view in Trls becomes a checked row in
 * ObjectTreeList that carries a RunstatsViewProperties in its Tag. Two property grids edit a
 * shared StatViewProperties and a shared RunstatsCmdProperties. GetScript walks the checked rows
 * and adds an ALTER VIEW notification per view, plus a RUNSTATS notification when statistics are
 * enabled and runstats is set to Yes. Both statement builders read the grid-bound objects
 * directly, so the script reflects the settings at the moment GetScript is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.DB2.Doe;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.DB2.Utilities.Runstats;
using Quest.Toad.DB2.Utilities.TableSpace;
using Quest.Toad.Doe;
using Quest.Toad.DB2.Utilities.Rebind;
using Quest.Toad.DB2.Utilities.WlmSchedule;
using Quest.Toad.Gui.Help;
using Quest.Toad.IDb.Parsing;
using Quest.Toad.Trl;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.DB2.Common;
using Quest.Toad.Doe.Impl.BackendSchema;
using Quest.Toad.IDb;
using Quest.Toad.Notification;
using Quest.Toad.Properties;
using Quest.Toad.Syntax;
using Quest.Toad.DB2.Constraint.Table;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Tuning;


namespace Quest.Toad.DB2.Doe.View
{
   /// <summary>
   /// Object-level options shown in grdOptions; GetScript and both statement builders read the same
   /// instance.
   /// </summary>
   internal sealed class StatViewProperties : DB2BaseUtilObject
   {
      #region "general" category

      [GlobalizedCategory(" General")]
      [GlobalizedName("Enable statistical view")]
      [PropertyChange(true)]
      public EnableDisableEnum EnableStatisticalView { get; set; }

      [GlobalizedCategory(" General")]
      [GlobalizedName("Execute runstats")]
      [PropertyChange(true)]
      public YesNoEnum ExecuteRunstats { get; set; }

      /// <summary>
      /// Answers false for ExecuteRunstats whenever EnableStatisticalView is not Enable, and true
      /// for every other property, so the runstats choice depends on the enable choice.
      /// </summary>
      protected override bool PropertyFilter(PropertyDescriptor property)
      {
         switch (property.Name)
         {
            case "ExecuteRunstats":
               return EnableStatisticalView == EnableDisableEnum.Enable;
            default:
               return true;
         }
      }
      #endregion
   }

   public sealed class StatisticalViewDialog :
      BaseUtilForm
   {
      #region Public Members

      /// <summary>
      /// InitializeComponent must run first because it creates grdOptions and grdCmdOptions, which
      /// the next lines bind to fresh option objects.
      /// </summary>
      public StatisticalViewDialog()
      {
         // Call Winform Designer generated code
         InitializeComponent();

         // Initialize object properties
         options = new StatViewProperties();
         grdOptions.SelectedObject = options;
         runstatsCmdProperties = new RunstatsCmdProperties();

         // Now init the cmd options
         grdCmdOptions.SelectedObject = runstatsCmdProperties;

         // Default labels for a single view; Init changes DatabaseType to "Views" when more than
         // one object is passed in.
         DatabaseType = "View";
         Operation = "Statistical";

         ObjectTreeList.FocusedNodeChanged += OnSelectedNodeChanged;
      }

      /// <summary>
      /// Besides disposing designer components, unhooks the Load handler that InitializeComponent
      /// attached.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }

            Load -= StatisticalViewDialog_Load;
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Accepts only views that use this dialog's own connection.
      /// </summary>
      protected override bool HandleType(ITrl trl)
      {
         return trl is ViewTrl && trl.Connection == this.Connection;
      }

      public override ScriptInfo GetScript()
      {
         ScriptInfo scripts = new ScriptInfo();

         if (scripts.Errors.Count > 0)
         {
            return scripts;
         }

         // Only top-level rows are visited, which matches Init, because Init appends every row
         // with a null parent.
         foreach (TreeListNode node in ObjectTreeList.Nodes)
         {
            // Column 0 is the check box that Init fills with true, so every view starts out
            // selected; unchecked rows produce no SQL.
            bool run = (bool)node[0];
            if (!run)
            {
               continue;
            }
            // Rows whose Tag is not a RunstatsViewProperties are skipped rather than failing.
            RunstatsViewProperties viewProps = node.Tag as RunstatsViewProperties;
            if (viewProps == null)
            {
               continue;
            }
            ViewTrl trl = viewProps.ViewTrl;
            NotificationInfo statement = new NotificationInfo(ObjectActivity.Altered, trl);
            statement.Append(GenerateStatement(trl, options));
            scripts.NotificationInfo.Add(statement);
            // Runstats depends on both flags: with Disable chosen, a leftover Yes in
            // ExecuteRunstats still produces only the ALTER VIEW.
            if (options.EnableStatisticalView == EnableDisableEnum.Enable && options.ExecuteRunstats == YesNoEnum.Yes)
            {
               NotificationInfo runstats = new NotificationInfo(ObjectActivity.Altered, trl);
               runstats.Append(GenerateRunstatsStatement(viewProps));
               scripts.NotificationInfo.Add(runstats);
            }

         }

         return scripts;
      }
      #endregion

      #region Private Members

      /// <summary>
      /// Command options for the RUNSTATS text, edited in grdCmdOptions and read only by
      /// GenerateRunstatsStatement.
      /// </summary>
      private readonly RunstatsCmdProperties runstatsCmdProperties;
      private readonly StatViewProperties options;
      private IContainer components;
      private DevExpress.XtraTab.XtraTabPage tabOptions;
      private LivePropertyGrid grdOptions;
      private DevExpress.XtraTab.XtraTabPage tabCmdOptions;
      private LivePropertyGrid grdCmdOptions;

      /// <summary>
      /// Fills the tree from Trls and sets the header labels; it runs from the Load handler, so
      /// Trls must be set before the form is shown. Objects that are not ViewTrl are ignored.
      /// </summary>
      private void Init()
      {
         IsUtility = false;

         if (Trls != null && Trls.Count > 0)
         {
            foreach (ITrl trl in Trls)
            {
               if (trl is ViewTrl)
               {
                  var viewprop = new RunstatsViewProperties((ViewTrl)trl);

                  string schemaName = trl.Parser.Schema;
                  string viewName = trl.Parser.DatabaseObject;
                  // Row values in column order: run flag (checked), schema, view name and a fourth
                  // flag set to false.
                  TreeListNode node = ObjectTreeList.AppendNode(new object[]
                  {
                     true, schemaName, viewName, false
                  }, null);

                  node.Tag = viewprop;
               }
            }

            // With exactly one Trl, its object name is shown even if that Trl is not a view.
            if (Trls.Count == 1)
            {
               DatabaseObject = Trls[0].Parser.DatabaseObject;
            }
            else if (Trls.Count > 1)
            {
               DatabaseObject = "(Multiple objects)";
               DatabaseType = "Views";
            }
         }
      }

      /// <summary>
      /// Example: an enabled view V in schema S gives ALTER VIEW with the quoted S.V, then "ENABLE
      /// QUERY OPTIMIZATION", the configured statement terminator and two blank-line breaks that
      /// separate statements in the script.
      /// </summary>
      private static string GenerateStatement(ViewTrl trl, StatViewProperties properties)
      {
         StringBuilder buf = new StringBuilder();
         buf.Append("ALTER VIEW ");
         buf.Append(DB2TrlParser.DoubleQuote(trl.Parser.Schema));
         buf.Append(".");
         buf.Append(DB2TrlParser.DoubleQuote(trl.Parser.DatabaseObject));
         buf.Append(" ");
         if (properties.EnableStatisticalView == EnableDisableEnum.Enable)
         {
            buf.Append("ENABLE ");
         }
         else if (properties.EnableStatisticalView == EnableDisableEnum.Disable)
         {
            buf.Append("DISABLE ");
         }
         buf.Append("QUERY OPTIMIZATION");

         buf.Append(DB2Settings.Instance.StatementTerminator);
         buf.Append(Environment.NewLine).Append(Environment.NewLine);

         return buf.ToString();
      }

      /// <summary>
      /// Targets the view with RUNSTATS ON TABLE and appends each clause on its own line. Example:
      /// all columns, distribution with Frequency 10, Quantile 0 and DistDefault off, and read
      /// access give "ON ALL COLUMNS", "WITH DISTRIBUTION", "  DEFAULT NUM_FREQVALUES 10" and "
      /// ALLOW READ ACCESS".
      /// </summary>
      private string GenerateRunstatsStatement(RunstatsViewProperties viewProperties)
      {
         StringBuilder buf = new StringBuilder();
         buf.Append("RUNSTATS ON TABLE ");
         buf.Append(DB2TrlParser.DoubleQuote(viewProperties.ViewTrl.Parser.Schema));
         buf.Append(".");
         buf.Append(DB2TrlParser.DoubleQuote(viewProperties.ViewTrl.Parser.DatabaseObject));

         if (options.ExecuteRunstats == YesNoEnum.Yes)
         {
            if (runstatsCmdProperties.ColumnStats == ColumnStatsEnum.All)
            {
               buf.Append(Environment.NewLine).Append("ON ALL COLUMNS");
            }
            else if (runstatsCmdProperties.ColumnStats == ColumnStatsEnum.Key)
            {
               buf.Append(Environment.NewLine).Append("ON KEY COLUMNS");
            }

            if (runstatsCmdProperties.Distribution)
            {
               buf.Append(Environment.NewLine).Append("WITH DISTRIBUTION");
               // DistDefault takes precedence; explicit counts are written only when it is off and
               // at least one count is positive.
               if (runstatsCmdProperties.DistDefault)
               {
                  buf.Append(Environment.NewLine).Append("  " + "DEFAULT");
               }
               else if (runstatsCmdProperties.Frequency > 0 || runstatsCmdProperties.Quantile > 0)
               {
                  if (runstatsCmdProperties.Frequency > 0 || runstatsCmdProperties.Quantile > 0)
                  {
                     buf.Append(Environment.NewLine).Append("  " + "DEFAULT");
                  }

                  if (runstatsCmdProperties.Frequency > 0)
                  {
                     buf.Append(" NUM_FREQVALUES " + runstatsCmdProperties.Frequency.ToString());
                  }
                  if (runstatsCmdProperties.Quantile > 0)
                  {
                     buf.Append(" NUM_QUANTILES " + runstatsCmdProperties.Quantile.ToString());
                  }
               }
            }

            if (runstatsCmdProperties.AccessOptions == UtilAccessEnum.Write)
            {
               buf.Append(Environment.NewLine).Append("  " + "ALLOW WRITE ACCESS");
            }
            else if (runstatsCmdProperties.AccessOptions == UtilAccessEnum.Read)
            {
               buf.Append(Environment.NewLine).Append("  " + "ALLOW READ ACCESS");
            }

            // Bernoulli builds its keyword from the enum name in upper case; System is written
            // literally. Any other sampling value adds no TABLESAMPLE clause.
            if (runstatsCmdProperties.TableSampling == TableSamplingEnum.Bernoulli)
            {
               buf.Append(Environment.NewLine).Append("  " + "TABLESAMPLE " +
                  runstatsCmdProperties.TableSampling.ToString().ToUpperInvariant() +
                  " (" + runstatsCmdProperties.TableSamplingValue.ToString() + ")");
            }
            else if (runstatsCmdProperties.TableSampling == TableSamplingEnum.System)
            {
               buf.Append(Environment.NewLine).Append("  " + "TABLESAMPLE SYSTEM (" + runstatsCmdProperties.TableSamplingValue.ToString() + ")");
            }

            // REPEATABLE is added whenever its flag is set, whether or not a TABLESAMPLE clause
            // was written.
            if (runstatsCmdProperties.TableSamplingRepeatable)
            {
               buf.Append(Environment.NewLine).Append("  " + "REPEATABLE (" + runstatsCmdProperties.RepeatableValue.ToString() + ")");
            }
         }

         buf.Append(DB2Settings.Instance.StatementTerminator);
         buf.Append(Environment.NewLine).Append(Environment.NewLine);

         return buf.ToString();
      }

      /// <summary>
      /// Populates the tree and then attaches help files and topics to the object-options,
      /// command-options and SQL pages.
      /// </summary>
      private void StatisticalViewDialog_Load(object sender, EventArgs e)
      {
         Init();

         helpTopicProvider.SetHelpFile(PageObjectOptions, "TS90.chm");
         helpTopicProvider.SetHelpFile(PageCommandOptions, "TS90.chm");
         helpTopicProvider.SetHelpFile(SqlPageControl, "Toad.chm");

         helpTopicProvider.SetHelpTopic(PageObjectOptions, "149");
         helpTopicProvider.SetHelpTopic(PageCommandOptions, "149");
         helpTopicProvider.SetHelpTopic(SqlPageControl, "1010");
      }

      /// <summary>
      /// Attached to FocusedNodeChanged in the constructor; it currently does nothing when the
      /// focus moves.
      /// </summary>
      private void OnSelectedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
      {
      }

      /// <summary>
      /// Designer layout: places grdOptions on tabOptions and grdCmdOptions on tabCmdOptions,
      /// registers those tabs as the object and command option pages, and attaches the Load
      /// handler.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(StatisticalViewDialog));
         this.tabOptions = new DevExpress.XtraTab.XtraTabPage();
         this.grdOptions = new LivePropertyGrid();
         this.tabCmdOptions = new DevExpress.XtraTab.XtraTabPage();
         this.grdCmdOptions = new LivePropertyGrid();
         this.tabOptions.SuspendLayout();
         this.tabCmdOptions.SuspendLayout();
         ((ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // tabOptions
         // 
         this.tabOptions.Controls.Add(this.grdOptions);
         this.helpTopicProvider.SetHelpFile(this.tabOptions, "");
         this.helpTopicProvider.SetHelpTopic(this.tabOptions, "");
         this.tabOptions.Name = "tabOptions";
         resources.ApplyResources(this.tabOptions, "tabOptions");
         // 
         // grdOptions
         // 
         resources.ApplyResources(this.grdOptions, "grdOptions");
         this.helpTopicProvider.SetHelpFile(this.grdOptions, "");
         this.helpTopicProvider.SetHelpTopic(this.grdOptions, "");
         this.grdOptions.Name = "grdOptions";
         this.grdOptions.PropertySort = PropertySort.Categorized;
         this.toolTip.SetSuperTip(this.grdOptions, null);
         // 
         // tabCmdOptions
         // 
         this.tabCmdOptions.Controls.Add(this.grdCmdOptions);
         this.helpTopicProvider.SetHelpFile(this.tabCmdOptions, "");
         this.helpTopicProvider.SetHelpTopic(this.tabCmdOptions, "");
         this.tabCmdOptions.Name = "tabCmdOptions";
         resources.ApplyResources(this.tabCmdOptions, "tabCmdOptions");
         // 
         // grdCmdOptions
         // 
         resources.ApplyResources(this.grdCmdOptions, "grdCmdOptions");
         this.helpTopicProvider.SetHelpFile(this.grdCmdOptions, "");
         this.helpTopicProvider.SetHelpTopic(this.grdCmdOptions, "");
         this.grdCmdOptions.Name = "grdCmdOptions";
         this.grdCmdOptions.PropertySort = PropertySort.Categorized;
         this.toolTip.SetSuperTip(this.grdCmdOptions, null);
         // 
         // StatisticalViewDialog
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CommandOptionPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tabCmdOptions });
         this.helpTopicProvider.SetHelpFile(this, "");
         this.helpTopicProvider.SetHelpTopic(this, "");
         this.Name = "StatisticalViewDialog";
         this.ObjectOptionPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { this.tabOptions });
         this.toolTip.SetSuperTip(this, null);
         this.Load += new EventHandler(this.StatisticalViewDialog_Load);
         this.tabOptions.ResumeLayout(false);
         this.tabCmdOptions.ResumeLayout(false);
         ((ISupportInitialize)(this)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
