using Quest.FastData;
using Quest.Toad.Odbc.LiveCache;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using System;
using System.Data.SqlClient;
using Quest.Toad.Odbc.Scheme.ColumnList;
using System.Text;
using DevExpress.XtraBars;
using Quest.Toad.Util;
using System.Data;
using System.Linq;
using Quest.Toad.ActionManagement;
using Quest.Toad.Odbc.Scheme.ScriptTab;

namespace Quest.Toad.Odbc.Scheme.ViewList
{
    /// <summary>
    /// View Trl.  Represents a single Odbc View.
    /// </summary>
    public sealed class ViewTrl : ObjectTrl, ITrlDrop, ITrlDropOption, ICloneable, ITrlSource, ITrlColumnList, ITrl
    {
        private bool _isSystemView;
        private bool _isMaterializedView;
        private string _subFolder;

        /// <summary>
        /// Creates a new Trl to handle a specific odbc view. 
        /// </summary>
        /// <param name="trl">Location</param>
        /// <param name="viewName">Name of the view</param>
        /// <param name="viewOwner">Owner of the view</param>
        /// <param name="conn">Toad connection</param>
        public ViewTrl(string trl, string viewName, string viewOwner, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(ViewTrl), trl, viewName, viewOwner), conn)
        {
        }

        /// <summary>
        /// A description of the view for the 'view properties' box.
        /// </summary>
        public override string Description
        {
            get
            {
                return "View " + ViewWithOwner;
            }
        }

        /// <summary>
        /// Convenient method to return the view name qualified with its owner.  Example adminuser.tableName
        /// </summary>
        public string ViewWithOwner
        {
            get
            {
                if (string.IsNullOrEmpty(Owner))
                {
                    return Name;
                }
                else
                {
                    return Owner + "." + Name;
                }
            }
        }

        /// <summary>
        /// Convenient method to return the view owner.
        /// </summary>
        public string Owner
        {
            get
            {
                // The owner is the first extra value of the location, which the constructor fills
                // from viewOwner. With no extra values the owner is empty.
                if (Parser.Extra != null && Parser.Extra.Length > 0)
                {
                    return Parser.Extra[0];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Whether this is a system view or not
        /// </summary>
        public bool IsSystemView
        {
            get { return _isSystemView; }
            set { _isSystemView = value; }
        }

        /// <summary>
        /// Gets or sets whether or not this is a MaterializedView
        /// </summary>
        public bool IsMaterializedView
        {
            get { return _isMaterializedView; }
            set { _isMaterializedView = value; }
        }

        /// <summary>
        /// Gets the name of the view, without any owner qualification.
        /// </summary>
        public override string Name
        {
            get
            {
                // Drop and create scripts use this unquoted name. Quoting is decided separately
                // when the SQL is built.
                return Parser.DatabaseObject; // returns the view name (with no owner syntax or double quotes)
            }
        }

        /// <summary>
        /// Wrap the extension trl data with jet-engine-specific super trl
        /// </summary>
        /// <param name="data">the data to wrap</param>
        /// <returns>the super trl object</returns>
        protected override object EncapsulateData(object data)
        {
            return new ViewCache(this, data);
        }

        #region ITrlDrop Members

        /// <summary>
        /// Gets the Odbc View drop options to prompt the user with.
        /// </summary>
        public object DropOptions
        {
            get { return new TableList.TableDropOptions(); }
        }

        /// <summary>
        /// Gets the Odbc View drop options for script generation.
        /// </summary>
        public object GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        /// <summary>
        /// Generates the Odbc View drop statement from the provided drop options.
        /// </summary>
        public string GetDropSql(object options)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("DROP VIEW ");

            // For a view named V with options whose Constraints is not Restrict, the text becomes
            // "DROP VIEW <object name> <member name>". The enum member name itself is written into
            // the SQL, so renaming a member changes the statement.
            sb.Append(TrlScheme.ObjectName(this));

            // If options is null or of another type, no constraint clause is added.
            TableList.TableDropOptions dropOptions = options as TableList.TableDropOptions;
            if (dropOptions != null &&
                dropOptions.Constraints != TableList.TableDropConstraint.Restrict)
            {
                sb.Append(string.Format(" {0}", dropOptions.Constraints));
            }

            return sb.ToString();
        }

        /// <summary>
        /// no extra handling needed when dropping a View
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Clone the TRL object to a new one.
        /// </summary>
        /// <returns>Cloned TRL</returns>
        public object Clone()
        {
            return new ViewTrl(Location, null, null, Connection);
        }

        #endregion

        #region ITrlSource Members

        /// <summary>
        /// reproduces the sql to create the current view
        /// </summary>
        public string Source
        {
            get
            {
                return RecreateSource;
            }
        }

        /// <summary>
        /// Recreate the create view statement.
        /// </summary>
        public string RecreateSource
        {
            get
            {
                // SingleOrDefault throws if more than one child location ends with "/SCRIPT".
                // GetTrls always appends one DDLScriptTrl with that suffix, so the tab definitions
                // must not add another.
                ITrl scriptTrl = GetTrls().SingleOrDefault(s => s.Location.EndsWith("/SCRIPT"));
                if (scriptTrl != null && scriptTrl is DDLScriptTrl)
                    return ((DDLScriptTrl)scriptTrl).DDLScript;

                StringBuilder SQL = new StringBuilder();

                SQL.Append("CREATE VIEW ");
                // Each identifier is quoted only when the scheme says it needs it, so plain names
                // stay unquoted in the script.
                if (Connection.Scheme.NeedsQuoteInSql(Connection, Name))
                {
                    SQL.Append(Connection.Scheme.Quote(Connection, Name, true));
                }
                else
                {
                    SQL.Append(Name);
                }

                SQL.AppendLine(" AS");

                SQL.Append("  SELECT ");

                // now insert the select columns based on the columns of the table
                TrlCollection columns = GetColumnTrls();
                foreach (ColumnTrl column in columns)
                {
                    if (Connection.Scheme.NeedsQuoteInSql(Connection, column.Name))
                    {
                        SQL.Append(Connection.Scheme.Quote(Connection, column.Name, true));
                    }
                    else
                    {
                        SQL.Append(column.Name);
                    }

                    SQL.Append(", ");
                }
                // For columns A and B the builder holds "SELECT A, B, ". Removing the single
                // character at Length-2 drops the last comma and keeps the space, giving "SELECT
                // A, B FROM".
                SQL.Remove(SQL.Length - 2, 1); // remove the last ", " from the column list

                // The table name placeholder is left for the user to fill in, because the column
                // list does not tell which table the view reads.
                SQL.Append("FROM <table_name>;");

                return SQL.ToString();
            }
        }


        #endregion

        #region ITrlImages Members

        /// <summary>
        /// Handle a ColumnList tab
        /// </summary>
        /// <returns>All the TRLs for the directory tab</returns>
        public TrlCollection GetColumnTrls()
        {
            // A new column list is built from this view's location on every call, so each Source
            // read queries the columns again.
            ColumnListTrl columnList = new ColumnListTrl(Location, Connection);
            return columnList.GetTrls();
        }

        /// <summary>
        /// The image index for a View
        /// </summary>
        public override int ImageIndex
        {
            get
            {
                // Materialized views get their own image. Selected and unselected images must
                // change together.
                if (IsMaterializedView)
                {
                    return 277;
                }
                return 115;
            }
        }

        /// <summary>
        /// The image index for a View
        /// </summary>
        public override int SelectedImageIndex
        {
            get
            {
                if (IsMaterializedView)
                {
                    return 277;
                }

                return 115;
            }
        }

        /// <summary>
        /// The image index for a View
        /// </summary>
        public override int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region ITrl Members
        /// <summary>
        /// Get/Set the subsection of the object tab that the object goes in. (for the Object tabs)
        /// </summary>
        public override string SubFolder
        {
            get
            {
                // A system view always goes under the localized "System Views" folder. The
                // setter's value is kept but ignored while IsSystemView is true.
                if (_isSystemView)
                    return Global.GetString("System Views");
                else
                    return _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }
        #endregion

        /// <summary>
        /// create and return a new instance of a TrlObject that carries out actions for the current branch object.
        /// if there is no branch-specific TrlObject implementation, TrlTreeGroup.BranchNode will be used by default.
        /// </summary>
        /// <returns></returns>
        public override TrlCollection GetTrls()
        {
            TrlCollection childTrls = new TrlCollection();

            // This cast throws InvalidCastException unless the connection is an
            // OdbcToadConnection.
            SchemeDefinition schemeDefinition = ((OdbcToadConnection)Connection).SchemeDefinition;
            TypeTrlDefinition type = schemeDefinition.GetType(Parser.Type);
            foreach (BaseTrlDefinition trlDefintion in type.TabTrls)
            {
                // Tab definitions the connection cannot handle are left out of the child list.
                if (trlDefintion.CanHandle(Connection))
                {
                    childTrls.Add(trlDefintion.BaseTrlImplementation.CreateTrl(Connection, Location, trlDefintion));
                }
            }

            if (schemeDefinition.SchemaType == type)
            {
                // For the schema type, one child per in-schema object type is added. Each child's
                // location has the object name cleared and the type replaced.
                TrlParser parser = new TrlParser(this);
                parser.DatabaseObject = null;
                foreach (TypeTrlDefinition schemaObjectType in schemeDefinition.Types)
                {
                    if (schemaObjectType.InSchema)
                    {
                        parser.Type = schemaObjectType.Id;
                        childTrls.Add(schemaObjectType.BaseTrlImplementation.CreateTrl(Connection, parser.Trl, schemaObjectType));
                    }
                }
            }
            // The script tab is always appended last, and it carries the materialized flag so its
            // DDL can tell the two kinds of view apart.
            childTrls.Add(new DDLScriptTrl(Location + "/SCRIPT", Connection) { IsMaterializedView = IsMaterializedView });

            return childTrls;
        }

        /// <summary>
        /// Create a new view in an edit tab
        /// </summary>
        public static void NewView(object sender, ItemClickEventArgs e)
        {
            EditorForm editor = new EditorForm();
            editor.ReceiveSql(
                "CREATE VIEW view_name AS\r\n" +
                "  SELECT column FROM table;\r\n");
            // The editor's own connection is overwritten only when one can be resolved from the
            // click.
            IConnection connection = ActionsRenderer.ResolveConnection(e);
            if (connection != null)
            {
                editor.Connection = connection;
            }
            Global.MainForm.AddDocument(editor);
        }

        /// <summary>
        /// Take the view definition and create an edit tab.
        /// </summary>
        public static void EditView(object sender, ITrl[] trls)
        {
            foreach (ITrl trl in trls)
            {
                // Selected objects of any other kind are skipped, so each selected view opens its
                // own editor tab.
                if (trl is ViewTrl)
                {
                    ViewTrl selectedView = (ViewTrl)trl;
                    EditorForm editor = new EditorForm();

                    String viewSource = selectedView.Source;
                    // Every occurrence of "CREATE VIEW" in the source is replaced, including any
                    // inside the view body or comments.
                    viewSource = viewSource.Replace("CREATE VIEW", "ALTER VIEW");

                    editor.ReceiveSql(viewSource);
                    editor.Connection = trl.Connection;
                    Global.MainForm.AddDocument(editor);
                }
            }
        }
    }
}
