/*
 * Builds a script that creates an ASE data cache from a name, a size with a unit and a storage
 * type. Initialize reads the server's memory settings to show free memory and fills the storage
 * list based on the server version. GetScript first runs CheckForErrors and returns only error
 * notes if any check fails. Otherwise it emits the create statement through AseSqlBuilder. Both
 * combo lists are read back by position or first letter, so their contents must stay in step with
 * GetScript.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Doe.ASE;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Util;
using Quest.Toad.SAP.Trl.ASE.Cache;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Cache
{
    /// <summary>
    /// Editor for creating an ASE data cache.
    /// </summary>
    public class CacheEditForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// GetScript takes only the first character of the chosen caption as the size suffix, so
        /// any new entry's first letter becomes that suffix.
        /// </summary>
        private static readonly string[] _sizeUnits = new string[] { "KB", "MB", "GB" };

        #region constructor

        public CacheEditForm()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            DatabaseType = Toad.Util.Global.GetString("Cache");

            cbeSize.Properties.Items.Clear();
            cbeSize.Properties.Items.AddRange(_sizeUnits);
            // Index 1 selects MB as the default unit.
            cbeSize.SelectedIndex = 1;

        }
        #endregion

        #region ABSTRACT METHOD IMPLEMENTATION

        #region private void CheckForErrors(ScriptInfo script)
        /// <summary>
        /// Adds one ScriptError per failed check and never throws. Each error names the general
        /// page and the control at fault, so selecting it can move focus there. A non-empty error
        /// list stops GetScript before any SQL is built.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            // Check for errors before generating the script, so we don't
            // have to hunt for them later.
            // We can do this even without user mods.
            if (IsAlter)
            {
                // In alter mode only the size is checked; the cache name is not validated.
                if (this.seSize.Value <= 0)
                    script.Errors.Add(new ScriptError(Toad.Util.Global.GetString("Invalid cache size"),
                                                      Toad.Util.Global.GetString(
                                                          "Cache size must be increased by a value greater than zero"),
                                                      doeGeneral, seSize));
            }
            else
            {
                // Null or empty names are rejected; a name made only of spaces passes.
                if (string.IsNullOrEmpty(cacheEdit.Text))
                    script.Errors.Add(new ScriptError(Toad.Util.Global.GetString("Missing Cache Name"),
                                                      Toad.Util.Global.GetString(
                                                          "You need to enter a cache name"), doeGeneral, cacheEdit));

                if (this.seSize.Value <= 0)
                    script.Errors.Add(new ScriptError(Toad.Util.Global.GetString("Cache Size Must Be Greater Than Zero"),
                                                      Toad.Util.Global.GetString(
                                                          "Cache size must be greater than zero"), doeGeneral,
                                                      seSize));
            }
        }
        #endregion

        #region protected override void Initialize()
        protected override void Initialize()
        {
            //Determine the free memory
            IDbConnection cn = Connection.Db();
            try
            {
                HelperFunctions.FileSizeUoM fileSizeUom;
                double totalMemory = 0d;

                IDbCommand getCmd = cn.CreateCommand();
                // Takes the spread between the current values of the two named settings and
                // doubles it. For example, values 100000 and 60000 give 80000.
                getCmd.CommandText =
                    "select (max(b.value) - min(b.value)) * 2 as free " +
                    "from master.dbo.sysconfigures a, master.dbo.syscurconfigs b where a.name in " +
                    "('max memory', 'total logical memory') and a.config = b.config";
                IDataReader rs = getCmd.ExecuteReader();
                // The loop keeps the last row read; if no row comes back, totalMemory stays 0.
                while (rs.Read())
                    totalMemory = rs.GetDouble(0);
                rs.Close();

                // The raw figure is treated as kilobytes and scaled to a larger unit, which is
                // returned through fileSizeUom.
                double convertedMemory = HelperFunctions.AutoConvertKB(totalMemory, out fileSizeUom);

                // The "F" format prints the culture's default number of decimals, followed by the
                // unit's enum name.
                lAvailable.Text = $"{convertedMemory:F} {System.Enum.GetName(typeof(HelperFunctions.FileSizeUoM), fileSizeUom)}";
            }
            finally
            {
                // Releases the connection even if the query throws. The exception still
                // propagates, so the storage list below is then left unfilled.
                Connection.Release(cn);
            }

            cbeStorage.Properties.Items.Clear();
            cbeStorage.Properties.Items.Add(Global.GetString("Data and Log Pages"));
            cbeStorage.Properties.Items.Add(Global.GetString("Only Log Pages"));
            // The in-memory option, and so index 2, exists only on servers at 15.5.0 or later.
            // GetScript maps indexes 0, 1 and 2 to mixed, logonly and inmemory_storage, so the Add
            // order must not change.
            if (Connection.Version >= new DatabaseVersion("15.5.0"))
            {
                cbeStorage.Properties.Items.Add(Global.GetString("In-Memory Database"));
            }
            cbeStorage.SelectedIndex = 0;
        }
        #endregion

        #region protected override bool HandleType(ITrl trl)
        protected override bool HandleType(ITrl trl)
        {
            // Claims only CacheTrl objects for this editor.
            return trl is CacheTrl;
        }
        #endregion

        #region public override ScriptInfo GetScript()
        /// <summary>
        /// Builds the script ready to be executed.
        /// </summary>
        /// <returns></returns>
        public override ScriptInfo GetScript()
        {
            ScriptInfo si = new ScriptInfo();

            // Check errors before generating the script, so clicking
            // on the errors field focus the user to where the trouble is.
            CheckForErrors(si);

            // The notification is tagged as Created whether or not errors are found.
            NotificationInfo ni = new NotificationInfo(Toad.Notification.ObjectActivity.Created, Trl);

            // With errors, the result carries only comment lines and no SQL.
            if (si.Errors.Count > 0)
            {
                ni.Append(Toad.Util.Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Toad.Util.Global.GetString("-- Select items in the error list to the left"));
                si.NotificationInfo.Add(ni);
                return si;
            }

            AseSqlBuilder gen = new AseSqlBuilder(Connection) { Batch = true };
            // "mixed" also covers a selection index outside 0 to 2.
            string cachePageType = "mixed";

            if (cbeStorage.SelectedIndex == 0)
                cachePageType = "mixed";
            else if (cbeStorage.SelectedIndex == 1)
                cachePageType = "logonly";
            else if (cbeStorage.SelectedIndex == 2)
                cachePageType = "inmemory_storage";

            // A spin value of 200 with MB selected gives "200M".
            var cacheSize = this.seSize.Value + cbeSize.Text.Substring(0, 1);
            
            // Switches the batch to master before adding the create cache statement.
            gen.Use("master").CreateCache(this.cacheEdit.Text, cacheSize, cachePageType);

            ni.Append(gen.ToString());
            si.NotificationInfo.Add(ni);
            return si;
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
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Toad.Doe.Base.DoePageControl doeGeneral;
        private DevExpress.XtraEditors.TextEdit cacheEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        /// <summary>
        /// Whole-number spin editor that steps by 10; its value is combined with the cbeSize
        /// suffix.
        /// </summary>
        private Toad.Controls.ToadSpinEdit seSize;
        private Toad.Controls.ToadLabel toadLabel3;
        private DevExpress.XtraEditors.ComboBoxEdit cbeSize;
        private System.Windows.Forms.Label lAvailable;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit cbeStorage;
        private DevExpress.XtraEditors.LabelControl labelControl2;

        #region private void InitializeComponent()
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CacheEditForm));
            this.doeGeneral = new Toad.Doe.Base.DoePageControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.cbeStorage = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lAvailable = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.seSize = new Toad.Controls.ToadSpinEdit();
            this.toadLabel3 = new Toad.Controls.ToadLabel();
            this.cbeSize = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cacheEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.doeGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeStorage.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cacheEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // doeGeneral
            // 
            this.doeGeneral.Controls.Add(this.labelControl2);
            this.doeGeneral.Controls.Add(this.cbeStorage);
            this.doeGeneral.Controls.Add(this.lAvailable);
            this.doeGeneral.Controls.Add(this.label1);
            this.doeGeneral.Controls.Add(this.seSize);
            this.doeGeneral.Controls.Add(this.toadLabel3);
            this.doeGeneral.Controls.Add(this.cbeSize);
            this.doeGeneral.Controls.Add(this.cacheEdit);
            this.doeGeneral.Controls.Add(this.labelControl1);
            this.doeGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doeGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.doeGeneral, "");
            this.doeGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doeGeneral, "doeGeneral");
            this.doeGeneral.Name = "doeGeneral";
            this.doeGeneral.ShowLabel = false;
            this.doeGeneral.ShowPage = true;
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // cbeStorage
            // 
            resources.ApplyResources(this.cbeStorage, "cbeStorage");
            this.helpTopicProvider.SetHelpFile(this.cbeStorage, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeStorage, "");
            this.cbeStorage.Name = "cbeStorage";
            this.cbeStorage.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeStorage.Properties.Buttons"))))});
            this.cbeStorage.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lAvailable
            // 
            resources.ApplyResources(this.lAvailable, "lAvailable");
            this.globalImageListManager.SetGlobalImages(this.lAvailable, null);
            this.helpTopicProvider.SetHelpFile(this.lAvailable, "");
            this.helpTopicProvider.SetHelpTopic(this.lAvailable, "");
            this.lAvailable.Name = "lAvailable";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.globalImageListManager.SetGlobalImages(this.label1, null);
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // seSize
            // 
            resources.ApplyResources(this.seSize, "seSize");
            this.helpTopicProvider.SetHelpFile(this.seSize, "");
            this.helpTopicProvider.SetHelpTopic(this.seSize, "");
            this.seSize.Name = "seSize";
            this.seSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seSize.Properties.Increment = 10;
            this.seSize.Properties.IsFloatValue = false;
            this.seSize.Properties.Mask.EditMask = resources.GetString("seSize.Properties.Mask.EditMask");
            this.seSize.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("seSize.Properties.Mask.MaskType")));
            // 
            // toadLabel3
            // 
            resources.ApplyResources(this.toadLabel3, "toadLabel3");
            this.globalImageListManager.SetGlobalImages(this.toadLabel3, null);
            this.helpTopicProvider.SetHelpFile(this.toadLabel3, "");
            this.helpTopicProvider.SetHelpTopic(this.toadLabel3, "");
            this.toadLabel3.Name = "toadLabel3";
            // 
            // cbeSize
            // 
            this.helpTopicProvider.SetHelpFile(this.cbeSize, "");
            this.helpTopicProvider.SetHelpTopic(this.cbeSize, "");
            resources.ApplyResources(this.cbeSize, "cbeSize");
            this.cbeSize.Name = "cbeSize";
            this.cbeSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbeSize.Properties.Buttons"))))});
            this.cbeSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbeSize.TabStop = false;
            // 
            // cacheEdit
            // 
            resources.ApplyResources(this.cacheEdit, "cacheEdit");
            this.helpTopicProvider.SetHelpFile(this.cacheEdit, "");
            this.helpTopicProvider.SetHelpTopic(this.cacheEdit, "");
            this.cacheEdit.Name = "cacheEdit";
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // CacheEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doeGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, @"Database_Browser\Navigate_Object_Editors.htm");
            this.Name = "CacheEditForm";
            this.Pages.AddRange(new Toad.Doe.Base.DoePageControl[] {
            this.doeGeneral});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doeGeneral, 0);
            this.doeGeneral.ResumeLayout(false);
            this.doeGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbeStorage.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbeSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cacheEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
