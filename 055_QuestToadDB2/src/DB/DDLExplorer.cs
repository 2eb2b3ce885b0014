using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.DB
{
	public sealed class DDLExplorer
	{
        /// <summary>
        /// Privte Constructor
        /// </summary>
        private DDLExplorer()
        {
        }

        private static Shell shell;
		private static Shell parser
		{
			get
			{
				if (shell == null)
				{
					Shell.Init(0);
					Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();
					shell = new Shell(Language.QP_DB2);
					shell.SetParseInfoVersion(ParseInfoVersion.PARSEINFO_VERSION_LATEST);
					shell.SetLanguageExtensions(LanguageExtensions.LANGUAGE_EXTENSION_TRIGGER);
				}
				return shell;
			}
		}

        /// <summary>
        /// Creates the chunk name.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="objectName">Name of the object.</param>
        /// <returns></returns>
        private static string createChunkName(string schema, string objectName)
        {
            // Builds a "schema"."name" key so that parsed names can be compared with the caller's
            // names, with or without quotes.
            var str = string.Format ("\"{0}\".\"{1}\"", trimDoubleQuotes(schema).TrimEnd(), trimDoubleQuotes(objectName).TrimEnd());
            return str;
        }

        /// <summary>
        /// Remove heading and trailing qoutes
        /// </summary>
        /// <param name="name"></param>
        /// <returns>Name</returns>
        private static string trimDoubleQuotes (string name)
        {
            var result = name;
            // Index 0 throws on an empty string. A single quote character counts as both ends and
            // gives Substring(1, -1), which throws.
            if (result [0] == '"' && result [result.Length - 1] == '"') {
                result = result.Substring (1, result.Length - 2);
            }
            return result;
        }

        /// <summary>
        /// Returns the value attribute of the statement child at the given index, or an empty string.
        /// </summary>
        private static string childValue(XmlDocument xmlDoc, int index)
        {
            XmlNode statement = xmlDoc.FirstChild == null ? null : xmlDoc.FirstChild.FirstChild;
            if (statement == null || index >= statement.ChildNodes.Count || statement.ChildNodes[index].Attributes == null) {
                return string.Empty;
            }
            XmlAttribute attribute = statement.ChildNodes[index].Attributes["value"];
            return attribute == null ? string.Empty : attribute.Value;
        }

        /// <summary>
        /// Searches the sql text for the constraint (index) script
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="tableSchema">The table schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="constraintName">Name of the constraint.</param>
        /// <returns></returns>
        private static string findConstraintScript(string source, string tableSchema, string tableName, string constraintName)
        {
            string script = string.Empty;
            foreach (Chunk chunk in parser.Chunks(source)) {
                if (chunk.ContentType == ChunkTypes.ALTER_TABLE) {
                    XmlDocument xmlDoc = chunk.ParseInfo (ParseInfoFlag.PARSEINFO_XPATH);
                    // Child positions are fixed: 2 is the schema, 4 the table, 5 ADD, 6 CONSTRAINT
                    // and 7 the constraint name. A statement with a different shape fails this
                    // test.
                    if (childValue(xmlDoc, 5) == "ADD"
                        && childValue(xmlDoc, 6) == "CONSTRAINT"
                        && childValue(xmlDoc, 2).Trim("\"".ToCharArray()).TrimEnd() == tableSchema.TrimEnd()
                        && childValue(xmlDoc, 4).Trim ("\"".ToCharArray()).TrimEnd () == tableName.TrimEnd ()
                        && childValue(xmlDoc, 7).Trim ("\"".ToCharArray()).TrimEnd () == constraintName.TrimEnd ()) {
                        script = chunk.Text;
                        chunk.Dispose();
                        break;
                    }
                }
                // A chunk that matched is disposed before the break, so this line runs only for
                // chunks that did not match.
                chunk.Dispose();
            }
            return script;
        }

        /// <summary>
        /// Searches sql text for add primary key scripts without a constraint name
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="tableSchema">The table schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        private static string findAnonimousPrimaryKey(string source, string tableSchema, string tableName)
        {
            string script = string.Empty;
            foreach (Chunk chunk in parser.Chunks(source)) {
                if (chunk.ContentType == ChunkTypes.ALTER_TABLE) {
                    XmlDocument xmlDoc = chunk.ParseInfo (ParseInfoFlag.PARSEINFO_XPATH);
                    if (childValue(xmlDoc, 5) == "ADD"
                        && childValue(xmlDoc, 6) == "PRIMARY"
                        && childValue(xmlDoc, 7) == "KEY"
                        && childValue(xmlDoc, 2).Trim("\"".ToCharArray()).TrimEnd() == tableSchema.TrimEnd()
                        && childValue(xmlDoc, 4).Trim("\"".ToCharArray()).TrimEnd() == tableName.TrimEnd()) {
                        script = chunk.Text;
                        chunk.Dispose();
                        break;
                    }
                }
                chunk.Dispose();
            }
            return script;
        }

        #region Index DDL

        /// <summary>
        /// Gets or creates the create index script. If the index was created by a create table
        /// or alter table add constraint primary key statement with a constraint name, a new
        /// create index statement is created.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="indexSchema">The index schema.</param>
        /// <param name="indexName">Name of the index.</param>
        /// <param name="tableSchema">The table schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public static string GetCreateIndexScript(string source, string indexSchema, string indexName, string tableSchema, string tableName)
		{
            // The caller's names are not unquoted here, while the parsed names are. Quoted input
            // therefore gets doubled quotes and does not match.
            var indexChunkName = string.Format ("\"{0}\".\"{1}\"", indexSchema.TrimEnd (), indexName.TrimEnd ());
            var tableChunkName = string.Format ("\"{0}\".\"{1}\"", tableSchema.TrimEnd (), tableName.TrimEnd ());
            var script = string.Empty;
            foreach (Chunk chunk in parser.Chunks(source)) {
                if (chunk.ContentType == ChunkTypes.CREATE_INDEX) {
			        var xDoc = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.PARSEINFO_XPATH)));
			        var xNav = xDoc.CreateNavigator();
					var indexExpression = xNav.Compile("/PARSEINFO/CHUNK/CREATE/INDEX/QNAME/IDENTIFIER/@value");
			        var tableExpression = xNav.Compile("/PARSEINFO/CHUNK/CREATE/INDEX/INDEX_ON/QNAME/IDENTIFIER/@value");
			        var indexIterator = xNav.Select(indexExpression);
			        var tableIterator = xNav.Select(tableExpression);
                    var xIndex = string.Empty;
                    var xTable = string.Empty;

                    // A match needs both names to have exactly a schema and a name. An unqualified
                    // index or table leaves the keys empty, and it is not matched.
                    if (tableIterator.Count == 2 && indexIterator.Count == 2) {
                        indexIterator.MoveNext();
                        string sch = indexIterator.Current.Value;
                        indexIterator.MoveNext();
                        string name = indexIterator.Current.Value;
                        xIndex = createChunkName (sch, name);
                        tableIterator.MoveNext();
                        string tsch = tableIterator.Current.Value;
                        tableIterator.MoveNext();
                        string tname = tableIterator.Current.Value;
                        xTable = createChunkName (tsch, tname);
                    }
		            if (indexChunkName == xIndex && tableChunkName == xTable) {
		                script = chunk.Text;
		                chunk.Dispose();
		                break;
		            }
                }
                chunk.Dispose();
            }

            if (script.Length == 0) {
                // An index created through a named constraint has no CREATE INDEX, so the ALTER
                // TABLE ADD CONSTRAINT script with the index name is returned instead.
                script = findConstraintScript (source, tableSchema, tableName, indexName);
            }

			if (script.Length == 0) {
				script = string.Format("-- Cannot retrieve DDL script for database object \"{0}\".\"{1}\".", indexSchema, indexName);
			}
			return script;
		}
        #endregion

        /// <summary>
        /// Searches the source for the create table script of the specified table. If it is not found,
        /// a comment with the parser messages is returned.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="tableSchema">The table schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <returns></returns>
        public static string GetCreateTableScript(string source, string tableSchema, string tableName)
		{
            var tableChunkName = string.Format ("\"{0}\".\"{1}\"", tableSchema.TrimEnd (), tableName.TrimEnd ());
            // The script starts as the failure comment. Parser messages from non-matching CREATE
            // TABLE chunks are appended to it, and the whole text is replaced if a match is found.
            var script = string.Format ("-- Cannot retrieve DDL script for database object {0}.", tableChunkName);
			foreach (Chunk chunk in parser.Chunks(source)) {
                if (chunk.ContentType == ChunkTypes.CREATE_TABLE) {
			        var xDoc = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.PARSEINFO_XPATH)));
			        var xNav = xDoc.CreateNavigator();
					var indexExpression = xNav.Compile("/PARSEINFO/CHUNK/CREATE/TABLE/QNAME/IDENTIFIER/@value");
			        var indexIterator = xNav.Select(indexExpression);
                    var xTable = string.Empty;
                    if (indexIterator.Count == 2) {
                        indexIterator.MoveNext();
                        string sch = indexIterator.Current.Value;
                        indexIterator.MoveNext();
                        string name = indexIterator.Current.Value;
                        xTable = createChunkName (sch, name);
                    }

                    if (tableChunkName == xTable) {
                        script = chunk.Text;
                        chunk.Dispose();
                        break;
                    }
				    
                    var errBuilder = new StringBuilder ();
                    foreach (Message message in chunk.Messages) {
                        errBuilder.AppendFormat ("{0}{1}", message.Text, Environment.NewLine);
                    }
                    if (errBuilder.Length != 0) {
                        script += string.Format ("{0}/*{1}{0}*/{0}", Environment.NewLine, errBuilder);
                    }
                }
                chunk.Dispose();                
            }
			return script;
		}

        /// <summary>
        /// Searches for the script for the specified constraint. If none is found, an add primary key
        /// script without a constraint name is searched for.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="tableSchema">The table schema.</param>
        /// <param name="tableName">Name of the table.</param>
        /// <param name="constraintName">Name of the constraint.</param>
        /// <returns></returns>
        public static string GetConstraintScript(string source, string tableSchema, string tableName, string constraintName)
		{
		    var script = findConstraintScript (source, tableSchema, tableName, constraintName);
            if (script.Length == 0) {
                // A primary key added without a constraint name cannot be found by name, so the
                // first unnamed ADD PRIMARY KEY on the table is used.
                script = findAnonimousPrimaryKey (source, tableSchema, tableName);
            }
            if (script.Length == 0) {
                script = string.Format ("-- Cannot retrieve DDL script for database object \"{0}\".\"{1}\".", tableSchema, constraintName);
            }
		    return script;
		}

        /// <summary>
        /// Determines whether [is MQ table maintained by user] [the specified source].
        /// Checks the manintenanace value in the table script.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        ///   <c>true</c> if [is MQ table maintained by user] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
		public static bool IsMQTableMaintainedByUser(string source)
		{
			bool result = false;
			foreach (Quest.QP5.Chunk chunk in DDLExplorer.parser.Chunks(source))
			{
				var xDoc = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.PARSEINFO_XPATH)));
				var xNav = xDoc.CreateNavigator();
				var expr = xNav.Compile("/PARSEINFO/CHUNK/CREATE/TABLE/TOKEN[@value='MAINTAINED']/following-sibling::*/@value");
				var itr = xNav.Select(expr);
				// Two MoveNext calls take the second sibling after MAINTAINED, the one after BY.
				// If there is no such value, Current is null and this throws.
				itr.MoveNext();
				itr.MoveNext();
				string value = itr.Current.Value;
				if (string.Compare(value, "USER", true, CultureInfo.CurrentCulture) == 0)
				{
					result = true;
					chunk.Dispose ();
					break;
				}
				chunk.Dispose ();
			}
			return result;
		}

        /// <summary>
        /// Determines whether [is MQ table enable query opt] [the specified source].
        /// Checks the query optimization value in the create table script.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        ///   <c>true</c> if [is MQ table enable query opt] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
		public static bool MQTableEnableQueryOpt(string source)
		{
			bool result = false;
			foreach (Quest.QP5.Chunk chunk in DDLExplorer.parser.Chunks(source))
			{
				var xDoc = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.PARSEINFO_XPATH)));
				var xNav = xDoc.CreateNavigator();
				// The check looks at the second sibling after ENABLE, so ENABLE QUERY OPTIMIZATION
				// matches.
				var expr = xNav.Compile("/PARSEINFO/CHUNK/CREATE/TABLE/CREATE_AS/TOKEN[@value='ENABLE']/following-sibling::*/@value");
				var itr = xNav.Select(expr);
				itr.MoveNext();
				itr.MoveNext();
				string value = itr.Current.Value;
				if (string.Compare(value, "OPTIMIZATION", true, CultureInfo.CurrentCulture) == 0)
				{
					result = true;
					chunk.Dispose ();
					break;
				}
				chunk.Dispose ();
			}
			return result;
		}

        /// <summary>
        /// Determines whether [is MQ table disable query opt] [the specified source].
        /// Checks the query optimization value in the create table script.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        ///   <c>true</c> if [is MQ table disable query opt] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
		public static bool MQTableDisableQueryOpt(string source)
		{
			bool result = false;
			foreach (Quest.QP5.Chunk chunk in DDLExplorer.parser.Chunks(source))
			{
				var xDoc = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.PARSEINFO_XPATH)));
				var xNav = xDoc.CreateNavigator();
				var expr = xNav.Compile("/PARSEINFO/CHUNK/CREATE/TABLE/CREATE_AS/TOKEN[@value='DISABLE']/following-sibling::*/@value");
				var itr = xNav.Select(expr);
				// Unlike the ENABLE check, both sibling values are tested here: the first must be
				// QUERY and the second OPTIMIZATION.
				itr.MoveNext();
				string value = itr.Current.Value;
				if (string.Compare(value, "QUERY", true, CultureInfo.CurrentCulture) == 0)
				{
					itr.MoveNext();
					value = itr.Current.Value;
					if (string.Compare(value, "OPTIMIZATION", true, CultureInfo.CurrentCulture) == 0)
					{
						result = true;
						chunk.Dispose ();
						break;
					}
				}
				chunk.Dispose ();
			}
			return result;
		}
	}
}
