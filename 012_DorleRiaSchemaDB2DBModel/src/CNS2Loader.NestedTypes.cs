/*
 * Nested helpers of CNS2Loader for reading DB2 object text and assembling queries. TextsParser
 * holds keyword lists and regexes that find header brackets, options and body start points in
 * CREATE/ALTER text for tables, functions, procedures, methods and views, with separate forms for
 * LUW and zOS. LimitationParms sends each added query key to up to two LimitationsPack
 * dictionaries. ActionQuery keeps a SELECT template with numbered placeholders and fills them in
 * order from the names of the ActionBlock entries held in its ActionBlocks list. ActionItem wraps
 * an IDB2SqlObjPair together with a list of column name and type pairs.
 */
namespace DorleRia.Schema.DB2.DBModel
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using System.Web;
	using DorleRia.General.Sys;
	using DorleRia.General.SysInterfaces;
	using DorleRia.Schema.Common.PlInterfaces;
	using DorleRia.Schema.Common.Pl;


public sealed partial class CNS2Loader : CNSLoader
{
    public static partial class TextsParser
    {
        /// <summary>
        /// Compares the upper-cased text with "YES", so "yes" and "Yes" give true and "Y", "NO" or
        /// "" give false; a null argument throws NullReferenceException from ToUpperInvariant.
        /// </summary>
        public static Func<string, bool> YesNoToBool = s => s.ToUpperInvariant() == "YES";

        static readonly string[] s_arStatementsKeys = new string[] { 
            "SELECT", "FROM", "WHERE", "UNION", "WITH", 
            "CREATE", "DROP", "ALTER", "INSERT", "UPDATE", "DELETE", 
            "BEGIN", "END", "EXECUTE", "EXEC", "RETURN", "SET" 
        };

        /// <summary>
        /// Negated or longer phrases such as NOT DETERMINISTIC, NO EXTERNAL ACTION and NO DBINFO
        /// are listed ahead of the shorter phrases they contain.
        /// </summary>
        static readonly string[] s_arRoutineHeadersKeys = new string[] { 
            "RETURNS", "SPECIFIC", "PARAMETER CCSID", "EXTERNAL NAME", "LANGUAGE", "NOT DETERMINISTIC", "DETERMINISTIC",
            "SOURCE", "PARAMETER STYLE", "FENCED", "NO EXTERNAL ACTION", "EXTERNAL ACTION",
            "NO SCRATCHPAD", "SCRATCHPAD", "NO FINAL CALL", "FINAL CALL", "DISALLOW PARALLEL", "ALLOW PARALLEL",
            "NO COLLID", "COLLID", "WLM ENVIRONMENT", "ASUTIME", "STAY RESIDENT", "PROGRAM TYPE", "SECURITY",
            "INHERIT SPECIAL REGISTERS", "READS", "STATIC DISPATCH", "CALLED", "RUN OPTIONS", "CARDINALITY",
            "NO DBINFO", "DBINFO"
        };

        static readonly string[] s_arMqtParamsKeys = new string[] { 
            "WITH NO DATA", "INCLUDING", "EXCLUDING"
            , "DATA INITIALLY DEFERRED", "REFRESH DEFERRED", "REFRESH IMMEDIATE"
            , "ENABLE QUERY OPTIMIZATION ", "DISABLE QUERY OPTIMIZATION ", "MAINTAINED", "PROPAGATE IMMEDIATE"
            , "DATA CAPTURE", "NOT LOGGED INITIALLY"
        };

        static readonly string[] s_arTriggerParamsKeys = new string[] { 
            "NO CASCADE BEFORE", "AFTER", "INSTEAD OF", "ON", "REFERENCING", "FOR EACH", "WHEN"
        };

        static readonly string[] s_arViewParamsKeys = new string[] { 
            "UNDER", "WITH", "MODE", "EXTEND", "REF IS"
        };

        static readonly string[] s_arIndExtParamsKeys = new string[] { 
            "GENERATE KEY USING", "SEARCH METHODS", "RANGE THROUGH", "FILTER USING", "CASE", "ELSE"
        };

        /// <summary>
        /// Each combined array joins one object kind's option keywords with the shared statement
        /// keywords through the Concat helper.
        /// </summary>
        static readonly string[] s_arMqtKeys = Concat(new string[][] { s_arMqtParamsKeys, s_arStatementsKeys });
        static readonly string[] s_arTriggerKeys = Concat(new string[][] { s_arTriggerParamsKeys, s_arStatementsKeys });
        static readonly string[] s_arViewKeys = Concat(new string[][] { s_arViewParamsKeys, s_arStatementsKeys });
        static readonly string[] s_arRoutineKeys = Concat(new string[][] { s_arRoutineHeadersKeys, s_arStatementsKeys });
        static readonly string[] s_arIndExtKeys = Concat(new string[][] { s_arIndExtParamsKeys, s_arStatementsKeys });

        static readonly string s_sNamePattern = RegexPatterns.DB2SQLNamePattern;
        static readonly string s_sFullNamePattern = RegexPatterns.DB2SQLFullNamePattern;
        static readonly string s_sFullNamePattern_Labeled = RegexPatterns.DB2SQLFullNamePattern_Labeled;

        /// <summary>
        /// Finds the parenthesis that opens the query of a materialized table. After CREATE or
        /// ALTER, an optional SUMMARY (captured as summary), TABLE and the name, it needs either a
        /// parenthesized column-name list or plain whitespace, then AS or ADD [MATERIALIZED] QUERY.
        /// For "CREATE TABLE S.T (A, B) AS (SELECT ...", the bracket group is the "(" before
        /// SELECT.
        /// </summary>
        static readonly Regex s_regexTableFirstBracket = new Regex(String.Format(@"
                (CREATE|ALTER)\s+(?<summary>SUMMARY\s+)?TABLE\s+{0}
                (\s*
                (
                \(
                \s*
                ({1}\s*(,\s*)?)+
                \)
                \s*
                )|
                (\s+)
                )
                (AS|(ADD\s+(MATERIALIZED\s+)?QUERY))\s*
                (?<bracket>\()
                "
                , s_sFullNamePattern
                , s_sNamePattern
                )
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// Every part is under a star, so a match always succeeds, possibly with zero length. Each
        /// option must be followed by whitespace or the end of the text. For "REFRESH DEFERRED
        /// MAINTAINED BY USER", refresh is DEFERRED and mantained (spelled this way) is USER;
        /// "DISABLE QUERY OPTIMIZATION" gives queryopt "DIS".
        /// </summary>
        static readonly Regex s_regexTableOptions = new Regex(
                @"(\s*
                    (
                    (DATA\s+INITIALLY\s+DEFERRED)|
                    (REFRESH\s+(?<refresh>DEFERRED|IMMEDIATE))|
                    ((?<queryopt>(EN|DIS)ABLE)\s+QUERY\s+OPTIMIZATION)|
                    (MAINTAINED\s+BY\s+(?<mantained>SYSTEM|USER|FEDERATED_TOOL|REPLICATION))
                    )
                    (\s+|\Z)
                )*"
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// The lookbehind and lookahead keep FOR and PROPAGATE IMMEDIATE out of the match, so the
        /// matched text is only the name; "FOR S.T PROPAGATE IMMEDIATE" matches "S.T", and the two
        /// parts land in name1 and name2.
        /// </summary>
        static readonly Regex s_regexTableStagingBase = new Regex(
                String.Format(@"(?<=FOR\s+){0}(?=\s+PROPAGATE\s+IMMEDIATE)"
                    , String.Format(s_sFullNamePattern_Labeled, "name1", "name2")
                )
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// Skips any run of recognized function options, each followed by whitespace, and captures
        /// everything after them as body. The starred group is greedy, so body starts after the
        /// last option it can consume; if the text does not start with an option, body is the whole
        /// text after leading whitespace. PREDICATES stops at the first ")".
        /// </summary>
        static readonly Regex s_regexFuncBodyOffsetUDB = new Regex(
                String.Format(@"
                \s*
                (
                (
                (SPECIFIC\s+{0})|
                (LANGUAGE\s+SQL)|
                (PARAMETER\s+CCSID\s+(ASCII|UNICODE))|
                ((NOT\s+)?DETERMINISTIC)|
                ((NO\s+)?EXTERNAL\s+ACTION)|
                ((MODIFIES|READS)\s+SQL\s+DATA)|
                (CONTAINS\s+SQL)|
                (STATIC\s+DISPATCH)|
                (CALLED\s+ON\s+NULL\s+INPUT)|
                (INHERIT\s+SPECIAL\s+REGISTERS)|
                (PREDICATES\s+\(.*?\))|
                (INHERIT\s+ISOLATION\s+LEVEL\s+WITH(OUT)?\s+LOCK\s+REQUEST)|
                ((NOT\s+)?SECURED)
                )\s+
                )*(?<body>.+)
                "
                , s_sFullNamePattern
                )
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                    );

        // Function creation header which ends with a parenthesis regex
        static readonly Regex s_regexFuncFindBracketFirst = new Regex(
                String.Format(@".+?RETURNS\s+(((ROW|TABLE)\s*(?<bracket>\())|{0}\s*(?<bracket>\()?)"
                , s_sFullNamePattern
                )
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnoreCase
                );

        // Function creation header second bracket
        static readonly Regex s_regexFuncFindBracketSecond = new Regex(
                @"\sPREDICATES\s*(?<bracket>\()"
                , RegexOptions.Compiled
                    | RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// Goes lazily to the first RETURN followed by whitespace, then to the first AS or IS that
        /// follows a whitespace character; body is the rest. For "FUNCTION F(X INT) RETURN INT AS
        /// BEGIN ... END", body is "BEGIN ... END".
        /// </summary>
        static readonly Regex s_regexFuncBodyOffsetUDB_PLSQL = new Regex(
                ".+?RETURN\\s.*?\\s(AS|IS)\\s+(?<body>.+)"
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// The bracket group succeeds only when a "(" directly follows the procedure name and
        /// optional whitespace; a procedure with no parameter list still matches, but without that
        /// group.
        /// </summary>
        static readonly Regex s_regexProcFindBracketFirstUDB = new Regex(
                String.Format(@"PROCEDURE\s+{0}\s*(?<bracket>\()?", s_sFullNamePattern)
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnoreCase
                );
        /// <summary>
        /// Body is everything after the first AS or IS that is followed by whitespace, and it keeps
        /// that leading whitespace character.
        /// </summary>
        static readonly Regex s_regexPLSQLProcBodyOffsetUDB = new Regex(
                String.Format(@"(AS|IS)(?<body>\s.+)")
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// Lazily reaches either SPECIFIC METHOD plus a simple name or METHOD ... FOR plus a full
        /// type name, then skips EXTERNAL NAME, TRANSFORM GROUP and INHERIT ISOLATION LEVEL
        /// clauses; body is whatever follows the last clause it skipped.
        /// </summary>
        static readonly Regex s_regexMethBodyOffsetUDB = new Regex(
                String.Format(@"
                .+?((SPECIFIC\s+METHOD\s+{0})|(METHOD\s.+?\sFOR\s+{1}))
                (
                (
                EXTERNAL(\s+NAME)?\s+(('.+?')|(\w+))|
                (TRANSFORM\s+GROUP\s+\w+)|
                (INHERIT\s+ISOLATION\s+LEVEL\s+WITH(OUT)?\s+LOCK\s+REQUEST)
                )\s+
                )*(?<body>.+)"
                , s_sNamePattern
                , s_sFullNamePattern
                )
                , RegexOptions.Compiled
                    | RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        // ZOS
        // Function body text offset for DB2 zOS
        static readonly Regex s_regexFuncBodyOffsetZOS = new Regex(
                @"(?<body>RETURN\s.+?)"
                , RegexOptions.Compiled
                    | RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                    | RegexOptions.RightToLeft
                );

        /// <summary>
        /// Needs one or more trailing zOS function options, each followed by whitespace, so an
        /// option at the very end with nothing after it is not consumed. Named groups carry values:
        /// "DECIMAL(31,2) " gives decprec 31 and decscale 2, and "APPLCOMPAT V11R1 " gives compat
        /// V11R1.
        /// </summary>
        static readonly Regex s_regexFuncEndJunkParms = new Regex(
                @"\s*
                (
                (
                ((NOT\s+)?DETERMINISTIC)|
                (FOR\s+UPDATE\s+CLAUSE\s+(?<forupdateclause>REQUIRED|OPTIONAL))|
                (REOPT\s+(NONE|ALWAYS|ONCE|AUTO))|
                (OPTHINT\s+'.*?')|
                (ISOLATION\s+LEVEL\s+(CS|RS|RR|UR))|
                (WITH(OUT)?\s+EXPLAIN)|
                (WITH(OUT)?\s+IMMEDIATE\s+WRITE)|
                (DATE\s+FORMAT\s+(?<dateformat>ISO|EUR|USA|JIS|LOCAL))|
                (TIME\s+FORMAT\s+(?<timeformat>ISO|EUR|USA|JIS|LOCAL))|
                (DECIMAL\s*\(\s*(?<decprec>\d+)(\s*,\s*(?<decscale>\d+)\s*)?\s*\))|
                (BUSINESS_TIME\s+SENSITIVE\s+(?<businesstime>NO|YES))|
                (SYSTEM_TIME\s+SENSITIVE\s+(?<systemtime>NO|YES))|
                (ARCHIVE\s+SENSITIVE\s+(?<archivesensitive>NO|YES))|
                ((NOT\s+)?SECURED)|
                (APPLCOMPAT\s+(?<compat>V10R1|V11R1))
                )\s+
                )+"
                , RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.Compiled
                    | RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnoreCase
                );

        // Procedure body text offset for DB2 zOS
        static readonly Regex s_regexProcBodyOffsetZOS = new Regex(@"
                .+?LANGUAGE\s+SQL\s+
                (
                (
                (FENCED)|
                (EXTERNAL\s+NAME\s+[\w$]+)|
                (EXTERNAL\s+NAME\s+\'+[^']+\')|
                ((DYNAMIC\s+)?RESULT\s+SETS\s+\d+)|
                (PARAMETER\s+CCSID\s+(ASCII|EBCDIC|UNICODE))|
                ((NOT\s+)?DETERMINISTIC)|
                (CALLED\s+ON\s+NULL\s+INPUT)|
                ((MODIFIES|READS)\s+SQL\s+DATA)|
                (CONTAINS\s+SQL)|
                (NO\s+DBINFO)|
                (NO\s+COLLID)|
                (COLLID\s+\w+)|
                (WLM\s+ENVIRONMENT\s+([\w$]+|\(.*?\)))|
                (ASUTIME\s+(NO\s+)?LIMIT(\s+\d+)?)|
                (STAY\s+RESIDENT\s+(YES|NO))|
                (PROGRAM\s+TYPE\s+(MAIN|SUB))|
                (SECURITY\s+(DB2|USER|DEFINER))|
                (RUN\s+OPTIONS\s+'.*?')|
                (COMMIT\s+ON\s+RETURN\s+(YES|NO))|
                ((INHERIT|DEFAULT)\s+SPECIAL\s+REGISTERS)|
                (STOP\s+AFTER\s+((SYSTEM\s+DEFAULT)|\d+)\s+FAILURES)|
                (CONTINUE\s+AFTER\s+FAILURE)
                )\s+
                )*(?<body>.+)
                "
                , RegexOptions.Compiled
                    | RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// Matches the header of a native SQL procedure on zOS, including an optional ADD, REPLACE
        /// or ALTER [ACTIVE] VERSION clause. For "ALTER PROCEDURE S.P ADD VERSION V2 (", the
        /// bracket group is that "("; with no parameter list the group does not succeed.
        /// </summary>
        static readonly Regex s_regexProcSQLNativeZOS_Header = new Regex(
            String.Format(@"
                (CREATE|ALTER)\s+PROCEDURE\s+{0}
                (\s+(ADD|REPLACE|ALTER)(\s+ACTIVE)?\s+VERSION\s+{1})?\s*
                (?<bracket>\()?
                "
                , s_sFullNamePattern
                , s_sNamePattern
                ),
            RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// Works like the UDB function offset: it consumes as many recognized native-procedure and
        /// bind options as it can, each followed by whitespace, and captures the remainder as body.
        /// The simple-name pattern fills VERSION, QUALIFIER, PACKAGE OWNER and each SQL PATH entry.
        /// The groups dateformat, timeformat, decprec, decscale, forupdateclause, businesstime,
        /// systemtime, archivesensitive and compat capture option values.
        /// </summary>
        static readonly Regex s_regexProcBodyOffsetNativeZOS = new Regex(
            String.Format(@"
                \s*
                (
                (
                (VERSION\s+{0})|
                (LANGUAGE\s+SQL)|
                ((NOT\s+)?DETERMINISTIC)|
                ((MODIFIES|READS)\s+SQL\s+DATA)|
                (CONTAINS\s+SQL)|
                (CALLED\s+ON\s+NULL\s+INPUT)|
                ((DYNAMIC\s+)?RESULT\s+SET(S)?\s+\d+)|
                ((DISALLOW|ALLOW|DISABLE)\s+DEBUG\s+MODE)|
                (PARAMETER\s+CCSID\s+(ASCII|EBCDIC|UNICODE))|
                (QUALIFIER\s+{0})|  
                (PACKAGE\s+OWNER\s+{0})|
                (ASUTIME\s+(NO\s+)?LIMIT(\s+\d+)?)|
                (COMMIT\s+ON\s+RETURN\s+(YES|NO))|
                ((INHERIT|DEFAULT)\s+SPECIAL\s+REGISTERS)|
                (WLM\s+ENVIRONMENT\s+FOR\s+DEBUG\s+MODE\s+[\w$*]+)|
                ((NO)?DEFER\s+PREPARE)|
                (CURRENT\s+DATA\s+(NO|YES))|
                (DEGREE\s+(1|ANY))|
                (DYNAMICRULES\s+(RUN|BIND|DEFINEBIND|DEFINERUN|INVOKEBIND|INVOKERUN))|
                (APPLICATION\s+ENCODING\s+SCHEME\s+(ASCII|EBCDIC|UNICODE))|
                (WITH(OUT)?\s+EXPLAIN)|
                (WITH(OUT)?\s+IMMEDIATE\s+WRITE)|
                (ISOLATION\s+LEVEL\s+(CS|RS|RR|UR))|
                (WITH(OUT)?\s+KEEP\s+DYNAMIC)|
                (OPTHINT\s+'.*?')|
                (SQL\s+PATH\s+((DEFAULT)|(SYSTEM\s+PATH)|(SESSION\s+USER)|(({0})\s*,\s*)*{0}))|
                (RELEASE\s+AT\s+(COMMIT|DEALLOCATE))|
                (REOPT\s+(NONE|ALWAYS|ONCE|AUTO))|
                (VALIDATE\s+(RUN|BIND))|
                (ROUNDING\s+DEC_ROUND_(CEILING|DOWN|FLOOR|HALF_DOWN|HALF_EVEN|HALF_UP|UP))|
                (DATE\s+FORMAT\s+(?<dateformat>ISO|EUR|USA|JIS|LOCAL))|
                (DECIMAL\s*\(\s*(?<decprec>\d+)(\s*,\s*(?<decscale>\d+)\s*)?\s*\))|
                (FOR\s+UPDATE\s+CLAUSE\s+(?<forupdateclause>REQUIRED|OPTIONAL))|
                (TIME\s+FORMAT\s+(?<timeformat>ISO|EUR|USA|JIS|LOCAL))|
                (BUSINESS_TIME\s+SENSITIVE\s+(?<businesstime>NO|YES))|
                (SYSTEM_TIME\s+SENSITIVE\s+(?<systemtime>NO|YES))|
                (ARCHIVE\s+SENSITIVE\s+(?<archivesensitive>NO|YES))|
                (APPLCOMPAT\s+(?<compat>V10R1|V11R1))
                )\s+
                )*(?<body>.+)
                "
                , s_sNamePattern
                )
                , RegexOptions.Singleline
                    | RegexOptions.ExplicitCapture
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.IgnoreCase
                );

        /// <summary>
        /// The firstpoint group is the "(" of a column list or an AS that has whitespace before it.
        /// "CREATE VIEW S.V AS SELECT" gives AS, and "CREATE VIEW S.V (A, B) AS ..." gives "(".
        /// </summary>
        static readonly Regex s_regexViewFirstPointZOS = new Regex(
            String.Format(@"CREATE\s+VIEW\s+{0}\s*(?<firstpoint>\(|((?<=\s)AS))"
                , s_sFullNamePattern
                )
            , RegexOptions.IgnoreCase
                | RegexOptions.ExplicitCapture
                | RegexOptions.Singleline
        );

        /// <summary>
        /// RightToLeft makes the engine match from the end of the text, so the trailing alternative
        /// is tried first: a closing "WITH CASCADED CHECK OPTION" goes to checkopt (CASCADED)
        /// instead of staying at the end of offset.
        /// </summary>
        static readonly Regex s_regexViewBodyOffsetZOS = new Regex(
            @"(?<=.*?AS\s*)(?<offset>\S.*)((\s+WITH\s+(?<checkopt>\w+)\s+CHECK\s+OPTION\s*)|\s*)",
        RegexOptions.Singleline
            | RegexOptions.ExplicitCapture
            | RegexOptions.IgnoreCase
            | RegexOptions.RightToLeft
        );

        // Comments regex
        static readonly Regex s_regexComments = new Regex(RegexPatterns.SQLComments, RegexOptions.Singleline);
		}


		
		/// <summary>
		/// Being a struct, a copy shares the ListNums list reference but gets its own flag value; a
		/// default instance has a null ListNums until Init runs.
		/// </summary>
		struct ContainersAPIParms
		{
			private bool m_bGET_SNAP_functionsAbsent;
			public bool GET_SNAP_functionsAbsent {
				get { return m_bGET_SNAP_functionsAbsent; }
				set { m_bGET_SNAP_functionsAbsent = value; }
			}
			/// <summary>
			/// Stays null until Init is called.
			/// </summary>
			public List<int> ListNums;

			/// <summary>
			/// Clears the flag and replaces ListNums with a new empty list, dropping any numbers
			/// added before.
			/// </summary>
			public void Init()
			{
				m_bGET_SNAP_functionsAbsent = false;
				ListNums = new List<int>();
			}
		}

		/// <summary>
		/// Holds up to two LimitationsPack dictionaries; either may be null, and Add and
		/// AddReferenceQueries skip a null one.
		/// </summary>
		public class LimitationParms {
			private LimitationsPack m_idictFirst;
			private LimitationsPack m_idictSecond;

			public LimitationsPack DictionaryFirst {
				get {
					return m_idictFirst;
				}
				set {
					m_idictFirst = value;
				}
			}
			public LimitationsPack DictionarySecond {
				get {
					return m_idictSecond;
				}
				set {
					m_idictSecond = value;
				}
			}

			public LimitationParms() { }
			/// <summary>
			/// The two-pack constructor chains through this one, so the first pack is always set
			/// here and the second is set afterwards.
			/// </summary>
			public LimitationParms(LimitationsPack oFirst) : this()
			{
				m_idictFirst = oFirst;
			}
			public LimitationParms(LimitationsPack oFirst, LimitationsPack oSecond)
				: this(oFirst)
			{
				m_idictSecond = oSecond;
			}

			/// <summary>
			/// Writes the same key and value to each pack that is present; with both null, nothing
			/// happens.
			/// </summary>
			public void Add(QueryInd key, string value)
			{
				if (DictionaryFirst != null) {
					DictionaryFirst.Add(key, value);
				}
				if (DictionarySecond != null) {
					DictionarySecond.Add(key, value);
				}
			}

			/// <summary>
			/// For each QueryInd value that IsReferenceQuery accepts, adds the key with an empty
			/// string to each pack that lacks it. Existing values are kept, so calling this again
			/// adds nothing.
			/// </summary>
			public void AddReferenceQueries() {
				foreach (QueryInd QInd in Enum.GetValues(typeof(QueryInd))) {
					if (CNS2Loader.IsReferenceQuery(QInd)) {
						if (m_idictFirst != null) {
							if (!m_idictFirst.ContainsKey(QInd))
							{
								m_idictFirst.Add(QInd, string.Empty);
							}
						}

						if (m_idictSecond != null)
						{
							if (!m_idictSecond.ContainsKey(QInd))
							{
								m_idictSecond.Add(QInd, string.Empty);
							}
						}
					}
				}
			}
		}	

        // Parameters to loader thread
		private class FillingThreadParms
		{
			public CNS2Database Node2Fill;
			public CNSPLProgress Progress;
			public LimitationsPack LimitationsDictionary;
		}

		public class ActionQuery {
			/// <summary>
			/// Runs after the field initializers, so the given text replaces the default template
			/// in t_Offical; null or empty text throws instead.
			/// </summary>
			public ActionQuery(string Query)
			{
				if (!string.IsNullOrEmpty(Query))
				{
					Main = Query;
				}
				else
				{
					throw new ArgumentNullException("Error at ActionQuery, temp query is null or empty", "Error");
				}
			}

			/// <summary>
			/// Gathers, in list order, the names of blocks whose Type and Step match, then puts
			/// each name into the leftmost placeholder of the form &lt;digits&gt;. Position
			/// decides, not the number: with "SELECT &lt;2&gt;, &lt;0&gt;", the first name replaces
			/// &lt;2&gt;. With no matching block the text is unchanged; more names than
			/// placeholders throw from InsertTableVariable. Null or empty text throws
			/// ArgumentNullException.
			/// </summary>
			private void CompileQuery(ref string QueryNull, ActionType TypeCompile, StepsToGenerate Step) {
				ArrayList alist = new ArrayList();

				if (!string.IsNullOrEmpty(QueryNull) && (t_Blocks.Total >= 0)) {

					for (int i = 0; i < t_Blocks.Total; i++)
					{
						if ((t_Blocks.Get(i).Type == TypeCompile) && (t_Blocks.Get(i).Step == Step)) {
							alist.Add(t_Blocks.Get(i).Name);
						}
					}

					if (alist.Count > 0) {
						for (int i = 0; i < alist.Count; i++) {
							// Each matching block goes into the first numbered placeholder
							// still left in the text, so later calls continue where earlier
							// ones stopped.
							InsertTableVariable(ref QueryNull, @"<\d+>", (string)alist[i]);
						}
					}
				}
				else {
					throw new ArgumentNullException("Error at ActionQuery, temp query is null or empty", "Error");
				}
			}

			/// <summary>
			/// Replaces only the first match of Pattern by removing m.Length characters at m.Index
			/// and inserting the new text there. Inserting is added as plain text, not as a regex
			/// replacement. For "FROM &lt;table_name&gt; k" and "S.T", the result is "FROM S.T k".
			/// If nothing matches, it throws ArgumentOutOfRangeException.
			/// </summary>
			private void InsertTableVariable(ref string QueryNull, string Pattern, string Inserting) {
				Regex r = new Regex(Pattern);

				if (r.Match(QueryNull).Success)	{
					Match m = r.Match(QueryNull);

					string TempQuery = QueryNull.Remove(m.Index, m.Length);
					QueryNull = TempQuery.Insert(m.Index, Inserting);
					return;
				}
				else {
					throw new System.ArgumentOutOfRangeException("Error at regex in CompileQuery");
				}  
			}

			/// <summary>
			/// Fills the three column slots with the Column blocks of steps One, Two and Three in
			/// that order, then the table name. The template holds one &lt;0&gt;, &lt;1&gt;,
			/// &lt;2&gt; each, so more matching blocks than slots throw on the next
			/// replacement.
			/// </summary>
			public string GetSelectScriptTable(string TableName)
			{
				// Strings are immutable, so filling this local through ref never changes Main;
				// each call starts again from the stored template.
				string TempScript = t_Offical;

				// Each step's blocks fill the next numbered placeholders left. With one Column
				// block per step, step One fills <0>, step Two <1> and step Three <2>.
				CompileQuery(ref TempScript, ActionType.Column, StepsToGenerate.One);
				CompileQuery(ref TempScript, ActionType.Column, StepsToGenerate.Two);
				CompileQuery(ref TempScript, ActionType.Column, StepsToGenerate.Three);
				// Throws if the template has no <table_name> left.
				InsertTableVariable(ref TempScript, "<table_name>", TableName);

				return TempScript;
			}

			/// <summary>
			/// The only constructor always overwrites this default, so it serves as a model for
			/// templates passed in.
			/// </summary>
			private string t_Offical = "SELECT <0>, <1>, <2> FROM <table_name> k WHERE";
			private string t_Left = string.Empty;
			private string t_Right = string.Empty;
			public string Main { 
				get { 
					return t_Offical; 
				} 
				set {
					t_Offical = value;
				}
			}
			public string First {
				get {
					return t_Left;
				}
				set {
					t_Left = value;
				}
			}
			public string Second {
				get {
					return t_Right;
				}
				set {
					t_Right = value;
				}
			}

			private ActionType t_ActionInd;
			public ActionType ActionInd {
				get {
					return t_ActionInd;
				}
				set {
					t_ActionInd = value;
				}
			}

			/// <summary>
			/// CompileQuery reads blocks through this field, so assigning a new list changes which
			/// blocks later GetSelectScriptTable calls use.
			/// </summary>
			private ActionBlocks t_Blocks = new ActionBlocks();
			public ActionBlocks Blocks {
				get {
					return t_Blocks;
				}
				set {
					t_Blocks = value;
				}
			}

		}

		/// <summary>
		/// Insert returns the ArrayList index of the new block. Delete shifts later blocks down one
		/// place, so indexes saved earlier may point to other blocks afterwards.
		/// </summary>
		public class ActionBlocks {
			private readonly ArrayList t_List = new ArrayList();

			public int Insert(ActionBlock Block)
			{
				return t_List.Add(Block);
			}
			/// <summary>
			/// Only the upper bound is checked here; a negative index reaches ArrayList, which
			/// throws ArgumentOutOfRangeException.
			/// </summary>
			public bool Delete(int Index)
			{
				if (Index < t_List.Count) {
					t_List.RemoveAt(Index);
					return true;
				}
				else
					throw new ArgumentException("Index out of range in ActionBlocks!");
			}
			/// <summary>
			/// Same bounds rule as Delete; an index equal to Total or greater throws
			/// ArgumentException.
			/// </summary>
			public ActionBlock Get(int Index)
			{
				if (Index < t_List.Count)
					return (ActionBlock)t_List[Index];
				else
					throw new ArgumentException("Index out of range in ActionBlocks!");
			}

			public int Total {
				get{
					return t_List.Count;
				}
			}
		}

		public partial class ActionItem {
			/// <summary>
			/// Assigned only in the constructors, each of which throws rather than leave it null,
			/// so it is never null once an instance exists.
			/// </summary>
			private readonly IDB2SqlObjPair t_Object;

			public ActionItem(IDB2SqlObjPair pair)
			{
				if (pair != null)
				{
					t_Object = pair;
				}
				else
				{
					throw new ArgumentNullException();
				}
			}

			/// <summary>
			/// Shares the same pair reference as Item rather than copying it. Only Function and
			/// Procedure set b_AreModified and SQLType; other types leave them at their defaults.
			/// SubName, columns and SubType are not taken from Item and start empty or at Error.
			/// </summary>
			public ActionItem(ActionItem Item, ActionObjectType Type)
			{
				if (Item != null)
				{
					switch (Type)
					{
						case ActionObjectType.Function:
							{
								b_AreModified = true;
								SQLType = SQLObject.FUNCTION;
							}
							break;
						case ActionObjectType.Procedure:
							{
								b_AreModified = true;
								SQLType = SQLObject.PROCEDURE;
							}
							break;
					}

					if (Item.t_Object != null)
					{
						t_Object = Item.FullObject;
					}
					else
					{
						throw new ArgumentNullException();
					}
				}
				else
				{
					throw new ArgumentNullException();
				}
			}

			/// <summary>
			/// True only for items built by the second constructor with Function or Procedure.
			/// </summary>
			private readonly bool b_AreModified;
			public IDB2SqlObjPair FullObject {
				get {
					return t_Object;
				}
			}

			/// <summary>
			/// Reads the name from the pair's KeyObject.
			/// </summary>
			public string Name {
				get {
					if (t_Object != null)
					{
						return t_Object.KeyObject.Name;
					}
					else
		            {
                        throw new ArgumentNullException();
		            }
				}
			}

			private string t_Name = string.Empty;
			public string SubName {
				get {
					return t_Name;
				}
				set {
					t_Name = value;
				}

			}

			public string Owner {
				get {
					if (t_Object != null)
					{
						return t_Object.KeyObject.Owner;
					} 
					else
					{
						throw new ArgumentNullException();
					}
				}
			}

			/// <summary>
			/// Stays Error until a caller assigns SubType.
			/// </summary>
			private ActionObjectType t_EnumType = ActionObjectType.Error;
			/// <summary>
			/// Holds boxed CollectionColumns values; duplicates are allowed and order follows the
			/// calls to AddColumn.
			/// </summary>
			private readonly ArrayList a_Columns = new ArrayList();
			private SQLObject TypeMod;


			/// <summary>
			/// CollectionColumns is a struct, so its fields can be set without new; a boxed copy is
			/// stored, and the method returns its index.
			/// </summary>
			public int AddColumn(string colName, string Type)
			{
				CollectionColumns column;
				column.Name = colName;
				column.Type = Type;

				return a_Columns.Add(column);
			}//add

			/// <summary>
			/// Out-of-range indexes return false without throwing; after a removal, later columns
			/// move down one index.
			/// </summary>
			public bool RemoveColumn(int index)
			{
				if ((index < a_Columns.Count) && (index >= 0)) {
					try
					{
						a_Columns.RemoveAt(index);
					} catch(IndexOutOfRangeException ex) {
						throw new Exception(ex.Message, ex);
					}

					return true;
				}
				return false;
			}//remove

			/// <summary>
			/// Each ref argument is overwritten only when the stored value is non-empty, so a
			/// column added with Type "" leaves the caller's Type unchanged while the method still
			/// returns true; callers should preset both arguments.
			/// </summary>
			public bool GetColumn(int index, ref string colName, ref string Type)
			{
				if ((index < a_Columns.Count) && (index >= 0))
                {
                    CollectionColumns column = (CollectionColumns)a_Columns[index];

					if (!string.IsNullOrEmpty(column.Name))
						colName = column.Name;
					if (!string.IsNullOrEmpty(column.Type))
						Type = column.Type;

					return true;
				}
				return false;
			}

			public int GetTotalColumns()
			{
				return a_Columns.Count;
			}

			public ActionObjectType SubType {
				get {
					return t_EnumType;
				}
				set {
					t_EnumType = value;
				}
			}
		}

	}

}
