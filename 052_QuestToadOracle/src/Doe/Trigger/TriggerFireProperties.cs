/*
 * Holds the settings of a trigger definition (owner and name, the object or level that fires it,
 * timing, event flags, correlation names and body) as properties described through
 * GlobalizedObject. The selector fields for base object type, event type, timing and for-each feed
 * PropertyFilter, which decides which of the other properties are listed. AlteringTrigger feeds
 * ForceReadOnly, which locks the name and owning schema. The object pickers are chained through
 * TrlEditor attributes: SchemaList reads the connection, TriggerOnSchema feeds the table and view
 * pickers, and TriggerOnViewWithNestedTables feeds the nested column picker. Clone copies every
 * field but shares the connection and ITrl objects.
 */
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Text;

namespace Quest.Toad.Oracle.Doe.Trigger
{
    /// <summary>
    /// The class is sealed, so the copy constructor only has to cover the fields declared here. Any
    /// field added below must also be copied in the private constructor, or Clone will leave it at
    /// its default.
    /// </summary>
    public sealed class TriggerFireProperties : GlobalizedObject, ICloneable
    {
        /// <summary>
        /// The only source for SchemaList. Clone hands the same connection object to the copy.
        /// </summary>
        private IConnection connection;
        /// <summary>
        /// Of these five selectors, PropertyFilter reads triggerOn, triggerWhen, triggerForEachEnum
        /// and triggerOnEvent. triggerActionType is only stored and copied.
        /// </summary>
        private TriggerOnEnum triggerOn;
        private TriggerWhenEnum triggerWhen;
        private TriggerForEachEnum triggerForEachEnum;
        private TriggerOnEventEnum triggerOnEvent;
        private TriggerActionTypeEnum triggerActionType;
        /// <summary>
        /// These ITrl references are stored as given, and a clone shares them with its source.
        /// </summary>
        private Quest.Toad.Trl.ITrl schema;
        private Quest.Toad.Trl.ITrl triggerOnSchema;
        private Quest.Toad.Trl.ITrl triggerOnTable;
        private Quest.Toad.Trl.ITrl triggerOnView;
        private Quest.Toad.Trl.ITrl triggerOnViewWithNestedTables;
        private Quest.Toad.Trl.ITrl triggerOnNestedTableColumn;
        private string name;
        private string whenClause;
        private string body;
        /// <summary>
        /// Null or empty means the default name is used. The getters write that default back into
        /// the field on first read.
        /// </summary>
        private string newAs;
        private string oldAs;
        private string parentAs;
        /// <summary>
        /// While true, ForceReadOnly makes Name and Schema read-only.
        /// </summary>
        private bool alteringTrigger;
        /// <summary>
        /// Each event flag is its own field. Nothing here clears a flag when PropertyFilter stops
        /// listing it, so a flag set earlier keeps its value after BaseObjectType, TriggerOnEvent
        /// or TriggerWhen change.
        /// </summary>
        private bool serverError;
        private bool logon;
        private bool startup;
        private bool logoff;
        private bool shutdown;
        private bool suspend;
        private bool alter;
        private bool analyze;
        private bool associateStats;
        private bool audit;
        private bool comment;
        private bool create;
        private bool disassociateStats;
        private bool drop;
        private bool grant;
        private bool noAudit;
        private bool rename;
        private bool revoke;
        private bool truncate;
        private bool ddl;
        /// <summary>
        /// A new instance starts enabled, and every event flag starts false.
        /// </summary>
        private bool enabled = true;
        private bool delete;
        private bool insert;
        private bool update;

        /// <summary>
        /// Uses the same "SchemaList" source as TriggerOnSchema, so both pick from the connection's
        /// schemas. ForceReadOnly's "Schema" case locks it while AlteringTrigger is true.
        /// </summary>
        [TrlEditor("SchemaList", TrlDisplayType.Short), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedNameAttribute("(Schema)"), GlobalizedCategory(" General"), PropertyOrder(2), GlobalizedDescriptionAttribute("The schema that will own the trigger."), Browsable(false)]
        public Quest.Toad.Trl.ITrl Schema
        {
            get { return schema; }
            set { this.schema = value; }
        }

        /// <summary>
        /// ForceReadOnly matches this property by the string "Name", so renaming the property would
        /// drop the read-only rule without any error.
        /// </summary>
        [PropertyEditorType(typeof(Toad.Editor.EditorControl)), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedName("(Name)"), GlobalizedCategory(" General"), PropertyOrder(1), GlobalizedDescriptionAttribute("The name of the trigger."), Browsable(false)]
        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Found by name from the TrlEditor attributes on Schema and TriggerOnSchema. It reads
        /// connection.SchemaTrl on every access, so the connection passed to the constructor must
        /// be non-null by the time this is read.
        /// </summary>
        [Browsable(false)]
        public Quest.Toad.Trl.ITrl SchemaList
        {
            get
            {
                return connection.SchemaTrl;
            }
        }

        /// <summary>
        /// Has no case in PropertyFilter or ForceReadOnly. It is kept as plain text and copied by
        /// Clone.
        /// </summary>
        [Browsable(false)]
        public string Body
        {
            get { return body; }
            set { this.body = value; }
        }

        /// <summary>
        /// Every named case in PropertyFilter checks this value. For example, Table lists
        /// TriggerOnSchema, TriggerOnTable, TriggerForEach, TriggerWhen, WhenClause, Delete, Insert
        /// and Update. Database drops TriggerOnSchema and lists TriggerOnEvent instead.
        /// </summary>
        [GlobalizedName("On"), GlobalizedCategory(" Trigger"), PropertyChange(true), PropertyOrder(1), GlobalizedDescriptionAttribute("The type of object that will fire the trigger.")]
        public TriggerOnEnum BaseObjectType
        {
            get { return triggerOn; }
            set { this.triggerOn = value; }
        }

        /// <summary>
        /// Listed only when BaseObjectType is Database or Schema. Empty lists the system event
        /// flags, filtered further by TriggerWhen. DDL lists the fourteen DDL statement flags. Any
        /// other value lists neither group.
        /// </summary>
        [GlobalizedName("Event Type"), GlobalizedCategory(" Trigger"), PropertyChange(true), PropertyOrder(2), GlobalizedDescriptionAttribute("The type of event that fires the trigger.")]
        public TriggerOnEventEnum TriggerOnEvent
        {
            get { return triggerOnEvent; }
            set { this.triggerOnEvent = value; }
        }

        /// <summary>
        /// TriggerOnTable and TriggerOnView draw their lists from this property by name.
        /// PropertyFilter hides it when the base object is Database.
        /// </summary>
        [TrlEditor("SchemaList", TrlDisplayType.Short), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedName("Schema"), GlobalizedCategory(" Trigger"), PropertyOrder(3), GlobalizedDescriptionAttribute("The schema of the object that fires the trigger.")]
        public Quest.Toad.Trl.ITrl TriggerOnSchema
        {
            get { return triggerOnSchema; }
            set { this.triggerOnSchema = value; }
        }

        /// <summary>
        /// Its TrlEditor takes its list from TriggerOnSchema, with "TABLE" as the type argument.
        /// PropertyFilter lists it only when BaseObjectType is Table.
        /// </summary>
        [TrlEditor("TriggerOnSchema", TrlDisplayType.List, "TABLE", null), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedName("Table"), GlobalizedCategory(" Trigger"), PropertyOrder(4), GlobalizedDescriptionAttribute("The table that fires the trigger.")]
        public Quest.Toad.Trl.ITrl TriggerOnTable
        {
            get { return triggerOnTable; }
            set { this.triggerOnTable = value; }
        }

        /// <summary>
        /// Shares PropertyOrder(4) with TriggerOnTable, and the display name "View" with
        /// TriggerOnViewWithNestedTables. PropertyFilter lists at most one of the three for any
        /// BaseObjectType, so the clash never shows.
        /// </summary>
        [TrlEditor("TriggerOnSchema", TrlDisplayType.List, "VIEW", null), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedName("View"), GlobalizedCategory(" Trigger"), PropertyOrder(4), GlobalizedDescriptionAttribute("The view that fires the trigger.")]
        public Quest.Toad.Trl.ITrl TriggerOnView
        {
            get { return triggerOnView; }
            set { this.triggerOnView = value; }
        }

        [TrlEditor("TriggerOnSchema", TrlDisplayType.List, "VIEWWITHNESTEDTABLE", null), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedName("View"), GlobalizedCategory(" Trigger"), PropertyOrder(4), GlobalizedDescriptionAttribute("The view with nested tables that fires the trigger.")]
        public Quest.Toad.Trl.ITrl TriggerOnViewWithNestedTables
        {
            get { return triggerOnViewWithNestedTables; }
            set { this.triggerOnViewWithNestedTables = value; }
        }

        /// <summary>
        /// Draws its list from the chosen TriggerOnViewWithNestedTables value with "/COLUMNS" as
        /// the last argument, not from the schema. It is listed only for NestedTableOfView.
        /// </summary>
        [TrlEditor("TriggerOnViewWithNestedTables", TrlDisplayType.Short, null, "/COLUMNS"), Required(typeof(TrlEditor)), Editor(typeof(RequiredEditor), typeof(UITypeEditor)), GlobalizedName("Nested Column"), GlobalizedCategory(" Trigger"), PropertyOrder(5), GlobalizedDescriptionAttribute("The column of the nested table that fires the trigger.")]
        public Quest.Toad.Trl.ITrl TriggerOnNestedTableColumn
        {
            get { return triggerOnNestedTableColumn; }
            set { this.triggerOnNestedTableColumn = value; }
        }

        /// <summary>
        /// For Database or Schema with event type Empty, After lists ServerError, Logon and
        /// Startup, and Before lists Logoff and Shutdown. Suspend is listed with either value.
        /// </summary>
        [GlobalizedName("Fire When"), GlobalizedCategory(" Trigger"), PropertyChange(true), PropertyOrder(6), GlobalizedDescriptionAttribute("Specifies when the trigger fires. Before or after the triggering action occurs.")]
        public TriggerWhenEnum TriggerWhen
        {
            get { return triggerWhen; }
            set { this.triggerWhen = value; }
        }

        /// <summary>
        /// Listed only for Table, but its value also gates NewAs, OldAs and ParentAs, which all
        /// need Empty. The field keeps its value when BaseObjectType changes, so a non-Empty value
        /// chosen for Table still hides them after a switch to View.
        /// </summary>
        [GlobalizedName("For Each"), GlobalizedCategory(" Trigger"), PropertyChange(true), PropertyOrder(7), GlobalizedDescriptionAttribute("Specifies that the trigger fires for each row or per statement for triggers on tables.")]
        public TriggerForEachEnum TriggerForEach
        {
            get { return triggerForEachEnum; }
            set { this.triggerForEachEnum = value; }
        }

        /// <summary>
        /// Neither PropertyFilter nor ForceReadOnly checks it, so it falls to the default case and
        /// is listed for every BaseObjectType.
        /// </summary>
        [GlobalizedName("Action Type"), GlobalizedCategory(" Trigger"), PropertyChange(true), PropertyOrder(8), GlobalizedDescriptionAttribute("Specifies whether the trigger uses a procedure call or a PL/Sql block.")]
        public TriggerActionTypeEnum TriggerActionType
        {
            get { return triggerActionType; }
            set { this.triggerActionType = value; }
        }

        /// <summary>
        /// Follows the same visibility rule as TriggerWhen. The text is stored as given and is not
        /// checked here.
        /// </summary>
        [GlobalizedName("When Clause"), GlobalizedCategory(" Trigger"), PropertyOrder(9), GlobalizedDescriptionAttribute("When clause of the trigger. It must evaluate to TRUE for the trigger to fire.")]
        public string WhenClause
        {
            get { return whenClause; }
            set { this.whenClause = value; }
        }

        [GlobalizedName("Enabled"), GlobalizedCategory(" Trigger"), PropertyOrder(10), GlobalizedDescriptionAttribute("Status of the trigger.")]
        public bool Enabled
        {
            get { return enabled; }
            set { this.enabled = value; }
        }

        /// <summary>
        /// Delete, Insert and Update are listed for Empty, Table, View and NestedTableOfView. They
        /// are separate fields, so any combination may be true at once.
        /// </summary>
        [GlobalizedName("Delete"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a row is removed from a table.")]
        public bool Delete
        {
            get { return delete; }
            set { this.delete = value; }
        }

        [GlobalizedName("Insert"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a row is added to a table.")]
        public bool Insert
        {
            get { return insert; }
            set { this.insert = value; }
        }

        [GlobalizedName("Update"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a column is changed.")]
        public bool Update
        {
            get { return update; }
            set { this.update = value; }
        }

        /// <summary>
        /// ServerError, Logon and Startup are listed together, only for Database or Schema with
        /// event type Empty and TriggerWhen After.
        /// </summary>
        [GlobalizedName("Server Error"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a server logs an error.")]
        public bool ServerError
        {
            get { return serverError; }
            set { this.serverError = value; }
        }

        [GlobalizedName("Logon"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a client application logs onto the database.")]
        public bool Logon
        {
            get { return logon; }
            set { this.logon = value; }
        }

        [GlobalizedName("Startup"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when the database opens.")]
        public bool Startup
        {
            get { return startup; }
            set { this.startup = value; }
        }

        /// <summary>
        /// Logoff and Shutdown are the Before counterpart of the After group above, with the same
        /// base object and event type conditions.
        /// </summary>
        [GlobalizedName("Logoff"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a client application logs off the database.")]
        public bool Logoff
        {
            get { return logoff; }
            set { this.logoff = value; }
        }

        [GlobalizedName("Shutdown"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when the database shuts down.")]
        public bool Shutdown
        {
            get { return shutdown; }
            set { this.shutdown = value; }
        }

        /// <summary>
        /// Unlike its neighbours it ignores TriggerWhen, so it stays listed whichever timing is
        /// chosen.
        /// </summary>
        [GlobalizedName("Suspend"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a transaction suspends due to a server error.")]
        public bool Suspend
        {
            get { return suspend; }
            set { this.suspend = value; }
        }

        /// <summary>
        /// Alter through DDL form the DDL group. It is listed only when TriggerOnEvent is DDL and
        /// BaseObjectType is Database or Schema.
        /// </summary>
        [GlobalizedName("Alter"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when an ALTER statement is executed.")]
        public bool Alter
        {
            get { return alter; }
            set { this.alter = value; }
        }

        [GlobalizedName("Analyze"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a database object is analyzed.")]
        public bool Analyze
        {
            get { return analyze; }
            set { this.analyze = value; }
        }

        /// <summary>
        /// The property is named AssocStats while the field uses the long form. PropertyFilter
        /// matches the property name "AssocStats", and DisassocStats works the same way.
        /// </summary>
        [GlobalizedName("Associate Statistics"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a database object has a statistics type associated with it.")]
        public bool AssocStats
        {
            get { return associateStats; }
            set { this.associateStats = value; }
        }

        [GlobalizedName("Audit"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a SQL statement or schema object is audited.")]
        public bool Audit
        {
            get { return audit; }
            set { this.audit = value; }
        }

        [GlobalizedName("Comment"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a comment is added to a database object.")]
        public bool Comment
        {
            get { return comment; }
            set { this.comment = value; }
        }

        [GlobalizedName("Create"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a database object is added to the data dictionary.")]
        public bool Create
        {
            get { return create; }
            set { this.create = value; }
        }

        [GlobalizedName("Disassociate Statistics"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a database object has a statistics type disassociated from it.")]
        public bool DisassocStats
        {
            get { return disassociateStats; }
            set { this.disassociateStats = value; }
        }

        [GlobalizedName("Drop"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a database object is removed from the data dictionary.")]
        public bool Drop
        {
            get { return drop; }
            set { this.drop = value; }
        }

        [GlobalizedName("Grant"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when privileges or roles are granted to another user or role.")]
        public bool Grant
        {
            get { return grant; }
            set { this.grant = value; }
        }

        [GlobalizedName("No Audit"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a NOAUDIT statement is issued.")]
        public bool NoAudit
        {
            get { return noAudit; }
            set { this.noAudit = value; }
        }

        [GlobalizedName("Rename"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a database object is renamed.")]
        public bool Rename
        {
            get { return rename; }
            set { this.rename = value; }
        }

        [GlobalizedName("Revoke"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when privileges are removed from a user or role.")]
        public bool Revoke
        {
            get { return revoke; }
            set { this.revoke = value; }
        }

        [GlobalizedName("Truncate"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when a table or cluster is truncated.")]
        public bool Truncate
        {
            get { return truncate; }
            set { this.truncate = value; }
        }

        /// <summary>
        /// This flag is one member of the DDL group. TriggerOnEventEnum.DDL is what lists the group
        /// at all.
        /// </summary>
        [GlobalizedName("DDL"), GlobalizedCategory("Triggering Event"), GlobalizedDescriptionAttribute("The trigger fires when any DDL executes.")]
        public bool DDL
        {
            get { return ddl; }
            set { this.ddl = value; }
        }

        /// <summary>
        /// Listed only when TriggerForEach is Empty and BaseObjectType is Empty, View or
        /// NestedTableOfView. Table is not among them, so it is never listed for Table.
        /// </summary>
        [GlobalizedName("New As"), GlobalizedCategory("Referencing"), GlobalizedDescriptionAttribute("New As correlation name. This is an alias for the trigger table.")]
        public string NewAs
        {
            get
            {
                // A null or empty value is replaced by NewAsDefault and stored. For example, after
                // NewAs = "" the next read returns NewAsDefault and keeps it in the field.
                if (newAs == null || newAs.Length == 0)
                    newAs = NewAsDefault;
                return newAs;
            }
            set { this.newAs = value; }
        }

        [GlobalizedName("Old As"), GlobalizedCategory("Referencing"), GlobalizedDescriptionAttribute("Old As correlation name. This is an alias for the trigger table.")]
        public string OldAs
        {
            get
            {
                // The same fallback as NewAs, using OldAsDefault.
                if (oldAs == null || oldAs.Length == 0)
                    oldAs = OldAsDefault;
                return oldAs;
            }
            set { this.oldAs = value; }
        }

        /// <summary>
        /// A narrower rule than NewAs and OldAs: it is listed only for NestedTableOfView with
        /// TriggerForEach Empty.
        /// </summary>
        [GlobalizedName("Parent As"), GlobalizedCategory("Referencing"), GlobalizedDescriptionAttribute("Parent As correlation name. This is an alias for the trigger table.")]
        public string ParentAs
        {
            get
            {
                if (parentAs == null || parentAs.Length == 0)
                    parentAs = ParentAsDefault;
                return parentAs;
            }
            set { this.parentAs = value; }
        }

        /// <summary>
        /// Static, and fetched from Global.GetString("NEW") on every read. NewAs stores the result
        /// once, so a later change in what GetString returns does not reach an instance that has
        /// already been read.
        /// </summary>
        [Browsable(false)]
        public static string NewAsDefault
        {
            get
            {
                return Global.GetString("NEW");
            }
        }

        [Browsable(false)]
        public static string OldAsDefault
        {
            get
            {
                return Global.GetString("OLD");
            }
        }

        [Browsable(false)]
        public static string ParentAsDefault
        {
            get
            {
                return Global.GetString("PARENT");
            }
        }

        /// <summary>
        /// Not browsable, but marked PropertyChange(true) like the selectors. Here it only has an
        /// effect through ForceReadOnly.
        /// </summary>
        [PropertyChange(true), Browsable(false)]
        public bool AlteringTrigger
        {
            get { return alteringTrigger; }
            set { this.alteringTrigger = value; }
        }

        /// <summary>
        /// Matches descriptors by property name. Name and Schema are read-only exactly while
        /// alteringTrigger is true, and this override never forces any other property read-only.
        /// For example, with AlteringTrigger true it returns true for "Schema" and false for
        /// "TriggerOnSchema".
        /// </summary>
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            string propertyName = oProp.Name;
            switch (propertyName)
            {
                case "Name":
                case "Schema":
                    return alteringTrigger;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Uses the current selector fields to decide, property by property, whether each one is
        /// listed. True means listed, as the case comments describe. A name with no case here,
        /// including a property after a rename, falls to the default and is always listed.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            string propertyName = oProp.Name;
            switch (propertyName)
            {
                case "TriggerOnEvent":
                    return triggerOn == TriggerOnEnum.Database || triggerOn == TriggerOnEnum.Schema;
                case "TriggerOnSchema":
                    // Visible for an empty type, Table, View, nested table of view, and Schema. It
                    // is not shown for Database.
                    return (triggerOn == TriggerOnEnum.Empty || triggerOn == TriggerOnEnum.Table || triggerOn == TriggerOnEnum.View || triggerOn == TriggerOnEnum.NestedTableOfView || triggerOn == TriggerOnEnum.Schema);
                case "TriggerForEach":
                case "TriggerOnTable":
                    return triggerOn == TriggerOnEnum.Table;
                case "TriggerOnView":
                    return triggerOn == TriggerOnEnum.View;
                case "TriggerOnViewWithNestedTables":
                    return triggerOn == TriggerOnEnum.NestedTableOfView;
                case "NewAs":
                case "OldAs":
                    // With View and TriggerForEach Empty, NewAs and OldAs are listed but ParentAs
                    // is not. With NestedTableOfView, all three are listed.
                    return triggerForEachEnum == TriggerForEachEnum.Empty && (triggerOn == TriggerOnEnum.Empty || triggerOn == TriggerOnEnum.View || triggerOn == TriggerOnEnum.NestedTableOfView);
                case "ParentAs":
                    return triggerForEachEnum == TriggerForEachEnum.Empty && triggerOn == TriggerOnEnum.NestedTableOfView;
                case "TriggerOnNestedTableColumn":
                    return triggerOn == TriggerOnEnum.NestedTableOfView;
                case "WhenClause":
                case "TriggerWhen":
                    // The timing and the when clause are hidden for View and nested table of
                    // view. They show only for an empty type, Table, Database and Schema.
                    return (triggerOn == TriggerOnEnum.Empty || triggerOn == TriggerOnEnum.Table || triggerOn == TriggerOnEnum.Database || triggerOn == TriggerOnEnum.Schema);
                case "Delete":
                case "Insert":
                case "Update":
                    // Delete, Insert and Update show for an empty type, Table, View and nested
                    // table of view.
                    return (triggerOn == TriggerOnEnum.Empty || triggerOn == TriggerOnEnum.Table || triggerOn == TriggerOnEnum.View || triggerOn == TriggerOnEnum.NestedTableOfView);
                case "ServerError":
                case "Logon":
                case "Startup":
                    // Example: with Database, event type Empty and timing After, ServerError,
                    // Logon, Startup and Suspend are listed. Switching to Before swaps the first
                    // three for Logoff and Shutdown.
                    return triggerOnEvent == TriggerOnEventEnum.Empty && (triggerOn == TriggerOnEnum.Database || triggerOn == TriggerOnEnum.Schema) && triggerWhen == TriggerWhenEnum.After;
                case "Logoff":
                case "Shutdown":
                    return triggerOnEvent == TriggerOnEventEnum.Empty && (triggerOn == TriggerOnEnum.Database || triggerOn == TriggerOnEnum.Schema) && triggerWhen == TriggerWhenEnum.Before;
                case "Suspend":
                    return triggerOnEvent == TriggerOnEventEnum.Empty && (triggerOn == TriggerOnEnum.Database || triggerOn == TriggerOnEnum.Schema);
                case "Alter":
                case "Analyze":
                case "AssocStats":
                case "Audit":
                case "Comment":
                case "Create":
                case "DisassocStats":
                case "Drop":
                case "Grant":
                case "NoAudit":
                case "Rename":
                case "Revoke":
                case "Truncate":
                case "DDL":
                    // The DDL group needs event type DDL and the system group needs Empty, so for
                    // any one event type at most one of the two groups is listed.
                    return triggerOnEvent == TriggerOnEventEnum.DDL && (triggerOn == TriggerOnEnum.Database || triggerOn == TriggerOnEnum.Schema);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Keeps the connection for SchemaList. Every other field starts at its default, with
        /// enabled set to true.
        /// </summary>
        public TriggerFireProperties(IConnection connection) : base()
        {
            this.connection = connection;
        }

        /// <summary>
        /// Copies each field declared in this class one by one; the base part is built by its
        /// parameterless constructor. Enums, booleans and strings carry over as values or immutable
        /// references, while the connection and ITrl fields become shared with the source.
        /// </summary>
        private TriggerFireProperties(TriggerFireProperties triggerFireProperties)
        {
            this.connection = triggerFireProperties.connection;
            this.triggerOn = triggerFireProperties.triggerOn;
            this.triggerWhen = triggerFireProperties.triggerWhen;
            this.triggerForEachEnum = triggerFireProperties.triggerForEachEnum;
            this.triggerOnEvent = triggerFireProperties.triggerOnEvent;
            this.triggerActionType = triggerFireProperties.triggerActionType;
            this.schema = triggerFireProperties.schema;
            this.triggerOnSchema = triggerFireProperties.triggerOnSchema;
            this.triggerOnTable = triggerFireProperties.triggerOnTable;
            this.triggerOnView = triggerFireProperties.triggerOnView;
            this.triggerOnViewWithNestedTables = triggerFireProperties.triggerOnViewWithNestedTables;
            this.triggerOnNestedTableColumn = triggerFireProperties.triggerOnNestedTableColumn;
            this.name = triggerFireProperties.name;
            this.whenClause = triggerFireProperties.whenClause;
            this.body = triggerFireProperties.body;
            // Copies the stored correlation fields, not the getter results. A name that was never
            // read stays unset in the copy until its own getter runs.
            this.newAs = triggerFireProperties.newAs;
            this.oldAs = triggerFireProperties.oldAs;
            this.parentAs = triggerFireProperties.parentAs;
            this.alteringTrigger = triggerFireProperties.alteringTrigger;
            this.serverError = triggerFireProperties.serverError;
            this.logon = triggerFireProperties.logon;
            this.startup = triggerFireProperties.startup;
            this.logoff = triggerFireProperties.logoff;
            this.shutdown = triggerFireProperties.shutdown;
            this.suspend = triggerFireProperties.suspend;
            this.alter = triggerFireProperties.alter;
            this.analyze = triggerFireProperties.analyze;
            this.associateStats = triggerFireProperties.associateStats;
            this.audit = triggerFireProperties.audit;
            this.comment = triggerFireProperties.comment;
            this.create = triggerFireProperties.create;
            this.disassociateStats = triggerFireProperties.disassociateStats;
            this.drop = triggerFireProperties.drop;
            this.grant = triggerFireProperties.grant;
            this.noAudit = triggerFireProperties.noAudit;
            this.rename = triggerFireProperties.rename;
            this.revoke = triggerFireProperties.revoke;
            this.truncate = triggerFireProperties.truncate;
            this.ddl = triggerFireProperties.ddl;
            this.enabled = triggerFireProperties.enabled;
            this.delete = triggerFireProperties.delete;
            this.insert = triggerFireProperties.insert;
            this.update = triggerFireProperties.update;
        }

        /// <summary>
        /// Implements ICloneable through the private copy constructor. Changing a selector or flag
        /// on the result leaves the source unchanged, but both still point at the same ITrl and
        /// connection objects.
        /// </summary>
        public object Clone()
        {
            return new TriggerFireProperties(this);
        }
    }
}
