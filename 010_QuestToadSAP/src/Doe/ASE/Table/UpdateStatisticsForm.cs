/*
 * Lets the user set statistics options for a table or index and turns them into an SQL batch.
 * Initialize builds the options object from the selected descriptor, and for an index it first
 * looks up the table that owns it. GetScript checks the sampling value, then returns either error
 * notes or the generated script. Initialize must run before GetScript, because the check and the
 * script both read the options object it creates.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    public class UpdateStatisticsForm : SybaseBaseDoeForm
    {
        /// <summary>
        /// Stays null if the descriptor is neither a table nor an index.
        /// </summary>
        StatisticsProperties _statsProperties = null;

        private IContainer components;
        private ErrorProvider errorProvider;
        private DoePageControl pageGeneral;
        private LivePropertyGrid statsLivePropertyGrid;

        public UpdateStatisticsForm()
        {
            InitializeComponent();
            base.Operation = "Update Statistics";
        }

        protected override void Initialize()
        {
            base.Initialize();        

            if (Trl is TableTrl)
            {
                _statsProperties = new StatisticsProperties(Trl as TableTrl);
            }
            else if (Trl is IndexTrl)
            {
                IndexTrl indexTrl = (Trl as IndexTrl);
                // Finds the owning table by name and owner among the schema's tables;
                // SingleOrDefault gives null when none match and throws if more than one does.
                TableTrl table = new TableListTrl(Trl.Parser.Schema, Trl.Connection).GetTrls().SingleOrDefault(s => s.Name == indexTrl.IndexData.TableName && ((TableTrl)s).TableData.Owner == indexTrl.IndexData.TableOwner) as TableTrl;
                _statsProperties = new StatisticsProperties(table, indexTrl);
            }
            statsLivePropertyGrid.SelectedObject = _statsProperties;

            DatabaseType = Trl.Parser.Type;
            DatabaseObject = Trl.Parser.DatabaseObject;
        }

        /// <summary>
        /// Accepts only descriptors on this form's connection whose type is TABLE or INDEX and
        /// whose object name is non-empty.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            if (trl.Connection == Connection)
            {
                if (trl.Parser.Type == "TABLE" &&  !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
                    return true;
                else if (trl.Parser.Type == "INDEX" && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
                    return true;
            }
            return false;
        }
        private void CheckForErrors(ScriptInfo script)
        {        
            // Accepts 0 to 100 inclusive; for example, 150 or -1 adds an error, while 0 passes.
            if (_statsProperties.Sampling < 0 || _statsProperties.Sampling > 100)
            {
                ScriptError sampling = new ScriptError(Global.GetString("Wrong Sampling value"), Global.GetString("Sampling value must be between 1 and 100 or 0 to disable the option!"), pageGeneral, statsLivePropertyGrid, _statsProperties.Sampling);
                script.Errors.Add(sampling);
                this.errorProvider.SetError(this.statsLivePropertyGrid, sampling.Description);
            }
        }

        public override ScriptInfo GetScript()
        {
            // Clears marks from an earlier run so that only current errors show.
            errorProvider.Clear();
            ScriptInfo scriptInfo = new ScriptInfo();
            //check errors
            CheckForErrors(scriptInfo);
            NotificationInfo ni = new NotificationInfo(ObjectActivity.None, Trl);
            // On any error no SQL is built; the notification carries only the error hints.
            if (scriptInfo.Errors.Count > 0)
            {
                ni.Append(Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Global.GetString("-- Select items in the error list to the left"));
                scriptInfo.NotificationInfo.Add(ni);
                return scriptInfo;
            }
            ni.Append(GetUpdateScript());           
            scriptInfo.NotificationInfo.Add(ni);
            return scriptInfo;
        }


        private string GetUpdateScript()
        {
            // Batch mode is set, then the schema's use statement is added before the update
            // statement, so the statistics command runs in that database.
            AseSqlBuilder sb = new AseSqlBuilder(Trl.Connection);
            sb.Batch = true;
            sb.Use(Trl.Parser.Schema);
            sb.UpdateStatistics(_statsProperties);
            return sb.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one general page holding a property grid that fills it, grouped by category,
        /// and adds that page to the form's pages with the SQL page shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.errorProvider = new ErrorProvider(this.components);
            this.pageGeneral = new DoePageControl();
            this.statsLivePropertyGrid = new LivePropertyGrid();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            this.pageGeneral.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // pageGeneral
            // 
            this.pageGeneral.Controls.Add(this.statsLivePropertyGrid);
            this.pageGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.pageGeneral, "");
            this.pageGeneral.ImageIndex = 44;
            this.pageGeneral.Location = new Point(144, 31);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.ShowLabel = false;
            this.pageGeneral.ShowPage = true;
            this.pageGeneral.Size = new Size(480, 365);
            this.pageGeneral.TabIndex = 12;
            this.pageGeneral.Text = "General";
            // 
            // statsLivePropertyGrid
            // 
            this.statsLivePropertyGrid.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.statsLivePropertyGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.statsLivePropertyGrid, "");
            this.statsLivePropertyGrid.HelpVisible = true;
            this.statsLivePropertyGrid.Location = new Point(0, 0);
            this.statsLivePropertyGrid.Name = "statsLivePropertyGrid";
            this.statsLivePropertyGrid.PropertySort = PropertySort.Categorized;
            this.statsLivePropertyGrid.Size = new Size(480, 365);
            this.statsLivePropertyGrid.TabIndex = 0;
            // 
            // UpdateStatisticsForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(624, 429);
            this.Controls.Add(this.pageGeneral);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "UpdateStatisticsForm";
            this.Pages.AddRange(new DoePageControl[] { this.pageGeneral });
            this.ShowSqlPage = true;
            this.Text = "Update Statistics";
            this.Controls.SetChildIndex(this.pageGeneral, 0);
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            this.pageGeneral.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
