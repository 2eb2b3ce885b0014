/*
 * Modal dialog that collects a structured-type attribute's name and data type. The constructor
 * passes the connection and schema to the embedded type selector, and InitializeComponent
 * restricts which built-in types that selector offers. Edits to the name and changes to the
 * selected type both call checkEnabled, which decides whether OK is enabled. Callers read the
 * result through AttributeName, TypeControl and IsLengthFixed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Doe.StructuredType
{
	public sealed class AttributeEditorForm : BaseEditorForm
	{
	    /// <summary>
	    /// Schema name that the constructor copies into TypeControl.CurrentSchema.
	    /// </summary>
	    private readonly string m_scheme;

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblType;
		private SimpleButton btnOk;
		private SimpleButton btnCancel;
		public SelectTypeControl TypeControl;
		private DevExpress.XtraEditors.TextEdit txtName;

		public AttributeEditorForm(IConnection conn, string scheme, string caption)
		{
			Connection=conn;
		    m_scheme = scheme;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			FormHelpFile = @"TS90.chm"; 
			FormHelpTopic="93";  
			SetCaption(caption);

			// These lines depend on InitializeComponent having already created txtName and
			// TypeControl; moved above that call, they would dereference null fields.
			txtName.Text=String.Empty;
			TypeControl.CurrentConnection = conn;
		    TypeControl.CurrentSchema = m_scheme;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Detach the handlers attached in InitializeComponent before the base class
				// disposes the controls.
				TypeControl.OnSelectedTypeChanged -= TypeControl_OnSelectedTypeChanged;
				txtName.TextChanged -= txtName_TextChanged_1;
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    var resources = new ComponentResourceManager(typeof (AttributeEditorForm));
		    var _options = new DBTypeOptions();
            this.lblName = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.TypeControl = new SelectTypeControl();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            this.SuspendLayout();
            this.globalImageListManager.SetGlobalImages(this.toolTip, null);
            // 
            // lblName
            // 
            this.globalImageListManager.SetGlobalImages(this.lblName, null);
            this.helpTopicProvider.SetHelpFile(this.lblName, "");
            this.helpTopicProvider.SetHelpTopic(this.lblName, "");
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            // 
            // lblType
            // 
            this.globalImageListManager.SetGlobalImages(this.lblType, null);
            this.helpTopicProvider.SetHelpFile(this.lblType, "");
            this.helpTopicProvider.SetHelpTopic(this.lblType, "");
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.globalImageListManager.SetGlobalImages(this.btnOk, null);
            this.helpTopicProvider.SetHelpFile(this.btnOk, "");
            this.helpTopicProvider.SetHelpTopic(this.btnOk, "");
            this.btnOk.Name = "btnOk";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.globalImageListManager.SetGlobalImages(this.btnCancel, null);
            this.helpTopicProvider.SetHelpFile(this.btnCancel, "");
            this.helpTopicProvider.SetHelpTopic(this.btnCancel, "");
            this.btnCancel.Name = "btnCancel";
            // 
            // TypeControl
            // 
            this.TypeControl.CurrentConnection = null;
            this.TypeControl.CurrentSchema = "";
            this.TypeControl.ExcludedBuildInTypes = new string[] {
        "ARRAY",
        "CURSOR",
        "ROW",
        "BOOLEAN",
        "REFERENCE",
        "LONG VARCHAR",
        "LONG VARGRAPHIC",
        "XML"};
            this.helpTopicProvider.SetHelpFile(this.TypeControl, "");
            this.helpTopicProvider.SetHelpTopic(this.TypeControl, "");
            this.TypeControl.IsAsLocator = Quest.Toad.DB2.DB.BoolOptionValues.Unknown;
            this.TypeControl.IsCompact = Quest.Toad.DB2.DB.BoolOptionValues.Unknown;
            this.TypeControl.IsControlsEnabled = true;
            this.TypeControl.IsFileLinkControl = Quest.Toad.DB2.DB.BoolOptionValues.Unknown;
            this.TypeControl.IsForBitData = Quest.Toad.DB2.DB.BoolOptionValues.Unknown;
            this.TypeControl.IsHideAdvancedOptions = false;
            this.TypeControl.IsLengthEnabled = false;
            this.TypeControl.IsLogged = Quest.Toad.DB2.DB.BoolOptionValues.Unknown;
            this.TypeControl.IsReferenced = Quest.Toad.DB2.DB.BoolOptionValues.Unknown;
            this.TypeControl.LOBUnit = SelectTypeControl.LOBUnits.Bytes;
            resources.ApplyResources(this.TypeControl, "TypeControl");
            this.TypeControl.Name = "TypeControl";
            this.TypeControl.SelectedType = "";

			_options.IsCompact = BoolOptionValues.Unknown;
			_options.IsFileLinkControl = BoolOptionValues.Unknown;
			_options.IsForBitData = BoolOptionValues.Unknown;
			_options.IsLogged = BoolOptionValues.Unknown;
			_options.IsReference = false;
			_options.IsRequiresWriteToken = BoolOptionValues.Unknown;
			_options.IsSupportPointInTimeRecovery = BoolOptionValues.Unknown;
			_options.Length = -1L;
			_options.Precision = -1;
			_options.ReadPermission = DataLinkFilePermissions.ByFileSystem;
			_options.Scale = -1;
			_options.SourceTypeName = "";
			_options.TypeName = "";
			_options.TypeSchema = "";
			_options.UnlinkAction = DataLinkUnlinkAction.Unknown;
			_options.WritePermission = DataLinkFilePermissions.ByFileSystem;
            this.TypeControl.SelectedTypeOptions = _options;
            this.TypeControl.SelectedTypeSchema = "";
            this.TypeControl.SelectedTypeTrl = null;
            this.TypeControl.TypeLength = -1L;
            this.TypeControl.TypePrecision = -1;
            this.TypeControl.TypeRawLength = -1L;
            this.TypeControl.TypeScale = -1;
            this.TypeControl.VisibleOptions = SelectTypeControl.TypeOptions.Default;
            this.TypeControl.OnSelectedTypeChanged += new Quest.Toad.DB2.Doe.SelectTypeControl.OnSelectedTypeChangedEventHandler(this.TypeControl_OnSelectedTypeChanged);
            // 
            // txtName
            // 
            resources.ApplyResources(this.txtName, "txtName");
            this.helpTopicProvider.SetHelpFile(this.txtName, "");
            this.helpTopicProvider.SetHelpTopic(this.txtName, "");
            this.txtName.Name = "txtName";
            this.txtName.Properties.MaxLength = 18;
            this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged_1);
            // 
            // AttributeEditorForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.TypeControl);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lblName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AttributeEditorForm";
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            this.ResumeLayout(false);
		}
		#endregion

        private void txtName_TextChanged_1(object sender, EventArgs e)
        {
            checkEnabled();
        }

        private void TypeControl_OnSelectedTypeChanged(object sender, EventArgs e)
        {
            checkEnabled();
        }

        private void checkEnabled()
        {
            // OK is enabled only when all three conditions hold: a non-empty name, a selected
            // type, and a raw length of zero or more. The designer sets TypeRawLength to -1, so,
            // for example, a typed name with no type chosen yet leaves OK disabled.
            btnOk.Enabled = (txtName.Text.Length != 0)
                            && (TypeControl.SelectedType.Length > 0)
                            && (TypeControl.TypeRawLength > -1);
        }

		public BaseEditorForm.EditorModes EditorMode
		{
			get
			{
				return base.EditorMode;
			}
			set
			{
				base.EditorMode=value;
				// Alter mode sets the help topic to the same value the constructor assigns.
				if(value == EditorModes.Alter)
					this.FormHelpTopic = "93";
			}
		}
	    
		public string Caption
		{
			get
			{
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		public string AttributeName
		{
			get
			{
				return txtName.Text;
			}
			set
			{
				txtName.Text=value;
			}
		}

        // is length fixed type?
        public bool IsLengthFixed
        { 
            get
            {
                var selectedTypeTrl = TypeControl.SelectedTypeTrl;
                // With no type selected, the length is reported as fixed.
                if (selectedTypeTrl == null)
                {
                    return true;
                }
                // Structured or Distinct types can not have length at all
                if (selectedTypeTrl is Trl.StructuredType.StructuredTypeTrl || selectedTypeTrl is Trl.DistinctType.DistinctTypeTrl)
                {
                    return true;
                }
                // Built-in types are judged by name, through a DBTypeOptions built in
                // Common.IsBuiltinTypeLengthFixed.
                return Common.IsBuiltinTypeLengthFixed(selectedTypeTrl.Name);
            }
        }

		public string[] ExcludedBuiltInTypes
		{
			get
			{
				return TypeControl.ExcludedBuildInTypes;
			}
			set
			{
				TypeControl.ExcludedBuildInTypes=value;
			}
		}

        public string HelpTopic
        {
            set
            {
                this.FormHelpTopic = value;
            }
        }
	}
}
