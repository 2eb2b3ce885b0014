/*
 * Builds SAP HANA ALTER TABLE script text for an existing table from the editor's column grid and
 * constraint list. Each public method appends its statements to a StringBuilder or
 * NotificationInfo that the caller supplies, so the caller decides the order and how the pieces
 * are assembled. Names of columns, constraints, schemas and tables go through the connection's
 * scheme and are quoted only when NeedsQuoteInSql says so, except in AddPK. The constructor
 * records the column comments present at that moment. CommentColumns later compares the grid
 * against that record, so comments set before construction count as already existing.
 */
using System;
using System.Configuration;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl;
using Quest.Toad.SAPHana.Util;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Table;
using System.Collections.Generic;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{

    public class AlterTableScriptGenerator
    {
        /// <summary>
        /// Supplies the quoting scheme used for every identifier written.
        /// </summary>
        private IConnection conn;
       private TableColumnsControl tableColumnsControl;
        /// <summary>
        /// Only pages[1] is used, as the page that foreign key errors point at.
        /// </summary>
        private DoePageCollection pages;
        private TableConstraintsControl tableConstraintsControl;
        /// <summary>
        /// The altered table: its object name heads each statement, and DropPK looks up its current
        /// primary key through it.
        /// </summary>
        private TableTrl tableTrl;
        /// <summary>
        /// Column name to comment as they were when this generator was created; read by
        /// CommentColumns.
        /// </summary>
        private Dictionary<string, string> _oldColumnComment;

        public AlterTableScriptGenerator(IConnection conn, TableColumnsControl tableColumnsControl, DoePageCollection pages, TableConstraintsControl tableConstraintsControl, TableTrl tableTrl)
        {
            this.conn = conn;
            this.tableColumnsControl = tableColumnsControl;
            this.pages = pages;
            this.tableConstraintsControl = tableConstraintsControl;
            this.tableTrl = tableTrl;
            _oldColumnComment = new Dictionary<string, string>();
            // Only non-empty comments are recorded, and Dictionary.Add throws if two grid columns
            // with comments share a name.
            foreach (ColumnProperties property in tableColumnsControl.Columns)
            {
                if (!string.IsNullOrEmpty(property.Comment))
                {
                    _oldColumnComment.Add(property.ColumnName, property.Comment);
                }
            }
        }
        /// <summary>
        /// Emits one ALTER TABLE ... ADD statement per column in the grid, each as its own
        /// ninfo.Append call. From the second column on, the chunk is prefixed with "\n", so two
        /// columns give "\tALTER...;" then "\n\tALTER...;".
        /// </summary>
        public void CreateColumns(NotificationInfo ninfo)
        {

            bool firstPass = true;
            foreach (ColumnProperties columnProperties in tableColumnsControl.Columns)
            {
                StringBuilder output = new StringBuilder();

                if (firstPass == false)
                    output.Append("\n");
                firstPass = false;
                output.Append("\t");
                NewColumn(output, columnProperties);
                ninfo.Append(output.ToString());
            }
        }

        /// <summary>
        /// Sorts each constraint into the builder for its type and appends its clause. UNIQUE and
        /// PRIMARY KEY need a non-empty column list, and foreign keys need a reference schema and
        /// table. Constraints of any other type, or that fail these checks, add nothing.
        /// </summary>
        public void CreateTableConstraints(StringBuilder sqlPrimaryKey,
                                                  StringBuilder sqlUnique,
                                                  StringBuilder sqlCheck,
                                                  StringBuilder sqlForeignKey,
                                                  StringBuilder sqlDeferrable,
                                                  List<ConstraintProperties> constraints,
                                                  ScriptInfo si)
        {
            // One collection is reused for every list and cleared before each, so names don't
            // carry over between constraints or between the source and reference lists.
            CommaDelimitedStringCollection columnNames = new CommaDelimitedStringCollection();

            ITrlScheme trlScheme = conn.Scheme;
            foreach (ConstraintProperties constraintProps in constraints)
            {
                if (constraintProps.ConstraintType == ConstraintTypeEnum.UNIQUE && constraintProps.Unique != null && constraintProps.Unique.Count > 0)
                {
                    CreateConstraintPrefix(sqlUnique, constraintProps);

                    columnNames.Clear();
                    foreach (ITrl pk in constraintProps.Unique)
                    {
                        string nameString = pk.Name;
                        if (trlScheme.NeedsQuoteInSql(conn, nameString))
                        {
                            nameString = trlScheme.Quote(conn, nameString, true);
                        }
                        columnNames.Add(nameString);
                    }

                    // Example: columns A and B give the line UNIQUE (A,B), with the semicolon on
                    // the next line because AppendLine ends the clause first.
                    sqlUnique.AppendLine(string.Format("UNIQUE ({0})", columnNames));
                    sqlUnique.Append(";");
                }
                if (constraintProps.ConstraintType == ConstraintTypeEnum.PRIMARYKEY && constraintProps.PrimaryKey != null && constraintProps.PrimaryKey.Count > 0)
                {
                    CreateConstraintPrefix(sqlPrimaryKey, constraintProps);

                    columnNames.Clear();

                    foreach (ITrl pk in constraintProps.PrimaryKey)
                    {
                        string nameString = pk.Name;
                        if (trlScheme.NeedsQuoteInSql(conn, nameString))
                        {
                            nameString = trlScheme.Quote(conn, nameString, true);
                        }
                        columnNames.Add(nameString);
                    }
                    sqlPrimaryKey.AppendLine(string.Format("PRIMARY KEY({0})", columnNames));
                    sqlPrimaryKey.Append(";");
                }
                if (constraintProps.ConstraintType == ConstraintTypeEnum.FOREIGNKEY && constraintProps.ReferenceSchema != null && constraintProps.ReferenceTable != null)
                {
                    CreateConstraintPrefix(sqlForeignKey, constraintProps);
                    columnNames.Clear();
                    // A foreign key without source columns is still written, with the error text
                    // in place of the column list. A ScriptError aimed at the constraints control
                    // on pages[1] is also added to si.Errors, and the reference side is handled
                    // the same way.
                    if (constraintProps.ForeignKeyColumns == null)
                    {
                        string name = Global.GetString("Missing source columns");
                        ScriptError se = new ScriptError("Foreign Key Error", name, pages[1], tableConstraintsControl, null);
                        si.Errors.Add(se);
                        columnNames.Add(name);
                    }
                    else
                    {
                        foreach (ITrl pk in constraintProps.ForeignKeyColumns)
                        {
                            string fkColName = pk.Name;
                            if (trlScheme.NeedsQuoteInSql(conn, fkColName))
                                fkColName = trlScheme.Quote(conn, fkColName, true);
                            columnNames.Add(fkColName);
                        }
                    }

                    // The source list is captured as text before the collection is cleared for the
                    // reference columns.
                    string fkColumnList = columnNames.ToString();
                    columnNames.Clear();
                    if (constraintProps.ReferenceColumns == null)
                    {
                        string name = Global.GetString("Missing reference columns");
                        ScriptError se = new ScriptError("Foreign Key Error", name, pages[1], tableConstraintsControl, null);
                        si.Errors.Add(se);
                        columnNames.Add(name);
                    }
                    else
                    {
                        foreach (ITrl pk in constraintProps.ReferenceColumns)
                        {
                            string refColName = pk.Name;
                            if (trlScheme.NeedsQuoteInSql(conn, refColName))
                                refColName = trlScheme.Quote(conn, refColName, true);
                            columnNames.Add(refColName);
                        }
                    }

                    string refColumnList = string.Empty;
                    // Empty only when ReferenceColumns is an empty list, in which case the
                    // REFERENCES part has no column list.
                    if (columnNames.Count > 0)
                        refColumnList = string.Format("({0})", columnNames);

                    string ref_schema = constraintProps.ReferenceSchema.Name;
                    if (trlScheme.NeedsQuoteInSql(conn, ref_schema))
                        ref_schema = trlScheme.Quote(conn, ref_schema, true);

                    string ref_table = constraintProps.ReferenceTable.Name;
                    if (trlScheme.NeedsQuoteInSql(conn, ref_table))
                        ref_table = trlScheme.Quote(conn, ref_table, true);



                    // Example: source A,B referencing schema S, table T, columns X,Y gives FOREIGN
                    // KEY (A,B) REFERENCES S.T (X,Y) followed by a space.
                    sqlForeignKey.Append(string.Format("FOREIGN KEY ({0}) REFERENCES {1}.{2} {3} ", fkColumnList, ref_schema, ref_table, refColumnList));

                    // NO_ACTION is left out; any other action adds ON UPDATE or ON DELETE with the
                    // upper-cased globalized name of the action.
                    if (constraintProps.Update_Action != Update_Action.NO_ACTION)
                        sqlForeignKey.Append(string.Format(" ON UPDATE {0}", constraintProps.Update_Action.GlobalizedName().ToString().ToUpper()));
                    if (constraintProps.Delete_Action != Delete_Action.NO_ACTION)
                        sqlForeignKey.Append(string.Format(" ON DELETE {0}", constraintProps.Delete_Action.GlobalizedName().ToString().ToUpper()));
                    sqlForeignKey.Append(";");
                }
            }

        }

        /// <summary>
        /// Appends one comment statement per grid column whose comment is non-empty and either
        /// missing from the constructor's record or different from it. A column whose comment was
        /// cleared produces nothing, and a renamed column is looked up under its new name. The
        /// table argument, not tableTrl, supplies the schema, name and connection. All statements
        /// are collected first and appended to ninfo in one call.
        /// </summary>
        public void CommentColumns(TableTrl table, StringBuilder ninfo)
        {
            SAPHanaSqlBuilder sb;
            StringBuilder commentSql = new StringBuilder();
            foreach (ColumnProperties p in tableColumnsControl.Columns)
            {

                if (!string.IsNullOrEmpty(p.Comment))
                {
                    if (!_oldColumnComment.ContainsKey(p.ColumnName) || !_oldColumnComment[p.ColumnName].Equals(p.Comment))
                    {
                        sb = new SAPHanaSqlBuilder(table.Connection);
                        sb.Batch = true;
                        commentSql.AppendLine(sb.CommentColumn(table.Parser.Schema, table.Name, p.ColumnName, p.Comment).ToString());
                    }                   
                }
            }
            ninfo.Append(commentSql.ToString());
        }

        /// <summary>
        /// Writes one ALTER TABLE ... ADD( column ); statement: the ADD( line ends with a line
        /// break, then come the column name, the type, optional length and precision or scale, an
        /// optional DEFAULT and null or not null. Example: column QTY of type INTEGER, default 0,
        /// not null, with no size flags, gives ALTER TABLE &lt;table&gt; ADD( and then QTY INTEGER
        /// DEFAULT 0 not null );.
        /// </summary>
        public void NewColumn(StringBuilder output, ColumnProperties properties)
        {
            ITrlScheme trlScheme = conn.Scheme;
            output.AppendLine(string.Format("ALTER TABLE {0} ADD(", Quest.Toad.Trl.TrlScheme.ObjectName(tableTrl)));
            output.Append(trlScheme.NeedsQuoteInSql(conn, properties.ColumnName) ? trlScheme.Quote(conn, properties.ColumnName, true) : properties.ColumnName);
            output.Append(" ");
            // Type names uint, usmallint and ubigint, matched case-insensitively, are written out
            // as unsigned int, unsigned smallint and unsigned bigint; any other name is written as
            // is.
            if (properties.DataType.Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase))
                output.Append("unsigned int");
            else if (properties.DataType.Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase))
                    output.Append("unsigned smallint");
            else if (properties.DataType.Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase))
                output.Append("unsigned bigint");
            else
                output.Append(properties.DataType.Name);

            // The flags come from ColumnProperties, set when the data type is chosen or when its
            // properties are filtered. Length and precision are checked independently, so both can
            // be written.
            if (properties.LengthVisible)
            {
               
                output.Append(string.Format(" ({0})", properties.Length));
            }
            if (properties.PrecisionVisible)
            {
                if (properties.ScaleVisible)
                    output.Append(string.Format(" ({0}, {1})", properties.Precision, properties.Scale));
                else
                    output.Append(string.Format(" ({0})", properties.Precision));
            }
           
            
            if (!string.IsNullOrEmpty(properties.DefaultValue))
            {
                bool quoteDefaultValue = false;
                // Defaults for character, date and time types are quoted, except the keywords USER
                // and NULL in any case. Those keywords stay bare, like the defaults of all other
                // types.
                if ((properties.DataType.Name.ToLower().Equals("varchar", StringComparison.InvariantCultureIgnoreCase) || 
                    properties.DataType.Name.ToLower().Equals("char", StringComparison.InvariantCultureIgnoreCase) || 
                    properties.DataType.Name.ToLower().Equals("unichar", StringComparison.InvariantCultureIgnoreCase) || 
                    properties.DataType.Name.ToLower().Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("datetime", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("bigtime", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
                    properties.DataType.Name.ToLower().Equals("time", StringComparison.InvariantCultureIgnoreCase)) && !properties.DefaultValue.ToLower().Equals("user", StringComparison.InvariantCultureIgnoreCase) &&
                    !properties.DefaultValue.ToLower().Equals("null", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Quoting typed by the user is stripped through both Unquote modes before
                    // Quote is applied once, so an already quoted value is not wrapped a second
                    // time.
                    string defVal = trlScheme.Unquote(conn, properties.DefaultValue, false);
                    defVal = trlScheme.Unquote(conn, defVal, true);
                    defVal = trlScheme.Quote(conn, defVal, quoteDefaultValue);
                    output.Append(string.Format(" DEFAULT {0}", defVal));
                }
                else
                    output.Append(string.Format(" DEFAULT {0}", properties.DefaultValue));
            }
           
            // Not-null columns get not null, and all others get an explicit null.
            if (properties.NotNull == true)
                output.Append(" not null" );
            else
                output.Append(" null");
            output.Append(" );");

        }

        string GetPrimaryKeyColumnList()
        {
            CommaDelimitedStringCollection cols = new CommaDelimitedStringCollection();
            ITrlScheme trlScheme = conn.Scheme;
            foreach (ColumnProperties props in tableColumnsControl.Columns)
            {
             
              if (props.PrimaryKey == 1)
                {
                    if (trlScheme.NeedsQuoteInSql(conn, props.ColumnName))
                        cols.Add(trlScheme.Quote(conn, props.ColumnName, true));
                    else
                        cols.Add(props.ColumnName);
                }
            }
            return cols.ToString();
        }

        /// <summary>
        /// Writes the ALTER TABLE &lt;table&gt; ADD CONSTRAINT &lt;name&gt; line only when the
        /// constraint has a name. For an unnamed constraint the clause that follows is appended
        /// without this header.
        /// </summary>
        private void CreateConstraintPrefix(StringBuilder sql, ConstraintProperties constraintProperties)
        {
            if (!string.IsNullOrEmpty(constraintProperties.ConstraintName))
            {
                string quotedConstraintName = constraintProperties.ConstraintName;
                if (conn.Scheme.NeedsQuoteInSql(conn, quotedConstraintName))
                    quotedConstraintName = conn.Scheme.Quote(conn, quotedConstraintName, true);

                sql.AppendLine(string.Format("ALTER TABLE {0} ADD CONSTRAINT {1} ", Quest.Toad.Trl.TrlScheme.ObjectName(tableTrl), quotedConstraintName));
            }
        }

        /// <summary>
        /// Appends a DROP CONSTRAINT statement for the table's current primary key, whose name is
        /// read from the CONSTRAINT_NAME column of the first row loaded by
        /// PrimaryKeysTab.CreateTrl. The ALTER TABLE head is appended before the lookup, so when no
        /// row or an empty name is found the builder keeps just that head.
        /// </summary>
        public void DropPK(StringBuilder sb)
        {
            sb.Append(string.Format("ALTER TABLE {0} ", Quest.Toad.Trl.TrlScheme.ObjectName(tableTrl)));
            SAPHanaShowTrl trl = (SAPHanaShowTrl)PrimaryKeysTab.CreateTrl(this.tableTrl, tableTrl.Connection);
            string constraintname = string.Empty;
            if (trl != null && trl.FastTable.Rows.Count >= 1)
            {
                constraintname = trl.FastTable.Rows[0]["CONSTRAINT_NAME"].ToString();
            }
            if (string.IsNullOrEmpty(constraintname))
            {
                return;
            }
            if (conn.Scheme.NeedsQuoteInSql(conn, constraintname))
            {
                constraintname = conn.Scheme.Quote(conn, constraintname, true);
            }
            sb.Append("DROP CONSTRAINT ");
            sb.AppendLine(constraintname + ";");
        }

        /// <summary>
        /// Appends ALTER TABLE &lt;table&gt; ADD and a line break, then PRIMARY KEY with the given
        /// columns in list order, separated by a comma and a space. Each name goes through
        /// QuotedUtil.Quote with no NeedsQuoteInSql check. Example: columns ID and CODE give
        /// PRIMARY KEY (ID, CODE); with each name as QuotedUtil returns it.
        /// </summary>
        public void AddPK(StringBuilder sb, List<ColumnProperties> columns)
        {
            sb.AppendLine(string.Format("ALTER TABLE {0} ADD ", Quest.Toad.Trl.TrlScheme.ObjectName(tableTrl)));
            sb.Append("PRIMARY KEY (");
            int count = 0;

            foreach (ColumnProperties cp in columns)
            {
                if (count > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(QuotedUtil.Quote(conn, cp.ColumnName, true));
                count++;
            }
            sb.Append(");");
        }
    }
}
