/*
 * Pairs a schema combo box with an object combo box so a form can choose a DB2 object by schema
 * and name. The schema list comes from the connection's schema Trl. A reload runs whenever the
 * schema combo's edit value changes, or when SchemaName or ObjectType is set to a new value.
 * ReloadObjects then builds a list Trl for the current object type under the trimmed schema, gives
 * it to the object combo and clears the object text. Because of that clearing, SchemaName and
 * ObjectType should be set before ObjectName. The connection is either assigned directly or taken
 * from the hosting form on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Components;
using Quest.Toad.Controls;
using Quest.Toad.Parse;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.View;
using Quest.Toad.DB2.Doe.Components;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Trl.Schema;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;

namespace Quest.Toad.DB2.Doe
{
	public sealed class SchemaTableControl : BaseUserControl
	{
		public SchemaTableControl()
		{
			InitializeComponent();
			// The default type is written to the field rather than through the property, so
			// construction does not trigger a reload.
			m_objectType = ObjectType.Table;
		}
        private void LoadTriggerObjects()
        {
            // Unlike the location-based loaders, the trigger list takes the connection and the
            // trimmed schema directly.
            cbTable.Trl = new Quest.Toad.DB2.Trl.Trigger.TriggerBaseObjectListTrl(Connection, SchemaName.TrimEnd());
        }
		private void LoadTables()
		{
			ITrl parent = connection.TypeTrl;
            // IncludeClones picks the path segment: TABLESWITHCLONES when set, TABLE otherwise.
            // The location is the type root, then that segment, a slash and the encoded schema.
            string type = (includeClones ? "TABLESWITHCLONES" : "TABLE");
			// Like every other loader, this location is built from the schema name after TrimEnd,
			// so trailing blanks do not reach the table path.
			string loc = parent.Location + type + "/" + TrlParser.Encode(SchemaName.TrimEnd());
			TrlParser parser = new TrlParser(loc);
            TableListTrl trl = new TableListTrl(loc, parser, Connection);
			cbTable.Trl = trl;
		}
        /// <summary>
        /// Builds two lists for the same schema, one under TABLE and one under MQTABLE. Both go to
        /// the object combo as a single TrlCollection through Trls instead of Trl.
        /// </summary>
        private void LoadTables_MQTables()
        {
            ITrl parent = connection.TypeTrl;
            string type = "TABLE";
            string loc = parent.Location + type + "/" + TrlParser.Encode(SchemaName.TrimEnd());
            TrlParser parser = new TrlParser(loc);
            TableListTrl trl = new TableListTrl(loc, parser, Connection);

            type = "MQTABLE";
            loc = parent.Location + type + "/" + TrlParser.Encode(SchemaName.TrimEnd());
            parser = new TrlParser(loc);
            Quest.Toad.DB2.Trl.MQTable.MQTableListTrl mqtableTrl = new Quest.Toad.DB2.Trl.MQTable.MQTableListTrl(loc, parser, Connection);

            TrlCollection collection = new TrlCollection(new ITrl[] { trl, mqtableTrl });
            cbTable.Trls = collection;
        }
        private void LoadViews()
		{
			ITrl parent = connection.TypeTrl;
			string loc = parent.Location + "VIEW" + "/" + TrlParser.Encode(SchemaName.TrimEnd());
			TrlParser parser = new TrlParser(loc);
			ViewListTrl trl = new ViewListTrl(loc, parser, Connection);
			cbTable.Trl = trl;
		}
        /// <summary>
        /// The alias, synonym and index-object loaders follow the same pattern as views and differ
        /// only in the path segment and the list Trl type.
        /// </summary>
        private void LoadAliasObjects()
        {
            ITrl parent = connection.TypeTrl;
            string loc = parent.Location + "ALIASOBJECTS" + "/" + TrlParser.Encode(SchemaName.TrimEnd());
            TrlParser parser = new TrlParser(loc);
            Quest.Toad.DB2.Trl.Alias.AliasObjectListTrl trl = new Quest.Toad.DB2.Trl.Alias.AliasObjectListTrl(loc, parser, Connection);
            cbTable.Trl = trl;
        }
        private void LoadIndexes()
        {
            // Like the trigger loader, the index list is built from the connection and the trimmed
            // schema rather than from a location string.
            Quest.Toad.DB2.Trl.Index.IndexListTrl trl = new Quest.Toad.DB2.Trl.Index.IndexListTrl(Connection, SchemaName.TrimEnd());
            cbTable.Trl = trl;
        }
        private void LoadSynonymObjects()
        {
            ITrl parent = connection.TypeTrl;
            string loc = parent.Location + "SYNONYMOBJECTS" + "/" + TrlParser.Encode(SchemaName.TrimEnd());
            TrlParser parser = new TrlParser(loc);
            Quest.Toad.DB2.Trl.Synonym.SynonymObjectListTrl trl = new Quest.Toad.DB2.Trl.Synonym.SynonymObjectListTrl(loc, parser, Connection);
            cbTable.Trl = trl;
        }
        private void LoadIndexObjects()
        {
            ITrl parent = connection.TypeTrl;
            string loc = parent.Location + "INDEXOBJECTS" + "/" + TrlParser.Encode(SchemaName.TrimEnd());
            TrlParser parser = new TrlParser(loc);
            Quest.Toad.DB2.Trl.Index.IndexObjectListTrl trl = new Quest.Toad.DB2.Trl.Index.IndexObjectListTrl(loc, parser, Connection);
            cbTable.Trl = trl;
        }

        #region Common Properties

        /// <summary>
        /// Indicates whether or not to include Views
        /// </summary>
        public bool IncludeViews
        {
            get { return includeViews; }
            set { includeViews = value; }
        }

        /// <summary>
        /// Indicates whether or not to include created global temporary tables
        /// </summary>
        public bool IncludeCGTTables
        {
            get { return includeCGTTables; }
            set { includeCGTTables = value; }
        }

        /// <summary>
        /// Indicates whether or not to include clones
        /// </summary>
        [Browsable(false)]
        public bool IncludeClones
        {
            get { return includeClones; }
            set { includeClones = value; }
        }

        /// <summary>
        /// Indicates whether or not to include MQ tables
        /// </summary>
        [Browsable(false)]
        public bool IncludeMQT
        {
            get { return includeMQT; }
            set { includeMQT = value; }
        }

        /// <summary>
        /// Indicates whether or not a schema name was chosen from the select list
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsSchemaPreExistedSelect
        {
            get { return cbSchema.IsPreExistedSelect; }
            set { cbSchema.IsPreExistedSelect = value; }
        }

        /// <summary>
        /// Indicates whether or not a table name was chosen from the select list
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsNamePreExistedSelect
        {
            get { return cbTable.IsPreExistedSelect; }
            set { cbTable.IsPreExistedSelect = value; }
        }

        /// <summary>
        /// Source of data
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IConnection Connection
		{
			get { return connection; }
			set
			{
				// The schema list Trl is reassigned on every non-null set, even when the same
				// connection is assigned again. Setting null leaves the previous schema list in
				// the combo.
				if (connection != value)
					connection = value;

				if (connection != null)
                {
					cbSchema.Trl = connection.SchemaTrl;
				}
			}
		}

		/// <summary>
		/// Name of current table
		/// </summary>
		[Description("Table Name"), Category("Database")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ObjectName
		{
			get { return this.cbTable.Text; }
			set
			{
				cbTable.Text = value;
			    cbTable.IsPreExistedSelect = true;
			}
		}

		/// <summary>
		/// Current table Trl
		/// </summary>
		public ITrl TableTrl
		{
			// Null when nothing is selected or when the selected item is not an ITrl.
			get { return cbTable.SelectedItem as ITrl; }
		}

		/// <summary>
		/// Name of current schema
		/// </summary>
		[Description("Schema Name"), Category("Database")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SchemaName
		{
			get { return this.cbSchema.Text; }
			set
			{
				// Assigning the same text does nothing, so there is no reload and the flags stay
				// as they were. Otherwise the object list is rebuilt and the object text cleared
				// before the schema is marked as a list pick.
				if (cbSchema.Text != value)
				{
					cbSchema.Text = value;
					ReloadObjects();
				    cbSchema.IsPreExistedSelect = true;
                }
			}
		}

		public string GetSchemaForCreateStatement()
		{
		    return cbSchema.GetValueForCreateStatement();
		}

        [Description("Schema Control")]
        public DB2TrlComboBoxEdit SchemaControl
        {
            get { return cbSchema; }
        }

        [Description("Table Control")]
        public DB2TrlComboBoxEdit TableControl
        {
            get { return cbTable; }
        }

        #endregion

        #region Proprietary Properties

        private ObjectType m_objectType;

		/// <summary>
		/// Type of objects to load
		/// </summary>
		[Description("Object Type to Display")]
		public ObjectType ObjectType
		{
			get { return m_objectType; }
			set
			{
				// Changing the type rebuilds the object list at once if a connection and a schema
				// are present. Otherwise the list is built later, when the schema changes.
				if (m_objectType != value)
				{
					m_objectType = value;
					ReloadObjects();
				}

			}
		}

		private void ReloadObjects()
		{
			// Without a connection or a non-empty schema, nothing is loaded and the object text is
			// left alone. A schema of only blanks passes this check and is trimmed to empty by the
			// loaders.
			if (connection == null)
				return;
		    if (String.IsNullOrEmpty(SchemaName))
				return;

			switch (m_objectType)
			{
				case ObjectType.Table:
					LoadTables();
					break;
				case ObjectType.View:
					LoadViews();
					break;
                case ObjectType.AliasObject:
                    LoadAliasObjects();
                    break;
                case ObjectType.Index:
                    LoadIndexes();
                    break;
                case ObjectType.SynonymObject:
                    LoadSynonymObjects();
                    break;
                case ObjectType.IndexObject:
                    LoadIndexObjects();
                    break;
                case ObjectType.TriggerObject:
                    LoadTriggerObjects();
                    break;
                case ObjectType.Tables_MQTablesObject:
                    LoadTables_MQTables();
                  break;
            }
            // Every completed reload clears the object name, which is why ObjectName must be set
            // last. A value matched by no case leaves the previous list in place but still clears
            // the text.
            cbTable.Text = "";
		}

		#endregion

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SchemaTableControl));
			this.cbSchema = new DB2TrlComboBoxEdit();
			this.cbTable = new DB2TrlComboBoxEdit();
			((ISupportInitialize)(this.cbSchema.Properties)).BeginInit();
			((ISupportInitialize)(this.cbTable.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// cbSchema
			// 
			resources.ApplyResources(this.cbSchema, "cbSchema");
			this.cbSchema.DisplayType = TrlDisplayType.Name;
			this.helpTopicProvider.SetHelpFile(this.cbSchema, "");
			this.helpTopicProvider.SetHelpTopic(this.cbSchema, "");
			this.cbSchema.IsPreExistedSelect = false;
			this.cbSchema.LocalFilterinfo = null;
			this.cbSchema.Name = "cbSchema";
			this.cbSchema.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("cbSchema.Properties.Buttons"))});
			this.cbSchema.Properties.MaxLength = 128;
			this.cbSchema.ShowRestrict = true;
			this.cbSchema.EditValueChanged += new EventHandler(this.cbSchema_EditValueChanged);
			// 
			// cbTable
			// 
			resources.ApplyResources(this.cbTable, "cbTable");
			this.cbTable.DisplayType = TrlDisplayType.Name;
			this.helpTopicProvider.SetHelpFile(this.cbTable, "");
			this.helpTopicProvider.SetHelpTopic(this.cbTable, "");
			this.cbTable.IsPreExistedSelect = false;
			this.cbTable.LocalFilterinfo = null;
			this.cbTable.Name = "cbTable";
			this.cbTable.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("cbTable.Properties.Buttons"))});
			this.cbTable.Properties.MaxLength = 128;
			this.cbTable.ShowRestrict = true;
			// 
			// SchemaTableControl
			// 
			this.Controls.Add(this.cbTable);
			this.Controls.Add(this.cbSchema);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "SchemaTableControl";
			resources.ApplyResources(this, "$this");
			this.Tag = "";
			((ISupportInitialize)(this.cbSchema.Properties)).EndInit();
			((ISupportInitialize)(this.cbTable.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		private void cbSchema_EditValueChanged(object sender, EventArgs e)
		{
			// Any change to the schema's edit value, whether typed or picked from the list,
			// rebuilds the object list.
			ReloadObjects();
		}

		[Browsable(true)]
        public new event EventHandler TableChanged
        {
            // Handlers attach straight to the object combo's EditValueChanged, so the sender they
            // see is that combo, not this control.
            add { cbTable.EditValueChanged += value; }
            remove { cbTable.EditValueChanged -= value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // At run time, a control without a connection takes it from a hosting BaseDoeForm, or
            // failing that a BaseEditorForm. With neither parent type the connection stays null
            // and no lists load.
            if (Global.InDesignMode || Connection != null)
                return;

            var doeForm = ParentForm as BaseDoeForm;
            if (doeForm != null)
            {
                Connection = doeForm.Connection;
                return;
            }

            var editorForm = ParentForm as BaseEditorForm;
            if (editorForm != null)
            {
                Connection = editorForm.Connection;
                return;
            }
        }

        #region Private Properties

        private DB2TrlComboBoxEdit cbSchema;
        private DB2TrlComboBoxEdit cbTable;
        /// <summary>
        /// Assigned only through Connection; the location-based loaders read its type root.
        /// </summary>
        private IConnection connection;
        private bool includeViews;
        private bool includeCGTTables;
        /// <summary>
        /// LoadTables reads this to choose the path that includes clones.
        /// </summary>
        private bool includeClones;
        private bool includeMQT;
        #endregion
	}
}
