/*
 * Writes the body of a CREATE TABLE script from the table editor's state. CreateColumns emits one
 * definition per grid column into a NotificationInfo, and CreateTableConstraints appends primary
 * key, unique, check and foreign key clauses to a StringBuilder. Both read the same
 * TableColumnsControl, and identifiers are quoted through the connection's ITrlScheme only when
 * NeedsQuoteInSql asks for it. A primary key marked on the grid columns takes precedence over any
 * primary key constraint. Foreign keys missing a column list still produce text, but they also
 * record a ScriptError in the ScriptInfo.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;

using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    public class CreateTableScriptGenerator
    {
        /// <summary>
        /// pages[1] and tableConstraintsControl are used only as the location attached to
        /// foreign-key ScriptErrors. tableColumnsControl.Columns supplies both the column
        /// definitions and the column-level primary key.
        /// </summary>
        private IConnection conn;
        private TableColumnsControl tableColumnsControl;
        private DoePageCollection pages;
        private TableConstraintsControl tableConstraintsControl;

        public CreateTableScriptGenerator(IConnection conn, TableColumnsControl tableColumnsControl, DoePageCollection pages, TableConstraintsControl tableConstraintsControl)
        {
            this.conn = conn;
            this.tableColumnsControl = tableColumnsControl;
            this.pages = pages;
            this.tableConstraintsControl = tableConstraintsControl;
        }

        /// <summary>
        /// Each column goes to ninfo as a separate Append: the first as a tab and its definition,
        /// each later one prefixed with a comma and a newline. For columns id and name this appends
        /// a tab and id int not null, then a comma, newline and tab followed by name varchar (20)
        /// null.
        /// </summary>
        public void CreateColumns(NotificationInfo ninfo)
        {
            bool firstTime = true;
            foreach (ColumnProperties cp in tableColumnsControl.Columns)
            {
                StringBuilder sb = new StringBuilder();
                if (!firstTime)
                {
                    sb.Append(",\n");
                }
                firstTime = false;

                sb.Append("\t");
                NewColumn(conn, sb, cp);
                ninfo.Append(sb.ToString());
            }
        }

        /// <summary>
        /// Appends to sql rather than replacing it. The column-level primary key clause comes first
        /// and has no constraint name. A single ConstraintProperties can add several clauses when
        /// more than one kind of setting is filled in, and each clause added while sql already
        /// holds text gets a leading comma from CreateContraintPrefix.
        /// </summary>
        public void CreateTableConstraints(StringBuilder sql, List<ConstraintProperties> constraints, ScriptInfo si)
        {
            CommaDelimitedStringCollection names = new CommaDelimitedStringCollection();
            ITrlScheme scheme = conn.Scheme;

            // GetPrimaryKeyColumnList rebuilds the list on every call, both here and once per
            // constraint below.
            if (!string.IsNullOrEmpty(GetPrimaryKeyColumnList()))
            {
                sql.Append("\n\t");
                sql.Append(string.Format("primary key ({0})", GetPrimaryKeyColumnList()));
            }

            foreach (ConstraintProperties cp in constraints)
            {
                if (cp.Unique != null && cp.Unique.Count > 0)
                {
                    this.CreateContraintPrefix(sql, cp);
                    names.Clear();
                    foreach (ITrl col in cp.Unique)
                    {
                        string s = col.Name;
                        if (scheme.NeedsQuoteInSql(conn, s))
                        {
                            s = scheme.Quote(conn, s, true);
                        }
                        names.Add(s);
                    }
                    sql.Append(string.Format(" unique ({0})", names));
                }

                // Skipped whenever any grid column is marked as primary key, so a constraint-level
                // primary key is written only when the grid has none.
                if (cp.PrimaryKey != null && cp.PrimaryKey.Count > 0 && string.IsNullOrEmpty(GetPrimaryKeyColumnList()))
                {
                    this.CreateContraintPrefix(sql, cp);
                    names.Clear();
                    foreach (ITrl col in cp.PrimaryKey)
                    {
                        string s = col.Name;
                        if (scheme.NeedsQuoteInSql(conn, s))
                        {
                            s = scheme.Quote(conn, s, true);
                        }
                        names.Add(s);
                    }
                    sql.Append(string.Format(" primary key({0})", names));
                }

                // The check expression is inserted verbatim, with no quoting.
                if (!string.IsNullOrEmpty(cp.CheckExpression))
                {
                    this.CreateContraintPrefix(sql, cp);
                    sql.Append(string.Format(" check ({0})", cp.CheckExpression));
                }

                // Emitted whenever both the reference schema and the reference table are set,
                // whatever the ConstraintType, because only those two values are tested here.
                if (cp.ReferenceSchema != null && cp.ReferenceTable != null)
                {
                    this.CreateContraintPrefix(sql, cp);
                    names.Clear();
                    // A null source list records an error and puts the localized message itself
                    // into the column list, so the script still forms but carries the message. An
                    // empty but non-null list gives foreign key ().
                    if (cp.ForeignKeyColumns == null)
                    {
                        string ss = Global.GetString("Missing source columns");
                        ScriptError err = new ScriptError("Foreign Key Error", ss, pages[1], this.tableConstraintsControl, null);
                        si.Errors.Add(err);
                        names.Add(ss);
                    }
                    else
                    {
                        foreach (ITrl col in cp.ForeignKeyColumns)
                        {
                            string s = col.Name;
                            if (scheme.NeedsQuoteInSql(conn, s))
                            {
                                s = scheme.Quote(conn, s, true);
                            }
                            names.Add(s);
                        }
                    }
                    // The same names collection is reused for the reference columns, so the source
                    // text is captured first.
                    string sc = names.ToString();

                    names.Clear();
                    if (cp.ReferenceColumns == null)
                    {
                        string ss = Global.GetString("Missing reference columns");
                        ScriptError err = new ScriptError("Foreign Key Error", ss, pages[1], this.tableConstraintsControl, null);
                        si.Errors.Add(err);
                        names.Add(ss);
                    }
                    else
                    {
                        foreach (ITrl col in cp.ReferenceColumns)
                        {
                            string s = col.Name;
                            if (scheme.NeedsQuoteInSql(conn, s))
                            {
                                s = scheme.Quote(conn, s, true);
                            }
                            names.Add(s);
                        }
                    }
                    // The reference list is wrapped in parentheses only when it has items, so an
                    // empty, non-null ReferenceColumns leaves just the table name. Source a, table
                    // orders and reference column id give foreign key (a) references orders (id),
                    // where the table text is whatever GetObjectName returns.
                    string d = string.Empty;
                    if (names.Count > 0)
                    {
                        d = string.Format("({0})", names);
                    }
                    sql.Append(string.Format("foreign key ({0}) references {1} {2}", sc, scheme.GetObjectName(cp.ReferenceTable, scheme), d));

                    // Match is written as its enum name in upper case and left out for
                    // MatchEnum.None.
                    if (cp.Match != MatchEnum.None)
                    {
                        sql.Append(string.Format(" match {0}", cp.Match.ToString().ToUpper()));
                    }

                    // Only the exact, case-sensitive text No Action is suppressed, so a value such
                    // as set null is written as on delete SET NULL.
                    if (cp.OnDeleteAction != "No Action")
                    {
                        sql.Append(string.Format(" on delete {0}", cp.OnDeleteAction.ToString().ToUpper()));
                    }

                    if (cp.OnUpdateAction != "No Action")
                    {
                        sql.Append(string.Format(" on update {0}", cp.OnUpdateAction.ToString().ToUpper()));
                    }

                }
            }

        }

        /// <summary>
        /// Writes the name, type, size, default, identity, nullability and encryption in that fixed
        /// order. For example, a numeric column price with precision 10, scale 2 and not null
        /// becomes price numeric (10, 2) not null.
        /// </summary>
        private static void NewColumn(IConnection conn, StringBuilder output, ColumnProperties properties)
        {
            ITrlScheme sys = conn.Scheme;
            output.Append(sys.NeedsQuoteInSql(conn, properties.ColumnName) ? sys.Quote(conn, properties.ColumnName, true) : properties.ColumnName);
            output.Append(" ");

            // The three unsigned short names are spelled out as two-word types, and every other
            // type name is written as stored.
            if (properties.DataType.Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase))
            {
                output.Append("unsigned int");
            }
            else if (properties.DataType.Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase))
            {
                output.Append("unsigned smallint");
            }
            else if (properties.DataType.Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase))
            {
                output.Append("unsigned bigint");
            }
            else
            {
                output.Append(properties.DataType.Name);
            }

            // Length and precision are separate flags, so a type with both visible gets both
            // parenthesized groups.
            if (properties.LengthVisible)
            {
                output.Append(string.Format(" ({0})", properties.Length));
            }

            if (properties.PrecisionVisible)
            {
                output.Append(properties.ScaleVisible ? string.Format(" ({0}, {1})", properties.Precision, properties.Scale) : string.Format(" ({0})", properties.Precision));
            }

            if (!string.IsNullOrEmpty(properties.DefaultValue))
            {
                // For user-defined types, the base type in UserDefindedDatatype decides quoting
                // with the same character and date names that are checked below for the column's
                // own type.
                bool quoteIt = false;
                
                if(properties.IsUserDefindedtype)
                {
                    quoteIt = properties.UserDefindedDatatype.Equals("varchar", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("char", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("unichar", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("nchar", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("date", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("datetime", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase)||
                        properties.UserDefindedDatatype.Equals("time", StringComparison.InvariantCultureIgnoreCase);
                }

                string defaultValue;
                // Character and date defaults are quoted unless the default is the keyword user or
                // null, in any letter case. All other defaults, such as numbers or expressions,
                // are written exactly as typed.
                if (((properties.DataType.Name.Equals("varchar", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("char", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("unichar", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("nchar", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("date", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("time", StringComparison.InvariantCultureIgnoreCase)
                    || properties.DataType.Name.Equals("datetime", StringComparison.InvariantCultureIgnoreCase)
                    ) || quoteIt)
                    && !properties.DefaultValue.Equals("user", StringComparison.InvariantCultureIgnoreCase)
                    && !properties.DefaultValue.Equals("null", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The default first passes through the scheme's Unquote with both flag values
                    // and then through Quote once with false, so quoting the user already typed is
                    // removed before the final quoting is applied.
                    defaultValue = sys.Unquote(conn, properties.DefaultValue , false);
                    defaultValue = sys.Unquote(conn, defaultValue, true);
                    defaultValue = sys.Quote(conn, defaultValue, false);
                }
                else
                {
                    defaultValue = properties.DefaultValue;
                }

                output.Append(string.Format(" default {0}", defaultValue));
            }

            if (properties.Identity)
            {
                output.Append(" identity");
            }

            // Nullability is always written explicitly, as either not null or null.
            output.Append(properties.NotNull ? " not null" : " null");

            // EncryptionKey must be set whenever EncryptColumn is true, because its Name is read
            // directly.
            if (properties.EncryptColumn)
            {
                output.AppendFormat(" encrypt with {0}", properties.EncryptionKey.Name);
            }
        }

        /// <summary>
        /// Collects, in grid order, the columns whose PrimaryKey value is 1, quoting names as
        /// needed, and returns them comma-joined, for example id,code. With no such column the
        /// result is null or empty, which the callers' IsNullOrEmpty checks treat as no
        /// column-level key.
        /// </summary>
        private string GetPrimaryKeyColumnList()
        {
            CommaDelimitedStringCollection names = new CommaDelimitedStringCollection();
            ITrlScheme scheme = conn.Scheme;

            foreach (ColumnProperties cp in tableColumnsControl.Columns)
            {
                if (cp.PrimaryKey == 1)
                {
                    if (scheme.NeedsQuoteInSql(conn, cp.ColumnName))
                    {
                        names.Add(scheme.Quote(conn, cp.ColumnName, true));
                    }
                    else
                    {
                        names.Add(cp.ColumnName);
                    }
                }
            }

            return names.ToString();
        }

        /// <summary>
        /// Separates clauses: it adds a comma if sql already has text, then a newline and tab, then
        /// constraint and the name with a trailing space when the constraint has a real name. The
        /// localized Unnamed text that ConstraintName returns for a missing name counts as no name.
        /// </summary>
        private void CreateContraintPrefix(StringBuilder sql, ConstraintProperties constraintProperties)
        {
            if (sql.Length > 0)
            {
                sql.Append(",");
            }
            sql.Append("\n\t");
            if (!string.IsNullOrEmpty(constraintProperties.ConstraintName) && !constraintProperties.ConstraintName.Equals(Global.GetString("Unnamed")))
            {
                string s = constraintProperties.ConstraintName;
                if (conn.Scheme.NeedsQuoteInSql(conn, s))
                {
                    s = conn.Scheme.Quote(conn, s, true);
                }
                sql.Append(string.Format("constraint {0} ", s));
            }
        }

    }
}
