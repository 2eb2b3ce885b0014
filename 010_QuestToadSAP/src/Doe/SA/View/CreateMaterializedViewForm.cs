/*
 * Creates, creates-like or alters a Sybase materialized view and builds its SQL script. Initialize
 * passes the Trl to both pages. For alter and create-like, it copies the name, owner, columns,
 * query and stored options from the ViewTrl. Alter then locks everything except the enable state,
 * optimization use and free-space settings. GetScript validates the input first, and any error
 * yields an explanatory notification instead of SQL. Otherwise it emits CREATE when not altering,
 * followed by ALTER, COMMENT and REFRESH statements. When altering, each of these is written only
 * if the option differs from the loaded ViewData.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Notification;
using Quest.Toad.SAP.Trl.SA.User;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public sealed class CreateMaterializedViewForm : SybaseBaseDoeForm
    {
        private IContainer components;
        private DoePageControl generalPage;
        private DoePageControl pageOptions;
        private CreateMaterializedViewDoePageGeneral page1;
        private CreateMaterializedViewOptions pageOptionsView;

        public CreateMaterializedViewForm()
        {
            this.InitializeComponent();
            this.DatabaseType = Quest.Toad.Util.Global.GetString("Materialized View");
        }

        /// <summary>
        /// Only a ViewTrl whose ViewData marks it as materialized is handled here.
        /// </summary>
        protected override bool HandleType(ITrl trl) => trl is ViewTrl && ((ViewTrl) trl).ViewData.IsMaterializedView;

        /// <summary>
        /// Bar-item handler that resolves the clicked item's UI action entry and passes the data
        /// Trls of its invocation point to BaseDoeForm.Alter. It returns silently when there is no
        /// entry or no Trls.
        /// </summary>
        public static void Alter(object sender, ItemClickEventArgs e)
        {
            ActionManagement.UIActionEntry uiActionEntry = ActionManagement.UIActionEntry.GetUIActionEntry(e.Item);
            if (uiActionEntry == null)
                return;
            ITrl[] dataTrls = uiActionEntry.UIInvocationPoint.GetDataTrls();
            if (dataTrls == null || dataTrls.Length == 0)
                return;
            Quest.Toad.Doe.BaseDoeForm.Alter(sender, uiActionEntry, dataTrls, (object) null);
        }

        /// <summary>
        /// Doubles embedded double quotes so the value can sit inside "..." in the script; for
        /// example, my"view becomes my""view. A null value stays null and interpolates as empty
        /// text.
        /// </summary>
        private static string QuoteIdentifier(string value) => value?.Replace("\"", "\"\"");

        /// <summary>
        /// Both checks run on their own, so an empty name and an empty query produce two errors,
        /// each tied to the general page and its control.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(this.page1.ViewName))
            {
                ScriptError scriptError = new ScriptError(Quest.Toad.Util.Global.GetString("Missing View Name"), Quest.Toad.Util.Global.GetString("You need to enter a view name"), this.generalPage, (Control) this.page1.ViewNameEditControl, (object) null);
                script.Errors.Add(scriptError);
            }
            if (!string.IsNullOrEmpty(this.page1.SelectStatement))
                return;
            ScriptError scriptError1 = new ScriptError(Quest.Toad.Util.Global.GetString("Empty SELECT statement"), Quest.Toad.Util.Global.GetString("SELECT statement for view can't be empty"), this.generalPage, this.page1.SelectStatementEditControl, (object) null);
            script.Errors.Add(scriptError1);
        }

        protected override void Initialize()
        {
            base.Initialize();
            // The Trls are set before any values are loaded, because page1's Trl setter picks a
            // default owner that the assignments below must be able to override.
            this.page1.Trl = this.Trl;
            this.pageOptionsView.Trl = this.Trl;
            if (this.IsAlter || this.IsCreateLike)
            {
                ViewTrl trl1 = (ViewTrl) this.Trl;
                string name = trl1.Name;
                // The parser's first Extra entry is compared case-insensitively with user or group
                // names in the same schema. On a match, the owner becomes that entry's own
                // Extra[0]. If several match, the last one wins; if none match, the default owner
                // stays.
                string str = trl1.Parser.Extra[0];
                this.page1.ViewName = name;
                UserOrGroupListTrl orGroupListTrl = new UserOrGroupListTrl(trl1.Parser.Schema, trl1.Connection);
                foreach (UserOrGroupTrl trl2 in (IEnumerable<ITrl>) orGroupListTrl.GetTrls())
                {
                    if (trl2.Name.Equals(str, System.StringComparison.InvariantCultureIgnoreCase))
                        this.page1.OwnerName = trl2.Parser.Extra[0];
                }
                this.page1.Columns = trl1.ViewColumns;
                this.page1.SelectStatement = trl1.ViewBody;
                ViewData viewData = trl1.ViewData;
                // Options are copied only for materialized ViewData; otherwise the options page
                // keeps its defaults.
                if (viewData != null && viewData.IsMaterializedView)
                {
                    this.pageOptionsView.MaterializedViewProperties.Comment = viewData.Comment;
                    this.pageOptionsView.MaterializedViewProperties.DBSpace = viewData.DBSpaces;
                    this.pageOptionsView.MaterializedViewProperties.EnableView = viewData.Enabled;
                    this.pageOptionsView.MaterializedViewProperties.EnableViewInOptimization = viewData.IsUseInOptimization;
                    this.pageOptionsView.MaterializedViewProperties.FreeSpacePercentage = viewData.PercentageFree;
                    // A stored default maps to Default, and anything else maps to Percentage using
                    // the PercentageFree value already copied.
                    if (viewData.IsDefault)
                        this.pageOptionsView.MaterializedViewProperties.FreeSpaceType = FreeSpaceEnum.Default;
                    else
                        this.pageOptionsView.MaterializedViewProperties.FreeSpaceType = FreeSpaceEnum.Percentage;
                }
            }
            // When altering, name, owner, columns, the first bar item, query, DB space,
            // refresh-after-create and comment are all locked. Only the enable, optimization and
            // free-space options remain editable.
            if (this.IsAlter)
            {
                this.page1.NameOwnerControlEnabled = false;
                this.page1.ColumnsControlEnabled = false;
                this.generalPage.BarItems[0].Enabled = false;
                this.page1.SelectStatementEditControl.Enabled = false;
                this.pageOptionsView.MaterializedViewProperties.EnableDBSpace = false;
                this.pageOptionsView.MaterializedViewProperties.EnableRefreshAfterCreate = false;
                this.pageOptionsView.MaterializedViewProperties.EnableComment = false;
            }
            // Create-like keeps the copied definition but clears the name, so the Missing View
            // Name error appears until a new name is typed.
            if (this.IsCreateLike)
                this.page1.ViewName = string.Empty;
            // Refreshed last so that the grid shows every value assigned above.
            this.pageOptionsView.RefreshPropertyGrid();
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            this.CheckForErrors(script);
            NotificationInfo notificationInfo = new NotificationInfo(ObjectActivity.Create, this.Trl);
            // With errors, the script carries only these comment lines and no SQL.
            if (script.Errors.Count > 0)
            {
                notificationInfo.Append(Quest.Toad.Util.Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Quest.Toad.Util.Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notificationInfo);
                return script;
            }
            StringBuilder stringBuilder = new StringBuilder();
            MaterializedViewProperties materializedViewProperties = this.pageOptionsView.MaterializedViewProperties;
            string sql1 = QuoteIdentifier(this.page1.ViewName);
            string sql2 = QuoteIdentifier(this.page1.OwnerName);
            string sql3 = QuoteIdentifier(materializedViewProperties.DBSpace);
            string sql4 = this.page1.Columns;
            if (string.IsNullOrEmpty(sql4))
                sql4 = "/* view_column_name, ... */";
            string sql5 = this.page1.SelectStatement;
            // Example: owner dba, name mv1 and DB space main give CREATE MATERIALIZED VIEW
            // "dba"."mv1" (cols), then IN "main" AS, then the query.
            if (!this.IsAlter)
            {
                stringBuilder.AppendLine($"CREATE MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" ({sql4})");
                stringBuilder.AppendLine($"IN \"{sql3}\" AS");
                stringBuilder.AppendLine($"{sql5}");
            }
            // When creating, viewData stays null, so each option check below passes and the
            // statements depend only on the chosen properties.
            ViewData viewData = (ViewData) null;
            if (this.IsAlter)
            {
                ViewTrl trl = (ViewTrl) this.Trl;
                viewData = trl.ViewData;
            }
            // ENABLE is written only when altering, so a new view gets no explicit ENABLE, but it
            // does get DISABLE when EnableView is off.
            if (viewData == null || materializedViewProperties.EnableView != viewData.Enabled)
            {
                if (materializedViewProperties.EnableView && this.IsAlter)
                    stringBuilder.AppendLine($"ALTER MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" ENABLE");
                else if (!materializedViewProperties.EnableView)
                    stringBuilder.AppendLine($"ALTER MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" DISABLE");
            }
            if (viewData == null || materializedViewProperties.EnableViewInOptimization != viewData.IsUseInOptimization)
            {
                if (materializedViewProperties.EnableViewInOptimization)
                    stringBuilder.AppendLine($"ALTER MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" ENABLE use in optimization");
                else
                    stringBuilder.AppendLine($"ALTER MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" DISABLE use in optimization");
            }
            // Example: an altered view stored with 10 percent free, changed by the user to
            // Percentage 20, gives ADD PCTFREE 20. If stored and chosen settings are both Default,
            // the percentage is not compared and nothing is emitted. On create with Default,
            // nothing is written because DROP PCTFREE is alter-only.
            if (viewData == null || !viewData.IsDefault && materializedViewProperties.FreeSpacePercentage != viewData.PercentageFree || viewData.IsDefault != (materializedViewProperties.FreeSpaceType == FreeSpaceEnum.Default))
            {
                if (materializedViewProperties.FreeSpaceType == FreeSpaceEnum.Percentage)
                    stringBuilder.AppendLine($"ALTER MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" ADD PCTFREE {materializedViewProperties.FreeSpacePercentage}");
                else if (this.IsAlter)
                    stringBuilder.AppendLine($"ALTER MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" DROP PCTFREE");
            }
            // Single quotes are doubled; for example, it's becomes it''s. An empty comment emits
            // nothing.
            string str = materializedViewProperties.Comment;
            if (!string.IsNullOrEmpty(str) && (viewData == null || str != viewData.Comment))
                stringBuilder.AppendLine($"COMMENT ON MATERIALIZED VIEW \"{sql2}\".\"{sql1}\" IS '{str.Replace("'", "''")}'");
            // Refresh is added only for a new view, and only when the option is set.
            if (materializedViewProperties.RefreshAfterCreate && !this.IsAlter)
                stringBuilder.AppendLine($"REFRESH MATERIALIZED VIEW \"{sql2}\".\"{sql1}\"");
            // All statements are joined into one notification text, one per line.
            notificationInfo.Append(stringBuilder.ToString());
            script.NotificationInfo.Add(notificationInfo);
            return script;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resourceManager = new ComponentResourceManager(typeof (CreateMaterializedViewForm));
            this.generalPage = new DoePageControl();
            this.page1 = new CreateMaterializedViewDoePageGeneral();
            this.pageOptions = new DoePageControl();
            this.pageOptionsView = new CreateMaterializedViewOptions();
            this.generalPage.SuspendLayout();
            this.pageOptions.SuspendLayout();
            ((ISupportInitialize) this).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages((Component) this.toolTip, (string[]) null);
            this.generalPage.Controls.Add((Control) this.page1);
            resourceManager.ApplyResources((object) this.generalPage, "generalPage");
            this.helpTopicProvider.SetHelpFile((Control) this.generalPage, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.generalPage, "");
            this.generalPage.ImageIndex = 44;
            this.generalPage.Name = "generalPage";
            this.generalPage.ShowLabel = false;
            this.generalPage.ShowPage = true;
            this.page1.Connetion = null;
            resourceManager.ApplyResources((object) this.page1, "page1");
            this.helpTopicProvider.SetHelpFile((Control) this.page1, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.page1, "");
            this.page1.Name = "page1";
            this.page1.OwnerName = (string) null;
            this.page1.Trl = (ITrl) null;
            this.page1.ViewName = "";
            this.pageOptions.Controls.Add((Control) this.pageOptionsView);
            resourceManager.ApplyResources((object) this.pageOptions, "pageOptions");
            this.helpTopicProvider.SetHelpFile((Control) this.pageOptions, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.pageOptions, "");
            this.pageOptions.ImageIndex = 44;
            this.pageOptions.Name = "pageOptions";
            this.pageOptions.ShowLabel = false;
            this.pageOptions.ShowPage = true;
            this.pageOptionsView.Connetion = null;
            resourceManager.ApplyResources((object) this.pageOptionsView, "pageOptionsView");
            this.helpTopicProvider.SetHelpFile((Control) this.pageOptionsView, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.pageOptionsView, "");
            this.pageOptionsView.Name = "pageOptionsView";
            this.pageOptionsView.Trl = (ITrl) null;
            resourceManager.ApplyResources((object) this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add((Control) this.pageOptions);
            this.Controls.Add((Control) this.generalPage);
            this.helpTopicProvider.SetHelpFile((Control) this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic((Control) this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = nameof (CreateMaterializedViewForm);
            this.Pages.AddRange(new DoePageControl[2]
            {
                this.generalPage,
                this.pageOptions
            });
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex((Control) this.generalPage, 0);
            this.Controls.SetChildIndex((Control) this.pageOptions, 0);
            this.generalPage.ResumeLayout(false);
            this.pageOptions.ResumeLayout(false);
            ((ISupportInitialize) this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
