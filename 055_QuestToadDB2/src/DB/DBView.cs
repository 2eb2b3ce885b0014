/*
 * Extracts the query body of a DB2 CREATE VIEW statement, and models a view column for XML
 * serialization. GetViewSelectStatement parses the source with a shared DB2 parser shell. It reads
 * the offsets of the first and last tokens under the view's CREATE_AS expression from the XPath
 * parse info, cuts that span out of the source, and strips a trailing check-option or row-movement
 * clause. DBViewColumn keeps a column's current and original name, its comment, its datatype and
 * whether it is new.
 */
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Util;
using System;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Xml.XPath;
using Quest.QP5;
using Quest.Toad.Db;
using Quest.Toad.DB2.Gui.DatabaseObject;
using DorleRia.Schema.DB2.DBModel;

namespace Quest.Toad.DB2.DB {
    [XmlRootAttribute("View")]
    public sealed class DBView : DBObject {
        /// <summary>
        /// Shell interface used to parse the source
        /// </summary>
        private static Shell shell;
        #region Property Parser
        /// <summary>
        /// Gets the parser.
        /// </summary>
        /// <value>The parser.</value>
        private static Shell parser {
            // The first access initializes the parser library and creates the shell; every later
            // access returns the same static instance.
            get {
                if (shell == null) {
                    Shell.Init(0);
                    Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();
                    shell = new Shell(Language.QP_DB2);
                    shell.SetParseInfoVersion(ParseInfoVersion.PARSEINFO_VERSION_LATEST);
                    shell.SetLanguageExtensions(LanguageExtensions.LANGUAGE_EXTENSION_TRIGGER);
                }
                return shell;
            }
        }
        #endregion

        /// <summary>
        /// Returns the index of the first case-insensitive match, or -1; \s+ lets the keywords be
        /// separated by any run of whitespace, including line breaks.
        /// </summary>
        private static int FindClause(string script, string pattern) {
            var match = Regex.Match(script, pattern, RegexOptions.IgnoreCase);
            return match.Success ? match.Index : -1;
        }

        public static string GetViewSelectStatement(string source)
        {
            var structure = string.Empty;
            try {
                // Only the first chunk is examined because the loop breaks after one pass; source
                // with no chunks leaves the result empty.
                foreach (Chunk chunk in parser.Chunks(source)) {
                    var xDoc = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.PARSEINFO_XPATH)));
                    var xNav = xDoc.CreateNavigator();
                    var exprStart = xNav.Compile("/PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/descendant::TOKEN[1]/@offset");
                    var exprEnd = xNav.Compile("/PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/descendant::TOKEN[last()]/@offset");
                    var exprEndSize = xNav.Compile("/PARSEINFO/CHUNK/CREATE/VIEW/CREATE_AS/EXPR/descendant::TOKEN[last()]/@size");
                    var itrStart = xNav.Select(exprStart);
                    var itrEnd = xNav.Select(exprEnd);
                    var itretSize = xNav.Select(exprEndSize);
                    itrStart.MoveNext();
                    var exprOffsetStart = Int32.Parse(itrStart.Current.Value);
                    itrEnd.MoveNext();
                    itretSize.MoveNext();
                    // The end is exclusive: the last token's offset plus its size. Example: a
                    // first token at 40 and a last token at 70 with size 5 give an end of 75 and a
                    // 35-character substring.
                    var exprOffsetEnd = Int32.Parse(itrEnd.Current.Value) + Int32.Parse(itretSize.Current.Value);
                    var script = source.Substring(exprOffsetStart, exprOffsetEnd - exprOffsetStart);
                    //Strip check option
                    var index = FindClause(script, @"WITH\s+CASCADED\s+CHECK\s+OPTION");
                    // CASCADED is tried first, and LOCAL only when CASCADED is absent. Cutting at
                    // index-1 also drops the character before WITH: in "SELECT * FROM T WITH LOCAL
                    // CHECK OPTION", WITH is at 16, which leaves "SELECT * FROM T".
                    if (index > -1)
                    {
                        script = script.Substring (0, index-1);
                    }
                    else 
                    {
                        index = FindClause(script, @"WITH\s+LOCAL\s+CHECK\s+OPTION");
                        if (index > -1)
                            script = script.Substring (0, index-1);
                    }
                    //Strip ROW MOVEMENT
                    index = FindClause(script, @"WITH\s+ROW\s+MOVEMENT");
                    // Runs on the already shortened script, so both a check option and a
                    // row-movement clause can be removed.
                    if (index < 0)
                        index = FindClause(script, @"WITH\s+NO\s+ROW\s+MOVEMENT");
                    if (index > -1)
                        script = script.Substring (0, index-1);

                    structure = script;
                    chunk.Dispose();
                    break;
                }
            } catch {
                // Any exception in parsing, offset lookup or cutting lands here; a dialog is shown
                // and the method returns the empty string, because structure is assigned only
                // after every step succeeds.
                ConfirmationForm.Show(Confirmations.ERROR, ConfirmationButtons.OK, SystemIcons.Information,
                    Global.ApplicationTitle, "Error processing script", null, 
                    "Error processing view definition. If this error persists, please contact support.", "", "");
            }
            return structure;
        }
    }

	[XmlRoot (ElementName="Columns")]
	public class DBViewColumn 
	{
        private CNS2Datatype datatype;
        /// <summary>
        /// ColumnName and OriginalName start equal; ColumnName can change later, while OriginalName
        /// and IsNew have private setters and keep the constructor's values.
        /// </summary>
        public DBViewColumn (string columnName, string comment, CNS2Datatype datatype, bool isNew = true) {
            this.ColumnName = this.OriginalName = columnName;
            this.Comment = comment;
            this.datatype = datatype;
            this.IsNew = isNew;
        }

        /// <summary>
        /// This parameterless constructor is for XML serialization; it leaves the names, comment
        /// and datatype null and IsNew false.
        /// </summary>
        public DBViewColumn () {
        }

        public string ColumnName {
            get { return m_strName; }
            set { m_strName = value; }
        }
        private string m_strName;
        public string OriginalName { get; private set; }
		public string Comment { get; set; }
        public CNS2Datatype Datatype
        {
            get { return datatype; }
            set { datatype = value; }
        }
		public bool IsNew { get; private set; }
    }
}
