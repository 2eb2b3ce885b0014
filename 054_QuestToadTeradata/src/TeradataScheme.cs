/*
 * Teradata version of the TRL scheme. It maps TRL strings to the concrete object-tree classes,
 * converts object types to TRL names and localized display names, and handles identifier quoting.
 * Object names use double quotes and string literals use single quotes, with a doubled quote
 * standing for one inside. Quote unquotes first, so input that is already quoted is not wrapped
 * twice. A static constructor fills a case-insensitive reserved-word set, which NeedsQuoteInSql
 * checks along with spaces and '@'.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Teradata.Trl;
using Quest.Toad.Teradata.Trl.Database;
using Quest.Toad.Teradata.Trl.Functions;
using Quest.Toad.Teradata.Trl.Macros;
using Quest.Toad.Teradata.Trl.Procedures;
using Quest.Toad.Teradata.Trl.Tables;
using Quest.Toad.Teradata.Trl.Views;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Teradata
{
  public class TeradataScheme : TrlScheme
  {
    /// <summary>
    /// Filled once by the static constructor and only read afterwards. InvariantCultureIgnoreCase
    /// lets sel, Sel and SEL all match the SEL entry.
    /// </summary>
    private static HashSet<string> reservedWords = new HashSet<string>((IEqualityComparer<string>) StringComparer.InvariantCultureIgnoreCase);
    private static string allReservedWords = "\r\n      ABORT ABORTSESSION ABSAR ACCESS_LOCK ACCOUNT ACOS ACOSH\r\n      ADDAN ADD_MONTHS ADMINAN AFTERAN AGGREGATE ALLAR ALTERAR\r\n      AMP ANDAR ANSIDATE ANYAR ARGLPAREN ASAR ASCAN ASIN\r\n      ASINH ATAR ATAN ATAN2 ATANH ATOMICAR AUTHORIZATIONAR\r\n      AVE AVERAGE AVGAR\r\n      BEFOREAN BEGINAR BETWEENAR BIGINTAR BINARYAR BLOBAR\r\n      BOTHAR BT BUT BYAR BYTE BYTEINT BYTES\r\n      CALLAR CASEAR CASE_N CASESPECIFIC CASTAR CD CHARAR\r\n      CHAR_LENGTHAR CHAR2HEXINT CHARACTERAR CHARACTER_LENGTHAR\r\n      CHARACTERSAN CHARS CHECKAR CHECKPOINT CLASS CLOBAR\r\n      CLOSEAR CLUSTER CM COALESCEAR COLLATIONAN COLLECTAR\r\n      COLUMNAR COMMENT COMMITAR COMPRESS CONNECTAR\r\n      CONSTRAINTAR CONSTRUCTORAN CONSUME CONTAINSAN CONTINUEAN\r\n      CONVERT_TABLE_HEADER CORRAR COS COSH COUNTAR COVAR_POPAR\r\n      COVAR_SAMPAR CREATEAR CROSSAR CS CSUM CT CTCONTROL\r\n      CUBEAR CURRENTAR CURRENT_DATEAR CURRENT_ROLEAR\r\n      CURRENT_TIMEAR CURRENT_TIMESTAMPAR CURRENT_USERAR CURSORAR\r\n      CV CYCLEAR\r\n      DATABASE DATABLOCKSIZE DATEAR DATEFORM DAYAR DEALLOCATEAR\r\n      DECAR DECIMALAR DECLAREAR DEFAULTAR DEFERREDAN DEGREES\r\n      DEL DELETEAR DESCAN DETERMINISTICAR DIAGNOSTIC DISABLED\r\n      DISTINCTAR DOAR DOMAINAN DOUBLEAR DROPAR DUAL DUMP\r\n      DYNAMICAR\r\n      EACHAR ECHO ELSEAR ELSEIFAR ENABLED ENDAR EQ EQUALSAN\r\n      ERROR ERRORFILES ERRORTABLES ESCAPEAR ET EXCEPTAR EXECAR\r\n      EXECUTEAR EXISTSAR EXITAN EXPAR EXPAND EXPANDING\r\n      EXPLAIN EXTERNALAR EXTRACTAR\r\n      FALLBACK FASTEXPORT FETCHAR FIRSTAN FLOATAR FORAR\r\n      FOREIGNAR FORMAT FOUNDAN FREESPACE FROMAR FULLAR\r\n      FUNCTIONAR\r\n      GE GENERATEDAN GETAR GIVE GRANTAR GRAPHIC GROUPAR\r\n      GROUPINGAR GT\r\n      HANDLERAR HASH HASHAMP HASHBAKAMP HASHBUCKET HASHROW\r\n      HAVINGAR HELP HOURAR\r\n      IDENTITYAR IFAR IMMEDIATEAN INAR INCONSISTENT INDEX\r\n      INITIATE INNERAR INOUTAR INPUTAN INS INSERTAR INSTANCEAN\r\n      INSTEADAN INTAR INTEGERAR INTEGERDATE INTERSECTAR\r\n      INTERVALAR INTOAR ISAR ITERATEAR\r\n      JARAR JOINAR JOURNAL\r\n      KEYAN KURTOSIS\r\n      LANGUAGEAR LARGEAR LE LEADINGAR LEAVEAR LEFTAR LIKEAR\r\n      LIMIT LNAR LOADING LOCALAR LOCATORAN LOCK LOCKING\r\n      LOG LOGGING LOGON LONG LOOPAR LOWERAR LT\r\n      MACRO MAPAN MAVG MAXAR MAXIMUM MCHARACTERS MDIFF\r\n      MERGEAR METHODAR MINAR MINDEX MINIMUM MINUS MINUTEAR\r\n      MLINREG MLOAD MODAR MODE MODIFIESAR MODIFY MONITOR\r\n      MONRESOURCE MONSESSION MONTHAR MSUBSTR MSUM MULTISETAR\r\n      NAMED NATURALAR NE NEWAR NEW_TABLE NEXTAN NOAR NONEAR\r\n      NONTEMPORAL NORMALIZE AR NOTAR NOWAIT NULLAR NULLIFAR\r\n      NULLIFZERO NUMERICAR\r\n      OBJECTAN OBJECTS OCTET_LENGTHAR OFAR OFF OLDAR\r\n      OLD_TABLE ONAR ONLYAR OPENAR OPTIONAN ORAR ORDERAR\r\n      ORDERINGAN OUTAR OUTERAR OVERAR OVERLAPSAR OVERRIDE\r\n      PARAMETERAR PASSWORD PERCENT PERCENT_RANKAR PERM\r\n      PERMANENT POSITIONAR PRECISIONAR PREPAREAR PRESERVEAN\r\n      PRIMARYAR PRIVILEGESAN PROCEDUREAR PROFILE PROTECTION\r\n      PUBLICAN\r\n      QUALIFIED QUALIFY QUANTILE QUEUE\r\n      RADIANS RANDOM RANGE_N RANKAR READSAR REALAR\r\n      RECURSIVEAR REFERENCESAR REFERENCINGAR REGR_AVGXAR\r\n      REGR_AVGYAR REGR_COUNTAR REGR_INTERCEPTAR REGR_R2AR\r\n      REGR_SLOPEAR REGR_SXXAR REGR_SXYAR REGR_SYYAR RELATIVEAN\r\n      RELEASEAR RENAME REPEATAR REPLACE REPLCONTROL REPLICATION\r\n      REQUEST RESIGNALAR RESTARTAN RESTORE RESULTAR RESUME\r\n      RET RETRIEVE RETURNAR RETURNSAR REVALIDATE REVOKEAR\r\n      RIGHTAR RIGHTS ROLEAN ROLLBACKAR ROLLFORWARD ROLLUPAR\r\n      ROWAR ROW_NUMBERAR ROWID ROWSAR\r\n      SAMPLE SAMPLEID SCROLLAR SECONDAR SEL SELECTAR SESSIONAN\r\n      SETAR SETRESRATE SETSAN SETSESSRATE SHOW SIGNALAR SIN\r\n      SINH SKEW SMALLINTAR SOMEAR SOUNDEX SPECIFICAR SPOOL\r\n      SQLAR SQLEXCEPTIONAR SQLTEXT SQLWARNINGAR SQRTAR SS\r\n      STARTAR STARTUP STATEMENTAN STATISTICS STDDEV_POPAR\r\n      STDDEV_SAMPAR STEPINFO STRING_CS  SUBSCRIBER SUBSTR\r\n      SUBSTRINGAR SUMAR SUMMARY SUSPEND TABLEAR TAN TANH TBL_CS TEMPORARYAN TERMINATE THENAR\r\n      THRESHOLD TIMEAR TIMESTAMPAR TIMEZONE_HOURAR TIMEZONE_MINUTEAR TITLE TOAR TOP TRACE TRAILINGAR\r\n      TRANSACTIONAN TRANSACTIONTIME TRANSFORMAN TRANSLATEAR\r\n      TRANSLATE_CHK TRIGGERAR TRIMAR TYPEAN\r\n      UC UDTCASTAS UDTCASTLPAREN UDTMETHOD UDTTYPE UDTUSAGE\r\n      UESCAPEAR UNDEFINED UNDOAN UNIONAR UNIQUEAR UNTILAR\r\n      UNTIL_CHANGED UNTIL_CLOSED* UPD UPDATEAR UPPERAR UPPERCASE\r\n      USERAR USINGAR\r\n      VALIDTIME VALUEAR VALUESAR VAR_POPAR VAR_SAMPAR\r\n      VARBYTE VARCHARAR VARGRAPHIC VARIANT_TYPE VARYINGAR\r\n      VIEWAN VOLATILE\r\n      WHENAR WHEREAR WHILEAR WIDTH_BUCKETAR WITHAR WITHOUTAR\r\n      WORKAN\r\n      XMLPLAN\r\n      YEARAR YEAR\r\n      ZEROIFNULL ZONEAN";

    /// <summary>
    /// Builds TRL text from separate parts and then dispatches it through the string overload
    /// below.
    /// </summary>
    public override ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
    {
      // The parser starts from conn.TypeTrl; type, schema and optionally the object are then set
      // on it, and ToString produces the TRL text.
      TrlParser trlParser = new TrlParser(conn.TypeTrl);
      trlParser.Type = type;
      // Names are stored unquoted, so a quoted and an unquoted database name give the same TRL.
      // dbName must not be null, since Unquote reads its length.
      trlParser.Schema = this.Unquote(conn, dbName, true);
      // An empty or null objName leaves DatabaseObject as parsed from conn.TypeTrl.
      if (!string.IsNullOrEmpty(objName))
        trlParser.DatabaseObject = this.Unquote(conn, objName, true);
      return this.ImplementTrl(trlParser.ToString(), conn);
    }

    /// <summary>
    /// Splitting only on spaces leaves line breaks attached to tokens. For example, "ACOSH\r\n" is
    /// trimmed to ACOSH, and each run of indentation spaces yields empty pieces that are dropped.
    /// </summary>
    private static void InitReservedWords()
    {
      foreach (string word in TeradataScheme.allReservedWords.Split(new char[1]{ ' ' }))
      {
        // Skips a piece that is exactly a line break; Trim plus the empty check would also drop
        // it.
        if (!word.Equals("\r\n"))
        {
          string trimmed = word.Trim();
          if (!string.IsNullOrEmpty(trimmed))
            TeradataScheme.reservedWords.Add(trimmed);
        }
      }
    }

    /// <summary>
    /// Chooses the node class from the parsed type, object and extra segments. Matching is exact
    /// and case-sensitive; a null or unrecognized type gets a plain BaseTrl.
    /// </summary>
    public override ITrl ImplementTrl(string trl, IConnection conn)
    {
      TrlParser trlParser = new TrlParser(trl);
      string type = trlParser.Type;
      if (type != null)
      {
        switch (type)
        {
          // With no object the result is TableListTrl, and with an object but no Extra it is
          // TableTrl. Extra ["COLUMNS"] or ["COLUMNS", ""] gives TableColumnListTrl, and
          // ["COLUMNS", "ID"] gives ColumnTrl. Any other first Extra gives TableTrl.
          case "TABLE":
            if (string.IsNullOrEmpty(trlParser.DatabaseObject))
              return (ITrl) new TableListTrl(trl, conn);
            if (trlParser.Extra == null || trlParser.Extra.Length == 0)
              return (ITrl) new TableTrl(trl, conn);
            if (trlParser.Extra[0].Equals("COLUMNS"))
            {
              // Checking Length == 1 first keeps Extra[1] from being read past the end of the
              // array.
              if (trlParser.Extra.Length == 1 || trlParser.Extra[1] == null || string.IsNullOrEmpty(trlParser.Extra[1]))
                return (ITrl) new TableColumnListTrl(trl, conn);
              return (ITrl) new ColumnTrl(trl, conn);
            }
            return (ITrl) new TableTrl(trl, conn);
          case "DATABASE":
            // Only a null Schema selects the database list; an empty Schema still yields
            // DatabaseTrl.
            if (trlParser.Schema != null)
              return (ITrl) new DatabaseTrl(trl, conn);
            return (ITrl) new DatabaseListTrl(trl, conn);
          case "VIEW":
            if (!string.IsNullOrEmpty(trlParser.DatabaseObject))
            {
              if (trlParser.Extra == null || trlParser.Extra.Length == 0)
                return (ITrl) new ViewTrl(trl, conn);
              if (trlParser.Extra[0].Equals("COLUMNS"))
              {
                if (trlParser.Extra.Length == 1 || trlParser.Extra[1] == null || string.IsNullOrEmpty(trlParser.Extra[1]))
                  return (ITrl) new ViewColumnListTrl(trl, conn);
                return (ITrl) new ColumnTrl(trl, conn);
              }
            }
            return (ITrl) new ViewListTrl(trl, conn);
          case "MACRO":
            if (!string.IsNullOrEmpty(trlParser.DatabaseObject))
              return (ITrl) new MacroTrl(trl, conn);
            return (ITrl) new MacroListTrl(trl, conn);
          case "PROCEDURE":
          // PROCEDURE and STOREDPROC share one branch, so the name from ResolveTrlName and the
          // PROCEDURE name used by TypeListTrl reach the same classes.
          case "STOREDPROC":
            if (!string.IsNullOrEmpty(trlParser.DatabaseObject))
              return (ITrl) new ProcedureTrl(trl, conn);
            return (ITrl) new ProcedureListTrl(trl, conn);
          case "FUNCTION":
            if (!string.IsNullOrEmpty(trlParser.DatabaseObject))
              return (ITrl) new FunctionTrl(trl, conn);
            return (ITrl) new FunctionListTrl(trl, conn);
          case "COLUMNS":
            // A bare COLUMNS type builds ColumnTrl with no connection.
            return (ITrl) new ColumnTrl(trl, (IConnection) null);
        }
      }
      return (ITrl) new BaseTrl(trl, conn);
    }

    /// <summary>
    /// Produces a quoted identifier or literal. For example, an object name a"b becomes "a""b" and
    /// the literal O'Brien becomes 'O''Brien'.
    /// </summary>
    public override string Quote(IConnection conn, string name, bool objectName)
    {
      // Both null and empty names return an empty string, which also keeps the null away from
      // Unquote.
      if (string.IsNullOrEmpty(name))
        return string.Empty;
      // Unquoting first makes the call idempotent: "x" and x both come out as "x".
      name = this.Unquote(conn, name, objectName);
      if (objectName)
        return string.Format("\"{0}\"", (object) name.Replace("\"", "\"\""));
      return string.Format("'{0}'", (object) name.Replace("'", "''"));
    }

    /// <summary>
    /// Strips one pair of matching outer quotes and collapses doubled inner quotes. For example,
    /// "a""b" becomes a"b. A lone quote, unmatched quotes or a name already unquoted is returned
    /// unchanged. Only the quote kind selected by objectName is recognized.
    /// </summary>
    public override string Unquote(IConnection conn, string name, bool objectName)
    {
      if (objectName)
      {
        if (name.Length > 1 && name.StartsWith("\"") && name.EndsWith("\""))
          return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
      }
      else if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'"))
        return name.Substring(1, name.Length - 2).Replace("''", "'");
      return name;
    }

    /// <summary>
    /// Maps TRL type names to localized captions. DATABASE and SCHEMA both show as Database, and
    /// STOREDPROC shows as Procedure.
    /// </summary>
    public override string ResolveDisplayName(IConnection conn, string type)
    {
      if (type != null)
      {
        switch (type)
        {
          case "DATABASE":
          case "SCHEMA":
            return Global.GetString("Database");
          case "TABLE":
            return Global.GetString("Table");
          case "VIEW":
            return Global.GetString("View");
          case "INDEX":
            return Global.GetString("Index");
          case "STOREDPROC":
            return Global.GetString("Procedure");
          case "TRIGGER":
            return Global.GetString("Trigger");
          case "USER":
            return Global.GetString("User");
        }
      }
      // Types without a caption, including PROCEDURE, FUNCTION and MACRO, come back as given; null
      // returns null.
      return type;
    }

    /// <summary>
    /// Turns a ToadObjectType into the TRL type string that ImplementTrl and ResolveDisplayName
    /// switch on.
    /// </summary>
    public override string ResolveTrlName(IConnection conn, ToadObjectType type)
    {
      switch (type)
      {
        case ToadObjectType.Database:
        case ToadObjectType.Schema:
          return "DATABASE";
        case ToadObjectType.Table:
          return "TABLE";
        case ToadObjectType.View:
          return "VIEW";
        case ToadObjectType.Index:
          return "INDEX";
        case ToadObjectType.Function:
          return "FUNCTION";
        case ToadObjectType.Procedure:
          // Procedures map to STOREDPROC, which ImplementTrl accepts alongside PROCEDURE.
          return "STOREDPROC";
        case ToadObjectType.Trigger:
          return "TRIGGER";
        case ToadObjectType.User:
          return "USER";
        case ToadObjectType.Host:
          return "HOST";
        case ToadObjectType.Session:
          return "SESSION";
        case ToadObjectType.Variable:
          return "VARIABLE";
        case ToadObjectType.Status:
          return "STATUS";
        // Object types not listed here have no TRL name and yield null.
        default:
          return (string) null;
      }
    }

    /// <summary>
    /// A name needs quoting when it contains a space or '@' or is a reserved word, ignoring case.
    /// For example, "my table" and "database" both return true, and null or empty returns false.
    /// </summary>
    public override bool NeedsQuoteInSql(IConnection conn, string name)
    {
      if (string.IsNullOrEmpty(name))
        return false;
      if (name.Contains(" ") || name.Contains("@"))
        return true;
      return TeradataScheme.reservedWords.Contains(name);
    }

    /// <summary>
    /// Static field initializers run before this body, so allReservedWords is already set when the
    /// set is filled. This runs once, before the class is first used.
    /// </summary>
    static TeradataScheme()
    {
      TeradataScheme.InitReservedWords();
    }

    /// <summary>
    /// Static helper that hands the identifier to TeradataTrlParser.Unquote.
    /// </summary>
    public static string UnquoteIdentifier(string identifier)
    {
      return TeradataTrlParser.Unquote(identifier);
    }
  }
}
