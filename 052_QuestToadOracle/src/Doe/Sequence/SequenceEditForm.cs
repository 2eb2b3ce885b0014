/*
 * Provides the create and alter editor window for a database sequence: a name and schema control
 * above a property grid bound to a SequenceAttributes instance. Initialize builds two
 * SequenceAttributes from the same trl. One is edited through the grid, and the other is kept as
 * the untouched baseline. GetScript copies name and owner from the controls and returns an empty
 * result when an existing sequence is unchanged. It reports an error when the name is blank, and
 * otherwise wraps a CREATE or ALTER statement in a create or modify notification. GetScript
 * returns null until Initialize has run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Text;
using System.Windows.Forms;



using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.Sequences;
using Quest.Toad.Trl;
using Quest.Toad.Util;

using Quest.Toad.Notification;

namespace Quest.Toad.Oracle.Doe.Sequence
{
    public sealed class SequenceEditForm : OracleDoeForm
    {
        #region Variables Declaration

        private SequenceAttributes _sequenceAttrs;
        /// <summary>
        /// A baseline loaded separately from the same source. GetScript and the ALTER builder
        /// compare against it to detect edits.
        /// </summary>
        private SequenceAttributes _sequenceAttrsOriginal;

        private System.ComponentModel.IContainer components;
        private Quest.Toad.Doe.Base.DoePageControl pageGeneral;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid sequenceGeneralGrid;
        private Panel panelTitle;
        private Panel panelGeneralAttr;
        private Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl nameSchemaControl;

        #endregion

        #region Constructor(s)

        public SequenceEditForm()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            this.DatabaseType = ToadObjectType.Sequence.ToString();

        }

        #endregion
        #region Overrides of BaseForm

        protected override void Initialize()
        {
            _sequenceAttrs = new SequenceAttributes(Trl, IsCreate);
            // For an existing sequence, each constructor runs its own info query, so the two
            // objects start with equal values but share no state.
            _sequenceAttrsOriginal = new SequenceAttributes(Trl, IsCreate);
            this.sequenceGeneralGrid.SelectedObject = _sequenceAttrs;
            this.nameSchemaControl.Trl = Trl;
            // Name and schema are editable only when creating.
            nameSchemaControl.Enabled = IsCreate;
            // Keeps SequenceName and the form's DatabaseObject in step with each keystroke in the
            // name box.
            nameSchemaControl.NameControl.TextChanged += NameControl_TextChanged;
            this.nameSchemaControl.SchemaControl.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
        }
        protected override bool HandleType(ITrl trl)
        {
            // Claims a trl only when it is a sequence on this form's own connection.
            return trl.Connection == Connection && trl is SequenceTrl;
        }

        private void NameControl_TextChanged(object sender, EventArgs e)
        {
            _sequenceAttrs.SequenceName = this.nameSchemaControl.NameControl.Text;
            DatabaseObject = _sequenceAttrs.SequenceName;
        }

        public override ScriptInfo GetScript()
        {
             
            if (_sequenceAttrs == null)
                return null;

            // Name and owner are refreshed from the controls before any comparison or SQL text is
            // built.
            _sequenceAttrs.SequenceName = this.nameSchemaControl.NameControl.Text;
            _sequenceAttrs.SequenceOwner = this.nameSchemaControl.SchemaControl.Text;
            ScriptInfo info = new ScriptInfo();
            // Seven editable attributes are compared. Name and owner are left out, since their
            // controls are disabled for an existing sequence. If nothing differs, the info
            // returned has no notifications and no errors.
            if (!IsCreate
                && _sequenceAttrs.Cycle == _sequenceAttrsOriginal.Cycle
                && _sequenceAttrs.IncrementBy == _sequenceAttrsOriginal.IncrementBy
                && _sequenceAttrs.MaxValue == _sequenceAttrsOriginal.MaxValue
                && _sequenceAttrs.MinValue == _sequenceAttrsOriginal.MinValue
                && _sequenceAttrs.NumberToCache == _sequenceAttrsOriginal.NumberToCache
                && _sequenceAttrs.Order == _sequenceAttrsOriginal.Order
                && _sequenceAttrs.StartWith == _sequenceAttrsOriginal.StartWith)
                return info;

            NotificationInfo ni;
            if (IsCreate)
            {
                // A new sequence has no trl yet, so one is built from the connection's type trl
                // with type SEQUENCES and the typed schema and name. The create notification
                // refers to it.
                TrlParser seqTrlParser = new TrlParser(Connection.TypeTrl);
                seqTrlParser.Type = "SEQUENCES";
                seqTrlParser.Schema = this.nameSchemaControl.SchemaControl.Text;
                seqTrlParser.DatabaseObject = this.nameSchemaControl.NameControl.Text;
                SequenceTrl seqTrl = new SequenceTrl(seqTrlParser.ToString(), Connection);
                ni = new NotificationInfo(ObjectActivity.Create, seqTrl);
            }
            else
                ni = new NotificationInfo(ObjectActivity.Modify, Trl);

            // The name is checked after the notification is built. A blank name adds an error
            // pointing at the general page and the name control, and the notification is never
            // added to info.
            if (!String.IsNullOrEmpty(_sequenceAttrs.SequenceName))
                ni.Statement.Append(GetExecuteText());
            else
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Sequence Name"), Global.GetString("You must enter sequence name"), pageGeneral, this.nameSchemaControl, "");
                info.Errors.Add(error);
                return info;
            }
         


            info.NotificationInfo.Add(ni);
            return info;
        }

        /// <summary>
        /// MINVALUE and MAXVALUE clauses are written only when they differ from the baseline, while
        /// increment, cache, cycle and order are always restated. START WITH never appears. For
        /// example, raising only the min to 5 on a sequence with increment 1 and cache 20 gives
        /// ALTER SEQUENCE, INCREMENT BY 1, MINVALUE 5, CACHE 20, NOCYCLE, NOORDER.
        /// </summary>
        private string makeSqlStringAlterSequence()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("ALTER SEQUENCE {0}.{1}\n", DoeUtils.QuoteSql(_sequenceAttrs.SequenceOwner), DoeUtils.QuoteSql(_sequenceAttrs.SequenceName));
            s.AppendLine("INCREMENT BY " + _sequenceAttrs.IncrementBy.ToString());
            if (_sequenceAttrs.MinValue != _sequenceAttrsOriginal.MinValue)
            {
                // The comparison is case-insensitive after trimming, so the keyword in any case is
                // emitted as NOMINVALUE rather than as a MINVALUE number.
                if (String.Compare(_sequenceAttrs.MinValue.Trim(), "NOMINVALUE", true) == 0)
                    s.AppendLine("NOMINVALUE");
                else
                    s.AppendLine("MINVALUE " + _sequenceAttrs.MinValue);
            }
            if (_sequenceAttrs.MaxValue != _sequenceAttrsOriginal.MaxValue)
            {
                if (String.Compare(_sequenceAttrs.MaxValue.Trim(), "NOMAXVALUE", true) == 0)
                    s.AppendLine("NOMAXVALUE");
                else
                    s.AppendLine("MAXVALUE " + _sequenceAttrs.MaxValue);
            }
            if (String.Compare(_sequenceAttrs.NumberToCache.Trim(), "NOCACHE", true) == 0)
                s.AppendLine("NOCACHE");
            else
                s.AppendLine("CACHE " + _sequenceAttrs.NumberToCache.ToString());

            if (_sequenceAttrs.Cycle)
                s.AppendLine("CYCLE");
            else
                s.AppendLine("NOCYCLE");

            if (_sequenceAttrs.Order)
                s.AppendLine("ORDER");
            else
                s.AppendLine("NOORDER");
            s.AppendLine(";");
            return s.ToString();
        }
        /// <summary>
        /// Unlike ALTER, every clause is written, including START WITH. An empty or keyword min or
        /// max falls back to its NO form.
        /// </summary>
        private string makeSqlStringCreateSequence()
        {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("CREATE SEQUENCE {0}.{1}\n", DoeUtils.QuoteSql(_sequenceAttrs.SequenceOwner), DoeUtils.QuoteSql(_sequenceAttrs.SequenceName));
            s.AppendLine("START WITH " + _sequenceAttrs.StartWith);
            s.AppendLine("INCREMENT BY " + _sequenceAttrs.IncrementBy.ToString());
            if (!String.IsNullOrEmpty(_sequenceAttrs.MinValue) && String.Compare(_sequenceAttrs.MinValue.Trim(), "NOMINVALUE", true) != 0)
                s.AppendLine("MINVALUE " + _sequenceAttrs.MinValue);
            else
                s.AppendLine("NOMINVALUE");
            if (!String.IsNullOrEmpty(_sequenceAttrs.MaxValue) && String.Compare(_sequenceAttrs.MaxValue.Trim(), "NOMAXVALUE", true) != 0)
                s.AppendLine("MAXVALUE " + _sequenceAttrs.MaxValue);
            else
                s.AppendLine("NOMAXVALUE");
            // The cache clause relies on NumberToCache holding either the NOCACHE keyword or a
            // number, which the attribute setter guarantees.
            if (String.Compare(_sequenceAttrs.NumberToCache.Trim(), "NOCACHE", true) == 0)
                s.AppendLine("NOCACHE");
            else
                s.AppendLine("CACHE " + _sequenceAttrs.NumberToCache.ToString());
            if (_sequenceAttrs.Cycle)
                s.AppendLine("CYCLE");
            else
                s.AppendLine("NOCYCLE");

            if (_sequenceAttrs.Order)
                s.AppendLine("ORDER");
            else
                s.AppendLine("NOORDER");
            // The semicolon goes on its own line after all clauses.
            s.AppendLine(";");
            return s.ToString();
        }

        private string GetExecuteText()
        {
            // The mode fixed at construction time, not the attribute values, picks between the
            // CREATE and ALTER text.
            if (IsCreate)
                return makeSqlStringCreateSequence();
            return makeSqlStringAlterSequence();
        }
        protected override void NotifySuccess()
        {
            // GetScript is run again here. The base notification fires only when the resulting
            // text is non-empty and does not begin with the "--" SQL comment marker.
            string p = GetScript().ToString();
            if (p.Length > 0 && !p.StartsWith("--"))
                base.NotifySuccess();
        }
        #endregion

        #region Handlers
        private void SequenceEditForm_Load(object sender, System.EventArgs e)
        {
            // Sets the schema label text when the form loads.
            nameSchemaControl.SchemaLabel = "Schema:";
        }
        #endregion
        #region  Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SequenceEditForm));
            this.pageGeneral = new Quest.Toad.Doe.Base.DoePageControl();
            this.panelGeneralAttr = new System.Windows.Forms.Panel();
            this.sequenceGeneralGrid = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.nameSchemaControl = new Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl();
            this.pageGeneral.SuspendLayout();
            this.panelGeneralAttr.SuspendLayout();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // pageGeneral
            // 
            resources.ApplyResources(this.pageGeneral, "pageGeneral");
            this.pageGeneral.Controls.Add(this.panelGeneralAttr);
            this.pageGeneral.Controls.Add(this.panelTitle);
            this.pageGeneral.Description = null;
            this.helpTopicProvider.SetHelpFile(this.pageGeneral, "");
            this.helpTopicProvider.SetHelpTopic(this.pageGeneral, "");
            this.pageGeneral.ImageIndex = 44;
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.ShowLabel = false;
            this.pageGeneral.ShowPage = true;
            // 
            // panelGeneralAttr
            // 
            this.panelGeneralAttr.Controls.Add(this.sequenceGeneralGrid);
            resources.ApplyResources(this.panelGeneralAttr, "panelGeneralAttr");
            this.helpTopicProvider.SetHelpFile(this.panelGeneralAttr, "");
            this.helpTopicProvider.SetHelpTopic(this.panelGeneralAttr, "");
            this.panelGeneralAttr.Name = "panelGeneralAttr";
            // 
            // sequenceGeneralGrid
            // 
            resources.ApplyResources(this.sequenceGeneralGrid, "sequenceGeneralGrid");
            this.helpTopicProvider.SetHelpFile(this.sequenceGeneralGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.sequenceGeneralGrid, "");
            this.sequenceGeneralGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.sequenceGeneralGrid.Name = "sequenceGeneralGrid";
            this.sequenceGeneralGrid.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.sequenceGeneralGrid.ToolbarVisible = false;
            // 
            // panelTitle
            // 
            this.panelTitle.Controls.Add(this.nameSchemaControl);
            resources.ApplyResources(this.panelTitle, "panelTitle");
            this.helpTopicProvider.SetHelpFile(this.panelTitle, "");
            this.helpTopicProvider.SetHelpTopic(this.panelTitle, "");
            this.panelTitle.Name = "panelTitle";
            // 
            // nameSchemaControl
            // 
            resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
            this.helpTopicProvider.SetHelpFile(this.nameSchemaControl, "");
            this.helpTopicProvider.SetHelpTopic(this.nameSchemaControl, "");
            this.nameSchemaControl.Name = "nameSchemaControl";
            this.nameSchemaControl.ObjectName = "";
            this.nameSchemaControl.ObjectSchema = "";
            this.nameSchemaControl.ShowName = true;
            // 
            // SequenceEditForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pageGeneral);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SequenceEditForm";
            this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.pageGeneral});
            this.ShowRefresh = false;
            this.ShowSqlPage = true;
            this.Controls.SetChildIndex(this.pageGeneral, 0);
            this.Load += new System.EventHandler(this.SequenceEditForm_Load);
            this.pageGeneral.ResumeLayout(false);
            this.panelGeneralAttr.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
