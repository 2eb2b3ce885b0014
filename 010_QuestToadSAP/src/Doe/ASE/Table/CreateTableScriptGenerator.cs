/*
 * Writes the column definitions and table constraints of a create table script, reading columns
 * from TableColumnsControl and constraints from TableConstraintsControl. CreateColumns sends one
 * definition per column, built by NewColumn, to a NotificationInfo. CreateTableConstraints appends
 * to a caller's StringBuilder: first a primary key taken from the columns' own flags, then each
 * listed constraint, with CreateContraintPrefix supplying separators and names. Every identifier
 * passes through the connection's scheme, which quotes it only when NeedsQuoteInSql says so. A
 * missing foreign key column list is reported as a ScriptError on the ScriptInfo, and its message
 * text is written into the script in place of the columns.
 */
namespace Quest.Toad.SAP.Doe.ASE.Table {
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Text;
    using System.Windows.Forms;
    using Quest.Toad.Db;
    using Quest.Toad.Doe.Base;
    using Quest.Toad.Trl;
    using Quest.Toad.Util;

    public class CreateTableScriptGenerator {
        private IConnection conn;

        private TableColumnsControl tableColumnsControl;

        private DoePageCollection pages;

        private TableConstraintsControl tableConstraintsControl;

        private OptionProperties optionProperties;

        /// <summary>
        /// Keeps references to the live controls, so each call reads their current columns and
        /// constraints. pages needs at least two entries whenever a foreign key error is raised,
        /// because those errors point at pages[1].
        /// </summary>
        public CreateTableScriptGenerator(IConnection conn, TableColumnsControl tableColumnsControl, DoePageCollection pages, TableConstraintsControl tableConstraintsControl, OptionProperties optionProperties) {
            this.conn = conn;
            this.tableColumnsControl = tableColumnsControl;
            this.pages = pages;
            this.tableConstraintsControl = tableConstraintsControl;
            this.optionProperties = optionProperties;
        }

        /// <summary>
        /// Each column gets its own builder, prefixed with a tab and, for every column after the
        /// first, with a comma and newline. The first column therefore arrives as a tab and its
        /// definition, the second as a comma, newline, tab and its definition, and nothing follows
        /// the last.
        /// </summary>
        public void CreateColumns(Quest.Toad.Doe.NotificationInfo ninfo) {
            bool first = true;
            foreach (ColumnProperties cp in tableColumnsControl.Columns) {
                StringBuilder sql = new StringBuilder();

                if (!first) {
                    sql.Append(",\n");
                }
                first = false;
                sql.Append("\t");
                #region column statement
                NewColumn(sql, cp);
                #endregion

                ninfo.Append(sql.ToString());
            }
        }

        /// <summary>
        /// Appends to sql rather than returning text. A primary key from the column flags is
        /// written first with no leading comma; every later clause gets its comma from
        /// CreateContraintPrefix whenever sql already holds text.
        /// </summary>
        public void CreateTableConstraints(StringBuilder sql, Quest.Toad.Doe.ScriptInfo si) {
            List<ConstraintProperties> constraintObjectPropertiesList = tableConstraintsControl.Constraints;
            CommaDelimitedStringCollection columnCollection = new CommaDelimitedStringCollection();
            ITrlScheme scheme = conn.Scheme;

            // A key flagged on the columns wins: PRIMARYKEY entries in the constraint list are
            // then skipped, so the script carries only one primary key clause. For example, with
            // id flagged the output starts with a newline, a tab and primary key (id).
            string primaryKey = GetPrimaryKeyColumnList();
            if (!string.IsNullOrEmpty(primaryKey)) {
                sql.Append("\n\t");
                sql.Append(string.Format("primary key ({0})", primaryKey));
            }

            foreach (ConstraintProperties cp in constraintObjectPropertiesList) {
                // A unique constraint with no columns produces nothing, not even a prefix.
                if (cp.ConstraintType == ConstraintTypeEnum.UNIQUE && cp.Unique != null && cp.Unique.Count > 0) {
                    #region unique constraint
                    CreateContraintPrefix(sql, cp);

                    // One collection is reused for every clause, so it is cleared before each
                    // fill.
                    columnCollection.Clear();
                    foreach (ITrl trl in cp.Unique) {
                        string name = trl.Name;
                        if (scheme.NeedsQuoteInSql(conn, name)) {
                            name = scheme.Quote(conn, name, true);
                        }

                        columnCollection.Add(name);
                    }

                    sql.Append(string.Format(" unique ({0})", columnCollection));
                    #endregion
                }

                // Used only when no column carries the primary key flag.
                if (cp.ConstraintType == ConstraintTypeEnum.PRIMARYKEY && cp.PrimaryKey != null && cp.PrimaryKey.Count > 0 && string.IsNullOrEmpty(primaryKey)) {
                    #region primary key constraint
                    CreateContraintPrefix(sql, cp);

                    columnCollection.Clear();
                    foreach (ITrl trl in cp.PrimaryKey) {
                        string name = trl.Name;

                        if (scheme.NeedsQuoteInSql(conn, name)) {
                            name = scheme.Quote(conn, name, true);
                        }

                        columnCollection.Add(name);
                    }

                    sql.Append(string.Format(" primary key({0})", columnCollection));
                    #endregion
                }

                // The check expression is written exactly as typed, with no quoting.
                if (cp.ConstraintType == ConstraintTypeEnum.CHECK && !string.IsNullOrEmpty(cp.CheckExpression)) {
                    #region check constriant
                    CreateContraintPrefix(sql, cp);

                    sql.Append(string.Format(" check ({0})", cp.CheckExpression));
                    #endregion
                }

                // Needs both a schema and a table; without them the constraint is left out without
                // any error.
                if (cp.ConstraintType == ConstraintTypeEnum.FOREIGNKEY && cp.ReferenceSchema != null && cp.ReferenceTable != null) {
                    #region foreign key constraint
                    CreateContraintPrefix(sql, cp);

                    columnCollection.Clear();
                    string foreignKeyColumns;
                    // A null source list still yields a clause: an error is recorded against the
                    // constraints page, and its message goes where the column names belong, so the
                    // script shows where it is incomplete.
                    if (cp.ForeignKeyColumns == null) {
                        string errorMsg = Global.GetString("Missing source columns");
                        Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError("Foreign Key Error", errorMsg, pages[1], tableConstraintsControl, null);
                        si.Errors.Add(error);
                        columnCollection.Add(errorMsg);
                    } else {
                        foreach (ITrl trl in cp.ForeignKeyColumns) {
                            string name = trl.Name;
                            if (scheme.NeedsQuoteInSql(conn, name)) {
                                name = scheme.Quote(conn, name, true);
                            }

                            columnCollection.Add(name);
                        }
                    }

                    foreignKeyColumns = columnCollection.ToString();

                    columnCollection.Clear();
                    // A null reference list is handled the same way, and the message then stands
                    // inside the parentheses after the table name.
                    if (cp.ReferenceColumns == null) {
                        string errorMsg = Global.GetString("Missing reference columns");
                        Quest.Toad.Doe.ScriptError error = new Quest.Toad.Doe.ScriptError("Foreign Key Error", errorMsg, pages[1], tableConstraintsControl, null);
                        si.Errors.Add(error);
                        columnCollection.Add(errorMsg);
                    } else {
                        foreach (ITrl trl in cp.ReferenceColumns) {
                            string name = trl.Name;
                            if (scheme.NeedsQuoteInSql(conn, name)) {
                                name = scheme.Quote(conn, name, true);
                            }

                            columnCollection.Add(name);
                        }
                    }

                    // An empty but non-null reference list drops the parentheses, so references is
                    // followed by the table name alone.
                    string referenceColumns = string.Empty;
                    if (columnCollection.Count > 0) {
                        referenceColumns = string.Format("({0})", columnCollection);
                    }

                    sql.Append(string.Format("foreign key ({0}) references {1} {2}", foreignKeyColumns, scheme.GetObjectName(cp.ReferenceTable, scheme), referenceColumns));
                    // Any Match other than None is written as its enum member name in upper case.
                    if (cp.Match != MatchEnum.None) {
                        sql.Append(string.Format(" match {0}", cp.Match.ToString().ToUpper()));
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// Writes one column definition in a fixed order: name, type with length or precision and
        /// scale, default, identity, nullability, encryption and compression. It only appends to
        /// output; separators and indentation come from CreateColumns.
        /// </summary>
        private void NewColumn(StringBuilder output, ColumnProperties properties) {
            ITrlScheme scheme = conn.Scheme;
            output.Append(scheme.NeedsQuoteInSql(conn, properties.ColumnName) ? scheme.Quote(conn, properties.ColumnName, true) : properties.ColumnName);

            #region data type
            output.Append(" ");
            // The names uint, usmallint and ubigint, in any letter case, are spelled out as two
            // words; any other type name is written unchanged.
            if (properties.DataType.Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase)) {
                output.Append("unsigned int");
            } else if (properties.DataType.Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase)) {
                output.Append("unsigned smallint");
            } else if (properties.DataType.Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase)) {
                output.Append("unsigned bigint");
            } else {
                output.Append(properties.DataType.Name);
            }

            // Length and precision are each written only when the column reports them visible;
            // precision carries scale as (p, s) when ScaleVisible, for example (10, 2).
            if (properties.LengthVisible) {
                output.Append(string.Format(" ({0})", properties.Length));
            }

            if (properties.PrecisionVisible) {
                if (properties.ScaleVisible) {
                    output.Append(string.Format(" ({0}, {1})", properties.Precision, properties.Scale));
                } else {
                    output.Append(string.Format(" ({0})", properties.Precision));
                }
            }

            if (!string.IsNullOrEmpty(properties.DefaultValue)) {
                // For a user-defined type, its base type in UserDefindedDatatype decides whether
                // the default is treated like text or a time value, so such columns get the same
                // quoting as their base types.
                bool shouldAddParenthesisAroundDefaultValue = false;
                if (properties.IsUserDefindedtype) {
                    shouldAddParenthesisAroundDefaultValue = properties.UserDefindedDatatype.Equals("varchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("char", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("unichar", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("datetime", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
                                                             properties.UserDefindedDatatype.Equals("time", StringComparison.InvariantCultureIgnoreCase);
                }

                string defaultValue;
                // Since && binds tighter than ||, there are two quoting cases. The first covers
                // character types, smalldatetime, time or a listed user-defined base, unless the
                // default is user or null. The second covers date, datetime, bigdatetime and
                // bigtime, unless the default contains a parenthesis, as getdate() does. For
                // example, varchar with default abc becomes a quoted literal, while datetime with
                // getdate() stays as typed.
                if (((properties.DataType.Name.Equals("varchar", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("char", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("unichar", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("time", StringComparison.InvariantCultureIgnoreCase)) || shouldAddParenthesisAroundDefaultValue) && !properties.DefaultValue.Equals("user", StringComparison.InvariantCultureIgnoreCase) && !properties.DefaultValue.Equals("null", StringComparison.InvariantCultureIgnoreCase) ||
                    (properties.DataType.Name.Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("datetime", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase) ||
                     properties.DataType.Name.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase)) && (!properties.DefaultValue.Contains("(") && !properties.DefaultValue.Contains(")"))) {
                    // Both kinds of existing quoting are stripped first, so a default typed
                    // already quoted is not wrapped twice; it is then quoted again in the
                    // non-identifier form.
                    defaultValue = scheme.Unquote(conn, properties.DefaultValue, false);
                    defaultValue = scheme.Unquote(conn, defaultValue, true);
                    defaultValue = scheme.Quote(conn, defaultValue, false);
                } else {
                    defaultValue = properties.DefaultValue;
                }

                output.Append(string.Format(" default {0}", defaultValue));
            }

            if (properties.Identity) {
                output.Append(" identity");
            }
            #endregion

            // Nullability is always written out, as null or not null, rather than left unstated.
            output.Append(properties.NotNull ? " not null" : " null");

            #region encryption
            // Written only when encryption is on and a key is chosen. The clause joins three parts
            // with dots: the database name, the first parser extra of the key path and the key
            // name.
            if (properties.EncryptColumn && properties.EncryptionKey != null) {
                output.AppendFormat(" encrypt with {0}.{1}.{2}", properties.EncryptionDatabase.Name, properties.EncryptionKey.Parser.Extra[0], properties.EncryptionKey.Name);
            }
            #endregion

            #region compression
            // An explicit Compressed value overrides the LOB level: false writes not compressed
            // and true writes nothing. When Compressed is unset, Default writes nothing, Off
            // writes not compressed, and any other level is written as its integer value after
            // compressed =.
            bool? compressed = properties.Compressed;
            if (compressed.HasValue) {
                if (!compressed.Value) {
                    output.Append(" not compressed");
                }
            } else {
                LOBCompressionColumnEnum type = properties.LobCompLvl;
                if (type != LOBCompressionColumnEnum.Default) {
                    if (type == LOBCompressionColumnEnum.Off) {
                        output.Append(" not compressed");
                    } else {
                        output.AppendFormat(" compressed = {0}", (int)type);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Collects, in column order and quoted where needed, the names of columns whose PrimaryKey
        /// flag equals 1. With none flagged, the result fails the IsNullOrEmpty test in
        /// CreateTableConstraints, so no clause is written.
        /// </summary>
        private string GetPrimaryKeyColumnList() {
            CommaDelimitedStringCollection collection = new CommaDelimitedStringCollection();
            ITrlScheme scheme = conn.Scheme;
            foreach (ColumnProperties cp in tableColumnsControl.Columns) {
                if (cp.PrimaryKey == 1) {
                    if (scheme.NeedsQuoteInSql(conn, cp.ColumnName)) {
                        collection.Add(scheme.Quote(conn, cp.ColumnName, true));
                    } else {
                        collection.Add(cp.ColumnName);
                    }
                }
            }
            return collection.ToString();
        }

        /// <summary>
        /// Starts each constraint clause: a comma when sql already has text, then a newline and
        /// tab, then constraint and the name, quoted if needed. The localized Unnamed text that
        /// ConstraintName returns for a missing name counts as no name, so such constraints get no
        /// constraint keyword.
        /// </summary>
        private void CreateContraintPrefix(StringBuilder sql, ConstraintProperties constraintProperties) {
            if (sql.Length > 0) {
                sql.Append(",");
            }

            sql.Append("\n\t");
            if (!string.IsNullOrEmpty(constraintProperties.ConstraintName) && constraintProperties.ConstraintName != Global.GetString("Unnamed")) {
                string cName = constraintProperties.ConstraintName;
                if (conn.Scheme.NeedsQuoteInSql(conn, cName)) {
                    cName = conn.Scheme.Quote(conn, cName, true);
                }

                sql.Append(string.Format("constraint {0} ", cName));
            }
        }
    }
}
