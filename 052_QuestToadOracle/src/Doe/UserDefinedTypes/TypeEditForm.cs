/*
 * Drives the editor dialog that creates, alters or create-like copies an Oracle user-defined type
 * and turns the input into a script. Initialize resolves or builds the type's TRL, picks the
 * action, and builds one MainTypeAttributes model that it hands to the type control. Text-change
 * handlers keep the model's name and schema in step with the name/schema control. GetScript
 * re-reads those two values and checks the model's rows. Only when no errors are found does it
 * wrap the GetCreateSql text in a notification, and for Create only when that text differs from
 * the one captured at Initialize.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Trl.UserDefinedTypes;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Oracle.Doe.UserDefinedTypes.Enums;
using System.Linq;
using Quest.Toad.Oracle.Doe.Utils;

namespace Quest.Toad.Oracle.Doe.UserDefinedTypes
{
    public sealed class TypeEditForm : OracleDoeForm
    {
        /// <summary>
        /// Model shared by typeControl, the event handlers and GetScript; it is null until
        /// Initialize runs, so none of them may be used before that.
        /// </summary>
        private MainTypeAttributes _typeAttrs;
        /// <summary>
        /// Set only for Create, to the script of the untouched new type; GetScript compares against
        /// it so an unchanged Create yields no notification. For Alter and CreateLike it stays
        /// empty and is never read, because the action-type test short-circuits first.
        /// </summary>
        private string _originalScript = "";
        #region Constructor, Initialize, Dispose
        public TypeEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("User Defined Type");
        }

        /// <summary>
        /// Accepts a TRL only when it is a UserDefinedTypeTrl and its connection compares equal
        /// with == to this form's connection.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            return (trl.Connection == this.Connection && trl is UserDefinedTypeTrl);
        }
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TypeEditForm));
            this.doePageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.typeControl = new UserTypeControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nameSchemaControl = new Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl();
            this.doePageGeneral.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // doePageGeneral
            // 
            this.doePageGeneral.Controls.Add(this.typeControl);
            this.doePageGeneral.Controls.Add(this.panel1);
            this.doePageGeneral.Description = ((string)(resources.GetObject("doePageGeneral.Description")));
            helpTopicProvider.SetHelpFile(this.doePageGeneral, "");
            helpTopicProvider.SetHelpTopic(this.doePageGeneral, "");
            this.doePageGeneral.ImageIndex = 44;
            resources.ApplyResources(this.doePageGeneral, "doePageGeneral");
            this.doePageGeneral.Name = "doePageGeneral";
            this.doePageGeneral.ShowLabel = false;
            this.doePageGeneral.ShowPage = true;
            // 
            // typeControl
            // 
            resources.ApplyResources(this.typeControl, "typeControl");
            helpTopicProvider.SetHelpFile(this.typeControl, "");
            helpTopicProvider.SetHelpTopic(this.typeControl, "");
            this.typeControl.MinimumSize = new System.Drawing.Size(430, 270);
            this.typeControl.Name = "typeControl";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.nameSchemaControl);
            resources.ApplyResources(this.panel1, "panel1");
            helpTopicProvider.SetHelpFile(this.panel1, "");
            helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            this.panel1.TabStop = true;
            // 
            // nameSchemaControl
            // 
            resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
            helpTopicProvider.SetHelpFile(this.nameSchemaControl, "");
            helpTopicProvider.SetHelpTopic(this.nameSchemaControl, "");
            this.nameSchemaControl.Name = "nameSchemaControl";
            this.nameSchemaControl.NameLabel = "Name:";
            this.nameSchemaControl.ObjectName = "";
            this.nameSchemaControl.ObjectSchema = "";
            this.nameSchemaControl.SchemaLabel = "Schema:";
            this.nameSchemaControl.ShowName = true;
            this.nameSchemaControl.ShowSchema = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.doePageGeneral);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "TypeEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageGeneral});
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageGeneral, 0);
            this.doePageGeneral.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void Initialize()
        {
            var schemaName = "";
            // The schema is read from any TRL before the type check, so a non-type TRL in Create
            // mode still passes its schema on to the new TRL.
            if (this.Trl != null)
            {
                TrlParser trlParser = new TrlParser(this.Trl);
                schemaName = trlParser.Schema;
            }
            var ti = this.Trl as UserDefinedTypeTrl;
            if (ti == null)
            {
                // In Create mode with no type TRL, a new one is built from the current
                // connection's schema TRL, using the earlier schema or the connection's default
                // schema when that one is empty.
                if (IsCreate)
                {
                    TrlParser trlParser = new TrlParser(Global.CurrentConnection.SchemaTrl);
                    trlParser.Type = "USERDEFINEDTYPE";
                    if (string.IsNullOrEmpty(schemaName))
                        trlParser.Schema = Global.CurrentConnection.DefaultSchema;
                    else
                        trlParser.Schema = schemaName;
                    Trl = new UserDefinedTypeTrl(trlParser.ToString(), Global.CurrentConnection);
                }
                else
                {
                    // Any other mode requires an existing UserDefinedTypeTrl.
                    throw new Exception(Global.GetString("Incorrect TRL"));
                }
            }
            // Later checks override earlier ones: if several flags are set, CreateLike wins over
            // Alter, which wins over Create; with no flag set the action stays Create.
            EnumActionType actionType = EnumActionType.Create;
            if (IsCreate)
                actionType = EnumActionType.Create;
            if (IsAlter)
                actionType = EnumActionType.Alter;
            if (IsCreateLike)
                actionType = EnumActionType.CreateLike;
            this._typeAttrs = new MainTypeAttributes(Trl, actionType);
            typeControl.ActivateControl(this._typeAttrs);
            nameSchemaControl.Trl = Trl;
            // Name and schema are editable only for Create and CreateLike.
            if (this._typeAttrs.ActionType == EnumActionType.Alter)
                nameSchemaControl.Enabled = false;
            else
                nameSchemaControl.Enabled = true;
            nameSchemaControl.NameControl.TextChanged += new EventHandler(NameControl_TextChanged);
            nameSchemaControl.SchemaControl.TextChanged += new EventHandler(SchemaControl_TextChanged);
            nameSchemaControl.SchemaControl.SelectedIndexChanged += new EventHandler(SchemaControl_SelectedIndexChanged);
            // Runs after nameSchemaControl.Trl is assigned, so the model starts with whatever
            // schema the control now shows.
            _typeAttrs.SchemaName = nameSchemaControl.SchemaControl.Text;
            nameSchemaControl.SchemaLabel = Global.GetString("Schema:");
            nameSchemaControl.SchemaControl.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            if (this._typeAttrs.ActionType == EnumActionType.Create)
            {
                _originalScript = _typeAttrs.GetCreateSql();
            }
            // Publishes the type name to the base form; NameControl_TextChanged keeps it current
            // afterwards.
            this.DatabaseObject = _typeAttrs.TypeName;
        }

        /// <summary>
        /// Both this handler and the TextChanged handler write the same value, so typing a schema
        /// and picking one from the list both reach the model.
        /// </summary>
        private void SchemaControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            _typeAttrs.SchemaName = nameSchemaControl.SchemaControl.Text;
        }

        private void SchemaControl_TextChanged(object sender, EventArgs e)
        {
            _typeAttrs.SchemaName = nameSchemaControl.SchemaControl.Text;
        }

        private void NameControl_TextChanged(object sender, EventArgs e)
        {
            _typeAttrs.TypeName = nameSchemaControl.NameControl.Text;
            this.DatabaseObject = _typeAttrs.TypeName;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region GetScript
        public override ScriptInfo GetScript()
        {
            // Name and schema are copied again here, so the script uses the control text even if
            // no change event fired.
            _typeAttrs.TypeName = nameSchemaControl.NameControl.Text;
            _typeAttrs.SchemaName = nameSchemaControl.SchemaControl.Text;

            ScriptInfo scriptInfo = new ScriptInfo();


            if (string.IsNullOrEmpty(_typeAttrs.TypeName))
            {
                ScriptError scriptError = new ScriptError(Global.GetString("Missing Type Name"), Global.GetString("You must specify Type name"), doePageGeneral, nameSchemaControl, "");
                scriptInfo.Errors.Add(scriptError);
            }
            if (string.IsNullOrEmpty(_typeAttrs.SchemaName))
            {
                ScriptError scriptError = new ScriptError(Global.GetString("Missing Schema Name"), Global.GetString("You must specify Schema name"), doePageGeneral, nameSchemaControl, "");
                scriptInfo.Errors.Add(scriptError);
            }
            // Rows are counted by kind; the error is raised only when methods exist without any
            // attribute row. An empty list passes this check.
            int countTypes = 0, countMethods = 0;
            foreach (TypeRecordAttributes tra in _typeAttrs.TypesList)
            {
                if (tra.MethodOrType == EnumMethodOrType.Type)
                    countTypes++;
                if (tra.MethodOrType == EnumMethodOrType.Method)
                    countMethods++;
            }
            if (countTypes < 1 && countMethods > 0)
                {
                    ScriptError scriptError = new ScriptError(Global.GetString("Missing attribute type"), Global.GetString("You must specify at least one attribute type"), doePageGeneral, typeControl, "");
                    scriptInfo.Errors.Add(scriptError);
                }
            // Every row is compared with every row, itself included, so a count above 1 means
            // another row has the same name under DoeUtils.NameCompare. Example: names A, B, A
            // give counts 2, 1, 2, and a single error is added.
            bool IsDuplify = false;
            foreach (TypeRecordAttributes tra in _typeAttrs.TypesList)
            {
                var countName = 0;
                foreach (TypeRecordAttributes tra1 in _typeAttrs.TypesList)
                    if (DoeUtils.NameCompare(tra.Name, tra1.Name) == 0)
                        countName++;
                if (countName > 1)
                    IsDuplify = true;
            }
            if (IsDuplify)
            {
                ScriptError scriptError = new ScriptError(Global.GetString("Duplicate Attribute Name"), Global.GetString("You should specify unique names of attributes"), doePageGeneral, typeControl, "");
                scriptInfo.Errors.Add(scriptError);
            }

            // SQL is generated only when every check passed; otherwise the result carries errors
            // and no notification.
            if (scriptInfo.Errors.Count == 0)
            {
                string res = _typeAttrs.GetCreateSql();
                // Alter and CreateLike always produce a notification; Create produces one only
                // when the script differs from the snapshot.
                if (_typeAttrs.ActionType != EnumActionType.Create || _originalScript != res)
                {

                    Quest.Toad.Notification.ObjectActivity activity;
                    Quest.Toad.Oracle.Trl.UserDefinedTypes.UserDefinedTypeTrl typeTrl;
                    Quest.Toad.Doe.NotificationInfo notificationInfo;

                    // For Create, a new TRL is built from the connection's type TRL with the
                    // entered schema and name, and the already generated script is attached.
                    if (_typeAttrs.ActionType == EnumActionType.Create)
                    {
                        TrlParser trlParser = new TrlParser(Connection.TypeTrl);
                        trlParser.Type = "USERDEFINEDTYPE";
                        trlParser.Schema = _typeAttrs.SchemaName;
                        trlParser.DatabaseObject = _typeAttrs.TypeName;
                        typeTrl = new UserDefinedTypeTrl(trlParser.ToString(), Connection);
                        activity = ObjectActivity.Create;
                        notificationInfo = new NotificationInfo(activity, typeTrl);
                        notificationInfo.Statement.Append(res);
                    }
                    else
                    {
                        // Alter and CreateLike reuse the model's TRL, cast to UserDefinedTypeTrl,
                        // with a Compile activity; GetCreateSql is called a second time instead of
                        // reusing res.
                        typeTrl = (UserDefinedTypeTrl)_typeAttrs.Trl;
                        activity = ObjectActivity.Compile;
                        notificationInfo = new NotificationInfo(activity, typeTrl);
                        notificationInfo.Statement.Append(_typeAttrs.GetCreateSql());
                    }
                    scriptInfo.NotificationInfo.Add(notificationInfo);
                }
            }
            return scriptInfo;
        }
        #endregion
        /// <summary>
        /// Designer-created controls, laid out in InitializeComponent.
        /// </summary>
        private DoePageControl doePageGeneral;
        private Panel panel1;
        private OracleNameSchemaControl nameSchemaControl;
        private UserTypeControl typeControl;
        private IContainer components;
    }
}
