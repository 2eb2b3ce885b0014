/*
 * A composite editor for naming a database object: a name text box, a database combo box and an
 * owner combo box. Setting Connection loads the database list and relabels the database field.
 * Choosing a database rebuilds the owner list for that database and preselects the connection's
 * current user. Setting Trl parses the object name, database and optional owner out of it,
 * updating Connection first so the database list exists before a database is selected by name. Its
 * four change notifications are stored in the component's Events list and raised only when a
 * handler is registered.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.SAP.Trl.SA.User;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Controls
{
    public partial class NameDatabaseOwnerControl : BaseUserControl
    {
        
        #region Fields

        /// <summary>
        /// Each event gets its own key object in the shared Events list, so memory is used only for
        /// events that actually have subscribers.
        /// </summary>
        private static readonly object connectionChangedEvent = new object();
        private static readonly object trlChangedEvent = new object();
        private static readonly object databaseObjectChangedEvent = new object();
        private static readonly object databaseChangedEvent = new object();

        /// <summary>
        /// Set only through the Connection property; PopulateOwnerCombo uses it to look up the
        /// current user, while the owner list itself comes from the selected database's own
        /// connection.
        /// </summary>
        private IConnection connection = null;
        private ITrl trl = null;

        /// <summary>
        /// These flags mirror the visibility of each editor and its label; the setters compare
        /// against them so that repeated assignments do nothing.
        /// </summary>
        private bool showName = true;
        private bool showDatabase = true;
        private bool showOwner = true;

        #endregion

        #region Events

        public event EventHandler ConnectionChanged
        {
            add { this.Events.AddHandler(connectionChangedEvent, value); }
            remove { this.Events.RemoveHandler(connectionChangedEvent, value); }
        }

        public event EventHandler TrlChanged
        {
            add { this.Events.AddHandler(trlChangedEvent, value); }
            remove { this.Events.RemoveHandler(trlChangedEvent, value); }
        }

        /// <summary>
        /// Subscribers receive the name text box's own ChangingEventArgs, so setting Cancel in a
        /// handler rejects the edit in the text box.
        /// </summary>
        public event ChangingEventHandler DatabaseObjectChanged
        {
            add { this.Events.AddHandler(databaseObjectChangedEvent, value); }
            remove { this.Events.RemoveHandler(databaseObjectChangedEvent, value); }
        }

        public event EventHandler DatabaseChanged
        {
            add { this.Events.AddHandler(databaseChangedEvent, value); }
            remove { this.Events.RemoveHandler(databaseChangedEvent, value); }
        }

        #endregion

        #region Constructors

        public NameDatabaseOwnerControl()
        {
            InitializeComponent();

            // Wired here rather than in InitializeComponent; each database selection change
            // rebuilds the owner list and then raises DatabaseChanged.
            this.cbDatabase.SelectedIndexChanged += new EventHandler(cbDatabase_SelectedIndexChanged);
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// The owner list is rebuilt before DatabaseChanged fires, so handlers already see the
        /// owners of the newly chosen database.
        /// </summary>
        private void cbDatabase_SelectedIndexChanged(object sender, EventArgs e)
        {
            PopulateOwnerCombo();

            // fire changed event
            EventHandler handler = (EventHandler)this.Events[databaseChangedEvent];
            if (handler != null)
                handler(this, e);
        }

        #endregion

        /// Populate the owner combo
        private void PopulateOwnerCombo()
        {
            // Reload the user owners
            DatabaseTrl dbTrl = (DatabaseTrl)this.cbDatabase.EditValue;
            // Assigning a new list Trl replaces the combo's items with the users and groups of the
            // selected database, fetched by its name on that database's connection.
            cbOwner.Trl = new UserOrGroupListTrl(dbTrl.Name, dbTrl.Connection);

            // select the current user, if present
            CurrentUserTrl userTrl = new CurrentUserTrl(this.connection);
            // Only the first entry of the current-user list is used; if the list is empty, no
            // owner is preselected.
            if (userTrl.GetTrlCount() > 0)
            {
                UserOrGroupTrl ugTrl = (UserOrGroupTrl)userTrl.GetTrls()[0];
                cbOwner.SelectItemByName(ugTrl.Name);
            }
        }

        #region Public Properties

        #region Group: General Behavior

        /// Trl on which this control works
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ITrl Trl
        {
            set
            {
                // The comparison is by reference, so assigning the same Trl again does nothing and
                // raises no TrlChanged.
                if (this.trl != value)
                {
                    this.trl = value;

                    // if a connection is associated with the trl and it differs
                    // from the local connection property then update.
                    if (this.trl.Connection != null && this.trl.Connection != this.connection)
                    {
                        // This runs before parsing so the database combo holds the new
                        // connection's list when SelectItemByName is called; it also makes
                        // ConnectionChanged fire before TrlChanged.
                        this.Connection = this.trl.Connection;
                    }

                    TrlParser parser = new TrlParser(this.trl);
                    this.name.Text = parser.DatabaseObject;
                    // If this selection changes the combo's index, the handler rebuilds the owner
                    // list and preselects the current user, which is why the parsed owner is
                    // applied only afterwards.
                    this.cbDatabase.SelectItemByName(parser.Schema);

                    // An owner is taken from Extra[0] only when Extra exists and its first entry
                    // is non-empty; otherwise the owner combo keeps its current selection.
                    if (parser.Extra != null && !String.IsNullOrEmpty(parser.Extra[0]))
                    {
                        this.cbOwner.SelectItemByName(parser.Extra[0]);
                    }

                    // fire changed event
                    EventHandler handler = (EventHandler)this.Events[trlChangedEvent];
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
            get { return this.trl; }
        }

        /// Connection on which this control works
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IConnection Connection
        {
            set
            {
                if (this.connection != value)
                {
                    this.connection = value;
                    // The label is built from the connection's schema name plus a colon; for
                    // example, a schema name of "Database" gives "Database:".
                    this.labelDatabase.Text = String.Format("{0}:", connection.SchemaTrl.Name);
                    this.cbDatabase.Trl = new DatabaseListTrl(this.connection);

                    // fire changed event
                    EventHandler handler = (EventHandler)this.Events[connectionChangedEvent];
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
            get { return this.connection; }
        }
        #endregion // Group: General Behavior

        #region Group: Appearance
        /// Display the name text box
        public bool ShowName
        {
            set
            {
                if (showName != value)
                {
                    // The chained assignment sets the field, the text box and its label to the
                    // same value; PerformLayout then re-arranges the panels.
                    this.name.Visible = this.labelName.Visible = showName = value;
                    this.PerformLayout();
                }
            }
            get { return showName; }
        }

        /// Display the schema combo box
        public bool ShowDatabase
        {
            set
            {
                if (this.showDatabase != value)
                {
                    this.cbDatabase.Visible = this.labelDatabase.Visible = showDatabase = value;
                    this.PerformLayout();
                }
            }
            get { return showDatabase; }
        }

        /// Display the owner combo box
        public bool ShowOwner
        {
            set
            {
                if (this.showOwner != value)
                {
                    // Hides or shows the owner combo and its label together, and stores the new
                    // value in the field.
                    this.cbOwner.Visible = this.labelOwner.Visible = showOwner = value;
                }
            }
            get { return showOwner; }
        }

        #endregion // Group: Appearance

        #region Group: Object Derived Name, Schema and Owner

        [Description("Name of object")]
        [Category("Database")]
        public string ObjectName
        {
            set { this.name.Text = value; }
            get { return this.name.Text; }
        }

        [Description("Schema of object")]
        [Category("Database")]
        public string ObjectSchema
        {
            // The setter selects an entry by name from the list loaded from Connection, while the
            // getter reads the combo's displayed text.
            set { this.cbDatabase.SelectItemByName(value); }
            get { return this.cbDatabase.Text; }
        }

        [Description("Database Trl of object")]
        [Category("Database")]
        public DatabaseTrl ObjectDatabaseTrl
        {
            // This is the same selected value that PopulateOwnerCombo casts to build the owner
            // list.
            get { return (DatabaseTrl)this.cbDatabase.EditValue; }
        }

        [Description("Owner of object")]
        [Category("Database")]
        public string ObjectOwner
        {
            set { this.cbOwner.SelectItemByName(value); }
            get { return this.cbOwner.Text; }
        }
        #endregion

        #region Group: Controls

        [Description("Schema control")]
        public ComboBoxEdit SchemaControl
        {
            get { return this.cbDatabase; }
        }

        [Description("Owner control")]
        public ComboBoxEdit OwnerControl
        {
            get { return this.cbOwner; }
        }

        [Description("Name control")]
        public TextEdit NameControl
        {
            get { return this.name; }
        }
        #endregion // Group: Controls

        #region Group: Editable

        /// <summary>
        /// The getter reads only the database combo, while the setter applies the value to all
        /// three editors; the labels are not changed.
        /// </summary>
        public bool Enabled
        {
            get { return this.cbDatabase.Enabled; }
            set
            {
                this.cbDatabase.Enabled = value;
                this.name.Enabled = value;
                this.cbOwner.Enabled = value;
            }
        }

        public string SchemaLabel
        {
            get { return this.labelDatabase.Text; }
            set { this.labelDatabase.Text = value; }
        }

        public string NameLabel
        {
            get { return this.labelName.Text; }
            set { this.labelName.Text = value; }
        }

        public string OwnerLabel
        {
            get { return this.labelOwner.Text; }
            set { this.labelOwner.Text = value; }
        }

#endregion // Group: Editable
#endregion

        /// <summary>
        /// Forwards every pending edit of the name text box to DatabaseObjectChanged subscribers,
        /// passing the original event arguments through.
        /// </summary>
        private void name_EditValueChanging(object sender, ChangingEventArgs e)
        {
            ChangingEventHandler handler = (ChangingEventHandler)this.Events[databaseObjectChangedEvent];
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// When the control loads, it puts the cursor in the name box so the user can start typing
        /// there.
        /// </summary>
        private void NameSchemaControl_Load(object sender, EventArgs e)
        {
            this.ActiveControl = this.name;
            this.name.Focus();
        }
    }
}
