/*
 * General page of the materialized view editor, made of a name/owner selector, a free-text column
 * list and a SQL editor for the query. Its properties read and write the child controls directly,
 * so every value lives in those controls rather than in fields. Setting Trl wires the connection
 * into the name control and the editor and preselects the connected user as owner.
 * CreateMaterializedViewForm assigns Trl first and only then fills in name, owner, columns and
 * query, so loaded values replace that default.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Editor;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.Doe.SA.Controls;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.SA.View
{
    public class CreateMaterializedViewDoePageGeneral : BaseUserControlWithTrl
    {
        private IContainer components;
        private NameDatabaseOwnerControl nameControl;
        private LabelControl columnsLabel;
        private TextEdit teColumns;
        private LabelControl queryLabel;
        private EditorControl editorControl;

        public CreateMaterializedViewDoePageGeneral() => this.InitializeComponent();

        public string ViewName
        {
            get => this.nameControl.ObjectName;
            set => this.nameControl.ObjectName = value;
        }

        public string OwnerName
        {
            get => this.nameControl.ObjectOwner;
            set
            {
                // A null owner is ignored and the current selection stays. The designer code in
                // CreateMaterializedViewForm assigns null, which therefore leaves the default in
                // place.
                if (value == null)
                    return;
                this.nameControl.ObjectOwner = value;
            }
        }

        /// <summary>
        /// Exposed so that a validation error can point the user at the name box.
        /// </summary>
        public TextEdit ViewNameEditControl => this.nameControl.NameControl;

        public string SelectStatement
        {
            get => this.editorControl.Editor.Text;
            set => this.editorControl.Editor.Text = value;
        }

        /// <summary>
        /// Returned as a plain Control so that it can be attached to a ScriptError or disabled when
        /// altering.
        /// </summary>
        public Control SelectStatementEditControl => (Control) this.editorControl;

        public string Columns
        {
            get => this.teColumns.Text;
            set => this.teColumns.Text = value;
        }

        public bool ColumnsControlEnabled
        {
            get => this.teColumns.Enabled;
            set => this.teColumns.Enabled = value;
        }

        public bool NameOwnerControlEnabled
        {
            get => this.nameControl.Enabled;
            set => this.nameControl.Enabled = value;
        }

        public override ITrl Trl
        {
            set
            {
                base.Trl = value;
                // The base class still receives null, but the child controls keep their previous
                // Trl and connection.
                if (value == null)
                    return;
                this.nameControl.Trl = value;
                // The owner defaults to the connection's TrueUserName, so a new view is owned by
                // the connected user unless OwnerName is set afterwards.
                this.nameControl.OwnerControl.SelectedItem = (object) value.Connection.ConnectOptions.TrueUserName;
                this.editorControl.Connection = value.Connection;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.nameControl = new NameDatabaseOwnerControl();
            this.columnsLabel = new LabelControl();
            this.teColumns = new TextEdit();
            this.queryLabel = new LabelControl();
            this.editorControl = new EditorControl();
            ((ISupportInitialize) this.teColumns.Properties).BeginInit();
            this.SuspendLayout();
            this.nameControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile((Control) this.nameControl, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.nameControl, "");
            this.nameControl.Location = new System.Drawing.Point(0, 0);
            this.nameControl.Name = "nameControl";
            this.nameControl.NameLabel = "Name:";
            this.nameControl.ObjectName = "";
            this.nameControl.ObjectOwner = "";
            this.nameControl.ObjectSchema = "";
            this.nameControl.OwnerLabel = "Owner:";
            this.nameControl.SchemaLabel = "Database:";
            this.nameControl.ShowDatabase = false;
            this.nameControl.ShowName = true;
            this.nameControl.ShowOwner = true;
            this.nameControl.Size = new System.Drawing.Size(444, 62);
            this.nameControl.TabIndex = 0;
            this.helpTopicProvider.SetHelpFile((Control) this.columnsLabel, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.columnsLabel, "");
            this.columnsLabel.Location = new System.Drawing.Point(7, 69);
            this.columnsLabel.Name = "columnsLabel";
            this.columnsLabel.Size = new System.Drawing.Size(44, 13);
            this.columnsLabel.TabIndex = 1;
            this.columnsLabel.Text = "Columns:";
            this.teColumns.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile((Control) this.teColumns, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.teColumns, "");
            this.teColumns.Location = new System.Drawing.Point(69, 66);
            this.teColumns.Name = "teColumns";
            this.teColumns.Size = new System.Drawing.Size(351, 20);
            this.teColumns.TabIndex = 2;
            this.helpTopicProvider.SetHelpFile((Control) this.queryLabel, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.queryLabel, "");
            this.queryLabel.Location = new System.Drawing.Point(7, 95);
            this.queryLabel.Name = "queryLabel";
            this.queryLabel.Size = new System.Drawing.Size(34, 13);
            this.queryLabel.TabIndex = 3;
            this.queryLabel.Text = "Query:";
            this.editorControl.AllowDrop = true;
            this.editorControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.editorControl.AutoList = true;
            this.editorControl.EditorForm = (EditorForm) null;
            this.editorControl.Encoding = (System.Text.Encoding) null;
            this.helpTopicProvider.SetHelpFile((Control) this.editorControl, "");
            this.helpTopicProvider.SetHelpTopic((Control) this.editorControl, "");
            this.editorControl.HighlightDateRangeLabels = false;
            this.editorControl.HighPerformanceMode = false;
            this.editorControl.Location = new System.Drawing.Point(0, 114);
            this.editorControl.Name = "editorControl";
            this.editorControl.ReadOnly = false;
            this.editorControl.ReplaceContentOnFileDrop = false;
            this.editorControl.Size = new System.Drawing.Size(444, 204);
            this.editorControl.TabIndex = 4;
            this.editorControl.UseGlobalSettings = false;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add((Control) this.editorControl);
            this.Controls.Add((Control) this.queryLabel);
            this.Controls.Add((Control) this.teColumns);
            this.Controls.Add((Control) this.columnsLabel);
            this.Controls.Add((Control) this.nameControl);
            this.helpTopicProvider.SetHelpFile((Control) this, "");
            this.helpTopicProvider.SetHelpTopic((Control) this, "");
            this.Name = nameof (CreateMaterializedViewDoePageGeneral);
            this.Size = new System.Drawing.Size(444, 318);
            ((ISupportInitialize) this.teColumns.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
