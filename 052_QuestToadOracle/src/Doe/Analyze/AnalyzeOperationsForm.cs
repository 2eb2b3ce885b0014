/*
 * Builds and runs Oracle DBMS_STATS statistics-gathering scripts for tables, indexes, schemas or
 * columns from a drop-style edit form. One of four static menu handlers creates the form through
 * CreateForm, sets its connection, operation and selected Trls, and shows it. Initialize then
 * fills the list box with one item per Trl, and each item carries an options object that the
 * property grid edits. GetScript branches on the operation to a generator that writes one PL/SQL
 * block per list item (columns share a single block) and stores the result with its notifications
 * in the script field. Execute later reads that field to raise object alerts, so GetScript must
 * run before it.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;

using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Grid;
using Quest.Toad.Processing;

namespace Quest.Toad.Oracle.Doe.Analyze
{
    /// <summary>
    /// The operation field, set by a static handler before Show, decides both which options class
    /// Initialize attaches to each item and which generator GetScript calls.
    /// </summary>
    public sealed class AnalyzeOperationsForm : DropEditForm
	{
        #region STATIC

        /// <summary>
        /// Menu handler for table statistics. It returns silently if the action entry or its
        /// context Trl is null. The form gets the context Trl's connection, and its Trls list comes
        /// from the invocation point's data Trls; that list stays unset when the call returns null.
        /// </summary>
        public static void AnalyzeTable(object sender, ItemClickEventArgs e) {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null) {
                ITrl trl = UIActionEntry.GetContextTrl(entry);
                if (trl != null) {
                    // CreateForm builds the form from the action's registered type, so that type
                    // must derive from AnalyzeOperationsForm and have a parameterless constructor.
                    AnalyzeOperationsForm dlg = CreateForm(entry.InvocationPoint.Action);
                    dlg.Connection = (Quest.Toad.Db.Connection)trl.Connection;
                    dlg.Trl = trl;
                    dlg.operation = AnalyzeOperationsEnum.Table;
                    ITrl[] items = entry.UIInvocationPoint.GetDataTrls();
                    if (items != null) {
                        dlg.Trls = new TrlCollection(items);
                    }
                    dlg.Show();
                }
            }
        }

        /// <summary>
        /// Same flow as AnalyzeTable with the Index operation; GetIndexScript later casts each list
        /// item's Trl to IndexTrl, so the data Trls must be indexes.
        /// </summary>
        public static void AnalyzeIndex(object sender, ItemClickEventArgs e) {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null) {
                ITrl trl = UIActionEntry.GetContextTrl(entry);
                if (trl != null) {
                    AnalyzeOperationsForm dlg = CreateForm(entry.InvocationPoint.Action);
                    dlg.Connection = (Quest.Toad.Db.Connection)trl.Connection;
                    dlg.Trl = trl;
                    dlg.operation = AnalyzeOperationsEnum.Index;
                    ITrl[] items = entry.UIInvocationPoint.GetDataTrls();
                    if (items != null) {
                        dlg.Trls = new TrlCollection(items);
                    }
                    dlg.Show();
                }
            }
        }

        /// <summary>
        /// Same flow as AnalyzeTable with the Schema operation, which produces one
        /// GATHER_SCHEMA_STATS block per selected Trl.
        /// </summary>
        public static void AnalyzeSchema(object sender, ItemClickEventArgs e) {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null) {
                ITrl trl = UIActionEntry.GetContextTrl(entry);
                if (trl != null) {
                    AnalyzeOperationsForm dlg = CreateForm(entry.InvocationPoint.Action);
                    dlg.Connection = (Quest.Toad.Db.Connection)trl.Connection;
                    dlg.Trl = trl;
                    dlg.operation = AnalyzeOperationsEnum.Schema;
                    ITrl[] items = entry.UIInvocationPoint.GetDataTrls();
                    if (items != null) {
                        dlg.Trls = new TrlCollection(items);
                    }
                    dlg.Show();
                }
            }
        }

        /// <summary>
        /// Same flow with the Column operation, except that the context Trl supplies only the
        /// connection and is not assigned to the form's Trl; the data Trls become the column list
        /// items.
        /// </summary>
        public static void AnalyzeColumns(object sender, ItemClickEventArgs e) {
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(e.Item);
            if (entry != null) {
                ITrl trl = UIActionEntry.GetContextTrl(entry);
                if (trl != null) {
                    AnalyzeOperationsForm dlg = CreateForm(entry.InvocationPoint.Action);
                    dlg.Connection = (Quest.Toad.Db.Connection)trl.Connection;
                    dlg.operation = AnalyzeOperationsEnum.Column;                    
                    ITrl[] items = entry.UIInvocationPoint.GetDataTrls();
                    if (items != null) {
                        dlg.Trls = new TrlCollection(items);
                    }
                    dlg.Show();
                }
            }
        }
        #endregion

        #region CONSTRUCTOR

        public AnalyzeOperationsForm() {
                InitializeComponent();
                propertyGrid.Size = new Size(0, 250);
        }

        #endregion

        /// <summary>
        /// Fills the list box from Trls and sets the label and caption. For example, two tables
        /// give the label "Analyze the selected tables.", built from the lower-cased enum name plus
        /// the plural suffix added when there is more than one Trl.
        /// </summary>
        protected override void Initialize() {
            string s = "";
            if (Trls.Count > 1) {
                s = "s";
            }

            pageLabel.Text = Global.GetString("Analyze the selected {0}{1}.", operation.ToString().ToLower(), s);
            this.Text = Global.GetString("Gather Statistics");
           
            // Each Trl gets its own options object for the current operation; column options are
            // built without a Trl.
            foreach (ITrl t in Trls) {
                DropListItem item = CreateDropListItem(t);
                switch (operation) {
                    
                    case AnalyzeOperationsEnum.Table:
                        // Tables collapse the splitter and hide the grid here, but the Options
                        // check below calls Show on both again, because the table options object
                        // just assigned is not null.
                        collapsibleSplitter.Collapse();
                        propertyGrid.Hide();
                        item.Options = new AnalyzeTableProperties(t);
                        break;
                    case AnalyzeOperationsEnum.Index:
                        item.Options = new AnalyzeIndexProperties(t);
                        break;
                    case AnalyzeOperationsEnum.Schema:
                        item.Options = new AnalyzeSchemaProperties(t);
                        break;
                    case AnalyzeOperationsEnum.Column:
                        item.Options = new AnalyzeColumnProperties();
                        break;                    
                }
                imageListBoxControl.Items.Add(item);

                // Any item with options makes the grid visible; an operation outside the four
                // cases would leave Options null and the grid as it was.
                if (item.Options != null) {
                    collapsibleSplitter.Show();
                    propertyGrid.Show();
                }

                // Only the first item added is selected, so the grid opens on that item's options.
                if (imageListBoxControl.SelectedItem == null) {
                    imageListBoxControl.SelectedItem = item;
				}
            }
            this.propertyGrid.HelpVisible = true;
        }

        protected override void NotifySuccess() {
            ConfirmationForm.Show(Confirmations.AnalyzeOperation, ConfirmationButtons.OK, Global.ApplicationTitle, Global.GetString("Statistics successfully gathered."));          
        }

        /// <summary>
        /// Chosen by the static handlers; its enum name also supplies the noun in the page label.
        /// </summary>
        AnalyzeOperationsEnum operation;
        /// <summary>
        /// Holds the ScriptInfo from the latest GetScript call; Execute reads it to send
        /// notifications.
        /// </summary>
        ScriptInfo script;
        /// <summary>
        /// Puts the whole generated PL/SQL text into one Modified notification against the
        /// connection's TypeTrl. It then adds one Modified notification for each selected Trl, and
        /// Execute raises all of them.
        /// </summary>
        public override ScriptInfo GetScript() {
            script = new ScriptInfo();

            NotificationInfo notify = new NotificationInfo(ObjectActivity.Modified, base.Connection.TypeTrl);
            switch (operation) {
                case AnalyzeOperationsEnum.Table:
                    notify.Append(GetTableScript());
                    break;
                case AnalyzeOperationsEnum.Index:
                    notify.Append(GetIndexScript());
                    break;
                case AnalyzeOperationsEnum.Schema:
                    notify.Append(GetSchemaScript());
                    break;
                case AnalyzeOperationsEnum.Column:
                    notify.Append(GetColumnScript());
                    break;
            }
            script.NotificationInfo.Add(notify);
            foreach (ITrl t in Trls) {
                script.NotificationInfo.Add(new NotificationInfo(ObjectActivity.Modified, t));
            }
            return script;
        }

        /// <summary>
        /// Writes one GATHER_INDEX_STATS block per list item, taking the owner and index name from
        /// the parsed Trl. Optional parameters are considered only when the item's options differ
        /// from a fresh default for that Trl, and each is written only if it changed. Unchanged
        /// values are therefore left out of the call.
        /// </summary>
        private string GetIndexScript() {
            StringBuilder script = new StringBuilder();
            foreach (DropListItem item in imageListBoxControl.Items) {
                // This cast requires every list item to hold an IndexTrl; the flag controls
                // whether partname and granularity are written.
                bool partitioned = ((IndexTrl)item.Trl).Partitioned;
                TrlParser parser = new TrlParser(item.Trl);
                script.Append("begin\n");
                script.Append("\tDBMS_STATS.GATHER_INDEX_STATS (\n");
                script.Append(String.Format("\t\townname => '{0}',\n", parser.Schema));
                script.Append(String.Format("\t\tindname => '{0}',\n", parser.DatabaseObject));
                AnalyzeIndexProperties defaults = new AnalyzeIndexProperties(item.Trl);
                // When the options equal a freshly built default, the whole set of parameter
                // checks is skipped and only ownname and indname are written.
                if (!((AnalyzeIndexProperties)item.Options == defaults)) {
                    AnalyzeIndexProperties currentoptions = (item.Options) as AnalyzeIndexProperties;
                    if (partitioned) {
                        // A partition is named only if one is chosen and its Location differs from
                        // the default's partition.
                        if (currentoptions.Partition != null && currentoptions.Partition.Location != defaults.Partition.Location) {
                            script.Append(String.Format("\t\tpartname => '{0}',\n", currentoptions.Partition.Name));
                        }
                    }
                    if (currentoptions.EstimatePercent != defaults.EstimatePercent) {
                        // Estimate percent is written unquoted, so its text goes into the call as
                        // a literal or expression; string parameters are quoted and booleans and
                        // enums are upper-cased (TRUE, FALSE).
                        script.Append(String.Format("\t\testimate_percent => {0},\n", currentoptions.EstimatePercent));
                    }
                    if (currentoptions.Degree != defaults.Degree) {
                        script.Append(String.Format("\t\tdegree => {0},\n", currentoptions.Degree));
                    }
                    if (partitioned) {
                        if (currentoptions.Granularity != defaults.Granularity) {
                            script.Append(String.Format("\t\tgranularity => '{0}',\n", currentoptions.Granularity.ToString().ToUpper()));
                        }
                    }
                    if (currentoptions.StatisticsTable != defaults.StatisticsTable) {
                        script.Append(String.Format("\t\tstattab => '{0}',\n", currentoptions.StatisticsTable));
                    }
                    if (currentoptions.StatisticsId != defaults.StatisticsId) {
                        script.Append(String.Format("\t\tstatid => '{0}',\n", currentoptions.StatisticsId));
                    }
                    if (currentoptions.StatisticsTableOwner != defaults.StatisticsTableOwner) {
                        script.Append(String.Format("\t\tstatown => '{0}',\n", currentoptions.StatisticsTableOwner));
                    }
                    if (currentoptions.NoInvalidate != defaults.NoInvalidate) {
                        script.Append(String.Format("\t\tno_invalidate => {0},\n", currentoptions.NoInvalidate.ToString().ToUpper()));
                    }
                }
                // Removes the trailing comma and newline from the last parameter line, which
                // always exists because ownname and indname are written first. For example,
                // "indname => 'IX1',\n" becomes "indname => 'IX1'" before the closing newline and
                // parenthesis.
                script.Length -= 2;
                script.Append("\n");
                script.Append("\t);\n");
                script.Append("end;\n\n");
            }
            return script.ToString();
        }

        /// <summary>
        /// Same pattern for schemas: only ownname is fixed. The comparison with a fresh default
        /// decides which of estimate_percent, block_sample, method_opt, degree, granularity and
        /// cascade appear.
        /// </summary>
        private string GetSchemaScript() {
            StringBuilder script = new StringBuilder();
            foreach (DropListItem item in imageListBoxControl.Items) {
                TrlParser parser = new TrlParser(item.Trl);
                script.Append("begin\n");
                script.Append("\tDBMS_STATS.GATHER_SCHEMA_STATS (\n");
                script.Append(String.Format("\t\townname => '{0}',\n", parser.Schema));
                AnalyzeSchemaProperties defaults = new AnalyzeSchemaProperties(item.Trl);
                // AnalyzeSchemaProperties overloads ==, comparing the connection, schema location
                // and every option field, so editing any one field makes this check pass.
                if (!((AnalyzeSchemaProperties)item.Options == defaults)) {
                    AnalyzeSchemaProperties currentoptions = (item.Options) as AnalyzeSchemaProperties;
                    if (currentoptions.EstimatePercent != defaults.EstimatePercent) {
                        script.Append(String.Format("\t\testimate_percent => {0},\n", currentoptions.EstimatePercent));
                    }
                    if (currentoptions.BlockSample != defaults.BlockSample) {
                        script.Append(String.Format("\t\tblock_sample => {0},\n", currentoptions.BlockSample.ToString().ToUpper()));
                    }
                    if (currentoptions.MethodOptions != defaults.MethodOptions) {
                        script.Append(String.Format("\t\tmethod_opt => '{0}',\n", currentoptions.MethodOptions));
                    }
                    if (currentoptions.Degree != defaults.Degree) {
                        script.Append(String.Format("\t\tdegree => {0},\n", currentoptions.Degree));
                    }
                    if (currentoptions.Granularity != defaults.Granularity) {
                        script.Append(String.Format("\t\tgranularity => '{0}',\n", currentoptions.Granularity.ToString().ToUpper()));
                    }
                    if (currentoptions.Cascade != defaults.Cascade) {
                        script.Append(String.Format("\t\tcascade => {0},\n", currentoptions.Cascade.ToString().ToUpper()));
                    }
                }
                // Trims the final ",\n"; ownname guarantees that at least one parameter line
                // exists.
                script.Length -= 2;
                script.Append("\n");
                script.Append("\t);\n");
                script.Append("end;\n\n");
            }
            return script.ToString();
        }

        /// <summary>
        /// Table version of the same pattern. It adds block_sample, method_opt, cascade and
        /// stattype to the index parameters, and again writes partname and granularity only for
        /// partitioned tables.
        /// </summary>
        private string GetTableScript() {
            StringBuilder script = new StringBuilder();
            foreach (DropListItem item in imageListBoxControl.Items) {
                // Every list item must hold a TableTrl for this cast to succeed.
                bool partitioned = ((TableTrl)item.Trl).Partitioned;
                TrlParser parser = new TrlParser(item.Trl);
                script.Append("begin\n");
                script.Append("\tDBMS_STATS.GATHER_TABLE_STATS (\n");
                script.Append(String.Format("\t\townname => '{0}',\n", parser.Schema));
                script.Append(String.Format("\t\ttabname => '{0}',\n", parser.DatabaseObject));
                AnalyzeTableProperties defaults = new AnalyzeTableProperties(item.Trl);
                if (!((AnalyzeTableProperties)item.Options == defaults)) {
                    AnalyzeTableProperties currentoptions = (item.Options) as AnalyzeTableProperties;
                    if (partitioned) {
                        if (currentoptions.Partition != null && currentoptions.Partition.Location != defaults.Partition.Location) {
                            script.Append(String.Format("\t\tpartname => '{0}',\n", currentoptions.Partition.Name));
                        }
                    }
                    if (currentoptions.EstimatePercent != defaults.EstimatePercent) {
                        script.Append(String.Format("\t\testimate_percent => {0},\n", currentoptions.EstimatePercent));
                    }
                    if (currentoptions.BlockSample != defaults.BlockSample) {
                        script.Append(String.Format("\t\tblock_sample => {0},\n", currentoptions.BlockSample.ToString().ToUpper()));
                    }
                    if (currentoptions.MethodOptions != defaults.MethodOptions) {
                        script.Append(String.Format("\t\tmethod_opt => '{0}',\n", currentoptions.MethodOptions));
                    }
                    if (currentoptions.Degree != defaults.Degree) {
                        script.Append(String.Format("\t\tdegree => {0},\n", currentoptions.Degree));
                    }
                    if (partitioned) {
                        if (currentoptions.Granularity != defaults.Granularity) {
                            script.Append(String.Format("\t\tgranularity => '{0}',\n", currentoptions.Granularity.ToString().ToUpper()));
                        }
                    }
                    if (currentoptions.Cascade != defaults.Cascade) {
                        script.Append(String.Format("\t\tcascade => {0},\n", currentoptions.Cascade.ToString().ToUpper()));
                    }
                    if (currentoptions.StatisticsTable != defaults.StatisticsTable) {
                        script.Append(String.Format("\t\tstattab => '{0}',\n", currentoptions.StatisticsTable));
                    }
                    if (currentoptions.StatisticsId != defaults.StatisticsId) {
                        script.Append(String.Format("\t\tstatid => '{0}',\n", currentoptions.StatisticsId));
                    }
                    if (currentoptions.StatisticsTableOwner != defaults.StatisticsTableOwner) {
                        script.Append(String.Format("\t\tstatown => '{0}',\n", currentoptions.StatisticsTableOwner));
                    }
                    if (currentoptions.NoInvalidate != defaults.NoInvalidate) {
                        script.Append(String.Format("\t\tno_invalidate => {0},\n", currentoptions.NoInvalidate.ToString().ToUpper()));
                    }
                    if (currentoptions.StatisticsType != defaults.StatisticsType) {
                        script.Append(String.Format("\t\tstattype => '{0}',\n", currentoptions.StatisticsType.ToString().ToUpper()));
                    }
                }
                script.Length -= 2;
                script.Append("\n");
                script.Append("\t);\n");
                script.Append("end;\n\n");
            }
            return script.ToString();
        }

        /// <summary>
        /// Builds a single GATHER_TABLE_STATS block whose owner and table come from parsing the
        /// first Trl, with all list items folded into one FOR COLUMNS method_opt clause. An empty
        /// Trls gives an empty string.
        /// </summary>
        private string GetColumnScript() {
            StringBuilder script = new StringBuilder();
            if (this.Trls.Count > 0) {
                AnalyzeColumnProperties analzeColOptions = null;
                ArrayList opt = new ArrayList();
                
                TrlParser parser = new TrlParser(this.Trls[0]);
                script.Append("begin\n");
                script.Append("\tDBMS_STATS.GATHER_TABLE_STATS (\n");
                script.Append(String.Format("\t\townname => '{0}',\n", parser.Schema));
                script.Append(String.Format("\t\ttabname => '{0}',\n", parser.DatabaseObject));
                System.Configuration.CommaDelimitedStringCollection methodOpt = new System.Configuration.CommaDelimitedStringCollection();
                
                //see if multiple columns are selected in the property grid so we can get the 'common' options
                string methodOption;
                // When several objects are selected in the grid, the size clause of the first
                // selected object becomes the shared clause and the selected items are listed by
                // name only. With zero or one selected, the shared options stay null and the
                // shared clause is empty.
                if (this.propertyGrid.SelectedObjects.Length > 1) {
                    analzeColOptions = (AnalyzeColumnProperties) this.propertyGrid.SelectedObjects[0];
                    foreach (object o in this.propertyGrid.SelectedObjects) {
                        opt.Add(o);
                    }
                }
               
                // Items outside the multi-selection carry their own size clause. Example: columns
                // A and B with integer sizes 10 and 20 and nothing multi-selected give "A SIZE
                // 10,B SIZE 20", so method_opt becomes 'FOR COLUMNS  A SIZE 10,B SIZE 20'.
                foreach (DropListItem item in imageListBoxControl.Items) {
                    if (opt.Contains(item.Options)) { 
                        methodOption = item.Trl.Name;
                    } else {
                        methodOption = string.Format("{0} {1}", item.Trl.Name, BuildColumnOptions((AnalyzeColumnProperties)item.Options));
                    }
                    methodOpt.Add(methodOption);
                }

                // No trailing comma trim is needed here, because method_opt is the last parameter
                // and is written without a comma.
                script.Append(String.Format("\t\tmethod_opt => 'FOR COLUMNS {0} {1}'\n", BuildColumnOptions(analzeColOptions), methodOpt.ToString()));

                script.Append("\t);\n");
                script.Append("end;\n");
            }
            return script.ToString();
        }

        /// <summary>
        /// Returns "SIZE n" with the numeric size when the size type is Integer, and otherwise
        /// "SIZE" followed by the upper-cased enum name. Null options give an empty string, which
        /// is how the shared clause drops out when there is no multi-selection.
        /// </summary>
        private static string BuildColumnOptions(AnalyzeColumnProperties options) {
            if (options == null) {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            if (options.AnalyzeColumnSizeType == AnalyzeSizeEnum.Integer) {
                sb.AppendFormat("SIZE {0}", options.AnalyzeColumnSize);
            } else {
                sb.AppendFormat("SIZE {0}", options.AnalyzeColumnSizeType.ToString().ToUpper());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Invokes the parameterless constructor of the action's ActionType. When the action has a
        /// glyph, it is copied to a bitmap and its icon handle becomes the form icon in place of
        /// the default one.
        /// </summary>
        private static AnalyzeOperationsForm CreateForm(ActionEntry entry) {
            System.Reflection.ConstructorInfo constructorInfo = entry.Invoker.ActionType.GetConstructor(Type.EmptyTypes);
            AnalyzeOperationsForm f = (AnalyzeOperationsForm)constructorInfo.Invoke(new object[] { });

            Image image = entry.Glyph;
            if (image != null) {
                Bitmap bitmap = new Bitmap(image);
                f.Icon = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
                f.UseDefaultIcon = false;
            }
            return f;
        }

        /// <summary>
        /// Runs the base execution first. Then, under a busy indicator, it raises a database object
        /// alert for each notification GetScript stored. Exceptions thrown while raising alerts are
        /// caught and discarded, and the base result is returned either way.
        /// </summary>
        public override bool Execute() {
            bool result = base.Execute();
            try {
                using (new Busy()) {
                    ScriptInfo scriptInfo = this.script;
                    foreach (NotificationInfo notify in scriptInfo.NotificationInfo) {
                        NotificationManager.DBObjectAlert(this, notify.Trl, notify.Activity, notify.Data);
                    }
                }
            } catch {
                
            }
            return result;
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Designer components are disposed only when disposing is true and some were created; the
        /// base form is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup that applies resources to the splitter, list box and form and gives each
        /// control an empty help file and topic, with layout suspended until the end.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnalyzeOperationsForm));
            this.doePageControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageControl
            // 
            this.helpTopicProvider.SetHelpFile(this.doePageControl, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl, "");
            // 
            // collapsibleSplitter
            // 
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter, "");
            resources.ApplyResources(this.collapsibleSplitter, "collapsibleSplitter");
            // 
            // propertyGrid
            // 
            this.helpTopicProvider.SetHelpFile(this.propertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGrid, "");
            // 
            // imageListBoxControl
            // 
            this.helpTopicProvider.SetHelpFile(this.imageListBoxControl, "");
            this.helpTopicProvider.SetHelpTopic(this.imageListBoxControl, "");
            resources.ApplyResources(this.imageListBoxControl, "imageListBoxControl");
            // 
            // pageLabel
            // 
            this.helpTopicProvider.SetHelpFile(this.pageLabel, "");
            this.helpTopicProvider.SetHelpTopic(this.pageLabel, "");
            // 
            // AnalyzeOperationsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AnalyzeOperationsForm";
            this.doePageControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
