/*
 * Generates ALTER TABLE script text for a table being edited: one add statement per column,
 * add-constraint statements sorted into separate builders by constraint type, and primary key drop
 * and add statements. Each statement names the table through tableTrl and ends with the
 * connection's batch terminator on its own line. Identifier quoting goes through the connection's
 * scheme, which each method reads from conn when it runs. CreateTableConstraints also reads the
 * columns control, skipping a primary key constraint when columns are already flagged as key, and
 * records foreign key problems as script errors that point at the second page.
 */
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.Trl;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using Global = Quest.Toad.Util.Global;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    public class AlterTableScriptGenerator
    {
        private IConnection conn;
        /// <summary>
        /// Source of column definitions for CreateColumns and for the primary key check made while
        /// building constraints.
        /// </summary>
        private TableColumnsControl tableColumnsControl;
        /// <summary>
        /// Only index 1 is read, as the page attached to foreign key errors.
        /// </summary>
        private DoePageCollection pages;
        /// <summary>
        /// Attached to foreign key errors as the control the error refers to.
        /// </summary>
        private TableConstraintsControl tableConstraintsControl;
        /// <summary>
        /// Supplies the table name written into every alter statement.
        /// </summary>
        private TableTrl tableTrl;

        /// <summary>
        /// Conctructor. 
        /// </summary>
        /// <param name="conn">The connection to use.</param>
        public AlterTableScriptGenerator(IConnection conn, TableColumnsControl tableColumnsControl,
            DoePageCollection pages, TableConstraintsControl tableConstraintsControl, TableTrl tableTrl)
        {
            // References are stored as given with no checks, so a null argument only fails later
            // when a method dereferences it.
            this.conn = conn;
            this.tableColumnsControl = tableColumnsControl;
            this.pages = pages;
            this.tableConstraintsControl = tableConstraintsControl;
            this.tableTrl = tableTrl;
        }

        /// <summary>
        /// This method will create the "Alter Table" script for columns in the
        /// columns collection..
        /// </summary>
        /// <param name="ninfo">To notification handler.</param>
        public void CreateColumns(NotificationInfo ninfo)
        {
            // Every column after the first is preceded by "\n"; each column still gets its own
            // complete alter statement.
            bool first = true;            

            // Each column produces its own string, appended to ninfo separately; three columns
            // give pieces shaped "\talter...", "\n\talter..." and "\n\talter...".
            foreach (ColumnProperties c in tableColumnsControl.Columns)
            {
                var sb = new StringBuilder();

                if (!first)
                {
                    sb.Append("\n");
                }
                first = false;

                // Each statement is indented by one tab, placed after the optional newline.
                sb.Append("\t");

                // add column
                NewColumn(sb, c);

                // add notification info for executing sql
                ninfo.Append(sb.ToString());
            }
        }

        /// <summary>
        /// This method will create table constraints.
        /// </summary>
        public void CreateTableConstraints(StringBuilder sqlPrimaryKey, StringBuilder sqlUnique, StringBuilder sqlCheck,
            StringBuilder sqlForeignKey, StringBuilder sqlDeferrable, List<ConstraintProperties> constraints, ScriptInfo si)
        {
            // One collection is reused for every list below and cleared before each use, so names
            // from an earlier constraint or list do not carry into the next.
            CommaDelimitedStringCollection colList = new CommaDelimitedStringCollection();
            ITrlScheme scheme = conn.Scheme;

            // Each constraint is written by at most one branch, chosen by its type; a matching
            // type whose column list is null or empty, or whose check expression is empty, writes
            // nothing.
            foreach (ConstraintProperties c in constraints)
            {
                /* Unique constraints
                 */
                if (c.ConstraintType == ConstraintTypeEnum.UNIQUE && c.Unique != null && c.Unique.Count > 0)
                {
                    CreateContraintPrefix(sqlUnique, c);
                    colList.Clear();

                    foreach (ITrl t in c.Unique)
                    {
                        string name = t.Name;

                        // A name is quoted only when the scheme says it needs it, so plain names
                        // stay bare; every column loop below follows the same rule.
                        if (scheme.NeedsQuoteInSql(conn, name))
                            name = scheme.Quote(conn, name, true);

                        colList.Add(name);
                    }

                    // The collection's text is the names joined by commas, so columns A and B give
                    // unique (A,B).
                    sqlUnique.AppendLine($"unique ({colList})");
                    sqlUnique.AppendLine(conn.BatchTerminator);
                }

                /* Primary Keys
                 */
                if (c.ConstraintType == ConstraintTypeEnum.PRIMARYKEY && c.PrimaryKey != null && c.PrimaryKey.Count > 0
                    && string.IsNullOrEmpty(GetPrimaryKeyColumnList()))
                {
                    // Reached only when no column in the columns control has PrimaryKey equal to
                    // 1; if any does, GetPrimaryKeyColumnList returns a non-empty list and this
                    // constraint is not written at all.
                    CreateContraintPrefix(sqlPrimaryKey, c);
                    colList.Clear();

                    foreach (ITrl t in c.PrimaryKey)
                    {
                        string name = t.Name;

                        if (scheme.NeedsQuoteInSql(conn, name))
                            name = scheme.Quote(conn, name, true);

                        colList.Add(name);
                    }

                    sqlPrimaryKey.AppendLine($"primary key({colList})");
                    sqlPrimaryKey.AppendLine(conn.BatchTerminator);
                }

                /* Check constraints
                 */
                if (c.ConstraintType == ConstraintTypeEnum.CHECK && !string.IsNullOrEmpty(c.CheckExpression))
                {
                    // The check expression is inserted as entered, with no quoting.
                    CreateContraintPrefix(sqlCheck, c);
                    sqlCheck.AppendLine($"check ({c.CheckExpression})");
                    sqlCheck.AppendLine(conn.BatchTerminator);
                }

                /* Foreign Key
                 */
                if (c.ConstraintType == ConstraintTypeEnum.FOREIGNKEY && c.ReferenceSchema != null && c.ReferenceTable != null)
                {
                    // Both a reference schema and table are required to get here; a null source or
                    // reference column list then adds a script error and places the error text
                    // itself in the list, so the script still shows where the problem is.
                    CreateContraintPrefix(sqlForeignKey, c);
                    colList.Clear();

                    // foreign key column list
                    if (c.ForeignKeyColumns == null)
                    {
                        string error = Global.GetString("Missing source columns");
                        ScriptError err = new ScriptError("Foreign Key Error", error, pages[1], tableConstraintsControl);
                        si.Errors.Add(err);
                        colList.Add(error);
                    }
                    else
                    {
                        foreach (ITrl t in c.ForeignKeyColumns)
                        {
                            string name = t.Name;

                            if (scheme.NeedsQuoteInSql(conn, name))
                                name = scheme.Quote(conn, name, true);

                            colList.Add(name);
                        }
                    }
                    
                    // The source list is captured as text before the collection is cleared for the
                    // reference columns.
                    string fkCols = colList.ToString();
                    colList.Clear();

                    // reference column list
                    if (c.ReferenceColumns == null)
                    { 
                        string error = Global.GetString("Missing reference columns");
                        ScriptError err = new ScriptError("Foreign Key Error", error, pages[1], tableConstraintsControl);
                        si.Errors.Add(err);
                        colList.Add(error);
                    }
                    else
                    {
                        foreach (ITrl t in c.ReferenceColumns)
                        {
                            string name = t.Name;

                            if (scheme.NeedsQuoteInSql(conn, name))
                                name = scheme.Quote(conn, name, true);

                            colList.Add(name);
                        }
                    }

                    string refCols = string.Empty;

                    // A null reference list yields the error text in parentheses, while a non-null
                    // empty list leaves refCols empty, so references is followed by no column
                    // list.
                    if (colList.Count > 0)
                        refCols = string.Format("({0})", colList);


                    // The referenced table's name comes from the scheme's GetObjectName, while the
                    // altered table's name elsewhere comes from TrlScheme.ObjectName.
                    sqlForeignKey.Append($"foreign key ({fkCols}) references {scheme.GetObjectName(c.ReferenceTable, scheme)} {refCols}");

                    if (c.Match != MatchEnum.None)
                    {
                        // Any value other than None is written as its enum member name
                        // upper-cased.
                        sqlForeignKey.Append($" match {c.Match.ToString().ToUpper()}");
                    }

                    // Actions are compared with the exact string No Action; any other value is
                    // upper-cased, so Cascade becomes on delete CASCADE.
                    if (c.OnDeleteAction != "No Action")
                    {
                        sqlForeignKey.Append($" on delete {c.OnDeleteAction.ToString().ToUpper()}");
                    }

                    if (c.OnUpdateAction != "No Action")
                    {
                        sqlForeignKey.Append($" on update {c.OnUpdateAction.ToString().ToUpper()}");
                    }

                    // Ends the foreign key line, whose parts were added with Append, before the
                    // terminator line.
                    sqlForeignKey.AppendLine("");
                    sqlForeignKey.AppendLine(conn.BatchTerminator);
                }

            }
        }

        /// <summary>
        /// Adds a new column. 
        /// </summary>
        /// <param name="output">The output StringBuilder.</param>
        /// <param name="properties">The column properties.</param>
        public void NewColumn(StringBuilder output, ColumnProperties properties)
        {
            ITrlScheme scheme = conn.Scheme;

            // The result is "alter table <name> add", a newline, then "<column> <type>[ (len)][
            // (p, s)][ default x][ identity] null|not null[ encrypt with k]", a newline and the
            // terminator.
            output.AppendLine($"alter table {TrlScheme.ObjectName(tableTrl)} add");

            output.Append(scheme.NeedsQuoteInSql(conn, properties.ColumnName)
                ? scheme.Quote(conn, properties.ColumnName, true)
                : properties.ColumnName);

            output.Append(" ");

            // Three unsigned type names are spelled out in full; every other type name is written
            // unchanged.
            if (properties.DataType.Name.Equals("uint", System.StringComparison.InvariantCultureIgnoreCase))
                output.Append("unsigned int");
            else if (properties.DataType.Name.Equals("usmallint", System.StringComparison.InvariantCultureIgnoreCase))
                output.Append("unsigned smallint");
            else if (properties.DataType.Name.Equals("ubigint", System.StringComparison.InvariantCultureIgnoreCase))
                output.Append("unsigned bigint");
            else
            {
                output.Append(properties.DataType.Name);
            }

            // Length and precision are independent flags, so both can appear; precision 10 with
            // scale 2 shown gives " (10, 2)", and with scale hidden gives " (10)".
            if (properties.LengthVisible)
                output.Append($" ({properties.Length})");

            if (properties.PrecisionVisible)
                output.Append(properties.ScaleVisible
                    ? $" ({properties.Precision}, {properties.Scale})"
                    : $" ({properties.Precision})");

            // A null or empty default writes no default clause.
            if (!string.IsNullOrEmpty(properties.DefaultValue))
            {
                bool quote = false;

                // For a user-defined type, its UserDefindedDatatype value decides quoting, checked
                // against the same type names as the built-in test below.
                if (properties.IsUserDefindedtype)
                {
                    quote = properties.UserDefindedDatatype.Equals("varchar", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("char", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("unichar", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("nchar", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("univarchar", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("nvarchar", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("date", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("datetime", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("bigdatetime", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("bigtime", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("smalldatetime", System.StringComparison.InvariantCultureIgnoreCase)
                            || properties.UserDefindedDatatype.Equals("time", System.StringComparison.InvariantCultureIgnoreCase);
                }


                string dflt;

                // Character and date/time defaults are quoted unless the value is the keyword user
                // or null, which stay bare; defaults for any other type are written exactly as
                // entered.
                if (((properties.DataType.Name.Equals("varchar", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("char", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("unichar", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("nchar", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("univarchar", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("nvarchar", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("date", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("datetime", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("bigdatetime", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("bigtime", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("smalldatetime", System.StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("time", System.StringComparison.InvariantCultureIgnoreCase))
                    || quote) &&
                        !properties.DefaultValue.Equals("user", System.StringComparison.InvariantCultureIgnoreCase) &&
                        !properties.DefaultValue.Equals("null", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    // Unquote is applied with both flag values before a single Quote with false,
                    // so quoting already present in the entered value is stripped before the
                    // scheme adds its own.
                    dflt = scheme.Unquote(conn, properties.DefaultValue, false);
                    dflt = scheme.Unquote(conn, dflt, true);
                    dflt = scheme.Quote(conn, dflt, false);
                }
                else
                {
                    dflt = properties.DefaultValue;
                }
                
                output.Append($" default {dflt}");
            }

            // identity is written only when the option is both shown and set.
            if (properties.IdentityVisible && properties.Identity)
            {
                output.Append(" identity");
            }

            // Nullability is always stated explicitly, as either null or not null.
            output.Append(properties.NotNull ? " not null" : " null");

            if (properties.EncryptColumn)
            {
                // Writes the encryption key's Name, so EncryptionKey must be set whenever
                // EncryptColumn is true.
                output.AppendFormat(" encrypt with {0}", properties.EncryptionKey.Name);
            }

            output.AppendLine("");
            output.AppendLine(conn.BatchTerminator);
        }

     
        /// <summary>
        /// This method will return the primary key columns as stored in the column's collection.
        /// </summary>
        /// <returns>A string containing the primary key columns.</returns>
        private string GetPrimaryKeyColumnList()
        {
            // Collects the names of columns whose PrimaryKey is exactly 1, quoted where needed,
            // joined by commas, or an empty string when none are flagged; CreateTableConstraints
            // only tests the result for emptiness.
            CommaDelimitedStringCollection colList = new CommaDelimitedStringCollection();
            ITrlScheme scheme = conn.Scheme;

            foreach (ColumnProperties c in tableColumnsControl.Columns)
            {
                /* Primary keys
                 */
                if (c.PrimaryKey == 1)
                {
                    // quote if necessary
                    if (scheme.NeedsQuoteInSql(conn, c.ColumnName))
                    {
                        colList.Add(scheme.Quote(conn, c.ColumnName, true));
                    }
                    else
                    {
                        colList.Add(c.ColumnName);
                    }
                }
            }

            return colList.ToString();
        }

        /// <summary>
        /// This method builds a constraint prefix.
        /// </summary>
        private void CreateContraintPrefix(StringBuilder sql, ConstraintProperties constraintProperties)
        {
            // check for constraint name
            if (!string.IsNullOrEmpty(constraintProperties.ConstraintName) && constraintProperties.ConstraintName != Toad.Util.Global.GetString("Unnamed"))
            {
                // A named constraint gets its name in literal double quotes without going through
                // the scheme; an empty name or the localized Unnamed label produces an anonymous
                // add.
                sql.AppendLine($"alter table {TrlScheme.ObjectName(tableTrl)} add constraint \"{constraintProperties.ConstraintName}\" ");
            }
            else
            {
                sql.AppendLine($"alter table {TrlScheme.ObjectName(tableTrl)} add ");
            }
        }

        /// <summary>
        /// Writes alter table, delete primary key and the batch terminator as three separate lines.
        /// </summary>
        public void DropPK(StringBuilder sb)
        {
            sb.AppendLine($"alter table {TrlScheme.ObjectName(tableTrl)} ");
            sb.AppendLine($"delete primary key ");
            sb.AppendLine(conn.BatchTerminator);
        }

        /// <summary>
        /// Names are wrapped in literal double quotes without consulting the scheme: columns A and
        /// B give primary key ("A", "B"), and an empty list gives primary key ("").
        /// </summary>
        public void AddPK(StringBuilder sb, List<ColumnProperties> columns)
        {
            sb.AppendLine($"alter table {TrlScheme.ObjectName(tableTrl)} add ");
            sb.Append("primary key (\"");

            int i = 0;
            foreach (ColumnProperties c in columns)
            {
                if (i > 0)
                    sb.Append("\", \"");

                sb.Append(c.ColumnName);
                i++;
            }
            sb.AppendLine("\")");
            sb.AppendLine(conn.BatchTerminator);
        }


    }
}
