using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Editor;
using Quest.Toad.Gui;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.SAPHana.Controls;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Sequence;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Notification;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Sequence
{
    internal class SequenceEditForm : SAPHanaBaseDoeForm
    {
        private SequenceEditData context;
        private TextEdit textEditName; 
        private LivePropertyGrid propertyGrid;

        private EditorControl editorControl;

        private System.ComponentModel.IContainer components;
        private DoePageControl doePageControl1;
        private ObjectSelectionControl selectionControl;

        public SequenceEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("Sequence");
        }

        #region protected override
        protected override bool HandleType(ITrl trl)
        {
            return true;
        }

        protected override void Initialize()
        {
            if (!Global.InDesignMode)
            {
                context = new SequenceEditData(new SchemaListTrl(this.Trl.Connection));
                selectionControl.LoadDatabase(context);
                if (this.IsCreate)
                {
                    context.SelectedSchemaName = Trl.Parser.Schema;
                }

                if (this.IsAlter||this.IsCreateLike)
                {
                    if (Trl is SequenceTrl sequenceTrl)
                    {
                        var data = GetDataFromString<SequenceData>(this.Trl.Parser.Extra[1]);
                        this.context.SelectedSchemaName = data.SchemaName;
                        this.context.Name = data.Name;
                        this.context.Properties = new SequenceProperties(sequenceTrl) { IsAlter = IsAlter };
                        this.context.ResetByQuerySql = sequenceTrl.RestByQuerySql;
                        if (IsCreateLike)
                        {
                            context.Name = string.Empty;
                        }
                    }
                }
                textEditName = new TextEdit();
                selectionControl.AddControl(textEditName, "Name", new Binding("EditValue", context, "Name", true, DataSourceUpdateMode.OnPropertyChanged));

                if (this.IsAlter)
                {
                    textEditName.Enabled=selectionControl.SchemaEnable =  false;
                }
                propertyGrid = new LivePropertyGrid { SelectedObject = context.Properties, ToolbarVisible = false };

                var pGridLayoutItem = selectionControl.AddControl(propertyGrid, "");
                pGridLayoutItem.TextVisible = false;
                pGridLayoutItem.SizeConstraintsType = SizeConstraintsType.Custom;
                pGridLayoutItem.MaxSize = new System.Drawing.Size(500, 150);
                propertyGrid.SelectedObject = context.Properties;

                selectionControl.AddLable("Reset By Query");
                editorControl = new EditorControl{SelectedDatabase=Trl.Parser.Schema,Connection=Trl.Connection};
                selectionControl.AddControl(editorControl, "Reset By Query").TextVisible = false;
                
                editorControl.Editor.DataBindings.Clear();
                editorControl.Editor.DataBindings.Add(new Binding("Text", context, "ResetByQuerySql", true,
                    DataSourceUpdateMode.OnPropertyChanged));
                editorControl.SelectedDatabase = selectionControl.DataContext.SelectedSchemaTrl.Name;

                selectionControl.DataContext.PropertyChanged += DataContext_PropertyChanged;
            }
        }
        #endregion

        #region API
        private void DataContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedSchemaTrl")
            {
                editorControl.SelectedDatabase = selectionControl.DataContext.SelectedSchemaTrl.Name;
            }
        }

        private void CheckForErrors(ScriptInfo script)
        {
            script.Errors.AddRange(selectionControl.GetErrorCollection(doePageControl1));
            var allErrors = context.GetErrorMessageList();
            ErrorMessageList = allErrors;
            var error = GetErrorScriptInfo("Name", typeof(SequenceEditForm), doePageControl1, textEditName);
            if (error != null)
            {
                script.Errors.Add(error);
            }

            var sqlError = GetErrorScriptInfo("Parameter", typeof(SequenceEditForm), doePageControl1, textEditName);
            if (sqlError != null)
            {
                script.Errors.Add(sqlError);
            }
        }
        /// <summary>
        /// Gets the script.
        /// </summary>
        /// <returns></returns>
        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            CheckForErrors(script);
           
            ObjectActivity activity;
            if (IsAlter)
            {
                activity = ObjectActivity.Alter;
            }
            else
            {
                activity = ObjectActivity.Create;
            }

            if (script.Errors.Count > 0)
            {
                script.NotificationInfo.Add(GetDefualtError(activity,Trl));
                return script;
            }

            NotificationInfo allNotifications = new NotificationInfo(activity,Trl);
            switch (activity)
            {
                case ObjectActivity.Create:
                    allNotifications.Append(context.GetCreateSql());
                    break;
                case ObjectActivity.Alter:
                    allNotifications.Append(context.GetAlterSql());
                    break;
            }
            script.NotificationInfo.Add(allNotifications);
            return script;
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.doePageControl1 = new DoePageControl();
            this.selectionControl = new ObjectSelectionControl();
            this.doePageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // globalImageListManager
            // 
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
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
            this.doePageControl1.TabIndex = 0;
            this.doePageControl1.Text = "General";
            // 
            // selectionControl
            // 
            this.selectionControl.Dock = DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.selectionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.selectionControl, "");
            this.selectionControl.Location = new System.Drawing.Point(0, 0);
            this.selectionControl.Name = "selectionControl";
            this.selectionControl.ObjectItemCaption = "Object";
            this.selectionControl.ShowObjecItem = false;
            this.selectionControl.ShowObjectTypeItem = false;
            this.selectionControl.Size = new System.Drawing.Size(478, 365);
            this.selectionControl.TabIndex = 1;
            this.selectionControl.UnDisplayObjectTypeCollection = null;
            // 
            // SequenceEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 429);
            this.Controls.Add(this.doePageControl1);
            this.helpTopicProvider.SetHelpFile(this, "toad.chm");
            this.helpTopicProvider.SetHelpTopic(this, "Database_Browser\\Navigate_Object_Editors.htm");
            this.MinimumSize = new System.Drawing.Size(300, 200);
            this.Name = "SequenceEditForm";
            this.Pages.AddRange(new DoePageControl[] { this.doePageControl1 });
            this.ShowSqlPage = true;
            this.Text = "SequenceEditForm";
            this.Controls.SetChildIndex(this.doePageControl1, 0);
            this.doePageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
