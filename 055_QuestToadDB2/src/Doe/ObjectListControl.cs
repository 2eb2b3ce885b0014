/*
 * Wraps a single DB2TrlComboBoxEdit in a user control and exposes its text, data bindings and
 * events as the control's own. The list Trl is stored only if it implements ITrlList and is passed
 * straight to the combo box. Assigning a different Connection clears the Trl, so the connection
 * has to be set before the Trl. LoadData keeps that order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.DB2.Doe.Components;
using Quest.Toad.Doe.Components;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe
{
	public sealed class ObjectListControl : BaseUserControl
	{
		#region Form elements
        private DB2TrlComboBoxEdit cbObject;
		#endregion
		#region Private fields
		private IConnection connection = null;
		private BaseSqlTrl   listTrl = null;
		#endregion
		
		#region Constructors
		public ObjectListControl()
		{
			InitializeComponent();
		}
		#endregion
		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				// Clearing ListTrl through the property also detaches the Trl from the combo box
				// before the base disposal runs.
				ListTrl = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Public properties

		public BaseSqlTrl ListTrl
		{
			get { return listTrl; }
			set
			{
				// Only a Trl implementing ITrlList is kept; any other value, including null,
				// clears it.
				if(value is ITrlList)
				{
					listTrl = value;
				}
				else
				{
					listTrl = null;
				}

				// Reading back through the getter means the combo box gets the filtered value, not
				// the raw argument.
				cbObject.Trl = ListTrl;
			}
		}
		
		[Browsable(false)]
		public IConnection Connection
		{
			get { return connection; }
			set
			{
				// Assigning the same connection keeps the current Trl. A different connection
				// drops it, so a Trl must be set again afterwards.
				if(connection != value)
				{
					connection = value;
					ListTrl    = null;
				}
			}
		}

		[Description("Object Name"), Category("Database")]
		public string ObjectName
		{
			get { return cbObject.Text; }
			set {
                cbObject.Text = value;
                // Setting the name also sets the combo box's IsPreExistedSelect flag; reading the
                // name returns only the text.
                cbObject.IsPreExistedSelect = true;
            }
		}
		public string GetObjectNameForCreateStatement()
		{
			return cbObject.GetValueForCreateStatement();
		}

		/// <summary>
		/// The control this list is tied to on its form (the designer leaves it unset).
		/// </summary>
		[Browsable(false)]
		public Control BindedControl { get; set; }

		[Description("Object List Control")]
		public DB2TrlComboBoxEdit ComboBoxControl
		{
			get { return cbObject;  }
		}

		[Description("DataBindings")]
		public ControlBindingsCollection DataBindings
		{
			get { return cbObject.DataBindings; }
		}
		#endregion Public properties
		
		#region Public Methods
		public void LoadData(IConnection conn, BaseSqlTrl trl)
		{
			// Connection is assigned first because its setter nulls ListTrl. For example, with the
			// same conn and a new trl, that setter does nothing and only the Trl changes. With a
			// new conn, the old Trl is dropped and then trl is applied.
			if(conn != Connection || trl != ListTrl)
			{
				Connection = conn;
				ListTrl = trl;
			}
		}
		#endregion

		#region Events
		[Browsable(true)]
        public event EventHandler ObjectChanged
		{ 
			// Handlers are attached directly to the combo box's EditValueChanged, so they receive
			// the combo box as sender.
			add { cbObject.EditValueChanged += value; } 
			remove { cbObject.EditValueChanged -= value;} 
		}

		/// <summary>
		/// Fires when PopupControl's drop-down form is
		/// about to be closed.
		/// Occurs just before control is actually closed,
		/// so handler can optionally pass control value
		/// and let control to decide result of it's closing
		/// </summary>
		[Browsable(true), Category("Events"),
		 Description("Allows you to perform specific actions with respect to how the popup window was closed.")]
		public event ClosedEventHandler Closed
		{
			// Closed handlers are likewise forwarded to the combo box and removed from it.
			add { cbObject.Closed += value; }
			remove { cbObject.Closed -= value; }
		}
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectListControl));
            this.cbObject = new Quest.Toad.DB2.Doe.Components.DB2TrlComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbObject.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbObject
            // 
            resources.ApplyResources(this.cbObject, "cbObject");
            this.helpTopicProvider.SetHelpFile(this.cbObject, "");
            this.helpTopicProvider.SetHelpTopic(this.cbObject, "");
            this.cbObject.Name = "cbObject";
            this.cbObject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            // 
            // ObjectListControl
            // 
            this.Controls.Add(this.cbObject);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ObjectListControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.cbObject.Properties)).EndInit();
            this.ResumeLayout(false);
        }

		#endregion	
	}
}
