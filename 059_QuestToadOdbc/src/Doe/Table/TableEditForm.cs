/*
 * Builds and runs a CREATE TABLE script for an ODBC connection from a name, a schema, an optional
 * temporary scope, columns and constraints entered in child controls. GetScript first checks that
 * a name is present. It then builds a parser entry for the new table and fills one notification,
 * with column lines from CreateColumns followed by key, unique, check and foreign key clauses from
 * CreateTableConstraints. Execute runs that text through a script engine and reports a native ODBC
 * failure; on success it raises an object alert for each notification. Initialize passes the
 * shared Trl and the mode flags to the child controls, and removes the constraints page for two
 * ODBC source types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.Processing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Doe.Base;
using Quest.Toad.Doe.Components;
using Quest.Toad.NativeOdbc;

namespace Quest.Toad.Odbc.Doe.Table
{
    public partial class TableEditForm : BaseDoeForm
    {
        /// <summary>
        /// Object type string written into the parser for a new table, and compared against the
        /// incoming parser type in HandleType.
        /// </summary>
        protected const string TableType = "TABLE";

        /// <summary>
        /// Set in Initialize by the second ODBC type check; CreateColumns then leaves out the
        /// length suffix on STRING columns.
        /// </summary>
        private bool isImpala;

        /// <summary>
        /// InitializeComponent calls the virtual control factories, so any override of them runs
        /// before a derived class's constructor body has set its own fields.
        /// </summary>
        public TableEditForm()
        {
            InitializeComponent();
            // Tells the base form which object kind is edited, using the enum name of the table
            // object type.
            DatabaseType = ToadObjectType.Table.ToString();
        }

        #region Protected overrides

        protected override void Dispose(bool disposing)
        {
            // components holds the error provider created in InitializeComponent, so disposing it
            // here releases that provider with the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Passes the current Trl and the alter and create-like flags to the child controls, and
        /// adapts the pages to the ODBC source type.
        /// </summary>
        protected override void Initialize()
        {
            nameSchemaControl.Trl = Trl;
            tableColumnsControl.IsAlter = IsAlter;
            tableColumnsControl.IsCreateLike = IsCreateLike;
            if (IsCreateLike)
            {
                // A create-like copy starts without a name, so the user has to enter one;
                // CheckForErrors reports Missing Name while it stays empty.
                nameSchemaControl.ObjectName = string.Empty;
            }
            tableColumnsControl.Trl = Trl;

            // The connection type checks run only at run time, not in the Windows Forms designer.
            if (!DesignMode)
            {
                // To prevent Excel crash, this is not ideal implementation
                if (this.Trl.Connection is OdbcToadConnection && ((OdbcToadConnection) this.Trl.Connection).OdbcDBType.Equals("Excel", StringComparison.InvariantCultureIgnoreCase))
                {
                    doePageControlTable.Visible = false;
                    Pages.Remove(doePageControlTable);
                }
                else if (this.Trl.Connection is OdbcToadConnection && ((OdbcToadConnection)this.Trl.Connection).OdbcDBType.Equals("Impala", StringComparison.InvariantCultureIgnoreCase))
                {
                    // This source gets the same page removal, plus reduced column editing and the
                    // flag that CreateColumns checks later.
                    doePageControlTable.Visible = false; 
                    Pages.Remove(doePageControlTable);
                    tableColumnsControl.DisableForImpala();
                    this.isImpala = true;
                }
            }

            tableConstraintsControl.IsAlter = IsAlter;
            tableConstraintsControl.IsCreateLike = IsCreateLike;
            tableConstraintsControl.Trl = Trl;
        }

        /// <summary>
        /// Accepts a Trl only if it uses this form's connection, names the TABLE type and carries a
        /// non-empty object name.
        /// </summary>
        protected override bool HandleType(ITrl trl)
        {
            if (trl.Connection == Connection && trl.Parser.Type == TableType && !string.IsNullOrEmpty(trl.Parser.DatabaseObject))
            {
                return true;
            }
            return false;
        }

        #endregion

        /// <summary>
        /// These accessors expose the child controls to derived forms, for example for use in an
        /// AlterTable override.
        /// </summary>
        protected TableColumnsControl TableColumnsCtrl
        {
            get { return tableColumnsControl; }
        }
        protected TableConstraintsControl TableConstraintsCtrl
        {
            get { return tableConstraintsControl; }
        }
        protected NameSchemaControl NameSchemaControl
        {
            get { return nameSchemaControl; }
        }
        
        /// <summary>
        /// Factory hooks called from InitializeComponent; a derived form can override them to
        /// supply its own column or constraint controls.
        /// </summary>
        protected virtual TableColumnsControl CreateTableColumnsControl()
        {
            return new TableColumnsControl();
        }
        protected virtual TableConstraintsControl CreateTableConstraintsControl()
        {
            return new TableConstraintsControl();
        }

        /// <summary>
        /// Clears earlier error icons, validates, and returns either an error notice or a single
        /// Create or Modify notification.
        /// </summary>
        public override ScriptInfo GetScript()
        {
            errorProvider.Clear();
            ScriptInfo si = new ScriptInfo();
            CheckForErrors(si);
            NotificationInfo ni;
            // When there are errors, the returned notification carries only the two message lines
            // and no table statement.
            if (si.Errors.Count > 0)
            {
                ni = new NotificationInfo(ObjectActivity.Create, Trl);
                ni.Append(Global.GetString("-- Errors encountered generating script"));
                ni.Append("\n");
                ni.Append(Global.GetString("-- Select items in the error list to the left"));
                si.NotificationInfo.Add(ni);
                return si;
            }
            // Create and create-like both produce a full CREATE TABLE statement; every other mode
            // goes to the Modify branch.
            if (IsCreate || IsCreateLike)
            {
                ITrlScheme sch = Connection.Scheme;
                TrlParser parser = new TrlParser(Connection.TypeTrl);
                parser.Type = TableType;
                parser.Schema = nameSchemaControl.ObjectSchema;

                // Fix for RTWTOAD-1137: QDS gets confused with names with a period (.). Create throws errors and other operations like comment, permission won't be performed since the logic in trl.cs does not work.
                // We have not done anything to TrlParser to make the proper behaviour. 
                string ObjectName = nameSchemaControl.ObjectName;
                // Example: 'sales.orders' gives Extra ['sales'] and object 'orders'; for 'a.b.c'
                // only 'a' and 'b' are used.
                string[] nameList = ObjectName.Split('.');
                if (nameList.Length > 1)
                {
                    parser.Extra = new string[] { nameList[0] };
                    parser.DatabaseObject = sch.Unquote(Connection, nameList[1], true);
                }
                else
                {
                    parser.DatabaseObject = sch.Unquote(Connection, nameSchemaControl.ObjectName, true);
                }

                // end of fix for RTWTOAD-1137

                ITrl trl = TrlScheme.CreateTrl(parser.Trl, Connection);

                // The notification is bound to the new table's Trl, not the form's Trl, so the
                // alert sent after execution names the created table.
                ni = new NotificationInfo(ObjectActivity.Create, trl);

                ni.Append("CREATE ");
                // In the designer the three scope boxes share radio group 0, so only one can be
                // checked. Default adds no word: Global gives 'CREATE GLOBAL TEMPORARY TABLE ',
                // Default gives 'CREATE TEMPORARY TABLE '.
                if (checkEditTemporary.Checked)
                {
                    string scope = string.Empty;
                    if (checkEditGlobal.Checked)
                    {
                        scope = "GLOBAL ";
                    }
                    else if (checkEditLocal.Checked)
                    {
                        scope = "LOCAL ";
                    }
                    ni.Append(string.Format("{0}{1} ", scope, "TEMPORARY"));
                }
                ni.Append("TABLE ");
                ni.Append(sch.GetObjectName(trl, sch));
                // Shape produced: 'CREATE TABLE name (\n\tcol1 type,\n\tcol2 type,\n\t PRIMARY KEY
                // (col1) \n) '. Columns must come before constraints, because the constraint
                // separator assumes the columns are already written.
                ni.Append(" (\n");
                CreateColumns(ni, si);
                CreateTableConstraints(ni, si);
                ni.Append(" \n) ");
            }
            else
            {
                // Other modes produce a Modify notification whose body comes only from AlterTable,
                // and only when IsAlter is set.
                ni = new NotificationInfo(ObjectActivity.Modify, Trl);
                if (IsAlter)
                {
                    AlterTable(ni, si);
                }
            }
            si.NotificationInfo.Add(ni);
            return si;
        }
        /// <summary>
        /// Extension point for derived forms; this class adds nothing here, so its alter
        /// notification carries no SQL.
        /// </summary>
        protected virtual void AlterTable(NotificationInfo ninfo, ScriptInfo script)
        {

        }
        /// <summary>
        /// Writes one tab-indented line per column, joined by ',\n': the name, quoted when the
        /// scheme requires it, then the type text, an optional size, DEFAULT and NOT NULL.
        /// </summary>
        protected virtual void CreateColumns(NotificationInfo ninfo, ScriptInfo si)
        {
            bool first = true;
            foreach (ColumnProperties col in tableColumnsControl.Columns)
            {
                if (!first)
                {
                    ninfo.Append(",\n");
                }
                first = false;
                ITrlScheme sch = Connection.Scheme;
                ninfo.Append("\t");
                if (sch.NeedsQuoteInSql(Connection, col.ColumnName))
                {
                    ninfo.Append(sch.Quote(Connection, col.ColumnName, true));
                }
                else {
                    ninfo.Append(col.ColumnName);
                }
                ninfo.Append(" ");
                string data = col.DataType.Name;
                Boolean bFormatColumns = true;
                // Interval types are rebuilt by FormatIntervalType with each precision placed
                // after its unit name; bFormatColumns stays true on this path.
                if (data.StartsWith("Interval", StringComparison.InvariantCultureIgnoreCase))
                {
                    ninfo.Append(FormatIntervalType(data, col));
                }
                else if (data.Contains("()"))
                {
                    ninfo.Append(data.Replace("()", string.Format("({0})", col.Length)));
                    bFormatColumns = false;
                }
                else
                {
                    ninfo.Append(data);
                }

                // Fix for 96379
                if (this.isImpala && col.DataType.Name.Equals("STRING"))
                {
                    bFormatColumns = false;
                }

                // Otherwise a visible length is appended after a space, so 'varchar' with Length
                // 20 gives 'varchar (20)'.
                if (col.LengthVisible & bFormatColumns)
                {
                    ninfo.Append(string.Format(" ({0})", col.Length));
                }
                // Precision and scale give ' (10, 2)'; precision alone gives ' (10)', except on
                // interval types, where FormatIntervalType has already placed it.
                if (col.PrecisionVisible)
                {
                    if (col.ScaleVisible)
                    {
                        ninfo.Append(string.Format(" ({0}, {1})", col.Precision, col.Scale));
                    }
                    else
                    {
                        if (data.IndexOf("interval", StringComparison.InvariantCultureIgnoreCase) < 0)
                        {
                            ninfo.Append(string.Format(" ({0})", col.Precision));
                        }
                    }
                }
                // a serial column's default is its own new sequence (PostgreSQL refuses a second default)
                if (!string.IsNullOrEmpty(col.DefaultValue) && !data.EndsWith("serial", StringComparison.InvariantCultureIgnoreCase))
                {
                    // a default read from the server is already a quoted literal ('abc')
                    if ((data.StartsWith("Char", StringComparison.InvariantCultureIgnoreCase) || data.StartsWith("Varchar", StringComparison.InvariantCultureIgnoreCase)) && !col.DefaultValue.StartsWith("'"))
                    {
                        // Example: a Varchar default O'Brien becomes DEFAULT 'O''Brien', because
                        // doubling the quote keeps the literal intact. The 'Char' test also
                        // matches names such as 'Character varying'.
                        ninfo.Append(string.Format(" DEFAULT '{0}'", col.DefaultValue.Replace("'", "''")));
                    }
                    else
                    {
                        // Other types, and char defaults that already start with a quote, are
                        // written verbatim, so numbers and expressions pass through unchanged.
                        ninfo.Append(string.Format(" DEFAULT {0}", col.DefaultValue));
                    }
                }
                // A nullable column adds no NULL keyword.
                if (col.NotNull)
                {
                    ninfo.Append(" NOT NULL ");
                }
            }
        }

        /// <summary>
        /// Rewrites a space-separated interval type name so the first unit carries Precision and
        /// each later '(%d)' unit carries SecondaryPrecision. Example: 'Interval day(%d) to
        /// second(%d)' with Precision 2 and SecondaryPrecision 6 becomes 'Interval day(2) to
        /// second(6) ', with a trailing space.
        /// </summary>
        private string FormatIntervalType(string typeName, ColumnProperties columnProperties)
        {
            if (string.IsNullOrEmpty(typeName))
                return typeName;

            StringBuilder sbIntervalRes = new StringBuilder();

            // analyse interval type and place frac_precision in brackets for relevant phrases
            string[] arTypeNamePart = typeName.Split(' ');

            // Word 0 is the type keyword and is always copied as is. Word 1 is the leading unit,
            // unless it is 'fraction'. Later words are rewritten only if they contain '(%d)'.
            int iTypeNamePartIndex = 0;

            foreach (string strTypeNamePart in arTypeNamePart)
            {
                // if inner part of interval declaration is fraction then frac_precision(2) is not corresponding to this part
                if ((iTypeNamePartIndex == 1 && !strTypeNamePart.Equals("fraction", StringComparison.InvariantCultureIgnoreCase)) ||
                    (iTypeNamePartIndex > 1 && strTypeNamePart.Contains("(%d)")))
                {
                    // get duplicate
                    string strTypeNamePartCopy = strTypeNamePart.Clone().ToString();

                    // Everything from the opening parenthesis onward is dropped, leaving the bare
                    // unit name.
                    if (strTypeNamePartCopy.Contains("(%d)"))
                    {
                        strTypeNamePartCopy = strTypeNamePart.Substring(0, strTypeNamePart.IndexOf('('));
                    }

                    // append interval type name
                    sbIntervalRes.Append(strTypeNamePartCopy);

                    // Word 1 takes Precision even without a placeholder: 'Interval year to month'
                    // with Precision 3 gives 'Interval year(3) to month '. A zero precision leaves
                    // the unit bare.
                    if (iTypeNamePartIndex == 1 && columnProperties.Precision > 0)
                    {
                        sbIntervalRes.Append("(");
                        sbIntervalRes.Append(columnProperties.Precision);
                        sbIntervalRes.Append(") ");
                    }
                    else if (iTypeNamePartIndex > 1 && columnProperties.SecondaryPrecision > 0)
                    {
                        sbIntervalRes.Append("(");
                        sbIntervalRes.Append(columnProperties.SecondaryPrecision);
                        sbIntervalRes.Append(") ");
                    }
                    else
                    {
                        sbIntervalRes.Append(" ");
                    }
                }
                else
                {
                    // Words that are not rewritten, such as a leading 'fraction' or connectors
                    // like 'to', are copied with one trailing space.
                    sbIntervalRes.Append(strTypeNamePart + " ");
                }

                iTypeNamePartIndex++;
            }

            return sbIntervalRes.ToString();
        }

        /// <summary>
        /// Appends the table-level clauses after the columns: the primary key from flagged columns,
        /// then one line per constraint with optional name, UNIQUE, CHECK, FOREIGN KEY and
        /// DEFERRABLE parts.
        /// </summary>
        private void CreateTableConstraints(NotificationInfo ninfo, ScriptInfo si)
        {
            // Reused across constraints and cleared before each UNIQUE list; its ToString joins
            // the entries with commas.
            CommaDelimitedStringCollection col = new CommaDelimitedStringCollection();
            ITrlScheme sch = this.Connection.Scheme;
            // Primary key first

            if (!string.IsNullOrEmpty(GetPrimaryKeyColumnList()))
            {
                // The leading ',\n' relies on at least one column line being written already,
                // which holds whenever a column is flagged as a key.
                ninfo.Append(",\n");
                ninfo.Append("\t");
                ninfo.Append(string.Format(" PRIMARY KEY ({0})", GetPrimaryKeyColumnList()));
            }


            bool first = true;
            foreach (ConstraintProperties cp in tableConstraintsControl.Constraints)
            {
                // Each constraint line gets a leading ',\n' when columns exist; with no columns,
                // the first constraint opens the list directly.
                if ((first && tableColumnsControl.Columns.Count > 0) || !first)
                {
                    ninfo.Append(",\n");
                }

                first = false;
                ninfo.Append("\t");
                // The localized 'Unnamed' placeholder counts as no name, so no CONSTRAINT clause
                // is written for it.
                if (!string.IsNullOrEmpty(cp.ConstraintName) && cp.ConstraintName != Global.GetString("Unnamed"))
                {
                    ninfo.Append(string.Format(" CONSTRAINT {0}", cp.ConstraintName));
                }
                // A single constraint row can combine UNIQUE, CHECK and FOREIGN KEY text; each
                // part is appended when its property is set.
                if (cp.Unique != null && cp.Unique.Count > 0)
                {
                    col.Clear();
                    foreach (ITrl trl in cp.Unique)
                    {
                        if (sch.NeedsQuoteInSql(Connection, trl.Name))
                        {
                            col.Add(sch.Quote(Connection, trl.Name, true));
                        }
                        else
                        {
                            col.Add(trl.Name);
                        }
                    }
                    ninfo.Append(string.Format(" UNIQUE ({0})", col));
                }
                if (!string.IsNullOrEmpty(cp.CheckExpression))
                {
                    ninfo.Append(string.Format(" CHECK ({0})", cp.CheckExpression));
                }
                // FK is a bit more complex
                if (cp.ReferenceSchema != null && cp.ReferenceTable != null)
                {
                    // Both list helpers may add a ScriptError to si and return the error message
                    // instead of columns; that message then appears inside the generated clause.
                    string fkCol = GetForeignKeyColumnList(cp, si);
                    string refCol = GetReferenceColumnList(cp, si);
                    if (!string.IsNullOrEmpty(refCol))
                    {
                        // An empty reference list leaves out the parentheses, so only 'REFERENCES
                        // table ' is written.
                        refCol = string.Format("({0})", refCol);
                    }
                    ninfo.Append(string.Format(" FOREIGN KEY ({0}) REFERENCES {1} {2}", fkCol, sch.GetObjectName(cp.ReferenceTable, sch), refCol));
                    // MATCH SIMPLE and NO ACTION are left out; any other choice is written
                    // upper-cased.
                    if (cp.Match != MatchEnum.Simple)
                    {
                        ninfo.Append(string.Format(" MATCH {0}", cp.Match.ToString().ToUpper()));
                    }
                    if (cp.OnDeleteAction != ConstraintActionEnum.NoAction)
                    {
                        ninfo.Append(string.Format(" ON DELETE {0}", cp.OnDeleteAction.GlobalizedName().ToUpper()));
                    }
                    if (cp.OnUpdateAction != ConstraintActionEnum.NoAction)
                    {
                        ninfo.Append(string.Format(" ON UPDATE {0}", cp.OnUpdateAction.GlobalizedName().ToUpper()));
                    }
                }
                if (cp.Deferrable)
                {
                    ninfo.Append(string.Format(" DEFERRABLE INITIALLY {0}", cp.Initially.ToString().ToUpper()));
                }
            }
        }
        /// <summary>
        /// Only the name is checked before generation; the foreign key helpers add column errors
        /// later, during generation.
        /// </summary>
        private void CheckForErrors(ScriptInfo script)
        {
            if (string.IsNullOrEmpty(nameSchemaControl.ObjectName))
            {
                // The error refers to the columns page, the name and schema control and its name
                // box, so selecting the error can focus that box.
                ScriptError se = new ScriptError(Global.GetString("Missing Name"), Global.GetString("You need to enter a name"), doePageControlColumns, nameSchemaControl, nameSchemaControl.NameControl);
                script.Errors.Add(se);
                errorProvider.SetError(nameSchemaControl.NameControl, se.Description);
            }
        }
        /// <summary>
        /// Runs when an error in the list is selected: if its extra context is a control, that
        /// control gets the error icon and focus.
        /// </summary>
        private void TableEditForm_SelectErrorContext(object sender, SelectErrorContextArgs args)
        {
            if (args.Context.ExtraContext != null)
            {
                Control ctrl = args.Context.ExtraContext as Control;
                if (ctrl != null)
                {
                    errorProvider.SetError(ctrl, args.ScriptError.Description);
                    ctrl.Select();
                }
            }
        }
        /// <summary>
        /// For a new table, focus starts on the name and schema control.
        /// </summary>
        private void TableEditForm_Load(object sender, EventArgs e)
        {
            if (IsCreate || IsCreateLike)
            {
                Focus();
                nameSchemaControl.Focus();
                ActiveControl = nameSchemaControl;
            }
        }
        /// <summary>
        /// Keeps the constraints control's column list equal to the columns control's list, so
        /// constraint column choices follow the edits.
        /// </summary>
        private void tableColumnsControl_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            tableConstraintsControl.Columns = tableColumnsControl.Columns;
        }

        /// <summary>
        /// Collects the columns whose PrimaryKey equals 1, quoted as needed, as a comma-separated
        /// list; an empty string means no key clause.
        /// </summary>
        private string GetPrimaryKeyColumnList()
        {
            CommaDelimitedStringCollection col = new CommaDelimitedStringCollection();
            ITrlScheme sch = Connection.Scheme;
            foreach (ColumnProperties pi in tableColumnsControl.Columns)
            {
                if (pi.PrimaryKey == 1)
                {
                    if (sch.NeedsQuoteInSql(Connection, pi.ColumnName))
                    {
                        col.Add(sch.Quote(Connection, pi.ColumnName, true));
                    }
                    else
                    {
                        col.Add(pi.ColumnName);
                    }
                }
            }
            return col.ToString();
        }
        /// <summary>
        /// Builds a foreign key's local column list. When that list is null, it records a Foreign
        /// Key Error pointing at page index 1 and returns the message text itself.
        /// </summary>
        protected string GetForeignKeyColumnList(ConstraintProperties constraintProperties, ScriptInfo si)
        {
            CommaDelimitedStringCollection col = new CommaDelimitedStringCollection();
            ITrlScheme sch = this.Connection.Scheme;
            if (constraintProperties.ForeignKeyColumns == null)
            {
                string error = Global.GetString("Missing source columns");
                ScriptError se = new ScriptError("Foreign Key Error", error,
                    Pages[1],
                    tableConstraintsControl);
                si.Errors.Add(se);
                return error;
            }
            foreach (ITrl trl in constraintProperties.ForeignKeyColumns)
            {
                if (sch.NeedsQuoteInSql(Connection, trl.Name))
                {
                    col.Add(sch.Quote(Connection, trl.Name, true));
                }
                else
                {
                    col.Add(trl.Name);
                }
            }
            return col.ToString();
        }
        /// <summary>
        /// Follows the same pattern for the referenced columns, with its own error message.
        /// </summary>
        protected string GetReferenceColumnList(ConstraintProperties constraintProperties, ScriptInfo si)
        {
            CommaDelimitedStringCollection col = new CommaDelimitedStringCollection();
            ITrlScheme sch = this.Connection.Scheme;
            if (constraintProperties.ReferenceColumns == null)
            {
                string error = Global.GetString("Missing reference columns");
                ScriptError se = new ScriptError("Foreign Key Error", error,
                    Pages[1],
                    tableConstraintsControl);
                si.Errors.Add(se);
                return error;
            }
            foreach (ITrl trl in constraintProperties.ReferenceColumns)
            {
                if (sch.NeedsQuoteInSql(Connection, trl.Name))
                {
                    col.Add(sch.Quote(Connection, trl.Name, true));
                }
                else
                {
                    col.Add(trl.Name);
                }
            }
            return col.ToString();
        }
        /// <summary>
        /// The scope boxes are usable only while Temporary is checked, which matches GetScript
        /// reading them only in that case.
        /// </summary>
        private void checkEditTemporary_CheckedChanged(object sender, EventArgs e)
        {
            checkEditDefault.Enabled = checkEditGlobal.Enabled = checkEditLocal.Enabled = checkEditTemporary.Checked;
        }
        /// <summary>
        /// Generates and runs the script. Returns false when the base error check rejects it or a
        /// native ODBC error occurs, and true otherwise.
        /// </summary>
        public override bool Execute()
        {
            using (new Busy())
            {
                ScriptInfo script = GetScript();
                // CheckErrors is the base form's check of the collected script errors; a script it
                // rejects is never run.
                if (script != null && CheckErrors(script))
                {
                    string scriptSql = script.ToString();

                    bool success = false;
                    // An empty script, or one whose text begins with '--', is not executed, yet
                    // the method still returns true.
                    if (scriptSql.Length > 0 && !scriptSql.StartsWith("--"))
                    {
                        ScriptEngine engine = CreateScriptEngine();

                        try
                        {
                            // Corrects database for the open connection (if it was switched).
                            if (engine.DbConnection != null)
                            {
                                // Switches the engine's connection to the database chosen in the
                                // schema box and commits it before the script runs.
                                engine.DbConnection.ChangeDatabase(nameSchemaControl.SchemaControl.SelectedItem.ToString());
                                engine.Connection.CommitConnection(engine.DbConnection);
                            }

                            CommandResultCollection r = engine.ExecuteScript(scriptSql);
                            // The first failed command's exception is rethrown; success means at
                            // least one command completed before any failure.
                            foreach (CommandResult result in r)
                            {
                                if (result.Exception != null)
                                {
                                    throw result.Exception;
                                }
                                else
                                {
                                    success = true;
                                }
                            }
                            if (success)
                            {
                                ScriptSuccessfull(engine);
                                // The native ODBC connection is borrowed only to read
                                // IsJetEngineConnection, and is released in the finally block.
                                var dbc = (Toad.NativeOdbc.NativeOdbcConnection) Connection.Db(ConnectionType.ManagedAdo);
                                try
                                {
                                    if (dbc.IsJetEngineConnection)
                                    { 
                                        // When IsJetEngineConnection is true, waits five seconds
                                        // after a successful script before sending alerts.
                                        System.Threading.Thread.Sleep(5000);
                                    }
                                }
                                finally
                                {
                                    Connection.Release(dbc);
                                }
                                
                                foreach (NotificationInfo ni in script.NotificationInfo)
                                {
                                    string recreateStatement = ni.CreateStatement;
                                    // For activities other than drop that carry a create
                                    // statement, a Trl exposing source supplies RecreateSource in
                                    // place of the generated text.
                                    if (ni.Activity != ObjectActivity.Drop && recreateStatement != null)
                                    {
                                        ITrlSource of = ni.Trl as ITrlSource;
                                        if (of != null)
                                        {
                                            recreateStatement = of.RecreateSource;
                                        }
                                    }
                                    NotificationManager.DBObjectAlert(this, ni.Trl, ni.Activity, recreateStatement, ni.AlterStatement, ni.Data);
                                }
                            }

                        }
                        catch (Toad.NativeOdbc.NativeOdbcException e)
                        {
                            // A native ODBC failure shows its message, calls ScriptFailed and
                            // returns false; other exception types propagate to the caller.
                            Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(System.Drawing.SystemIcons.Error, e.Message);
                            // To discard the table (which has no errors) from the treeview, re-created after failed table creation.
                            ScriptFailed(engine);

                            return false;
                        }

                    }
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Copies the typed name into DatabaseObject, falling back to the localized
        /// '&lt;Untitled&gt;' text when the name is cleared.
        /// </summary>
        private void nameSchemaControl_DatabaseObjectChanged(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            if (!string.IsNullOrEmpty((string)e.NewValue))
            {
                DatabaseObject = (string)e.NewValue;
            }
            else
            {
                DatabaseObject = Global.GetString("<Untitled>");
            }
        }
    }
}
