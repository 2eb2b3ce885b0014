/*
 * Lets a user create a synonym for a database object picked from a context menu. Initialize parses
 * the form's TRL, fills a SynonymPropertiesForContextMenu with the object's schema and name, and
 * binds it to the single property grid page. GetScript then either reports a missing name against
 * that grid row or builds the CREATE SYNONYM statement and wraps it in a notification record.
 * Initialize must run before GetScript, because _synonymProps is only created there.
 */
using Quest.Toad.Doe;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.Synonyms
{
    public sealed class CreateSynonymFromContextMenuForm : BaseDoeForm
    {
        SynonymPropertiesForContextMenu _synonymProps;
        private IContainer components = null;
        private Quest.Toad.Doe.Base.DoePageControl doePageSynonymProps;
        private GlobalizedProperties.LivePropertyGrid propertyGridSynonymProps;

        public CreateSynonymFromContextMenuForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Accepts a TRL only when it belongs to the same connection as this form.
        /// </summary>
        protected override bool HandleType(Toad.Trl.ITrl trl)
        {
            return trl.Connection == Connection;
        }

        protected override void Initialize()
        {
            var parser = new Toad.Trl.TrlParser(Trl);

            Operation = Global.GetString("Create");
            DatabaseObject = DoeUtils.QuoteSql(parser.DatabaseObject);
            DatabaseType = Db.ToadObjectType.Synonym.ToString();
            InitilaizeSynonymProperties(parser);
        }

        public override ScriptInfo GetScript()
        {
            var info = new ScriptInfo();
            // An empty name produces an error tied to the SynonymName row of the grid on the
            // synonym page, and no statement is built.
            if (String.IsNullOrEmpty(_synonymProps.SynonymName))
            {
                info.Errors.Add(new ScriptError(
                  Global.GetString("Missing synonym name"),
                  Global.GetString("You must specify synonym name"),
                  doePageSynonymProps,
                  propertyGridSynonymProps, "SynonymName"));
            }
            else
            {
                var notifyInfo = SynonymUtils.CreateSynonymNotificationInfo(
                    Connection,
                    Notification.ObjectActivity.Create,
                    _synonymProps.SynonymSchema.Name,
                    _synonymProps.SynonymName,
                    _synonymProps.IsPublic,
                    _synonymProps.ObjectSchema.Name,
                    _synonymProps.CurrentObjectName);

                notifyInfo.Append(CreateSynonymCommand());
                info.NotificationInfo.Add(notifyInfo);
            }
            return info;
        }

        private void InitilaizeSynonymProperties(Toad.Trl.TrlParser parser)
        {
            _synonymProps = new SynonymPropertiesForContextMenu(Connection);
            // The object name is stored unquoted and quoted later in CreateSynonymCommand, whereas
            // the synonym names are quoted here and later used as they are.
            _synonymProps.CurrentObjectName = parser.DatabaseObject;
            _synonymProps.ObjectTypeString = parser.Type;
            _synonymProps.ObjectSchema = DoeUtils.CreateSchemaTrl(Trl, parser.Schema);
            // The synonym owner defaults to the object's own schema.
            _synonymProps.SynonymSchema = DoeUtils.CreateSchemaTrl(Trl, parser.Schema);
            _synonymProps.SynonymName = DoeUtils.QuoteSql(parser.DatabaseObject);
            _synonymProps.PublicSynonymName = DoeUtils.QuoteSql(parser.DatabaseObject);
            propertyGridSynonymProps.SelectedObject = _synonymProps;
        }

        /// <summary>
        /// For a public synonym the owner prefix is left out, giving CREATE PUBLIC SYNONYM name FOR
        /// schema.object; otherwise the owner schema is prefixed, as in CREATE SYNONYM owner.name
        /// FOR schema.object. Both forms end with a semicolon.
        /// </summary>
        string CreateSynonymCommand()
        {
            var commandLine = new System.Text.StringBuilder("CREATE ");
            if (_synonymProps.IsPublic)
            {
                commandLine.Append("PUBLIC ").Append("SYNONYM ");
            }
            else
            {
                commandLine.Append("SYNONYM ").Append(DoeUtils.SchemaName(_synonymProps.SynonymSchema)).Append(".");
            }
            commandLine.Append(_synonymProps.SynonymName);
            commandLine.Append(" FOR ").Append(DoeUtils.SchemaName(_synonymProps.ObjectSchema)).
                Append(".").Append(DoeUtils.QuoteSql(_synonymProps.CurrentObjectName)).Append(";");
            return commandLine.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one categorized property grid without a toolbar on a single page, with
        /// the SQL page shown.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateSynonymFromContextMenuForm));
            this.doePageSynonymProps = new Quest.Toad.Doe.Base.DoePageControl();
            this.propertyGridSynonymProps = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.doePageSynonymProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageSynonymProps
            // 
            this.doePageSynonymProps.Controls.Add(this.propertyGridSynonymProps);
            this.doePageSynonymProps.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageSynonymProps, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageSynonymProps, "");
            this.doePageSynonymProps.ImageIndex = 44;
            resources.ApplyResources(this.doePageSynonymProps, "doePageSynonymProps");
            this.doePageSynonymProps.Name = "doePageSynonymProps";
            this.doePageSynonymProps.ShowLabel = false;
            this.doePageSynonymProps.ShowPage = true;
            // 
            // propertyGridSynonymProps
            // 
            resources.ApplyResources(this.propertyGridSynonymProps, "propertyGridSynonymProps");
            this.helpTopicProvider.SetHelpFile(this.propertyGridSynonymProps, "");
            this.helpTopicProvider.SetHelpTopic(this.propertyGridSynonymProps, "");
            this.propertyGridSynonymProps.Name = "propertyGridSynonymProps";
            this.propertyGridSynonymProps.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGridSynonymProps.ToolbarVisible = false;
            // 
            // CreateSynonymFromContextMenuForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageSynonymProps);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.Name = "CreateSynonymFromContextMenuForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageSynonymProps});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageSynonymProps, 0);
            this.doePageSynonymProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
