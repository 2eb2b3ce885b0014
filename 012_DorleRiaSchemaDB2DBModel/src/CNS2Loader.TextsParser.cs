/*
 * Finds, inside the full DDL text of a DB2 object, the start index and length of the part treated
 * as its body, choosing first by server kind (UDB or z/OS) and then by object type. While doing so
 * it copies clauses found in the text onto the model node passed in: routine options, view column
 * and check options, table summary, refresh and maintenance options, the staging base table, and
 * trigger events, columns and aliases. Most cases use the class's regex fields, often skipping a
 * bracketed list with CNSTextHelper.FindPairBracket before searching for the body. Views on UDB
 * and all triggers are instead run through the SQL parser Shell, and the code reads its parse
 * tree. When an expected group or item is missing, a TextParserException carrying the text is
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.Properties;
using Quest.QP5;

// ReSharper disable CheckNamespace
namespace DorleRia.Schema.DB2.DBModel
    // ReSharper restore CheckNamespace
{
    public sealed partial class CNS2Loader : CNSLoader
    {
        public static partial class TextsParser
        {
            /// <summary>
            /// nIndex and nLength describe a span of sText and are set on every path that returns
            /// normally; object types that are not handled get 0 and 0. iNode is cast to the
            /// concrete node type each case expects, and bNative only matters for z/OS procedures.
            /// </summary>
            public static void ParseText(SQLObject indObjType, DBInd indDB, ref string sText, out int nIndex, out int nLength, ICNSNode iNode, bool bNative)
            {
                if (sText == null)
                    throw new ArgumentNullException("sText");
                // Text containing a NUL character is rejected with ArgumentException before any
                // matching starts.
                if (sText.Contains('\0')) throw new ArgumentException("Symbol \"\\0\" in body is not supported", "sText");
                // m is reused by each step of a case, so a later Match replaces the earlier
                // result.
                Match m;
                // nNextIndex holds the position just after a skipped header or bracketed list; the
                // next regex search starts there.
                int nNextIndex;
                switch (indDB)
                {
                    #region UDB
                    case DBInd.UDB:
                        switch (indObjType)
                        {
                            case SQLObject.Func:
                                // A direct cast, so a node of any other type throws
                                // InvalidCastException here.
                                CNS2Routine_UDB routine_udb = (CNS2Routine_UDB)iNode;
                                // For PLSQL routines the body regex runs on the whole text with no
                                // bracket skipping.
                                if (routine_udb.PLSQL)
                                {
                                    m = s_regexFuncBodyOffsetUDB_PLSQL.Match(sText);
                                    if (!m.Groups["body"].Success)
                                        throw new TextParserException(sText);
                                    nIndex = m.Groups["body"].Index;
                                    nLength = m.Groups["body"].Length;
                                    break;
                                }
                                // The first regex finds the parameter list opening; if it captured
                                // a bracket, FindPairBracket returns the matching close and +1
                                // moves past it. For example, with "(" at 5 and its pair at 20 the
                                // search resumes at 21; without a bracket group it resumes right
                                // after the whole match.
                                m = s_regexFuncFindBracketFirst.Match(sText);
                                if (!m.Success)
                                    throw new TextParserException(sText);
                                if (m.Groups["bracket"].Success)
                                    nNextIndex = CNSTextHelper.FindPairBracket(sText, m.Groups["bracket"].Index) + 1;
                                else
                                    nNextIndex = m.Index + m.Length;
                                // The second regex is not checked for success: if its bracket
                                // group did not match, nNextIndex stays where the first step left
                                // it.
                                m = s_regexFuncFindBracketSecond.Match(sText, nNextIndex);
                                if (m.Groups["bracket"].Success)
                                    nNextIndex = CNSTextHelper.FindPairBracket(sText, m.Groups["bracket"].Index) + 1;
                                // The body is searched only from nNextIndex, so text inside the
                                // skipped lists cannot be taken as the body.
                                m = s_regexFuncBodyOffsetUDB.Match(sText, nNextIndex);
                                if (!m.Groups["body"].Success)
                                    throw new TextParserException(sText);
                                nIndex = m.Groups["body"].Index;
                                nLength = m.Groups["body"].Length;
                                break;
                            case SQLObject.Proc:
                                CNS2Routine_UDB routine_proc_udb = (CNS2Routine_UDB)iNode;
                                // Procedures skip their parameter list the same way as functions,
                                // but only PLSQL procedures are supported; any other kind throws
                                // NotSupportedException before the body is looked for.
                                m = s_regexProcFindBracketFirstUDB.Match(sText);
                                if (!m.Success)
                                    throw new TextParserException(sText);
                                if (m.Groups["bracket"].Success)
                                    nNextIndex = CNSTextHelper.FindPairBracket(sText, m.Groups["bracket"].Index) + 1;
                                else
                                    nNextIndex = m.Index + m.Length;
                                if (routine_proc_udb.PLSQL)
                                    m = s_regexPLSQLProcBodyOffsetUDB.Match(sText, nNextIndex);
                                else
                                    throw new NotSupportedException();
                                if (!m.Groups["body"].Success)
                                    throw new TextParserException(sText);
                                nIndex = m.Groups["body"].Index;
                                nLength = m.Groups["body"].Length;
                                break;
                            case SQLObject.Meth:
                                // Method bodies come from a single regex over the whole text.
                                m = s_regexMethBodyOffsetUDB.Match(sText);
                                if (!m.Groups["body"].Success)
                                    throw new TextParserException(sText);
                                nIndex = m.Groups["body"].Index;
                                nLength = m.Groups["body"].Length;
                                break;
                            case SQLObject.Trig:
                                // Triggers are parsed by ParseTrigger, which also fills the
                                // trigger node.
                                ParseTrigger(ref sText, iNode, out nIndex, out nLength);
                                break;
                            case SQLObject.View:
                                // An as-cast, so a node of another type yields null rather than an
                                // exception at this point.
                                CNS2View_UDB view_udb = iNode as CNS2View_UDB;
                                // The parser setup calls run each time a UDB view is parsed,
                                // before the Shell is created.
                                Shell.Init();
                                Quest.Toad.Parser.ParserShell.SetQp5SystemMessage();
                                // The Shell is disposed when parsing ends; it parses with the DB2
                                // LUW dialect.
                                using (var shell = new Shell(Language.SQLDB2_LUW_V9))
                                {
                                    shell.SetParseInfoVersion(ParseInfoVersion.None);
                                    // Chunks splits the text into statements and only the last one
                                    // is read, so the view must be the final statement; Last
                                    // throws if the parser returns no chunk.
                                    using (var chunk = shell.Chunks(sText).Cast<Chunk>().Last())
                                    {
                                        // A COLUMN_SPEC item whose type is Null counts as no
                                        // explicit column list.
                                        var cs = chunk.SelectSingleItem("//VIEW/COLUMN_SPEC");
                                        view_udb.ColumnsSpecifiedExplisitly = cs != null && cs.Type != PiItemValueType.Null;
                                        var expr = chunk.SelectSingleItem("//VIEW/CREATE_AS/EXPR");
                                        // Only messages of Error severity are kept, each followed
                                        // by CRLF; any such error aborts with the messages placed
                                        // before the text in the exception.
                                        string sMessages = string.Concat(chunk.Messages.Cast<Message>().Where(m1 => m1.Severity == Severity.Error).
                                            Select(m1 => m1.Text + "\r\n").ToArray());
                                        if (sMessages.Length > 0) throw new TextParserException(sMessages + sText);

                                        // The body span is the parser's offset and size of the AS
                                        // expression, not a regex match.
                                        nIndex = expr.Offset;
                                        nLength = expr.Size;

                                        // The parse info is serialised to an XML string and loaded
                                        // into an XPathDocument so the column spec tokens can be
                                        // walked in document order.
                                        var xml = new XPathDocument(new StringReader(chunk.ParseInfoAsString(ParseInfoFlag.None)));
                                        var xrootNav = xml.CreateNavigator();
                                        // Each COLUMN_SPEC element gets a fresh options object and
                                        // keyword state, so options never carry over from one
                                        // element to the next.
                                        var xNameIter = xrootNav.Select(@"//COLUMN_SPEC");
                                        foreach (XPathNavigator xName in xNameIter)
                                        {
                                            // The value attributes of the child elements are read
                                            // one by one as a token stream, so the order of tokens
                                            // decides their meaning.
                                            var xValueIter = xName.Select(@"*/@value").Cast<XPathNavigator>().GetEnumerator();
                                            // sKeyWord accumulates the current keyword phrase:
                                            // REF, WITH or SCOPE start a new phrase, and IS, USER,
                                            // GENERATED or OPTIONS are appended with a space. For
                                            // example, the tokens REF IS give "REF IS", and a
                                            // later USER GENERATED turns it into "REF IS USER
                                            // GENERATED".
                                            string sKeyWord = null;
                                            var cMod = new CNS2View_UDB.TypedViewColumnOptions();
                                            while (xValueIter.MoveNext())
                                            {
                                                XPathNavigator xnNext = xValueIter.Current;
                                                // The upper-cased value is used only for keyword
                                                // comparison; names are taken from the unchanged
                                                // value so that NameToModel sees the original
                                                // spelling.
                                                string sValue = xnNext.Value.ToUpper();
                                                string sName = xnNext.Name;
                                                switch (sName)
                                                {
                                                    case "line":
                                                    case "col":
                                                    case "size":
                                                    case "offset":
                                                        break;
                                                    case "value":
                                                        switch (sValue)
                                                        {
                                                            case "REF":
                                                            case "WITH":
                                                            case "SCOPE":
                                                                sKeyWord = sValue;
                                                                break;
                                                            case "IS":
                                                            case "USER":
                                                            case "GENERATED":
                                                            case "OPTIONS":
                                                                sKeyWord += " " + sValue;
                                                                break;
                                                            // READ consumes the next token, and only READ
                                                            // followed by ONLY sets ReadOnly; if the next token
                                                            // is something else it is consumed and dropped.
                                                            case "READ":
                                                                if (xValueIter.MoveNext() && xValueIter.Current.Value.ToUpper() == "ONLY")
                                                                    cMod.ReadOnly = true;
                                                                break;
                                                            // ONLY on its own is ignored, since it is handled
                                                            // together with READ.
                                                            case "ONLY":
                                                                break;
                                                            default:
                                                                // A token that is not a keyword is treated as the
                                                                // column name until a keyword phrase has started.
                                                                if (sKeyWord == null)
                                                                    cMod.ColName = CNSTextHelper.NameToModel(xnNext.Value);
                                                                else
                                                                    switch (sKeyWord)
                                                                    {
                                                                        // After "REF IS" the identifier names the object
                                                                        // identifier column.
                                                                        case "REF IS":
                                                                            cMod.ColName = CNSTextHelper.NameToModel(xnNext.Value);
                                                                            break;
                                                                        // After "REF IS USER GENERATED", the token UNCHECKED
                                                                        // marks the view's OID as unchecked; any other token
                                                                        // is taken as the column name.
                                                                        case "REF IS USER GENERATED":
                                                                            if (sValue == "UNCHECKED")
                                                                            {
                                                                                view_udb.OidUnchecked = true;
                                                                                break;
                                                                            }
                                                                            cMod.ColName = CNSTextHelper.NameToModel(xnNext.Value);
                                                                            break;
                                                                        // Within a SCOPE phrase, dots are skipped. The first
                                                                        // identifier becomes Name; a second one moves the
                                                                        // first into Schema. For example, SCOPE S1 . T1
                                                                        // gives Name S1, then Schema S1 and Name T1.
                                                                        case "SCOPE":
                                                                            if (sValue == ".")
                                                                                break;
                                                                            if (cMod.ScopeTable == null)
                                                                            {
                                                                                cMod.ScopeTable = new CNS2FullName { Name = CNSTextHelper.NameToModel(xnNext.Value) };
                                                                                break;
                                                                            }
                                                                            cMod.ScopeTable.Schema = cMod.ScopeTable.Name;
                                                                            cMod.ScopeTable.Name = CNSTextHelper.NameToModel(xnNext.Value);
                                                                            break;
                                                                        // Under any other phrase, such as one started by
                                                                        // WITH, the identifier is stored as the column name.
                                                                        default:
                                                                            cMod.ColName = CNSTextHelper.NameToModel(xnNext.Value);
                                                                            break;
                                                                    }
                                                                break;
                                                        }
                                                        break;
                                                }
                                            }
                                            // Only named columns that are READ ONLY or have a
                                            // scope table name are added to ColumnOptions; all
                                            // other column specs are dropped.
                                            if (cMod.ColName != null && (cMod.ReadOnly || (cMod.ScopeTable != null && cMod.ScopeTable.Name != null)))
                                                view_udb.ColumnOptions.Add(cMod);
                                        }
                                    }
                                }
                                break;
                            case SQLObject.Table:
                                // Tables that are neither query nor staging tables keep the 0,0
                                // span and are not changed.
                                nIndex = 0;
                                nLength = 0;
                                CNS2Table_UDB table_udb = iNode as CNS2Table_UDB;
                                // A null node or a query table has its body between the first
                                // bracket and its pair, brackets excluded. For example, with "("
                                // at 10 and ")" at 19, nIndex is 11 and nLength is 19 - 11 = 8.
                                if (table_udb == null || table_udb.Type == CNS2Table.TypeInd.Query)
                                {
                                    m = s_regexTableFirstBracket.Match(sText);
                                    if (!m.Groups["bracket"].Success)
                                        throw new TextParserException(sText);
                                    nIndex = m.Groups["bracket"].Index + 1;
                                    nLength = CNSTextHelper.FindPairBracket(sText, nIndex - 1) - nIndex;
                                    if (table_udb != null)
                                    {
                                        // Summary records only whether the summary group matched
                                        // in the first-bracket regex.
                                        table_udb.Summary = m.Groups["summary"].Success;
                                        // nIndex + nLength is the index of the closing bracket, so
                                        // the options search starts just after it; if nothing
                                        // matches, the option properties are left as they were.
                                        m = s_regexTableOptions.Match(sText, nIndex + nLength + 1);
                                        if (!m.Success)
                                            break;
                                        if (m.Groups["refresh"].Success)
                                            table_udb.RefreshImmediate = Char.ToUpperInvariant(m.Groups["refresh"].Value[0]) == 'I';
                                        if (m.Groups["queryopt"].Success)
                                            table_udb.Optimized = Char.ToUpperInvariant(m.Groups["queryopt"].Value[0]) == 'E';
                                        // The first letter maps S, U, F and R to the maintenance
                                        // kinds; any other letter leaves Maintenance unchanged.
                                        if (m.Groups["mantained"].Success)
                                            switch (Char.ToUpperInvariant(m.Groups["mantained"].Value[0]))
                                            {
                                                case 'S':
                                                    table_udb.Maintenance = CNS2Table.MaintenanceInd.SYSTEM;
                                                    break;
                                                case 'U':
                                                    table_udb.Maintenance = CNS2Table.MaintenanceInd.USER;
                                                    break;
                                                case 'F':
                                                    table_udb.Maintenance = CNS2Table.MaintenanceInd.FEDERATED_TOOL;
                                                    break;
                                                case 'R':
                                                    table_udb.Maintenance = CNS2Table.MaintenanceInd.REPLICATION;
                                                    break;
                                            }
                                    }
                                    break;
                                }
                                // table_udb cannot be null here, since a null node was handled
                                // above. A staging table keeps the 0,0 span and only records its
                                // base table.
                                if (table_udb.Type == CNS2Table.TypeInd.Staging)
                                {
                                    m = s_regexTableStagingBase.Match(sText);
                                    if (!m.Groups["name1"].Success)
                                        throw new TextParserException(sText);
                                    // When two names are captured, name1 is the schema and name2
                                    // the table; with one name, the table is placed under the
                                    // parent of this table's own FullID.
                                    if (m.Groups["name2"].Success)
                                        table_udb.StagingBaseTable = NodeId.Create(UnQuote(m.Groups["name1"].Value), SQLObject.Schema, UnQuote(m.Groups["name2"].Value), SQLObject.Table, null);
                                    else
                                        table_udb.StagingBaseTable = NodeId.Create(table_udb.FullID.Parent, UnQuote(m.Groups["name1"].Value), SQLObject.Table, null);
                                    break;
                                }
                                break;
                            default:
                                // Other UDB object types have no body span.
                                nIndex = 0;
                                nLength = 0;
                                break;
                        }
                        break;
                    #endregion // UDB

                    #region zOS
                    case DBInd.DB2ForZOS:
                        switch (indObjType)
                        {
                            case SQLObject.Func:
                                // The body is first found with a single regex over the whole text.
                                m = s_regexFuncBodyOffsetZOS.Match(sText);
                                if (m.Groups["body"] == null || !m.Groups["body"].Success)
                                {
                                    throw new TextParserException(sText);
                                }
                                nIndex = m.Groups["body"].Index;
                                nLength = m.Groups["body"].Length;

                                // Only the first match of trailing parameters is used to cut the
                                // body short, so the body ends where that clause begins. For
                                // example, a body at 40 with junk at 120 gets length 80.
                                m = s_regexFuncEndJunkParms.Match(sText);
                                if (m.Groups["junk"] != null && m.Groups["junk"].Success)
                                {
                                    nLength = m.Groups["junk"].Index - nIndex;
                                }

                                CNS2Routine_ZOS rt = iNode as CNS2Routine_ZOS;
                                if (rt != null)
                                {
                                    // Every trailing parameter match is scanned, and a property is
                                    // set only when its group matched; a later match overwrites a
                                    // value set by an earlier one.
                                    MatchCollection junks = s_regexFuncEndJunkParms.Matches(sText);
                                    foreach (Match jnk in junks)
                                    {
                                        // Get-system relates parameters
                                        if (jnk.Groups["businesstime"].Success)
                                            rt.BusinessTimeSensitive = YesNoToBool(jnk.Groups["businesstime"].Value.ToUpperInvariant());
                                        if (jnk.Groups["systemtime"].Success)
                                            rt.SystemTimeSensitive = YesNoToBool(jnk.Groups["systemtime"].Value.ToUpperInvariant());
                                        if (jnk.Groups["archivesensitive"].Success)
                                            rt.ArchiveSensitive = YesNoToBool(jnk.Groups["archivesensitive"].Value.ToUpperInvariant());

                                        // Option clause
                                        if (jnk.Groups["compat"].Success)
                                            rt.ApplCompat = (CNS2Routine_ZOS.CompatibilityLevel)Enum.Parse(typeof(CNS2Routine_ZOS.CompatibilityLevel), jnk.Groups["compat"].Value.ToUpperInvariant());
                                        if (jnk.Groups["dateformat"].Success)
                                            rt.DateFormat = (CNS2Routine_ZOS.DateTimeFormat)Enum.Parse(typeof(CNS2Routine_ZOS.DateTimeFormat), jnk.Groups["dateformat"].Value.ToUpperInvariant());
                                        if (jnk.Groups["timeformat"].Success)
                                            rt.TimeFormat = (CNS2Routine_ZOS.DateTimeFormat)Enum.Parse(typeof(CNS2Routine_ZOS.DateTimeFormat), jnk.Groups["timeformat"].Value.ToUpperInvariant());
                                        // Decimals is kept as text: a precision alone, such as
                                        // "15", or precision and scale joined by a comma, such as
                                        // "15,5".
                                        if (jnk.Groups["decprec"].Success)
                                        {
                                            rt.Decimals = jnk.Groups["decprec"].Value;
                                            if (jnk.Groups["decscale"].Success)
                                                rt.Decimals += "," + jnk.Groups["decscale"].Value;
                                        }
                                        if (jnk.Groups["forupdateclause"].Success)
                                            rt.UpdateClauses = (CNS2Routine_ZOS.UpdateClause)Enum.Parse(typeof(CNS2Routine_ZOS.UpdateClause), jnk.Groups["forupdateclause"].Value.ToUpperInvariant());
                                    }
                                }
                                break;
                            case SQLObject.Proc:
                                // Non-native procedures take their body from a single regex, and
                                // no options are read.
                                if (!bNative)
                                {
                                    m = s_regexProcBodyOffsetZOS.Match(sText);
                                    if (!m.Groups["body"].Success)
                                        throw new TextParserException(sText);
                                    nIndex = m.Groups["body"].Index;
                                    nLength = m.Groups["body"].Length;
                                    break;
                                }
                                // Native SQL procedures skip the header and its bracketed
                                // parameter list the same way as UDB routines before the body is
                                // searched.
                                m = s_regexProcSQLNativeZOS_Header.Match(sText);
                                if (!m.Success)
                                    throw new TextParserException(sText);
                                if (m.Groups["bracket"].Success)
                                    nNextIndex = CNSTextHelper.FindPairBracket(sText, m.Groups["bracket"].Index) + 1;
                                else
                                    nNextIndex = m.Index + m.Length;

                                m = s_regexProcBodyOffsetNativeZOS.Match(sText, nNextIndex);
                                if (!m.Groups["body"].Success)
                                    throw new TextParserException(sText);
                                nIndex = m.Groups["body"].Index;
                                nLength = m.Groups["body"].Length;

                                // The options come from the groups of the same match that found
                                // the body, not from a separate scan.
                                CNS2Routine_ZOS rt_proc = iNode as CNS2Routine_ZOS;
                                if (rt_proc != null)
                                {
                                    // Option clause
                                    if (m.Groups["dateformat"].Success)
                                        rt_proc.DateFormat = (CNS2Routine_ZOS.DateTimeFormat)Enum.Parse(typeof(CNS2Routine_ZOS.DateTimeFormat), m.Groups["dateformat"].Value.ToUpperInvariant());
                                    if (m.Groups["timeformat"].Success)
                                        rt_proc.TimeFormat = (CNS2Routine_ZOS.DateTimeFormat)Enum.Parse(typeof(CNS2Routine_ZOS.DateTimeFormat), m.Groups["timeformat"].Value.ToUpperInvariant());
                                    if (m.Groups["decprec"].Success)
                                    {
                                        rt_proc.Decimals = m.Groups["decprec"].Value;
                                        if (m.Groups["decscale"].Success)
                                            rt_proc.Decimals += "," + m.Groups["decscale"].Value;
                                    }
                                    if (m.Groups["forupdateclause"].Success)
                                        rt_proc.UpdateClauses = (CNS2Routine_ZOS.UpdateClause)Enum.Parse(typeof(CNS2Routine_ZOS.UpdateClause), m.Groups["forupdateclause"].Value.ToUpperInvariant());
                                    if (m.Groups["businesstime"].Success)
                                        rt_proc.BusinessTimeSensitive = YesNoToBool(m.Groups["businesstime"].Value.ToUpperInvariant());
                                    if (m.Groups["systemtime"].Success)
                                        rt_proc.SystemTimeSensitive = YesNoToBool(m.Groups["systemtime"].Value.ToUpperInvariant());
                                    if (m.Groups["archivesensitive"].Success)
                                        rt_proc.ArchiveSensitive = YesNoToBool(m.Groups["archivesensitive"].Value.ToUpperInvariant());
                                    if (m.Groups["compat"].Success)
                                        rt_proc.ApplCompat = (CNS2Routine_ZOS.CompatibilityLevel)Enum.Parse(typeof(CNS2Routine_ZOS.CompatibilityLevel), m.Groups["compat"].Value.ToUpperInvariant());
                                }
                                break;
                            case SQLObject.Trig:
                                ParseTrigger(ref sText, iNode, out nIndex, out nLength);
                                break;
                            case SQLObject.View:
                                // The first point is either an opening bracket of a column list or
                                // the first letter of AS; for any other character, nNextIndex
                                // stays 0 and the search covers the whole text.
                                m = s_regexViewFirstPointZOS.Match(sText);
                                nNextIndex = 0;
                                if (!m.Groups["firstpoint"].Success)
                                    throw new TextParserException(sText);
                                bool haveOptList = false;
                                switch (m.Groups["firstpoint"].Value[0])
                                {
                                    case '(':
                                        // A column list is skipped up to just past its matching
                                        // bracket, which also marks the view as having explicit
                                        // columns.
                                        nNextIndex = CNSTextHelper.FindPairBracket(sText, m.Groups["firstpoint"].Index) + 1;
                                        haveOptList = true;
                                        break;
                                    case 'A':
                                    case 'a':
                                        nNextIndex = m.Groups["firstpoint"].Index;
                                        break;
                                }
                                // The regex runs on a substring, so its group index is relative
                                // and nNextIndex is added back. For example, a start of 25 and a
                                // group index of 3 give nIndex 28.
                                m = s_regexViewBodyOffsetZOS.Match(sText.Substring(nNextIndex, sText.Length - nNextIndex));
                                if (!m.Groups["offset"].Success)
                                    throw new TextParserException(sText);
                                nIndex = nNextIndex + m.Groups["offset"].Index;
                                nLength = m.Groups["offset"].Length;

                                CNS2View_ZOS view_zos = iNode as CNS2View_ZOS;
                                if (view_zos != null)
                                {
                                    view_zos.ColumnsSpecifiedExplisitly = haveOptList;
                                    // A check option starting with C gives CASCADED and one
                                    // starting with L gives LOCAL; another letter leaves
                                    // CheckOption unchanged. When no check option is captured, it
                                    // is reset to None.
                                    if (m.Groups["checkopt"].Success)
                                        switch (Char.ToUpperInvariant(m.Groups["checkopt"].Value[0]))
                                        {
                                            case 'C':
                                                view_zos.CheckOption = CNS2View.CheckOptionInd.CASCADED;
                                                break;
                                            case 'L':
                                                view_zos.CheckOption = CNS2View.CheckOptionInd.LOCAL;
                                                break;
                                        }
                                    else
                                        view_zos.CheckOption = CNS2View.CheckOptionInd.None;
                                }
                                break;
                            case SQLObject.Table:
                                // Every z/OS table takes its body from the first bracket pair,
                                // unlike UDB where only query tables do.
                                m = s_regexTableFirstBracket.Match(sText);
                                if (!m.Groups["bracket"].Success)
                                    throw new TextParserException(sText);
                                nIndex = m.Groups["bracket"].Index + 1;
                                nLength = CNSTextHelper.FindPairBracket(sText, nIndex - 1) - nIndex;
                                CNS2Table_ZOS table_zos = iNode as CNS2Table_ZOS;
                                if (table_zos != null)
                                {
                                    // Only Summary and RefreshImmediate are read for z/OS tables.
                                    table_zos.Summary = m.Groups["summary"].Success;
                                    m = s_regexTableOptions.Match(sText, nIndex + nLength + 1);
                                    if (!m.Success)
                                        break;
                                    if (m.Groups["refresh"].Success)
                                        table_zos.RefreshImmediate = Char.ToUpperInvariant(m.Groups["refresh"].Value[0]) == 'I';
                                }
                                break;
                            default:
                                // Other z/OS object types have no body span.
                                nIndex = 0;
                                nLength = 0;
                                break;
                        }
                        break;
                    #endregion // zOS
                    default:
                        // Any server kind other than UDB or z/OS is rejected with a formatted
                        // resource message.
                        throw new ArgumentException(String.Format(Resources.Exc_UnknownServerType, indDB), "indDB");
                }
            }
            /// <summary>
            /// Casts the node to CNS2Trigger (any other type throws), picks the parser dialect from
            /// the node's DBType (UDB uses LUW, anything else the other dialect), and parses the
            /// last statement of the text. It fills the trigger's events, update columns,
            /// referencing aliases and WHEN condition, then returns as body the span from the
            /// action item to the end of the text.
            /// </summary>
            private static void ParseTrigger(ref string sText, ICNSNode iNode, out int nIndex, out int nLength)
            {
                CNS2Trigger trigger = (CNS2Trigger)iNode;
                using (var shell = new Shell(iNode.DBType != DBInd.UDB
                    ? Language.SQLDB2_V9_0_UDBDB2
                    : Language.SQLDB2_LUW_V9))
                {
                    shell.SetParseInfoVersion(ParseInfoVersion.None);
                    using (var chunk = shell.Chunks(sText).Cast<Chunk>().Last())
                    {
                        // Events are read only when the trigger has none yet, so events already on
                        // the node are kept.
                        if (trigger.Events.Count == 0)
                            trigger.Events.AddRange(chunk.SelectItems("//TRIGGER_BODY/EVENTS/EVENT/@value").Cast<PiItem>().
                                Select(pi => pi.Value.ToEnum<CNS2Trigger.EventInd>()));
                        // Update columns from UPDATE OF lists are appended without that check.
                        trigger.ColumnsUpdate.AddRange(chunk.SelectItems("//TRIGGER_BODY/EVENTS/EVENT/COLUMN_LIST/COLUMN/QNAME/@value").Cast<PiItem>().
                           Select(pi => CNSTextHelper.NameToModel(pi.Value)));
                        PiItem pi1 = chunk.SelectSingleItem("//TRIGGER_BODY/REFERENCING");
                        PiItem piAlias;
                        // When there is no REFERENCING clause, all four aliases are left
                        // untouched; otherwise each alias is set only if present.
                        if (pi1.Type != PiItemValueType.Null)
                        {
                            piAlias = pi1.SelectSingleItem("NEW_ROW/ALIAS/QNAME/@value");
                            if (piAlias.Type != PiItemValueType.Null)
                                trigger.RefNewAs = CNSTextHelper.NameToModel(piAlias.Value);
                            piAlias = pi1.SelectSingleItem("OLD_ROW/ALIAS/QNAME/@value");
                            if (piAlias.Type != PiItemValueType.Null)
                                trigger.RefOldAs = CNSTextHelper.NameToModel(piAlias.Value);
                            piAlias = pi1.SelectSingleItem("NEW_TABLE/ALIAS/QNAME/@value");
                            if (piAlias.Type != PiItemValueType.Null)
                                trigger.RefNewTableAs = CNSTextHelper.NameToModel(piAlias.Value);
                            piAlias = pi1.SelectSingleItem("OLD_TABLE/ALIAS/QNAME/@value");
                            if (piAlias.Type != PiItemValueType.Null)
                                trigger.RefOldTableAs = CNSTextHelper.NameToModel(piAlias.Value);
                        }
                        // The WHEN condition is the text between the first opening and the last
                        // closing bracket, because the greedy pattern spans lines. For example,
                        // "WHEN (N.A > 0)" gives "N.A > 0", which is then trimmed and passed
                        // through FixText.
                        pi1 = chunk.SelectSingleItem("//TRIGGER_BODY/TRIGGER_WHEN");
                        if (pi1.Type != PiItemValueType.Null)
                            trigger.SearchCondition = FixText(
                                Regex.Match(pi1.SqlText, @"(?<=\().+(?=\))", RegexOptions.Singleline).Value.Trim(),
                                SQLObject.Trig);

                        PiItem pi = null;
                        // The assignment list is used as the body when it has text and either the
                        // DB2SQL mode has text or the SECURED token test reports true; otherwise
                        // the item found by Routinebody is used.
                        if (!string.IsNullOrEmpty(chunk.SelectSingleItem("//TRIGGER_BODY/ASSIGN_LIST").SqlText) && (!string.IsNullOrEmpty(chunk.SelectSingleItem("//TRIGGER_BODY/MODE_DB2SQL").SqlText) | chunk.SelectSingleItem("//TRIGGER_BODY/TOKEN/@value=\'SECURED\'").Value.Contains("true")))
                            pi = chunk.SelectSingleItem("//TRIGGER_BODY/ASSIGN_LIST");
                        else
                            pi = chunk.SelectSingleItem(Routinebody);
                        // The span starts at the chosen item and always runs to the end of sText,
                        // not just to the item's own size.
                        nIndex = pi.Offset; ;
                        nLength = sText.Length - nIndex;
                    }
                }
            }
        }
    }
}
