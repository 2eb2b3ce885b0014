/*
 * Builds alter table script text for one table from the column and constraint settings held by the
 * editor controls given to the constructor. NewColumn writes a single add-column statement, and
 * CreateColumns runs it for every column in the columns control and passes each result on to a
 * notification. CreateTableConstraints sorts constraints into four separate builders by kind, with
 * each statement opened by CreateContraintPrefix. DropPK and AddPK write the statements that
 * remove and recreate a primary key. Every statement ends with the connection's batch terminator
 * on its own line, and most identifiers are quoted through the connection's scheme when it reports
 * that they need it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Windows.Forms;

using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Trl.ASE;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
    
    /// <summary>
    /// Holds no state beyond the references passed to the constructor, and each method reads the
    /// controls when it is called, so the text reflects the editor contents at call time.
    /// </summary>
    public class AlterTableScriptGenerator
    {
        /// <summary>
        /// Supplies the scheme used for quoting and naming, and the batch terminator written after
        /// each statement.
        /// </summary>
        private IConnection conn;
        private TableColumnsControl tableColumnsControl;
        /// <summary>
        /// Only index 1 is read; it is passed with tableConstraintsControl to each foreign key
        /// ScriptError.
        /// </summary>
        private DoePageCollection pages;
        private TableConstraintsControl tableConstraintsControl;
        /// <summary>
        /// Its object name is the target of every alter table statement, and DropPK also uses it
        /// and its connection to look up the current primary key.
        /// </summary>
        private Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl;



        public AlterTableScriptGenerator(IConnection conn, TableColumnsControl tableColumnsControl, DoePageCollection pages, TableConstraintsControl tableConstraintsControl, Quest.Toad.SAP.Trl.ASE.Table.TableTrl tableTrl)
        {
            // The constructor only stores the references and checks none of them.
            this.conn = conn;
            this.tableColumnsControl = tableColumnsControl;
            this.pages = pages;
            this.tableConstraintsControl = tableConstraintsControl;
            this.tableTrl = tableTrl;
        }

        /// <summary>
        /// Each column becomes its own alter table statement. Every one after the first is preceded
        /// by "\n", so the text passed to ninfo is the statements joined by that separator.
        /// </summary>
        public void CreateColumns(NotificationInfo ninfo)
        {
            bool first = true;
            foreach (ColumnProperties columnProperties in tableColumnsControl.Columns)
            {
                System.Text.StringBuilder sb = new StringBuilder();
                if (!first)
                {
                    sb.Append("\n");
                }
                first = false;
                // The tab indents only the opening alter table line, because NewColumn writes its
                // own line breaks after it; each column reaches ninfo through a separate Append
                // call.
                sb.Append("\t");
                NewColumn(sb, columnProperties);
                ninfo.Append(sb.ToString());
            }
        }

        /// <summary>
        /// Each constraint has a single ConstraintType, so it lands in at most one of the four
        /// builders, and keeping them apart lets the caller place the groups in any order. A
        /// constraint that lacks the column list or expression its kind needs is skipped and writes
        /// nothing.
        /// </summary>
        public void CreateTableConstraints(System.Text.StringBuilder sqlPrimaryKey, System.Text.StringBuilder sqlUnique, System.Text.StringBuilder sqlCheck, System.Text.StringBuilder sqlForeignKey, List<ConstraintProperties> constraints, ScriptInfo si)
        {
            // One collection is reused for every column list, which is why each branch clears it
            // before filling it.
            CommaDelimitedStringCollection csc = new CommaDelimitedStringCollection();
            ITrlScheme trlScheme = conn.Scheme;
            foreach (ConstraintProperties props in constraints)
            {
                if (props.ConstraintType == ConstraintTypeEnum.UNIQUE && props.Unique != null && props.Unique.Count > 0)
                {
                    CreateContraintPrefix(sqlUnique, props);
                    csc.Clear();
                    foreach (ITrl trl in props.Unique)
                    {
                        string src = trl.Name;
                        if (trlScheme.NeedsQuoteInSql(conn, src))
                        {
                            src = trlScheme.Quote(conn, src, true);
                        }
                        csc.Add(src);
                    }
                    // CommaDelimitedStringCollection.ToString joins the names with commas and no
                    // spaces, so columns a and b give unique (a,b) on the line after the prefix.
                    sqlUnique.AppendLine(String.Format("unique ({0})", csc));
                    sqlUnique.AppendLine(conn.BatchTerminator);
                }

                if (props.ConstraintType == ConstraintTypeEnum.PRIMARYKEY && props.PrimaryKey != null && props.PrimaryKey.Count > 0)
                {
                    CreateContraintPrefix(sqlPrimaryKey, props);
                    csc.Clear();
                    foreach (ITrl trl in props.PrimaryKey)
                    {
                        string src = trl.Name;
                        if (trlScheme.NeedsQuoteInSql(conn, src))
                        {
                            src = trlScheme.Quote(conn, src, true);
                        }
                        csc.Add(src);
                    }
                    sqlPrimaryKey.AppendLine(String.Format("primary key({0})", csc));
                    sqlPrimaryKey.AppendLine(conn.BatchTerminator);
                }

                if (props.ConstraintType == ConstraintTypeEnum.CHECK && !string.IsNullOrEmpty(props.CheckExpression))
                {
                    CreateContraintPrefix(sqlCheck, props);
                    // The check expression is copied exactly as entered, with no quoting.
                    sqlCheck.AppendLine(String.Format("check ({0})", props.CheckExpression));
                    sqlCheck.AppendLine(conn.BatchTerminator);
                }

                if (props.ConstraintType == ConstraintTypeEnum.FOREIGNKEY && props.ReferenceSchema != null && props.ReferenceTable != null)
                {
                    CreateContraintPrefix(sqlForeignKey, props);
                    csc.Clear();
                    // A missing source list still produces a statement: the localized message
                    // takes the place of the column list, and a ScriptError is added to si against
                    // the constraints page.
                    if (props.ForeignKeyColumns == null)
                    {
                        string msg = Global.GetString("Missing source columns");
                        ScriptError se = new ScriptError("Foreign Key Error", msg, pages[1], tableConstraintsControl, null);
                        si.Errors.Add(se);
                        csc.Add(msg);
                    }
                    else
                    {
                        foreach (ITrl trl in props.ForeignKeyColumns)
                        {
                            string src = trl.Name;
                            if (trlScheme.NeedsQuoteInSql(conn, src))
                            {
                                src = trlScheme.Quote(conn, src, true);
                            }
                            csc.Add(src);
                        }
                    }

                    // The text is taken before the clear, because the same collection then gathers
                    // the reference columns.
                    string srcCols = csc.ToString();

                    csc.Clear();

                    if (props.ReferenceColumns == null)
                    {
                        string msg = Global.GetString("Missing reference columns");
                        ScriptError se = new ScriptError("Foreign Key Error", msg, pages[1], tableConstraintsControl, null);
                        si.Errors.Add(se);
                        csc.Add(msg);
                    }
                    else
                    {
                        foreach (ITrl trl in props.ReferenceColumns)
                        {
                            string dest = trl.Name;
                            if (trlScheme.NeedsQuoteInSql(conn, dest))
                            {
                                dest = trlScheme.Quote(conn, dest, true);
                            }
                            csc.Add(dest);
                        }
                    }

                    // An empty reference list leaves destCols empty, so the clause ends after the
                    // table name; reference columns x and y give (x,y).
                    string destCols = string.Empty;
                    if (csc.Count > 0)
                    {
                        destCols = String.Format("({0})", csc);
                    }
                    sqlForeignKey.Append(String.Format("foreign key ({0}) references {1} {2}", srcCols, trlScheme.GetObjectName(props.ReferenceTable, trlScheme), destCols));
                    if (props.Match != MatchEnum.None)
                    {
                        // The enum member's name is written in upper case after the word match.
                        sqlForeignKey.Append(String.Format(" match {0}", props.Match.ToString().ToUpper()));
                    }
                    // Ends the clause line so that the terminator stands on a line of its own.
                    sqlForeignKey.AppendLine("");
                    sqlForeignKey.AppendLine(conn.BatchTerminator);
                }
            }
        }

        /// <summary>
        /// Appends alter table T add, a line break, then the column name, type, size, default,
        /// identity, nullability, encryption and compression options, another line break and the
        /// batch terminator. The column name is quoted only when the scheme says it needs quoting.
        /// </summary>
        public void NewColumn(System.Text.StringBuilder output, ColumnProperties properties)
        {
            ITrlScheme trlScheme = conn.Scheme;
            output.AppendLine(String.Format("alter table {0} add", TrlScheme.ObjectName(tableTrl)));
            output.Append((trlScheme.NeedsQuoteInSql(conn, properties.ColumnName)) ? trlScheme.Quote(conn, properties.ColumnName, true) : properties.ColumnName);
            output.Append(" ");
            // The type names uint, usmallint and ubigint are written out as unsigned types; any
            // other type name is written as stored.
            if (properties.DataType.Name.Equals("uint",StringComparison.InvariantCultureIgnoreCase))
            {
                output.Append("unsigned int");
            }
            else if (properties.DataType.Name.Equals("usmallint",StringComparison.InvariantCultureIgnoreCase))
            {
                output.Append("unsigned smallint");
            }
            else if (properties.DataType.Name.Equals("ubigint",StringComparison.InvariantCultureIgnoreCase))
            {
                output.Append("unsigned bigint");
            }
            else
            {
                output.Append(properties.DataType.Name);
            }
            // Length 20 gives varchar (20). Precision 10 with visible scale 2 adds (10, 2), and
            // without visible scale it adds just (10).
            if (properties.LengthVisible)
            {
                output.Append(String.Format(" ({0})", properties.Length));
            }
            if (properties.PrecisionVisible)
            {
                output.Append(properties.ScaleVisible ? String.Format(" ({0}, {1})", properties.Precision, properties.Scale) : String.Format(" ({0})", properties.Precision));
            }
            if (!String.IsNullOrEmpty(properties.DefaultValue))
            {

                // For a user-defined type, isUdt applies the quoting rule of the type named in
                // UserDefindedDatatype; its date types count only when the default holds no
                // parentheses.
                bool isUdt = false;
                if (properties.IsUserDefindedtype)
                    isUdt = (properties.UserDefindedDatatype.Equals("varchar", StringComparison.InvariantCultureIgnoreCase) || properties.UserDefindedDatatype.Equals("char", StringComparison.InvariantCultureIgnoreCase) ||
                             properties.UserDefindedDatatype.Equals("unichar", StringComparison.InvariantCultureIgnoreCase) || properties.UserDefindedDatatype.Equals("nchar", StringComparison.InvariantCultureIgnoreCase) ||
                             properties.UserDefindedDatatype.Equals("univarchar", StringComparison.InvariantCultureIgnoreCase) || properties.UserDefindedDatatype.Equals("nvarchar", StringComparison.InvariantCultureIgnoreCase)||
                             ((properties.UserDefindedDatatype.Equals("date", StringComparison.InvariantCultureIgnoreCase)||
                             properties.UserDefindedDatatype.Equals("datetime", StringComparison.InvariantCultureIgnoreCase)||
                             properties.UserDefindedDatatype.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase)||
                             properties.UserDefindedDatatype.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase)) && !properties.DefaultValue.Contains("(") && !properties.DefaultValue.Contains(")"))||
                             properties.UserDefindedDatatype.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase)||
                             properties.UserDefindedDatatype.Equals("time", StringComparison.InvariantCultureIgnoreCase));

                // Character types, smalldatetime and time have their default quoted unless it is
                // the keyword user or null. The date types date, datetime, bigdatetime and bigtime
                // are quoted only when the value holds no parentheses and is not the keyword null,
                // so that a function call such as getdate() stays unquoted.
                if (((properties.DataType.Name.Equals("varchar",StringComparison.InvariantCultureIgnoreCase) ||
                      properties.DataType.Name.Equals("char",StringComparison.InvariantCultureIgnoreCase) ||
                      properties.DataType.Name.Equals("unichar",StringComparison.InvariantCultureIgnoreCase) || properties.DataType.Name.Equals("nchar",StringComparison.InvariantCultureIgnoreCase) ||
                      properties.DataType.Name.Equals("univarchar",StringComparison.InvariantCultureIgnoreCase) || properties.DataType.Name.Equals("nvarchar",StringComparison.InvariantCultureIgnoreCase) ||
                      properties.DataType.Name.Equals("smalldatetime",StringComparison.InvariantCultureIgnoreCase)||
                      properties.DataType.Name.Equals("time",StringComparison.InvariantCultureIgnoreCase)) ||
                      isUdt) && (!properties.DefaultValue.Equals("user",StringComparison.InvariantCultureIgnoreCase) && !properties.DefaultValue.Equals("null",StringComparison.InvariantCultureIgnoreCase))
                      ||((properties.DataType.Name.Equals("date", StringComparison.InvariantCultureIgnoreCase)||
                      properties.DataType.Name.Equals("datetime", StringComparison.InvariantCultureIgnoreCase)||
                      properties.DataType.Name.Equals("bigdatetime", StringComparison.InvariantCultureIgnoreCase)||
                      properties.DataType.Name.Equals("bigtime", StringComparison.InvariantCultureIgnoreCase)) && (!properties.DefaultValue.Contains("(") && !properties.DefaultValue.Contains(")") && !properties.DefaultValue.Equals("null", StringComparison.InvariantCultureIgnoreCase))))
                {
                    // Two Unquote calls, with false and then true, run before a single Quote, so
                    // any quoting the user typed is removed before the value is quoted again.
                    string defaultValue = trlScheme.Unquote(conn, properties.DefaultValue, false);
                    defaultValue = trlScheme.Unquote(conn, defaultValue, true);
                    defaultValue = trlScheme.Quote(conn, defaultValue, false);
                    output.Append(String.Format(" default {0}", defaultValue));
                }
                else
                {
                    // Other defaults, such as numbers on numeric types, user, null or a
                    // parenthesised expression on a date type, are written exactly as typed.
                    output.Append(String.Format(" default {0}", properties.DefaultValue));
                }
            }
            // Identity is written only while the option is shown for this type, even if Identity
            // is set.
            if (properties.IdentityVisible && properties.Identity)
            {
                output.Append(" identity");
            }
            // Nullability is always written out, as either not null or null.
            output.Append(properties.NotNull ? " not null" : " null");
            if (properties.EncryptColumn)
            {
                // The encryption key name is written as stored, with no quoting check.
                output.AppendFormat(" encrypt with {0}", properties.EncryptionKey.Name);
            }

			// An explicit Compressed value wins: false writes not compressed and true writes
			// nothing. Only when it is null does LobCompLvl decide: Default writes nothing, Off
			// writes not compressed, and any other level writes compressed = followed by the
			// enum's integer value.
			bool? comp = properties.Compressed;
			if (comp.HasValue)
			{
				if (comp.Value == false)
				{
					output.Append(" not compressed");
				}
			}
			else
			{
				var complvl = properties.LobCompLvl;
				if (complvl != LOBCompressionColumnEnum.Default)
				{
					if (complvl == LOBCompressionColumnEnum.Off)
					{
						output.Append(" not compressed");
					}
					else
					{
						output.AppendFormat(" compressed = {0}", (int)complvl);
					}
				}
			}
            // Ends the options line so the terminator follows on its own line.
            output.AppendLine("");
            output.AppendLine(conn.BatchTerminator);
        }

        private string GetPrimaryKeyColumnList()
        {
            CommaDelimitedStringCollection csc = new CommaDelimitedStringCollection();
            ITrlScheme trlScheme = conn.Scheme;
            foreach (ColumnProperties columnProperties in tableColumnsControl.Columns)
            {
                if (columnProperties.PrimaryKey == 1)
                {
                    if (trlScheme.NeedsQuoteInSql(conn, columnProperties.ColumnName))
                    {
                        csc.Add(trlScheme.Quote(conn, columnProperties.ColumnName, true));
                    }
                    else
                    {
                        csc.Add(columnProperties.ColumnName);
                    }
                }
            }
            return csc.ToString();
        }

        /// <summary>
        /// Starts a constraint statement with alter table T add, adding constraint and the name
        /// only when a name is set and differs from the localized Unnamed text. The line ends with
        /// a line break, so the constraint body follows on the next line.
        /// </summary>
        private void CreateContraintPrefix(System.Text.StringBuilder sql, ConstraintProperties constraintProperties)
        {
            // The name is compared with the localized text, so a constraint literally named
            // Unnamed in another language is still written by name.
            if (!String.IsNullOrEmpty(constraintProperties.ConstraintName) && constraintProperties.ConstraintName != Global.GetString("Unnamed"))
            {
                string quotedConstraintName = constraintProperties.ConstraintName;
                if (conn.Scheme.NeedsQuoteInSql(conn, quotedConstraintName))
                {
                    quotedConstraintName = conn.Scheme.Quote(conn, quotedConstraintName, true);
                }
                sql.AppendLine(String.Format("alter table {0} add constraint {1} ", TrlScheme.ObjectName(tableTrl), quotedConstraintName));
            }
            else
            {
                sql.AppendLine(String.Format("alter table {0} add ", TrlScheme.ObjectName(tableTrl)));
            }
        }

        /// <summary>
        /// The "alter table" text is appended only after the constraint name is known. If no primary
        /// key name is found, the method returns and adds nothing to sb.
        /// </summary>
        public void DropPK(StringBuilder sb)
        {
            //Find primary key constraint name
            Quest.Toad.SAP.Trl.SybaseShowTrl trl = (Quest.Toad.SAP.Trl.SybaseShowTrl)Quest.Toad.SAP.Trl.ASE.Tabs.PrimaryKeysTab.CreateTrl(tableTrl, tableTrl.Connection);
            string primaryKeyConstraintName = string.Empty;
            // Only the first row's index_name value is used as the constraint name.
            if (trl != null && trl.FastTable.Rows.Count >= 1)
                primaryKeyConstraintName = trl.FastTable.Rows[0]["index_name"].ToString();

            if (string.IsNullOrEmpty(primaryKeyConstraintName))
                return;

            // The name is quoted only when the scheme reports it needs quoting, as for columns.
            if (conn.Scheme.NeedsQuoteInSql(conn, primaryKeyConstraintName))
            {
                primaryKeyConstraintName = conn.Scheme.Quote(conn, primaryKeyConstraintName, true);
            }
            sb.Append(String.Format("alter table {0} ", TrlScheme.ObjectName(tableTrl)));
            sb.Append("drop constraint ");
            sb.AppendLine(primaryKeyConstraintName);
            sb.AppendLine(conn.BatchTerminator);
        }

        /// <summary>
        /// Writes alter table T add, then primary key (a, b) with the names separated by a comma
        /// and a space in list order, then the terminator. Each name goes through QuotedUtil.Quote
        /// without a NeedsQuoteInSql check, and an empty list yields primary key ().
        /// </summary>
        public void AddPK(StringBuilder sb, List<ColumnProperties> columns)
        {
            sb.AppendLine(String.Format("alter table {0} add ", TrlScheme.ObjectName(tableTrl)));
            sb.Append("primary key (");
            int i = 0;
            foreach (ColumnProperties columnProperties in columns)
            {
                // The separator goes before every name after the first, so there is no trailing
                // comma.
                if (i > 0)
                    sb.Append(", ");
                sb.Append(Quest.Toad.SAP.Util.QuotedUtil.Quote(conn, columnProperties.ColumnName, true));
                i++;
            }
            sb.AppendLine(")");
            sb.AppendLine(conn.BatchTerminator);
        }
    }
}
