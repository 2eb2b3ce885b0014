/*
 * Edits the name, schema and storage organization of a materialized view, writing each change
 * straight into the MaterializedViewBasicProperties passed to Activate. Activate must run first:
 * it stores that object, fills the type combo from the organization enum, then fills or locks the
 * name and schema fields. Every event handler dereferences the stored object. In Alter mode the
 * schema, name and type are shown but disabled. Otherwise the schema list is loaded from the
 * connection and the name starts empty. Name edits are also passed to listeners through
 * NameChanged.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;

using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Trl.Users;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
    public sealed class MaterializedViewNameSchemaTypeControl : Quest.Toad.Controls.BaseUserControl
	{
        #region <<<--- Member Variables --->>>
        /// <summary>
        /// Shared with the caller: Activate assigns it, and the handlers below read and write its
        /// Name, SchemaName and MaterializedViewType directly.
        /// </summary>
        private MaterializedViewBasicProperties _basicProperties = null;

        /// <summary>
        /// Maps each display string from DefineOrganizationName to its enum value, and
        /// cmbType_SelectedIndexChanged uses it to turn the selected text back into a value.
        /// ListDictionary keeps insertion order, so the combo items follow the order of
        /// Enum.GetValues.
        /// </summary>
        private ListDictionary _mviewTypes = new ListDictionary();

        private IContainer components = null;
        private Quest.Toad.Controls.ToadLabel lblName;
        private Quest.Toad.Controls.ToadLabel lblSchema;
        private Quest.Toad.Controls.ToadLabel lblType;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.ComboBoxEdit cmbSchema;
        private DevExpress.XtraEditors.ComboBoxEdit cmbType;
        #endregion

        #region <<<--- Constructors --->>>
        public MaterializedViewNameSchemaTypeControl()
		{
            InitializeComponent();
		}
        #endregion

        #region <<<--- Public Members --->>>
        public void Activate( MaterializedViewBasicProperties basicProps )
        {
            _basicProperties = basicProps;
            // The type combo is filled before the name and schema fields. Both steps read
            // _basicProperties, so the assignment above must come first.
            InitTableTypeComboBox();
            InitNameAndSchema();
        }

        public DevExpress.XtraEditors.TextEdit MateriaizedViewName => txtName;
        #endregion

        #region <<<--- Private Methods --->>>
        private void InitTableTypeComboBox()
        {
            // The enum type comes from the runtime type of the current value, so every declared
            // member is visited, including members that DefineOrganizationName gives no name.
            foreach( MaterializedViewOrganizationEnum type in Enum.GetValues( _basicProperties.MaterializedViewType.GetType() ) )
            {
                string typeName =  DefineOrganizationName( type );

                // All members without a display name map to the empty string. The Contains check
                // keeps only the first of them, because ListDictionary.Add throws on a duplicate
                // key.
                if( ! _mviewTypes.Contains( typeName ) )
                    _mviewTypes.Add( typeName, type );
            }

            cmbType.Properties.Items.BeginUpdate();
            try
            {
                foreach (string item in _mviewTypes.Keys)
                    cmbType.Properties.Items.Add(item);
            }
            finally
            {
                cmbType.Properties.Items.EndUpdate();
            }

            cmbType.Text = DefineOrganizationName( _basicProperties.MaterializedViewType );
            // The organization can't be changed on Alter, so there the combo only shows the
            // current value.
            cmbType.Enabled = _basicProperties.ActionType != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter;
        }

        private void InitNameAndSchema()
        {
            if( _basicProperties.ActionType != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter )
            {
                var parser = new TrlParser(_basicProperties.Trl.Connection.SchemaTrl);
                var trl = parser.CreateTrl(_basicProperties.Trl.Connection);
                SchemaListTrl schemaTrl = new SchemaListTrl( trl.Location, _basicProperties.Trl.Connection );

                txtName.Text = String.Empty;
                cmbSchema.Properties.Items.BeginUpdate();
                try
                {
                    // Only the first column of each schema row is used. The combo is Sorted, so
                    // the display order does not depend on row order.
                    foreach( FastData.FastRow row in schemaTrl.FastTable.Rows )
                        cmbSchema.Properties.Items.Add( row[0] );
                }
                finally
                {
                    cmbSchema.Properties.Items.EndUpdate();
                }
                cmbSchema.Text = _basicProperties.SchemaName;
            }
            else
            {
                // On Alter the schema list holds just the existing schema. Setting SelectedItem
                // and txtName.Text goes through the change handlers, which write the same values
                // back and may raise NameChanged.
                cmbSchema.Properties.Items.Add( _basicProperties.SchemaName );
                cmbSchema.SelectedItem = _basicProperties.SchemaName;
                txtName.Text = _basicProperties.Name;
                cmbSchema.Enabled = txtName.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the display text for an organization: for example, OrganizationIndex gives
        /// Global.GetString("Index Organized"). Any value not tested here gives an empty string.
        /// </summary>
        private string DefineOrganizationName( MaterializedViewOrganizationEnum organization )
        {
            string retStr = string.Empty;

            if( organization == MaterializedViewOrganizationEnum.OrganizationHeap )
                retStr = Global.GetString( "Standard" );
            else if( organization == MaterializedViewOrganizationEnum.OrganizationIndex )
                retStr = Global.GetString( "Index Organized" );
            else if( organization == MaterializedViewOrganizationEnum.Cluster )
                retStr = Global.GetString( "Clustered" );

            return retStr;
        }
        #endregion

        #region <<<--- Control Events --->>>
        private static readonly object nameChangedEvent = new object();
        /// <summary>
        /// Handlers are kept in the control's Events list under the static key nameChangedEvent.
        /// </summary>
        public event EventHandler<DbObjectNameChangedEventArgs> NameChanged
        {
            add { Events.AddHandler( nameChangedEvent, value ); }
            remove { Events.RemoveHandler( nameChangedEvent, value ); }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Every text change, including those made by InitNameAndSchema, updates the shared
            // Name before any listener is called.
            _basicProperties.Name = txtName.Text;
            var handler = Events[nameChangedEvent] as EventHandler<DbObjectNameChangedEventArgs>;
            if( handler != null )
                handler( this, new DbObjectNameChangedEventArgs( txtName.Text ) );
        }

        private void cmbSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            _basicProperties.SchemaName = cmbSchema.Text;
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Looks the selected text up in _mviewTypes and unboxes it. For example, the entry
            // from Global.GetString("Standard") yields OrganizationHeap.
            _basicProperties.MaterializedViewType = (MaterializedViewOrganizationEnum) _mviewTypes[cmbType.SelectedItem.ToString()];
        }

        private void MaterializedViewNameSchemaTypeControl_Enter(object sender, EventArgs e)
        {
            // On Alter the name box is disabled, so focus is left where it is.
            if( _basicProperties.ActionType != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter )
                txtName.Select();
        }
        #endregion

        #region <<<--- Component Designer generated code --->>>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
                components.Dispose();
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. It also wires the TextChanged, SelectedIndexChanged and Enter handlers,
        /// and sets both combos to HideTextEditor so that only listed items can be picked.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( MaterializedViewNameSchemaTypeControl ) );
            lblName = new Quest.Toad.Controls.ToadLabel();
            lblSchema = new Quest.Toad.Controls.ToadLabel();
            lblType = new Quest.Toad.Controls.ToadLabel();
            txtName = new DevExpress.XtraEditors.TextEdit();
            cmbSchema = new DevExpress.XtraEditors.ComboBoxEdit();
            cmbType = new DevExpress.XtraEditors.ComboBoxEdit();
            ((ISupportInitialize)txtName.Properties).BeginInit();
            ((ISupportInitialize)cmbSchema.Properties).BeginInit();
            ((ISupportInitialize)cmbType.Properties).BeginInit();
            SuspendLayout();
            // 
            // lblName
            // 
            helpTopicProvider.SetHelpFile( lblName, "" );
            helpTopicProvider.SetHelpTopic( lblName, "" );
            resources.ApplyResources( lblName, "lblName" );
            lblName.Name = "lblName";
            // 
            // lblSchema
            // 
            helpTopicProvider.SetHelpFile( lblSchema, "" );
            helpTopicProvider.SetHelpTopic( lblSchema, "" );
            resources.ApplyResources( lblSchema, "lblSchema" );
            lblSchema.Name = "lblSchema";
            // 
            // lblType
            // 
            helpTopicProvider.SetHelpFile( lblType, "" );
            helpTopicProvider.SetHelpTopic( lblType, "" );
            resources.ApplyResources( lblType, "lblType" );
            lblType.Name = "lblType";
            // 
            // txtName
            // 
            resources.ApplyResources( txtName, "txtName" );
            helpTopicProvider.SetHelpFile( txtName, "" );
            helpTopicProvider.SetHelpTopic( txtName, "" );
            txtName.Name = "txtName";
            txtName.TextChanged += new EventHandler( txtName_TextChanged );
            // 
            // cmbSchema
            // 
            resources.ApplyResources( cmbSchema, "cmbSchema" );
            helpTopicProvider.SetHelpFile( cmbSchema, "" );
            helpTopicProvider.SetHelpTopic( cmbSchema, "" );
            cmbSchema.Name = "cmbSchema";
            cmbSchema.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo ) } );
            cmbSchema.Properties.Sorted = true;
            cmbSchema.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cmbSchema.SelectedIndexChanged += new EventHandler( cmbSchema_SelectedIndexChanged );
            // 
            // cmbType
            // 
            resources.ApplyResources( cmbType, "cmbType" );
            helpTopicProvider.SetHelpFile( cmbType, "" );
            helpTopicProvider.SetHelpTopic( cmbType, "" );
            cmbType.Name = "cmbType";
            cmbType.Properties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton( DevExpress.XtraEditors.Controls.ButtonPredefines.Combo ) } );
            cmbType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            cmbType.SelectedIndexChanged += new EventHandler( cmbType_SelectedIndexChanged );
            // 
            // MaterializedViewNameSchemaTypeControl
            // 
            resources.ApplyResources( this, "$this" );
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add( cmbType );
            Controls.Add( cmbSchema );
            Controls.Add( txtName );
            Controls.Add( lblType );
            Controls.Add( lblSchema );
            Controls.Add( lblName );
            DoubleBuffered = true;
            helpTopicProvider.SetHelpFile( this, "" );
            helpTopicProvider.SetHelpTopic( this, "" );
            Name = "MaterializedViewNameSchemaTypeControl";
            Enter += new EventHandler( MaterializedViewNameSchemaTypeControl_Enter );
            ((ISupportInitialize)txtName.Properties).EndInit();
            ((ISupportInitialize)cmbSchema.Properties).EndInit();
            ((ISupportInitialize)cmbType.Properties).EndInit();
            ResumeLayout( false );
        }
        #endregion
    }
}
