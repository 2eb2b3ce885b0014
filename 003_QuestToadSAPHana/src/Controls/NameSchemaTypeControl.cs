/*
 * A WinForms user control for entering a database object's name, schema, table type, comment and
 * temporary option. Assigning Connection fills the type and temporary lists and gives the schema
 * combo a schema list built from that connection. Assigning Trl parses it into the name box and
 * schema selection, and first switches Connection when the Trl carries a different one. Changes
 * are announced through ConnectionChanged, TrlChanged and SchemaChanged, whose handlers live in
 * the inherited Events list under static keys. Set Connection, or a Trl that carries one, before
 * relying on the schema list, because only the Connection setter builds it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Db;
using Quest.Toad.Controls;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;

namespace Quest.Toad.SAPHana.Controls
{
    public partial class NameSchemaTypeControl : BaseUserControl
    {
        #region Fields (9)

        /// <summary>
        /// Static key objects index the handler list in Events, so each event needs no delegate
        /// field of its own.
        /// </summary>
        static readonly object connectionChangedEvent = new object();

        /// <summary>
        /// Stays null until Connection is assigned. The schema and type lists are empty until then.
        /// </summary>
        private IConnection connection;
        /// <summary>
        /// These flags start true, matching the child controls' default visibility, so each Show
        /// setter acts only on a real change.
        /// </summary>
        private bool showName = true;
        static readonly object trlChangedEvent = new object();
        private ITrl trl;
        private bool showComment = true;
        private bool showTemporary = true;
        private bool showSchema = true;
        private bool showType = true;

        #endregion Fields


        #region c-tor's (1)

        public NameSchemaTypeControl()
        {
            InitializeComponent();
            // Adds a second handler beside the one the designer wires to
            // trlcbSchema_SelectedIndexChanged, so both run on each index change.
            trlcbSchema.SelectedIndexChanged +=
              new System.EventHandler(this.cbDatabase_SelectedIndexChanged);
        }

        #endregion c-tor's

        #region Methods (15)

        /// <summary>
        /// Occurs when the <see cref="Connection"/> changes.
        /// </summary>
        public event EventHandler ConnectionChanged
        {
            add { Events.AddHandler(connectionChangedEvent, value); }
            remove { Events.RemoveHandler(connectionChangedEvent, value); }
        }

        /// <summary>
        /// Occurs when the <see cref="Trl"/> changes.
        /// </summary>
        public event EventHandler TrlChanged
        {
            add { Events.AddHandler(trlChangedEvent, value); }
            remove { Events.RemoveHandler(trlChangedEvent, value); }
        }


        /// <summary>
        /// Raised from trlcbSchema_SelectedIndexChanged whenever the schema combo's selected index
        /// changes.
        /// </summary>
        public event EventHandler SchemaChanged
        {
            add { Events.AddHandler(schemaChangedEvent, value); }
            remove { Events.RemoveHandler(schemaChangedEvent, value); }
        }
        static readonly object schemaChangedEvent = new object();


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IConnection Connection
        {
            get { return connection; }
            set
            {
                // Compares by reference, so assigning the same connection again rebuilds nothing
                // and raises no event.
                if (connection != value)
                {
                    connection = value;
                    // The value must not be null, because its SchemaTrl name is read at once to
                    // label the schema field. For example, a name of Schema gives the label
                    // "Schema:".
                    labelSchema.Text = string.Format("{0}:", connection.SchemaTrl.Name);

                    trlcbType.Properties.Items.Clear();
                    // Adds one item per Table_Type name. Names equal to ROW, ignoring case, get
                    // image index 772 and all others get 771.
                    foreach (string name in Enum.GetNames(typeof(Table_Type)))
                    {
                        if (name.ToUpper() == "ROW")
                        {
                            trlcbType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(name, 772));
                        }
                        else
                        {
                            trlcbType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(name, 771));
                        }
                    }
                    // The temporary list is rebuilt with only NONE and GLOBAL and reset to NONE,
                    // so a new connection discards any earlier temporary choice.
                    listTemporary.Properties.Items.Clear();
                    listTemporary.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Enum.GetName(typeof(Temporary_Type), Temporary_Type.NONE), 93));
                    listTemporary.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Enum.GetName(typeof(Temporary_Type), Temporary_Type.GLOBAL), 93));
                    this.listTemporary.SelectedIndex = 0;
                    // The schema combo is repointed after the other lists are rebuilt and before
                    // ConnectionChanged runs, so handlers see populated lists.
                    this.trlcbSchema.Trl = new SchemaListTrl(connection);
                    EventHandler handler = (EventHandler)this.Events[connectionChangedEvent];
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        public bool ShowName
        {
            get { return showName; }
            set
            {
                if (showName != value)
                {
                    showName = value;
                    // The editor and its label are hidden together. PerformLayout lets the
                    // remaining panels rearrange.
                    name.Visible = labelName.Visible = showName;
                    this.PerformLayout();
                }
            }
        }

        public bool ShowSchema
        {
            get { return showSchema; }
            set
            {
                if (showSchema != value)
                {
                    showSchema = value;
                    trlcbSchema.Visible = labelSchema.Visible = showSchema;
                    this.PerformLayout();
                }
            }
        }

        public bool ShowType
        {
            get { return showType; }
            set
            {
                if (showType != value)
                {
                    showType = value;
                    // Unlike ShowName and ShowSchema, this setter and the ShowComment and
                    // ShowTemporary setters do not call PerformLayout.
                    trlcbType.Visible = labelType.Visible = showType;
                }
            }
        }

        public bool ShowComment
        {
            get { return showComment; }
            set
            {
                if (showComment != value)
                {
                    showComment = value;
                    txtComment.Visible = lbComment.Visible = showComment;
                }
            }
        }

        public bool ShowTemporary
        {
            get { return showTemporary; }
            set
            {
                if (showTemporary != value)
                {
                    showTemporary = value;
                    listTemporary.Visible = lbTemporary.Visible = showTemporary;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ITrl Trl
        {
            get { return trl; }
            set
            {
                if (trl != value)
                {
                    trl = value;
                    // The value must not be null, because its Connection is read here. A
                    // different, non-null connection goes through the Connection setter, which
                    // raises ConnectionChanged before TrlChanged below.
                    if (trl.Connection != null && trl.Connection != connection)
                        this.Connection = trl.Connection;
                    // The schema is selected only after any connection switch, so it is looked up
                    // in the new connection's schema list.
                    TrlParser tp = new TrlParser(trl);
                    name.Text = tp.DatabaseObject;
                    trlcbSchema.SelectItemByName(tp.Schema);

                    EventHandler handler = (EventHandler)this.Events[trlChangedEvent];
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                }
            }
        }

        [Description("Name of object"), Category("Database")]
        public string ObjectName
        {
            get { return name.Text; }
            set { name.Text = value; }
        }

        [Description("Schema of object"), Category("Database")]
        public string ObjectSchema
        {
            get { return trlcbSchema.Text; }
            set { trlcbSchema.SelectItemByName(value); }
        }

        [Description("Database Trl of object"), Category("Database")]
        public SchemaTrl ObjectDatabaseTrl
        {
            // Casts the combo's EditValue. A null value returns null, and any value that is not a
            // SchemaTrl throws InvalidCastException.
            get { return (SchemaTrl)trlcbSchema.EditValue; }
        }

        [Description("Type of object"), Category("Database")]
        public string ObjectType
        {
            get { return trlcbType.Text; }
            set { trlcbType.SelectItemByName(value); }
        }

        [Description("Comment of object"), Category("Database")]
        public string ObjectComment
        {
            get { return txtComment.Text; }
            set { txtComment.Text = value; }
        }

        [Description("Temporary of object"), Category("Database")]
        public string ObjectTemporary
        {
            get
            {
                // Maps the shown item to clause text: NONE gives an empty string, GLOBAL gives
                // "GLOBAL TEMPORARY", and NO_LOGGING gives "NO LOGGING TEMPORARY". NO_LOGGING is
                // not among the items the Connection setter adds.
                string temporary = listTemporary.Text != "NONE" ? listTemporary.Text : string.Empty;
                if (listTemporary.Text == "NO_LOGGING")
                {
                    temporary = "NO LOGGING";
                }
                if (!string.IsNullOrEmpty(temporary))
                {
                    temporary += " TEMPORARY";
                }
                return temporary;
            }
            // The setter expects an item name such as GLOBAL, not the getter's form such as
            // "GLOBAL TEMPORARY".
            set { listTemporary.SelectItemByName(value); }
        }

        /// <summary>
        /// These properties expose the inner editors so callers can configure or handle them
        /// directly.
        /// </summary>
        [Description("Schema control")]
        public ComboBoxEdit SchemaControl
        {
            get { return trlcbSchema; }
        }

        [Description("Type control")]
        public ComboBoxEdit TypeControl
        {
            get { return trlcbType; }
        }

        [Description("Name control")]
        public TextEdit NameControl
        {
            get { return name; }
        }

        [Description("Comment control")]
        public TextEdit CommentControl
        {
            get { return txtComment; }
        }

        [Description("Temporary control")]
        public ComboBoxEdit TemporaryControl
        {
            get { return listTemporary; }
        }

        /// <summary>
        /// Declared without override, so it hides the base Enabled and is reached only through this
        /// type. It toggles the schema, name and type editors, leaves comment and temporary alone,
        /// and reports the schema combo's state.
        /// </summary>
        public bool Enabled
        {
            get { return trlcbSchema.Enabled; }
            set
            {
                trlcbSchema.Enabled = value;
                name.Enabled = value;
                trlcbType.Enabled = value;
            }
        }

        /// <summary>
        /// The Connection setter overwrites this label on every new connection, so set SchemaLabel
        /// after Connection.
        /// </summary>
        public string SchemaLabel
        {
            set
            {
                labelSchema.Text = value;
            }
            get
            {
                return labelSchema.Text;
            }
        }

        public string NameLabel
        {
            set
            {
                labelName.Text = value;
            }
            get
            {
                return labelName.Text;
            }
        }

        public string TypeLabel
        {
            set
            {
                labelType.Text = value;
            }
            get
            {
                return labelType.Text;
            }
        }

        public string CommentLabel
        {
            set
            {
                lbComment.Text = value;
            }
            get
            {
                return lbComment.Text;
            }
        }

        public string TemporaryLabel
        {
            set { lbTemporary.Text = value; }
            get
            {
                return lbTemporary.Text;
            }
        }
        #endregion Methods

        #region Event Handlers (3)

        /// <summary>
        /// Event Handler for the Database ComboBox 
        /// selectedIndex Changed event.  
        /// </summary>
        private void cbDatabase_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void NameSchemaControl_Load(object sender, EventArgs e)
        {
            // When the control loads, focus goes to the name box.
            this.ActiveControl = name;
            name.Focus();
        }

        private void trlcbSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Passes the combo's own EventArgs on to SchemaChanged subscribers, with this control
            // as the sender.
            EventHandler handler = (EventHandler)this.Events[schemaChangedEvent];
            if (handler != null)
                handler(this, e);
        }

        #endregion Event Handlers
    }
}
