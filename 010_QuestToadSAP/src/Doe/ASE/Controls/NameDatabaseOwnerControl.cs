/*
 * A WinForms user control for entering an object name and picking its database and owner from two
 * combo boxes, each filled from a Trl list. Setting Trl splits it with TrlParser into the name
 * text, the selected database and the selected owner. Setting Connection relabels the database
 * field and reloads its list. Picking another database reloads the owner list for that database,
 * preselects the current user, and raises DatabaseChanged. Handlers for all four events live in
 * the inherited Events list, keyed by the static objects below.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Doe.ASE.Controls {
	public partial class NameDatabaseOwnerControl : BaseUserControl {
        #region Fields

        /// <summary>
        /// Read by PopulateOwnerCombo when it looks up the current user; it is assigned only
        /// through the Connection property.
        /// </summary>
        private Quest.Toad.Db.IConnection connection;
		private ITrl trl;
		/// <summary>
		/// These serve only as keys into Events, so each event stores its handlers under its own
		/// key.
		/// </summary>
		private static readonly object connectionChangedEvent = new object();
		private static readonly object trlChangedEvent = new object();
		private static readonly object databaseObjectChangedEvent = new object();
        private static readonly object databaseChangedEvent = new object();
        private bool showName = true;
		private bool showDatabase = true;
		private bool showOwner = true;
        #endregion

        #region Public Events

        public event EventHandler ConnectionChanged {
			add { Events.AddHandler(connectionChangedEvent, value); }
			remove { Events.RemoveHandler(connectionChangedEvent, value); }
		}

		public event EventHandler TrlChanged {
			add { Events.AddHandler(trlChangedEvent, value); }
			remove { Events.RemoveHandler(trlChangedEvent, value); }
		}

		/// <summary>
		/// Raised with the name editor's own ChangingEventArgs, passed through unchanged.
		/// </summary>
		public event ChangingEventHandler DatabaseObjectChanged {
			add { Events.AddHandler(databaseObjectChangedEvent, value); }
			remove { Events.RemoveHandler(databaseObjectChangedEvent, value); }
		}

	    public event EventHandler DatabaseChanged {
	        add { Events.AddHandler(databaseChangedEvent, value); }
	        remove { Events.RemoveHandler(databaseChangedEvent, value); }
	    }

        #endregion

        #region Public Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Quest.Toad.Db.IConnection Connection {
			get { return connection; }
			// Does nothing when given the same connection. A new value must be non-null, because
			// SchemaTrl is read from it to build the label text, such as "Name:".
			set {
				if( connection != value ) {
					connection = value;
					labelDatabase.Text = $"{connection.SchemaTrl.Name}:";
					cbDatabase.Trl = new DatabaseListTrl(connection);

					EventHandler handler = (EventHandler)Events[connectionChangedEvent];
					if( handler != null ) {
						handler(this, EventArgs.Empty);
					}
				}
			}
		}

		public bool ShowName {
			get { return showName; }
			set {
				if (showName != value) {
					// The chained assignment stores the flag and shows or hides both the editor
					// and its label in one statement.
					name.Visible = labelName.Visible = showName = value;
					PerformLayout();
				}
			}
		}

		public bool ShowDatabase {
			get { return showDatabase; }
			set {
				if (showDatabase != value) {
					cbDatabase.Visible = labelDatabase.Visible = showDatabase = value;
					PerformLayout();
				}
			}
		}

		public bool ShowOwner {
			get { return showOwner; }
			set {
				if (showOwner != value) {
					cbOwner.Visible = labelOwner.Visible = showOwner = value;
				}
			}
		}

		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ITrl Trl {
			get { return trl; }
			set {
				if( trl != value ) {
					//This keeps the change handler from repopulating the owner list while the values are set.
					cbDatabase.SelectedIndexChanged -= cbDatabase_SelectedIndexChanged;

				    trl = value;
					// The connection is swapped first, so the database list is reloaded before the
					// parsed schema is selected from it.
					if( trl.Connection != null && trl.Connection != connection ) {
						Connection = trl.Connection;
					}
					
					TrlParser parser = new TrlParser(trl);
					name.Text = parser.DatabaseObject;
					cbDatabase.SelectItemByName(parser.Schema);

					//Must be called after database has been set.
					PopulateOwnerCombo();
					// Extra[0] carries the owner. When it is missing or empty, the current user of
					// the parsed schema is selected instead.
					if (parser.Extra != null && !string.IsNullOrEmpty(parser.Extra[0])) {
						cbOwner.SelectItemByName(parser.Extra[0]);
					}
					else
					{
						CurrentUserTrl userTrl = new CurrentUserTrl(value.Parser.Schema, value.Connection);
						if (userTrl.GetTrlCount() > 0) {
							string currentUserName = userTrl.GetTrls()[0].Name;
							cbOwner.SelectItemByName(currentUserName);
						}
					}
					

					// TrlChanged fires while the database handler is still detached, so
					// subscribers see every field already filled in.
					EventHandler handler = (EventHandler)Events[trlChangedEvent];
					if( handler != null ) {
						handler(this, EventArgs.Empty);
					}

				    cbDatabase.SelectedIndexChanged += cbDatabase_SelectedIndexChanged;

                }
			}
		}

		[Description("Name of object"), Category("Database")]
		public string ObjectName {
			get {
				return name.Text;
			}
			set {
				name.Text = value;
			}
		}

		[Description("Schema of object"), Category("Database")]
		public string ObjectSchema {
			get {
				return cbDatabase.Text;
			}
			set {
				cbDatabase.SelectItemByName(value);
			}
		}

		[Description("Database Trl of object"), Category("Database")]
		public DatabaseTrl ObjectDatabaseTrl
		{
			get
			{
				// Assumes the combo's edit value is a DatabaseTrl; the cast throws otherwise.
				return (DatabaseTrl)cbDatabase.EditValue;
			}
		}

		[Description("Owner of object"), Category("Database")]
		public string ObjectOwner {
			get {
				return cbOwner.Text;
			}
			set {
				cbOwner.SelectItemByName(value);
			}
		}

		[Description("Schema control")]
		public DevExpress.XtraEditors.ComboBoxEdit SchemaControl {
			get { return cbDatabase; }
		}

		[Description("Owner control")]
		public DevExpress.XtraEditors.ComboBoxEdit OwnerControl {
			get { return cbOwner; }
		}

		[Description("Name control")]
		public DevExpress.XtraEditors.TextEdit NameControl {
			get { return name; }
		}

		/// <summary>
		/// Toggles only the three editors and leaves the labels as they are. The getter reports the
		/// database combo's state.
		/// </summary>
		public bool Enabled {
			get { return cbDatabase.Enabled; }
			set {
				cbDatabase.Enabled = value;
				name.Enabled = value;
				cbOwner.Enabled = value;
			}
		}

		public string SchemaLabel {
			get { return labelDatabase.Text; }
			set { labelDatabase.Text = value; }
		}

		public string NameLabel {
			get { return labelName.Text; }
			set { labelName.Text = value; }
		}

		public string OwnerLabel {
			get { return labelOwner.Text; }
			set { labelOwner.Text = value; }
		}

        #endregion

        #region Constructors
        public NameDatabaseOwnerControl() {
			InitializeComponent();
            // The Trl setter detaches and reattaches this same handler around its updates.
            this.cbDatabase.SelectedIndexChanged += cbDatabase_SelectedIndexChanged;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Owners are reloaded before DatabaseChanged fires, so handlers of that event see the new
        /// owner list.
        /// </summary>
        private void cbDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
	        PopulateOwnerCombo();

	        EventHandler handler = (EventHandler) Events[databaseChangedEvent];
	        if (handler != null)
	        {
		        handler(this, e);
	        }
        }

	    #endregion

        #region Private Methods

	    /// <summary>
	    /// Needs a DatabaseTrl selected in cbDatabase. The user list uses that database's
	    /// connection, while the current-user lookup uses the control's own connection field.
	    /// </summary>
	    private void PopulateOwnerCombo()
	    {
		    DatabaseTrl databaseTrl = (DatabaseTrl) cbDatabase.EditValue;
		    cbOwner.Trl = new UserListTrl(databaseTrl.Name, databaseTrl.Connection);
		    CurrentUserTrl currentUserTrl = new CurrentUserTrl(databaseTrl.Name, connection);
		    if (currentUserTrl.GetTrlCount() > 0)
		    {
			    UserTrl currentUser = (UserTrl) currentUserTrl.GetTrls()[0];
			    cbOwner.SelectItemByName(currentUser.Name);
		    }
		}
		#endregion

		#region Event Methods

		/// <summary>
		/// Relays each pending edit of the name box to DatabaseObjectChanged subscribers.
		/// </summary>
		private void name_EditValueChanging( object sender, ChangingEventArgs e ) {
			ChangingEventHandler handler = (ChangingEventHandler)Events[databaseObjectChangedEvent];
			if( handler != null ) {
				handler(this, e);
			}
		}

		/// <summary>
		/// Puts focus in the name box when the control first loads, so typing starts there.
		/// </summary>
		private void NameSchemaControl_Load( object sender, EventArgs e ) {
			this.ActiveControl = name;
			name.Focus();
		}
		#endregion

	}
}
