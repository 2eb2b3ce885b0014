/*
 * Wraps a single DB2 schema combo box as a reusable user control that fills its list from a
 * connection's schema Trl and reports the chosen schema name. The connection is either assigned
 * through Connection or taken at load time from a hosting BaseDoeForm or BaseEditorForm. Assigning
 * a new connection empties the combo and installs that connection's schema list Trl. SchemaName
 * reads the combo text and converts it for display when it was picked from the list. The designer
 * limits resizing to width and publishes the inner combo's text baseline as a snap line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Doe.Components;
using Quest.Toad.Db;
using Quest.Toad.Db.Targets;
using Quest.Toad.Doe;
using Quest.Toad.Controls;
using Quest.Toad.Doe.Components;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Targets;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.DatabaseBrowser;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Filter;

namespace Quest.Toad.DB2.Doe
{
	/// <summary>
	/// Event data that carries a schema name; the value can only be set through the constructor.
	/// </summary>
	public class SchemaChangedEventArgs : EventArgs
	{
		public string NewSchema { get; private set; }

		public SchemaChangedEventArgs(string newSchema)
		{
			NewSchema = newSchema;
		}
	}

    [Designer(typeof(SchemaListControlDesigner))]
    public sealed class SchemaListControl : BaseUserControl
	{
		/// <summary>
		/// Last connection assigned, either directly or picked up from the parent form in OnLoad.
		/// </summary>
		private IConnection connection;
		private DB2TrlComboBoxEdit _schemasComboBoxEdit;

		public SchemaListControl()
		{
			InitializeComponent();

            // The system schemas become the combo's restrict list, and ShowSystemSchemas, which
            // maps to ShowRestrict, is then switched on so they are shown by default.
            _schemasComboBoxEdit.RestrictList = SchemaTrl.SystemSchemas;
			ShowSystemSchemas = true;

			// The browser setting decides the text style only at run time: an editable schema list
			// gets a standard text box, and otherwise typing is disabled.
			if (!Global.InDesignMode)
			{
                _schemasComboBoxEdit.Properties.TextEditStyle = BrowserSettings.Instance.EditableSchemaList
												   ? TextEditStyles.Standard
												   : TextEditStyles.DisableTextEditor;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Clearing the list Trl through the private setter detaches it from the combo
				// before base disposal runs.
				SchemaListTrl = null;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The explicit cast throws InvalidCastException if the connection's schema Trl is not a
		/// SchemaListTrl.
		/// </summary>
		private void LoadSchemas()
		{
			if (connection != null)
				SchemaListTrl = (SchemaListTrl)connection.SchemaTrl;
		}

        /// <summary>
        /// Source of data
        /// </summary>
        [Browsable(false)]
        public IConnection Connection
        {
            get { return connection; }
            set
            {
                // Reassigning the same connection returns early and keeps the current list and
                // selection. Any other value, including null, first empties the combo's items, and
                // LoadSchemas then installs the new connection's schema list if there is one.
                if (connection == value)
                    return;

                connection = value;
                _schemasComboBoxEdit.Properties.Items.Clear();
                LoadSchemas();
            }
        }

        /// <summary>
        /// The control this list is tied to on its form (the designer leaves it unset).
        /// </summary>
        [Browsable(false)]
        public Control BindedControl { get; set; }

        public SchemaListTrl SchemaListTrl
        {
            get { return (SchemaListTrl)_schemasComboBoxEdit.Trl; }
            private set { _schemasComboBoxEdit.Trl = value; }
        }

        /// <summary>
        /// Name of current schema
        /// </summary>
        [Description("Schema Name"), Category("Database")]
        public string SchemaName
		{
			get
			{
				var text = _schemasComboBoxEdit.Text;
				// At run time, a name picked from the list or set through this property is passed
				// through DB2BaseDoeForm.NameToUI. Typed text and design-time text are returned
				// unchanged.
				return !Global.InDesignMode && _schemasComboBoxEdit.IsPreExistedSelect ? DB2BaseDoeForm.NameToUI(text) : text;
			}
			set
			{
				_schemasComboBoxEdit.Text = value;

				// Marking the value as a list pick makes the getter convert it with NameToUI.
				_schemasComboBoxEdit.IsPreExistedSelect = true;
			}
		}

		public string GetSchemaForCreateStatement()
		{
		    return _schemasComboBoxEdit.GetValueForCreateStatement();
		}

        [Description("Schema Control")]
        public DB2TrlComboBoxEdit SchemaControl
        {
            get { return _schemasComboBoxEdit; }
        }

        [Description("Show System Schemas"), Browsable(true)]
        [DefaultValue(true)]
        public bool ShowSystemSchemas
        {
            get { return _schemasComboBoxEdit.ShowRestrict; }
            set { _schemasComboBoxEdit.ShowRestrict = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Connection != null || Global.InDesignMode)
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

		[Browsable(true)]
		public new event EventHandler SchemaChanged
		{
			// Handlers attach directly to the combo's EditValueChanged, so they run on every edit
			// value change and receive the combo, not this control, as sender.
			add
			{
				_schemasComboBoxEdit.EditValueChanged += value;
			}
			remove
			{
				_schemasComboBoxEdit.EditValueChanged -= value;
			}
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SchemaListControl));
			this._schemasComboBoxEdit = new DB2TrlComboBoxEdit();
			((ISupportInitialize)(this._schemasComboBoxEdit.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// _schemasComboBoxEdit
			// 
			this._schemasComboBoxEdit.DisplayType = TrlDisplayType.Name;
			resources.ApplyResources(this._schemasComboBoxEdit, "_schemasComboBoxEdit");
			this.helpTopicProvider.SetHelpFile(this._schemasComboBoxEdit, null);
			this.helpTopicProvider.SetHelpTopic(this._schemasComboBoxEdit, null);
			this._schemasComboBoxEdit.IsPreExistedSelect = false;
			this._schemasComboBoxEdit.LocalFilterinfo = null;
			this._schemasComboBoxEdit.Name = "_schemasComboBoxEdit";
			this._schemasComboBoxEdit.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("_schemasComboBoxEdit.Properties.Buttons"))});
			this._schemasComboBoxEdit.Properties.MaxLength = 128;
			this._schemasComboBoxEdit.ShowClearButton = false;
			this._schemasComboBoxEdit.ShowRestrict = true;
			// 
			// SchemaListControl
			// 
			this.Controls.Add(this._schemasComboBoxEdit);
			this.helpTopicProvider.SetHelpFile(this, null);
			this.helpTopicProvider.SetHelpTopic(this, null);
			this.Name = "SchemaListControl";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)(this._schemasComboBoxEdit.Properties)).EndInit();
			this.ResumeLayout(false);
		}
	}

	#region Designer

	internal class SchemaListControlDesigner : ControlDesigner
	{
		public override SelectionRules SelectionRules
		{
			get
			{
				// With top and bottom sizing removed, the control can be resized only in width on
				// the design surface.
				return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
			}
		}

		public override System.Collections.IList SnapLines
		{
			get
			{
				// Snaplines for bounds of user control
				var snapLines = base.SnapLines;
				var usercontrol = Control as SchemaListControl;
				if (usercontrol == null)
					return snapLines;

				// A temporary designer for the inner combo supplies its baseline. It is
				// initialized here, and the using block disposes it, also on the early return.
				var designer = TypeDescriptor.CreateDesigner(usercontrol.SchemaControl, typeof(IDesigner));

				if (designer == null)
					return snapLines;

				designer.Initialize(usercontrol.SchemaControl);

				using (designer)
				{
					var controlledDesigner = designer as ControlDesigner;
					if (controlledDesigner == null)
						return snapLines;

					foreach (SnapLine snapLine in controlledDesigner.SnapLines)
					{
						if (snapLine.SnapLineType == SnapLineType.Baseline)
						{
							// The child's baseline offset is relative to the combo, so the combo's
							// Top is added to place it within this control; for example, offset 14
							// with Top 3 gives a snap line at 17. Only the first baseline found is
							// added.
							snapLines.Add(new SnapLine(SnapLineType.Baseline, snapLine.Offset + usercontrol.SchemaControl.Top, snapLine.Filter, snapLine.Priority));
							break;
						}
					}
				}

				return snapLines;
			}
		}
	}

	#endregion
}
