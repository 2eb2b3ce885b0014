/*
 * Static helpers shared by DB2 TRL classes for shaping query results and parsing names. Column
 * helpers rename, caption, hide and translate cells in a FastTable. ProcessDefaultColumns applies
 * a caption map and a cell-value map, chosen by whether the connection is LUW or z/OS. Name
 * helpers join location segments and split schema-qualified names into a TrlParser, following DB2
 * double-quote rules. CreateDependencyCollection runs a supplied query and hands each row to
 * CreateDependencyTrl, which reads the owner, name, type and control columns and asks the DB2
 * scheme to build a TRL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Trl
{
    public sealed class TrlUtil
    {
        /// <summary>The schema segment of a TRL whose object has no schema.</summary>
        public const string SchemaPlaceHolder = Constants.NoneSchema;

        /// <summary>
        /// Maps catalog Y/N flags to localized Yes/No. SetCellValues compares these keys against
        /// trimmed cell text.
        /// </summary>
        internal static readonly Dictionary<string, string> DictionaryYesNo = new Dictionary<string, string>
                                                                                  {
                                                                                      { "Y", GlobalString.Yes },
                                                                                      { "N", GlobalString.No }
                                                                                  };
        /// <summary>
        /// Owner and definer type codes. An empty code maps to an authorization ID caption, and
        /// both R and L map to Role. Because SetCellValues trims first, an all-blank cell also
        /// matches the empty key.
        /// </summary>
        internal static readonly Dictionary<string, string> DictionaryUserGroupRole = new Dictionary<string, string>
                                                                                          {
                                                                                              { "U", GlobalString.User },
                                                                                              { "", DB2Captions.AuthID },
                                                                                              { "R", GlobalString.Role },
                                                                                              { "L", GlobalString.Role },
                                                                                              { "G", GlobalString.Group }
                                                                                          };
        internal static readonly Dictionary<string, string> DictionaryUserSystem = new Dictionary<string, string>
                                                                                       {
                                                                                           { "U", GlobalString.User },
                                                                                           { "S", GlobalString.System }
                                                                                       };

        /// <summary>
        /// Default captions for LUW result columns, keyed by the column's current caption, which is
        /// what SetColumnCaptions looks up. LUW catalog names such as TABSCHEMA and CREATE_TIME
        /// differ from the z/OS ones.
        /// </summary>
        private static readonly Dictionary<string, string> _defaultCaptionsLuw =
            new Dictionary<string, string>
                {
                    { "NAME", DB2Captions.Name },
                    { "SCHEMA", DB2Captions.Schema },
                    { "TABSCHEMA", DB2Captions.TableSchema },
                    { "TABNAME", DB2Captions.TableName },
                    { "OWNER", DB2Captions.Owner },
                    { "OWNERTYPE", DB2Captions.OwnerType },
                    { "ENABLE", DB2Captions.Enabled },
                    { "ENABLED", DB2Captions.Enabled },
                    { "STATUS", DB2Captions.Status },
                    { "CREATE_TIME", DB2Captions.Created },
                    { "ALTER_TIME", DB2Captions.Altered },
                    { "REMARKS", DB2Captions.Remarks },
                    { "NULLKEYS", DB2Captions.NullKeys },
                };

        /// <summary>
        /// z/OS counterpart, which uses TBSCHEMA, CREATEDTS and ALTEREDTS and adds entries for
        /// column name and definer.
        /// </summary>
        private static readonly Dictionary<string, string> _defaultCaptionsZos =
            new Dictionary<string, string>
                {
                    { "NAME", DB2Captions.Name },
                    { "SCHEMA", DB2Captions.Schema },
                    { "TBSCHEMA", DB2Captions.TableSchema },
                    { "TBNAME", DB2Captions.TableName },
                    { "COLNAME", DB2Captions.ColumnName },
                    { "OWNER", DB2Captions.Owner },
                    { "OWNERTYPE", DB2Captions.OwnerType },
                    { "DEFINER", DB2Captions.Definer },
                    { "DEFINERTYPE", DB2Captions.DefinerType },
                    { "ENABLE", DB2Captions.Enabled },
                    { "ENABLED", DB2Captions.Enabled },
                    { "STATUS", DB2Captions.Status },
                    { "CREATEDTS", DB2Captions.Created },
                    { "ALTEREDTS", DB2Captions.Altered },
                    { "REMARKS", DB2Captions.Remarks },
                };

        /// <summary>
        /// Per-column value maps applied by SetCellValues; the z/OS map below holds the same
        /// entries.
        /// </summary>
        private static readonly Dictionary<string, IDictionary<string, string>> _defaultCellValuesLuw =
            new Dictionary<string, IDictionary<string, string>>
                {
                    { "OWNERTYPE", DictionaryUserGroupRole },
                    { "DEFINERTYPE", DictionaryUserGroupRole },
                    { "ENABLE", DictionaryYesNo },
                    { "ENABLED", DictionaryYesNo },
                };

        private static readonly Dictionary<string, IDictionary<string, string>> _defaultCellValuesZos =
            new Dictionary<string, IDictionary<string, string>>
                {
                    { "OWNERTYPE", DictionaryUserGroupRole },
                    { "DEFINERTYPE", DictionaryUserGroupRole },
                    { "ENABLE", DictionaryYesNo },
                    { "ENABLED", DictionaryYesNo },
                };

        /// <summary>
        /// Null tokens become empty. Then at most one leading and one trailing slash is removed
        /// from each token before they are joined with '/'. Example: ("a/", "/b", "c") gives
        /// "a/b/c", and ("//x", "y") gives "/x/y". An empty token list makes Aggregate throw
        /// InvalidOperationException.
        /// </summary>
        public static string CombineLocation(params string[] tokens)
        {
            return tokens.Select(token => token ?? string.Empty)
                         .Select(token => token.Length > 0 && token[0] == '/' ? token.Substring(1, token.Length - 1) : token)
                         .Select(token => token.Length > 0 && token[token.Length - 1] == '/' ? token.Substring(0, token.Length - 1) : token)
                         .Aggregate((t1, t2) => t1 + "/" + t2);
        }

        /// <summary>
        /// Throws ArgumentException when the string begins with the connection's TypeTrlPath; a
        /// null string is accepted.
        /// </summary>
        public static void CheckStringIsNotTrl(string str, Toad.Db.IConnection conn)
        {
            if (str != null && str.StartsWith(conn.TypeTrlPath))
            {
                throw new ArgumentException("TRL is not allowed here");
            }
        }

        /// <summary>
        /// Returns null for anything that is not a BaseSqlTrl; otherwise it returns that TRL's
        /// FastTable.
        /// </summary>
        public static FastTable GetDataTable(object trl)
        {
            var sqlTrl = trl as BaseSqlTrl;
            if (sqlTrl == null)
            {
                return null;
            }
            else
            {
                return sqlTrl.FastTable;
            }
        }

        public static void SetColumnCaption(FastTable dataTable, string columnName, string caption)
        {
            FastUtil.RenameCaption(dataTable, columnName, caption);
        }

        /// <summary>
        /// Does nothing when the column is missing. Otherwise it renames the column and then sets
        /// the caption under the new name, so the rename has to come first.
        /// </summary>
        public static void SetColumnName(FastTable dataTable, string columnName, string newName, string caption)
        {
            int index = dataTable.Columns.IndexOf(columnName);
            if (index >= 0)
            {
                dataTable.Columns[index].ColumnName = newName;
                FastUtil.RenameCaption(dataTable, newName, caption);
            }
        }

        public static void SetColumnName(FastTable dataTable, string columnName, string newName)
        {
            if (dataTable.Columns.Contains(columnName))
            {
                dataTable.Columns[columnName].ColumnName = newName;
            }
        }

        /// <summary>
        /// Only the caption is cleared; the column and its data stay in the table.
        /// </summary>
        public static void HideColumn(FastTable dataTable, string columnName)
        {
            if (dataTable.Columns.Contains(columnName))
            {
                dataTable.Columns[columnName].Caption = "";
            }
        }


		
		/// <summary>
		/// Replaces underscores with spaces, e.g. "CREATE_TIME" becomes "CREATE TIME". The check is
		/// IndexOf &gt; 0, so a caption whose first character is an underscore is left entirely
		/// unchanged.
		/// </summary>
		public static void FixColumnCaptions(FastTable dataTable)
        {
            foreach (FastColumn column in dataTable.Columns)
            {
                if (column.Caption.IndexOf('_') > 0)
                {
                    column.Caption = column.Caption.Replace('_', ' ');
                }
            }
        }

        /// <summary>
        /// Compares the trimmed cell text: Y becomes Yes, N and empty become No, and any other
        /// value is left as is. A missing column is ignored.
        /// </summary>
        public static void TranslateYesNoColumn(FastTable dataTable, string column)
        {
            if (dataTable.Columns.Contains(column))
            {
                foreach (FastRow row in dataTable.Rows)
				{
                    switch (row[column].ToString().Trim())
                    {
                        case "Y":
                            row[column] = "Yes";
                            break;
                        case "N":
                            row[column] = "No";
                            break;
                        case "":
                            row[column] = "No";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same mapping, except that an empty cell becomes Yes.
        /// </summary>
        public static void TranslateYesNoColumnDefaultYes(FastTable dataTable, string column)
        {
            if (dataTable.Columns.Contains(column))
            {
                foreach (FastRow row in dataTable.Rows)
                {
                    switch (row[column].ToString().Trim())
                    {
                        case "Y":
                            row[column] = "Yes";
                            break;
                        case "N":
                            row[column] = "No";
                            break;
                        case "":
                            row[column] = "Yes";
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// values is an n-by-2 table of (from, to) pairs matched against the trimmed cell. Matching
        /// continues after a hit, so a later pair can match the replaced value again: with
        /// {{"A","B"},{"B","C"}}, a cell holding A ends as C.
        /// </summary>
        public static void TranslateColumn(FastTable dataTable, string column, string[,] values)
        {
            if (dataTable.Columns.Contains(column))
            {
                foreach (FastRow row in dataTable.Rows)
                {
                    for (int j = 0; j < values.GetLength(0); j++)
                    {
                        if (row[column].ToString().Trim() == values[j, 0])
                        {
                            row[column] = values[j, 1];
                        }
                    }
                }
            }
        }
		
        public static void BuildNameWithSpecificID(FastTable dt, string colFullName, string colName, string colSpecificName, string colType)
        {
        }

        public static void BuildNameWithSpecificID(FastRow row, int nameIndex, int specificNameIndex)
        {
        }

        /// <summary>
        /// Strips the dot only when the first dot is also the last character: "PKG." becomes "PKG",
        /// while "PKG.V1" and "PKG" are unchanged. A null row or a negative index is ignored.
        /// </summary>
        public static void CheckPkgVersion(FastRow row, int nameIndex)
        {
            if (row == null || nameIndex < 0)
                return;
            string s = row[nameIndex].ToString();
            int pos = s.IndexOf('.');
            if (pos >= 0 && pos + 1 >= s.Length)
            {
                row[nameIndex] = s.Substring(0, pos);
            }
        }        

        /// <summary>
        /// Turns an SQL identifier into its catalog form. A trimmed value wrapped in double quotes
        /// loses them and has doubled quotes collapsed, so '"a""b"' becomes a"b. Anything else is
        /// uppercased, so 'emp' becomes EMP. A lone quote character passes the StartsWith and
        /// EndsWith tests but fails the length check, so it is just uppercased.
        /// </summary>
        public static string RealObjectName(string name)
        {
            if (name == null)
                return null;
            name = name.Trim();
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length >=2)
            {
                return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            }
            return name.ToUpper();
        }

        /// <summary>
        /// Splits a possibly schema-qualified name at the first dot outside double quotes and
        /// stores both parts, normalized by RealObjectName, in the parser. Example: 'hr.emp' sets
        /// Schema HR and DatabaseObject EMP, and '"My.S".t' sets Schema My.S and DatabaseObject T.
        /// Returns false for null or blank input, an unclosed quote, or a part longer than 128
        /// characters.
        /// </summary>
        public static bool ParseObjectName(string name, TrlParser parser)
        {
            string s = name;
            if (s == null)
                return false;
            s = s.Trim();
            if (string.IsNullOrEmpty(s))
                return false;
            //parse
            bool q = s[0] == '\"';
            int small_q = -1;
            if (!q)
            {
                small_q = s.IndexOf('.');
            }
            else
            {
                for (int i = 1; i < s.Length; i++)
                {
                    if (s[i] == '\"')
                    {
                        if (q)
                        {
                            if ((i + 1 >= s.Length) || (s[i + 1] !='\"'))
                                q = false;
                        }
                        else
                        {
                            q = true;
                        }
                    }
                    else
                    {
                        if (!q && (s[i] == '.'))
                        {
                            small_q = i;
                            break;
                        }
                    }
                }
            }
            if (q)  //some error
            {
                return false;
            }
            if (small_q > 0)
            {
                parser.Schema = RealObjectName(s.Substring(0, small_q));
                parser.DatabaseObject = RealObjectName(s.Substring(small_q + 1));
            }
            else
            {
                // A leading dot is dropped and the rest becomes the object name. When there is no
                // dot, the parser's Schema is not assigned here.
                if (small_q == 0)
                    s = s.Substring(1);
                parser.DatabaseObject = RealObjectName(s);
            }
            // Both parts are already stored in the parser when this check fails, so a false result
            // can still leave the parser changed.
            if ( ((parser.Schema != null) && (parser.Schema.Length > 128)) || (parser.DatabaseObject.Length > 128) )
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Builds a query TRL from sql and parameters, applies the version gate, then reads the
        /// result table and turns each row into a dependency TRL through CreateDependencyTrl.
        /// </summary>
        public static TrlCollection CreateDependencyCollection(string uri, Quest.Toad.Db.IConnection conn, Sql sql, object[] parameters, QueryDoneProcessing queryDone)
        {
            BaseSqlTrl queryTrl = new BaseSqlTrl(uri, conn);
            queryTrl.Sql = sql;
            queryTrl.Parameters = parameters;
            TrlCollection trls = new TrlCollection();
            // Only the first version entry for the connection's database type decides. If the
            // connection version is at least that entry's version the query runs; otherwise an
            // empty collection is returned. When no entry matches, the query runs.
            if (sql.Versions != null && sql.Versions.Count > 0)
            {
                foreach (Sql.SqlVersion ver in sql.Versions)
                {
                    if (conn.Type == ver.Database)
                    {
                        if (0 <= conn.Version.CompareTo(ver.Version))
                        {
                            break;
                        }
                        else
                        {
                            return trls;
                        }
                    }
                }
            }

            // queryDone is optional; when it is given, it is subscribed to the query TRL's
            // QueryDone event.
            if (queryDone != null)
            {
                queryTrl.QueryDone += new EventHandler(queryDone.Invoke);
            }
            
            FastTable fastTable = queryTrl.FastTable;
            foreach (FastRow row in fastTable.Rows)
            {
                trls.Add(CreateDependencyTrl(queryTrl,  row));
            }

            return trls;
        }

        /// <summary>
        /// The NAME and OBJECT TYPE columns are required. OWNER or SCHEMA, SPECIFIC NAME, VERSION
        /// and CONTROL are optional and default to empty strings. The scheme found from the
        /// parent's location is cast to DB2Scheme to build the TRL, so the parent must sit under a
        /// DB2 scheme.
        /// </summary>
        public static ITrl CreateDependencyTrl(ITrl parent, FastRow row)
        {
            string owner = string.Empty;
            string sname = string.Empty;
            string version = string.Empty;
            string rac = string.Empty;
            string cac = string.Empty;

            if (row.Table.Columns.Contains("OWNER"))
            {
                owner = row["OWNER"].ToString().TrimEnd();
            }
            else
            {
				// SCHEMA is used only when there is no OWNER column. A non-string value leaves
				// owner null, and an all-blank schema becomes a single space rather than an empty
				// string.
				if (row.Table.Columns.Contains("SCHEMA"))
				{
					owner = row["SCHEMA"] as string;
					if (owner != null)
					{
                        owner = owner.TrimEnd();
					    if (owner == "")
					    {
						    owner = " ";
					    }
                    }
				}
            }

            int index;
            // An empty name is replaced by a single space, as with the schema above.
            string dbName = row["NAME"].ToString().TrimEnd();
            if (dbName == "")
            {
                dbName = " ";
            }

            string objType = row["OBJECT TYPE"].ToString().TrimEnd();
            if ((index = row.Table.Columns.IndexOf("SPECIFIC NAME")) >= 0)
            {
                sname = row[index].ToString();
            }
            // VERSION is read only when the column is found at an index above 0.
            if ((index = row.Table.Columns.IndexOf("VERSION")) > 0)
            {
                version = row[index].ToString();
            }
            // CONTROL maps to two flags: B sets both RAC and CAC true, C sets only CAC, R sets
            // only RAC, and any other code sets both false. Without the column, both stay empty.
            if (row.Table.Columns.Contains("CONTROL"))
            {
                switch (row["CONTROL"].ToString())
                {
                    case "B": rac = @"\RACTrue"; cac = @"\CACTrue"; break;
                    case "C": rac = @"\RACFalse"; cac = @"\CACTrue"; break;
                    case "R": rac = @"\RACTrue"; cac = @"\CACFalse"; break;
                    default:
                        rac = @"\RACFalse";
                        cac = @"\CACFalse";
                        break;
                }
            }


            ITrlScheme scheme = TrlScheme.SchemeHandler(TrlParser.GetScheme(parent.Location));
            ITrl trl = ((DB2Scheme)scheme).ImplementTrl(parent.Connection, objType, owner, dbName, sname, version, rac, cac);
            return trl;
        }
        
        
        /// <summary>
        /// For each row and each mapped column present in the table, the trimmed cell text is
        /// looked up and replaced when found. Null and DBNull cells and unmatched values are left
        /// unchanged. Columns are matched by name here, while SetColumnCaptions matches by caption.
        /// </summary>
        internal static void SetCellValues(FastTable table, IDictionary<string, IDictionary<string, string>> columnsToProcess)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (columnsToProcess == null)
            {
                throw new ArgumentNullException("columnsToProcess");
            }

            foreach (FastRow row in table.Rows)
            {
                foreach (KeyValuePair<string, IDictionary<string, string>> pair in columnsToProcess)
                {
                    string column = pair.Key;
                    var replacements = pair.Value;
                    if (table.Columns.Contains(column))
                    {
                        object value = row[column];
                        if (value != DBNull.Value && value != null)
                        {
                            string s = value.ToString().Trim();
                            string newValue;
                            if (replacements.TryGetValue(s, out newValue))
                            {
                                row[column] = newValue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks up each column's current caption, not its name, so a caption already changed by an
        /// earlier call no longer matches. Example: with the z/OS map, a caption CREATEDTS becomes
        /// DB2Captions.Created.
        /// </summary>
        internal static void SetColumnCaptions(FastTable table, IDictionary<string, string> captions)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (captions == null)
            {
                throw new ArgumentNullException("captions");
            }

            if (table.Columns.Count == 0)
            {
                return;
            }

            foreach (FastColumn column in table.Columns)
            {
                string caption;
                if (captions.TryGetValue(column.Caption, out caption))
                {
                    column.Caption = caption;
                }
            }
        }

        /// <summary>
        /// Applies the default caption map first and then the default cell-value map, each chosen
        /// by Connection.IsLuw().
        /// </summary>
        internal static void ProcessDefaultColumns(BaseSqlTrl trl)
        {
            SetDefaultColumnCaptions(trl.FastTable, trl.Connection.IsLuw());
            SetDefaultCellValues(trl.FastTable, trl.Connection.IsLuw());
        }

        private static void SetDefaultColumnCaptions(FastTable table, bool luw)
        {
            SetColumnCaptions(table, luw ? _defaultCaptionsLuw : _defaultCaptionsZos);
        }

        private static void SetDefaultCellValues(FastTable table, bool luw)
        {
            SetCellValues(table, luw ? _defaultCellValuesLuw : _defaultCellValuesZos);
        }

        /// <summary>
        /// Only a value equal to the string "" is replaced, with one space; DBNull, null and
        /// whitespace values are untouched. Each index in columns is applied to every row.
        /// </summary>
        public static void SetBlankInsteadOfEmpty(FastTable table, params int[] columns)
        {
            foreach (FastRow row in table.Rows)
            {
                foreach (int index in columns)
                {
                    if (object.Equals(row[index], ""))
                    {
                        row[index] = " ";
                    }
                }
            }
        }

        /// <summary>
        /// Converts the column names to indexes with IndexOf, then delegates to the index overload.
        /// </summary>
        public static void SetBlankInsteadOfEmpty(FastTable table, params string[] columns)
        {
            SetBlankInsteadOfEmpty(table, columns.Select(c => table.Columns.IndexOf(c)).ToArray());
        }

        /// <summary>
        /// Applies the same replacement to every column of every row.
        /// </summary>
        public static void SetBlankInsteadOfEmpty(FastTable table)
        {
            int colCount = table.Columns.Count;
            foreach (FastRow row in table.Rows)
            {
                for (int i = 0; i < colCount; i++)
                {
                    if (object.Equals(row[i], ""))
                    {
                        row[i] = " ";
                    }
                }
            }
        }
    }
}
