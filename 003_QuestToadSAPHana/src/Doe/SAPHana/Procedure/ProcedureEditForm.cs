/*
 * Edits a SAP HANA procedure and turns the form's contents into SQL. Initialize copies the Trl's
 * name, schema, options and body into the controls when altering or creating like an existing
 * object. GetScript first runs CheckForErrors; if anything is missing it returns only error notes,
 * otherwise it builds an optional DROP followed by SET SCHEMA and CREATE PROCEDURE text. The
 * optionProperties field is created in Initialize and read by GetScript and the grid handler, so
 * Initialize has to run before either of them. Both the schema box and the default-schema option
 * set the editor's SelectedDatabase, and whichever changed last wins.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using DevExpress.XtraEditors;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.SAPHana.Procedure;
using Quest.Toad.Trl;
using Quest.Toad.Controls;
using System.Text;
using Quest.Toad.Editor;
using Quest.Toad.SAPHana.Controls;
using System.Linq;
using Quest.Toad.Notification;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Procedure
{
    internal class ProcedureEditForm : SAPHanaBaseDoeForm
    {
        #region Fields

        /// <summary>
        /// Backs the Options grid and holds language, security, default schema and result view
        /// settings; it stays null until Initialize runs.
        /// </summary>
        private OptionProperties optionProperties;

        #endregion

        #region Constructors

        public ProcedureEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Procedure");
            // This handler is attached before Initialize creates optionProperties, which is why
            // the handler checks for null.
            propertyOptions.PropertyValueChanged +=
                new PropertyValueChangedEventHandler(propertyOptions_PropertyValueChanged);
        }

        #endregion

        #region Methods: Protected

        protected override void Initialize()
        {
            nameControl.Trl = Trl;
            procedureEditControl.Connection = Trl.Connection;

            // A fresh options object is built from the Trl on each Initialize, and edits made in
            // the grid are written into it.
            optionProperties = new OptionProperties(Trl);
            propertyOptions.SelectedObject = optionProperties;

            // A plain create skips this block, so only the parameter control and the editor
            // database are set below.
            if (IsAlter || IsCreateLike)
            {
                if (IsAlter)
                {
                    // The name is locked while altering because GetScript uses this name to drop
                    // the existing procedure.
                    nameControl.NameControl.Enabled = false;
                }

                // Create-like clears the name, so CheckForErrors reports it until the user enters
                // a new one.
                nameControl.ObjectName = IsCreateLike ? string.Empty : Trl.Name;
                nameControl.ObjectSchema = Trl.Parser.Schema;

                if (Trl is ProcedureTrl)
                {
                    ProcedureTrl _proc = Trl as ProcedureTrl;

                    procedureEditControl.SelectedDatabase = _proc.ProcedureData.SchemaName;

                    // A stored default schema switches off UseDefaultSchema and looks up the
                    // matching schema by name. If no schema matches, SingleOrDefault gives null,
                    // and CheckForErrors then reports a missing default schema.
                    if (!string.IsNullOrEmpty(_proc.ProcedureData.DefaultSchemaName))
                    {
                        optionProperties.UseDefaultSchema = false;
                        optionProperties.DefaultSchema =
                            optionProperties.SchemaList
                                .GetTrls()
                                .Where(x => x.Name == _proc.ProcedureData.DefaultSchemaName)
                                .SingleOrDefault();
                    }

                    // Any type other than SQLSCRIPT, compared without case, maps to R, so DEFAULT
                    // is never chosen here.
                    optionProperties.Language =
                        _proc.ProcedureData.ProcedureType.Equals("SQLSCRIPT",
                            StringComparison.InvariantCultureIgnoreCase)
                            ? Procedure_Language.SQLSCRIPT
                            : Procedure_Language.R;

                    optionProperties.ReadSQLData = _proc.ProcedureData.ReadOnly;
                    optionProperties.Security = _proc.Security;

                    // The result view is restored only when altering a read-only procedure that
                    // has a view.
                    if (IsAlter && _proc.ProcedureData.ReadOnly && _proc.View != null)
                    {
                        optionProperties.UseResultView = true;
                        optionProperties.ResultView = _proc.View.Name;
                    }
                }


                if (Trl is ITrlSource)
                {
                    string _source = ((ITrlSource)Trl).Source;

                    // Keeps only the text between the first BEGIN and the last END. For example,
                    // "... AS BEGIN SELECT 1; END" becomes " SELECT 1; END" after the first
                    // Substring. LastIndexOf then gives 11, and Substring(0, 10) drops the
                    // character before END, leaving "SELECT 1;" after Trim.
                    int _begin = _source.IndexOf("BEGIN", StringComparison.InvariantCultureIgnoreCase);
                    _source = _source.Substring(_begin + "BEGIN".Length);
                    int _end = _source.LastIndexOf("END", StringComparison.InvariantCultureIgnoreCase);
                    _source = _source.Substring(0, _end - 1);

                    procedureEditControl.Editor.Text = _source.Trim();
                }
            }

            parametersControl.Trl = Trl;
            // This runs in every mode and replaces the SchemaName set above with whatever the
            // schema box now shows.
            procedureEditControl.SelectedDatabase = nameControl.SchemaControl.Text;
        }

        /// <summary>
        /// Adds an error to the script for an empty name, an empty body or a missing default schema.
        /// It changes nothing else.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            // Each error records the page and control where the problem lies, along with its
            // message.
            if (string.IsNullOrEmpty(nameControl.ObjectName))
            {
                ScriptError _error = new ScriptError(Global.GetString("Missing procedure name"),
                    Global.GetString("You need to enter a trigger name"), doeGeneral, nameControl.NameControl, null);

                script.Errors.Add(_error);
            }

            if (string.IsNullOrEmpty(procedureEditControl.Editor.Text))
            {
                ScriptError _error = new ScriptError(Global.GetString("Missing procedure SQL"),
                    Global.GetString("You need to enter a trigger SQL"), doeGeneral, procedureEditControl, null);

                script.Errors.Add(_error);
            }

            if (!optionProperties.UseDefaultSchema && optionProperties.DefaultSchema == null)
            {
                ScriptError _error = new ScriptError(Global.GetString("Missing default schema"),
                    Global.GetString("You need to select a default schema"), pageOptions, propertyOptions, null);

                script.Errors.Add(_error);
            }
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo info = new ScriptInfo();

            CheckForErrors(info);

            // One notification collects the drop and create statements in the order they should
            // run.
            NotificationInfo notification = new NotificationInfo(ObjectActivity.Create, Trl);

            // Once a check fails, the script holds only the error notes, so no SQL is produced
            // while the name, body or needed default schema is missing.
            if (info.Errors.Count > 0)
            {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));

                info.NotificationInfo.Add(notification);
                return info;
            }

            // DefaultSchema is read only when UseDefaultSchema is false; CheckForErrors has made
            // sure it is set then.
            string _schema = !optionProperties.UseDefaultSchema ? optionProperties.DefaultSchema.Name : string.Empty;
            // DefaultSchema is used only when UseDefaultSchema is false, and ResultView only when
            // UseResultView is true; otherwise each is passed as an empty string.
            string _table = optionProperties.UseResultView ? optionProperties.ResultView : string.Empty;

            // DEFAULT language and DEFINER security are passed as empty strings, while other
            // values use their enum names. For example, INVOKER gives "INVOKER".
            string _lang = optionProperties.Language == Procedure_Language.DEFAULT
                ? string.Empty
                : optionProperties.Language.ToString();
            string _security = optionProperties.Security == Procedure_Security.DEFINER
                ? string.Empty
                : optionProperties.Security.ToString();

            // Altering drops the old procedure first, with CASCADE, using the locked name and the
            // schema parsed from the Trl.
            if (IsAlter && Trl is ProcedureTrl)
            {
                SAPHanaSqlBuilder drop = new SAPHanaSqlBuilder(Connection) { Batch = true };
                drop.DropProcedure(nameControl.ObjectName, Trl.Parser.Schema);
                drop.AppendLine(" CASCADE;");
                notification.Append(drop.ToString());
            }

            SAPHanaSqlBuilder sql = new SAPHanaSqlBuilder(Connection) { Batch = true };
            // When the default schema is in use, _schema is empty and a SET SCHEMA for the
            // object's schema comes before the create.
            if (optionProperties.UseDefaultSchema)
            {
                sql.AppendLine(string.Format("SET SCHEMA {0};\n",
                    Connection.Scheme.GetSqlName(Connection, nameControl.ObjectSchema)));
            }

            // The body is passed as it stands in the editor, and the parameter list comes from the
            // Parameter page's collection.
            sql.CreateProcedure(nameControl.ObjectSchema, nameControl.ObjectName, _lang, _security, _schema,
                optionProperties.ReadSQLData, _table,
                parametersControl.ParameterCollection.ParameterSql,
                procedureEditControl.Editor.Text);

            notification.Append(sql.ToString());

            info.NotificationInfo.Add(notification);

            return info;
        }

        protected override bool HandleType(ITrl trl)
        {
            // The form only takes ProcedureTrl objects.
            return trl is ProcedureTrl;
        }

        #endregion

        #region EventHandler

        private void nameControl_SchemaChanged(object sender, EventArgs e)
        {
            // Keeps the editor's database in step with the schema chosen in the name control.
            procedureEditControl.SelectedDatabase = nameControl.SchemaControl.Text;
        }

        private void propertyOptions_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // optionProperties is null until Initialize runs, so this guards grid changes fired
            // before that. Changes made while no default schema is selected leave the database as is.
            if (optionProperties != null && optionProperties.DefaultSchema != null)
            {
                // Any grid edit, not just a change of DefaultSchema, resets the database to the
                // default schema while one is selected.
                procedureEditControl.SelectedDatabase = optionProperties.DefaultSchema.Name;
            }
        }

        #endregion

        #region Methods: IDisposable

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods: Initialisation

        /// <summary>
        /// Lays out three pages, General, Parameter and Options, and attaches the SchemaChanged
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            doeGeneral = new DoePageControl();
            plGeneral = new PanelControl();
            procedureEditControl = new EditorControl();
            plButtom = new PanelControl();
            labelLang = new ToadLabel();
            nameControl = new NameSchemaTypeControl();
            doeParameter = new DoePageControl();
            parametersControl = new ProcedureParameterEditControl();
            pageOptions = new DoePageControl();
            propertyOptions = new LivePropertyGrid();
            doeGeneral.SuspendLayout();
            ((ISupportInitialize)(plGeneral)).BeginInit();
            plGeneral.SuspendLayout();
            ((ISupportInitialize)(plButtom)).BeginInit();
            plButtom.SuspendLayout();
            doeParameter.SuspendLayout();
            pageOptions.SuspendLayout();
            ((ISupportInitialize)(this)).BeginInit();
            SuspendLayout();
            // 
            // globalImageListManager
            // 
            globalImageListManager.SetGlobalImages(toolTip, null);
            // 
            // doeGeneral
            // 
            doeGeneral.Controls.Add(plGeneral);
            doeGeneral.Controls.Add(nameControl);
            doeGeneral.Description = null;
            helpTopicProvider.SetHelpFile(doeGeneral, "");
            helpTopicProvider.SetHelpTopic(doeGeneral, "");
            doeGeneral.ImageIndex = 44;
            doeGeneral.Location = new System.Drawing.Point(144, 31);
            doeGeneral.Name = "doeGeneral";
            doeGeneral.ShowLabel = false;
            doeGeneral.ShowPage = true;
            doeGeneral.Size = new System.Drawing.Size(480, 365);
            doeGeneral.TabIndex = 0;
            doeGeneral.Text = "General";
            // 
            // plGeneral
            // 
            plGeneral.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            plGeneral.Controls.Add(procedureEditControl);
            plGeneral.Controls.Add(plButtom);
            plGeneral.Dock = DockStyle.Fill;
            helpTopicProvider.SetHelpFile(plGeneral, "");
            helpTopicProvider.SetHelpTopic(plGeneral, "");
            plGeneral.Location = new System.Drawing.Point(0, 51);
            plGeneral.Margin = new Padding(0);
            plGeneral.Name = "plGeneral";
            plGeneral.Size = new System.Drawing.Size(480, 314);
            plGeneral.TabIndex = 6;
            // 
            // procedureEditControl
            // 
            procedureEditControl.AllowDrop = true;
            procedureEditControl.AutoList = true;
            procedureEditControl.Dock = DockStyle.Fill;
            procedureEditControl.EditorForm = null;
            procedureEditControl.Encoding = null;
            helpTopicProvider.SetHelpFile(procedureEditControl, "");
            helpTopicProvider.SetHelpTopic(procedureEditControl, "");
            procedureEditControl.HighlightDateRangeLabels = false;
            procedureEditControl.HighPerformanceMode = false;
            procedureEditControl.Location = new System.Drawing.Point(0, 28);
            procedureEditControl.Name = "procedureEditControl";
            procedureEditControl.ReadOnly = false;
            procedureEditControl.ReplaceContentOnFileDrop = false;
            procedureEditControl.Size = new System.Drawing.Size(480, 286);
            procedureEditControl.TabIndex = 8;
            procedureEditControl.UseGlobalSettings = false;
            // 
            // plButtom
            // 
            plButtom.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            plButtom.Controls.Add(labelLang);
            plButtom.Dock = DockStyle.Top;
            helpTopicProvider.SetHelpFile(plButtom, "");
            helpTopicProvider.SetHelpTopic(plButtom, "");
            plButtom.Location = new System.Drawing.Point(0, 0);
            plButtom.Margin = new Padding(0);
            plButtom.Name = "plButtom";
            plButtom.Size = new System.Drawing.Size(480, 28);
            plButtom.TabIndex = 0;
            // 
            // labelLang
            // 
            labelLang.AutoSize = true;
            helpTopicProvider.SetHelpFile(labelLang, "");
            helpTopicProvider.SetHelpTopic(labelLang, "");
            labelLang.ImeMode = ImeMode.NoControl;
            labelLang.Location = new System.Drawing.Point(5, 8);
            labelLang.MinimumSize = new System.Drawing.Size(58, 0);
            labelLang.Name = "labelLang";
            labelLang.Size = new System.Drawing.Size(58, 13);
            labelLang.TabIndex = 3;
            labelLang.Text = "Body:";
            labelLang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nameControl
            // 
            nameControl.CommentLabel = "Comment:";
            nameControl.Dock = DockStyle.Top;
            helpTopicProvider.SetHelpFile(nameControl, "");
            helpTopicProvider.SetHelpTopic(nameControl, "");
            nameControl.Location = new System.Drawing.Point(0, 0);
            nameControl.Margin = new Padding(0);
            nameControl.Name = "nameControl";
            nameControl.NameLabel = "Name:";
            nameControl.ObjectComment = "";
            nameControl.ObjectName = "";
            nameControl.ObjectSchema = "";
            nameControl.ObjectTemporary = "Row TEMPORARY";
            nameControl.ObjectType = "Row";
            nameControl.SchemaLabel = "Schema:";
            nameControl.ShowComment = false;
            nameControl.ShowName = true;
            nameControl.ShowSchema = true;
            nameControl.ShowTemporary = true;
            nameControl.ShowType = false;
            nameControl.Size = new System.Drawing.Size(480, 51);
            nameControl.TabIndex = 5;
            nameControl.TemporaryLabel = "Temporary:";
            nameControl.TypeLabel = "Type:";
            nameControl.SchemaChanged += new EventHandler(nameControl_SchemaChanged);
            // 
            // doeParameter
            // 
            doeParameter.Controls.Add(parametersControl);
            doeParameter.Description = null;
            helpTopicProvider.SetHelpFile(doeParameter, "");
            helpTopicProvider.SetHelpTopic(doeParameter, "");
            doeParameter.ImageIndex = 44;
            doeParameter.Location = new System.Drawing.Point(144, 31);
            doeParameter.Name = "doeParameter";
            doeParameter.ShowLabel = false;
            doeParameter.ShowPage = true;
            doeParameter.Size = new System.Drawing.Size(480, 365);
            doeParameter.TabIndex = 0;
            doeParameter.Text = "Parameter";
            // 
            // parametersControl
            // 
            parametersControl.Connetion = null;
            parametersControl.Dock = DockStyle.Fill;
            helpTopicProvider.SetHelpFile(parametersControl, "");
            helpTopicProvider.SetHelpTopic(parametersControl, "");
            parametersControl.Location = new System.Drawing.Point(0, 0);
            parametersControl.Name = "parametersControl";
            parametersControl.Size = new System.Drawing.Size(480, 365);
            parametersControl.TabIndex = 0;
            parametersControl.Trl = null;
            // 
            // pageOptions
            // 
            pageOptions.Controls.Add(propertyOptions);
            pageOptions.Description = null;
            helpTopicProvider.SetHelpFile(pageOptions, "");
            helpTopicProvider.SetHelpTopic(pageOptions, "");
            pageOptions.ImageIndex = 44;
            pageOptions.Location = new System.Drawing.Point(144, 31);
            pageOptions.Name = "pageOptions";
            pageOptions.ShowLabel = false;
            pageOptions.ShowPage = true;
            pageOptions.Size = new System.Drawing.Size(480, 365);
            pageOptions.TabIndex = 6;
            pageOptions.Text = "Options";
            // 
            // propertyOptions
            // 
            propertyOptions.Dock = DockStyle.Fill;
            helpTopicProvider.SetHelpFile(propertyOptions, "");
            helpTopicProvider.SetHelpTopic(propertyOptions, "");
            propertyOptions.HelpVisible = true;
            propertyOptions.Location = new System.Drawing.Point(0, 0);
            propertyOptions.Name = "propertyOptions";
            propertyOptions.PropertySort = PropertySort.Categorized;
            propertyOptions.Size = new System.Drawing.Size(480, 365);
            propertyOptions.TabIndex = 0;
            // 
            // ProcedureEditForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(624, 429);
            Controls.Add(pageOptions);
            Controls.Add(doeGeneral);
            Controls.Add(doeParameter);
            helpTopicProvider.SetHelpFile(this, "toad.chm");
            helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            MinimumSize = new System.Drawing.Size(600, 400);
            Name = "ProcedureEditForm";
            Pages.AddRange(new DoePageControl[] { doeGeneral, doeParameter, pageOptions });
            ShowSqlPage = true;
            Text = "ProcedureEditForm";
            Controls.SetChildIndex(doeParameter, 0);
            Controls.SetChildIndex(doeGeneral, 0);
            Controls.SetChildIndex(pageOptions, 0);
            doeGeneral.ResumeLayout(false);
            ((ISupportInitialize)(plGeneral)).EndInit();
            plGeneral.ResumeLayout(false);
            ((ISupportInitialize)(plButtom)).EndInit();
            plButtom.ResumeLayout(false);
            plButtom.PerformLayout();
            doeParameter.ResumeLayout(false);
            pageOptions.ResumeLayout(false);
            ((ISupportInitialize)(this)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private DoePageControl doeGeneral;
        private DoePageControl doeParameter;
        private NameSchemaTypeControl nameControl;
        private ProcedureParameterEditControl parametersControl;
        private PanelControl plGeneral;
        private EditorControl procedureEditControl;
        private LivePropertyGrid propertyOptions;
        private DoePageControl pageOptions;
        private PanelControl plButtom;
        private ToadLabel labelLang;
    }
}
