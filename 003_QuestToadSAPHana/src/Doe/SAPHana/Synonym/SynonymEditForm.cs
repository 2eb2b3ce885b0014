/*
 * An editor form for SAP HANA synonyms built on an ObjectSelectionControl bound to one
 * SynonymEditData instance. Initialize creates that data object, fills it from the existing
 * synonym when altering, and adds a Public check box and a Name text box bound to it. GetScript
 * gathers errors from the selection control and the data object and, if none, appends create or
 * alter SQL depending on the form's mode.
 */
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Notification;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.SAPHana.Doe.Base;
using Quest.Toad.SAPHana.Doe.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Synonym;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using Quest.Toad.Trl;
using System;
using System.Linq;
using DevExpress.XtraLayout;
using DevExpress.XtraEditors;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Synonym
{
    public sealed class SynonymEditForm : SAPHanaBaseDoeForm
    {
        private SynonymEditData context;
        private ObjectSelectionControl selectionControl;
        private TextEdit textEditName;
        private DoePageControl doePageControl1;

        public SynonymEditForm()
        {
            this.InitializeComponent();
            this.DatabaseType = Global.GetString("Synonym");
        }

        /// <summary>
        /// Accepts any object passed in, whatever its type.
        /// </summary>
        protected override bool HandleType(ITrl trl) { return true; }

        protected override void Initialize()
        {
            // Skipped in the designer, where no live Trl or connection exists.
            if (!Global.InDesignMode)
            {
                CheckEdit checkEditDB;

                context = new SynonymEditData(this.Trl);
                selectionControl.LoadDatabase(context);

                if (IsCreate)
                {
                    // A new synonym defaults its target schema to the current schema.
                    context.SelectedSchemaName = this.Trl.Parser.Schema;
                }
                else if (IsAlter && this.Trl.Parser != null)
                {
                    SynonymTrl synonymTrl = this.Trl as SynonymTrl;
                    if (synonymTrl != null)
                    {
                        SynonymData synonymData = GetDataFromString<SynonymData>(this.Trl.Parser.Extra[1]);
                        context.SelectedSchemaName = synonymTrl.SynonymData.ObjectSchema;
                        context.ObjectType = synonymTrl.SynonymData.ObjectType;
                        context.SelectedObjectName = synonymTrl.SynonymData.ObjectName;
                        // Setting both flags from the loaded synonym makes the drop in GetAlterSql
                        // match the current definition.
                        context.IsPublicOriginal = context.IsPublic = synonymTrl.IsPublic;
                        context.Name = synonymTrl.SynonymData.Name;
                    }
                }

                checkEditDB = new CheckEdit { Text = "" };
                // The check box writes IsPublic as soon as it changes, so GetScript sees the value
                // without a separate save step.
                LayoutControlItem publicItem = selectionControl.AddControl(checkEditDB, "Public Synonym", new System.Windows.Forms.Binding("EditValue", this.context, "IsPublic", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
                publicItem.TextVisible = true;
                
                this.textEditName = new TextEdit();
                // The name cannot be edited on alter, because the drop uses the current Name to
                // find the old synonym.
                if (this.IsAlter) { this.textEditName.Enabled = false; }
                selectionControl.AddControl(this.textEditName, "Name", new System.Windows.Forms.Binding("EditValue", context, "Name", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            }
        }

        private void CheckForErrors(ScriptInfo script)
        {
            script.Errors.AddRange(this.selectionControl.GetErrorCollection(this.doePageControl1));
            // ErrorMessageList must be set before GetErrorScriptInfo, which looks up the "Name"
            // entry in it and ties it to textEditName.
            this.ErrorMessageList = this.context.GetErrorMessageList();

            ScriptError error = GetErrorScriptInfo("Name", this.GetType(), this.doePageControl1, this.textEditName);
            if (error != null)
            {
                script.Errors.Add(error);
            }
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);

            ObjectActivity activity = IsAlter ? ObjectActivity.Alter : ObjectActivity.Create;
            if (script.Errors.Count > 0)
            {
                script.NotificationInfo.Add(GetDefualtError(activity, Trl));
                return script;
            }

            NotificationInfo notification = new NotificationInfo(activity, Trl);
            // Any activity other than Create or Alter adds a notification with no SQL.
            switch (activity)
            {
                case ObjectActivity.Create:
                    notification.Append(context.GetCreateSql());
                    break;
                case ObjectActivity.Alter:
                    notification.Append(context.GetAlterSql());
                    break;
            }
            script.NotificationInfo.Add(notification);

            return script;
        }

        private void InitializeComponent()
        {
            this.doePageControl1 = new DoePageControl();
            this.selectionControl = new ObjectSelectionControl();
            this.doePageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, (string[])null);
            // 
            // doePageControl1
            // 
            this.doePageControl1.Controls.Add(this.selectionControl);
            this.doePageControl1.Description = null;
            this.helpTopicProvider.SetHelpFile(this.doePageControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.doePageControl1, "");
            this.doePageControl1.ImageIndex = 44;
            this.doePageControl1.Location = new System.Drawing.Point(146, 31);
            this.doePageControl1.Name = "doePageControl1";
            this.doePageControl1.ShowLabel = false;
            this.doePageControl1.ShowPage = true;
            this.doePageControl1.Size = new System.Drawing.Size(478, 365);
            this.doePageControl1.TabIndex = 7;
            this.doePageControl1.Text = "General";
            // 
            // selectionControl
            // 
            this.selectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.selectionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.selectionControl, "");
            this.selectionControl.Location = new System.Drawing.Point(0, 0);
            this.selectionControl.Name = "selectionControl";
            this.selectionControl.ObjectItemCaption = "Object";
            this.selectionControl.ShowObjectTypeItem = true;
            this.selectionControl.Size = new System.Drawing.Size(478, 365);
            this.selectionControl.TabIndex = 0;
            this.selectionControl.UnDisplayObjectTypeCollection = null;
            // 
            // SynonymEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControl1);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "SynonymEditForm";
            this.Pages.AddRange(new DoePageControl[] { this.doePageControl1 });
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.doePageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
