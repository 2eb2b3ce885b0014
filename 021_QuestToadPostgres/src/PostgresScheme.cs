/*
 * Adapts the ODBC scheme for Postgres by mapping parsed TRL paths to Postgres-specific TRL classes
 * and falling back to the ODBC base for everything else. Identifier handling runs through
 * NeedsQuoteInSql, Quote and Unquote, and GetObjectName combines them to build a schema-qualified
 * name. A static, case-insensitive word set is filled once by the static constructor from a
 * space-separated literal, and NeedsQuoteInSql reads it. CodeInsight loads an XML template on
 * first use and caches it on the connection, keeping one copy for heterogeneous connections and
 * another for the rest.
 */
using System.Collections.Generic;
using System.IO;
using Quest.Toad.Db;
using Quest.Toad.Odbc;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Postgres {
   public class PostgresScheme : OdbcScheme {
      /// <summary>
      /// Shared by every instance, and built with an invariant-culture case-insensitive comparer so
      /// that Contains matches a word whatever its letter case.
      /// </summary>
      static HashSet<string> reservedWords = new HashSet<string>(System.StringComparer.InvariantCultureIgnoreCase);
      /// <summary>
      /// Words must be separated by at least one space, because splitting happens only on spaces;
      /// two words joined by a bare line break would become a single entry.
      /// </summary>
      const string allReservedWords = @"
      ABORT ABORTSESSION ABSAR ACCESS_LOCK ACCOUNT ACOS ACOSH
      ADDAN ADD_MONTHS ADMINAN AFTERAN AGGREGATE ALLAR ALTERAR
      AMP ANDAR ANSIDATE ANYAR ARGLPAREN ASAR ASCAN ASIN
      ASINH ATAR ATAN ATAN2 ATANH ATOMICAR AUTHORIZATIONAR
      AVE AVERAGE AVGAR
      BEFOREAN BEGINAR BETWEENAR BIGINTAR BINARYAR BLOBAR
      BOTHAR BT BUT BYAR BYTE BYTEINT BYTES
      CALLAR CASEAR CASE_N CASESPECIFIC CASTAR CD CHARAR
      CHAR_LENGTHAR CHAR2HEXINT CHARACTERAR CHARACTER_LENGTHAR
      CHARACTERSAN CHARS CHECKAR CHECKPOINT CLASS CLOBAR
      CLOSEAR CLUSTER CM COALESCEAR COLLATIONAN COLLECTAR
      COLUMNAR COMMENT COMMITAR COMPRESS CONNECTAR
      CONSTRAINTAR CONSTRUCTORAN CONSUME CONTAINSAN CONTINUEAN
      CONVERT_TABLE_HEADER CORRAR COS COSH COUNTAR COVAR_POPAR
      COVAR_SAMPAR CREATEAR CROSSAR CS CSUM CT CTCONTROL
      CUBEAR CURRENTAR CURRENT_DATEAR CURRENT_ROLEAR
      CURRENT_TIMEAR CURRENT_TIMESTAMPAR CURRENT_USERAR CURSORAR
      CV CYCLEAR
      DATABASE DATABLOCKSIZE DATEAR DATEFORM DAYAR DEALLOCATEAR
      DECAR DECIMALAR DECLAREAR DEFAULTAR DEFERREDAN DEGREES
      DEL DELETEAR DESCAN DETERMINISTICAR DIAGNOSTIC DISABLED
      DISTINCTAR DOAR DOMAINAN DOUBLEAR DROPAR DUAL DUMP
      DYNAMICAR
      EACHAR ECHO ELSEAR ELSEIFAR ENABLED ENDAR EQ EQUALSAN
      ERROR ERRORFILES ERRORTABLES ESCAPEAR ET EXCEPTAR EXECAR
      EXECUTEAR EXISTSAR EXITAN EXPAR EXPAND EXPANDING
      EXPLAIN EXTERNALAR EXTRACTAR
      FALLBACK FASTEXPORT FETCHAR FIRSTAN FLOATAR FORAR
      FOREIGNAR FORMAT FOUNDAN FREESPACE FROMAR FULLAR
      FUNCTIONAR
      GE GENERATEDAN GETAR GIVE GRANTAR GRAPHIC GROUPAR
      GROUPINGAR GT
      HANDLERAR HASH HASHAMP HASHBAKAMP HASHBUCKET HASHROW
      HAVINGAR HELP HOURAR
      IDENTITYAR IFAR IMMEDIATEAN INAR INCONSISTENT INDEX
      INITIATE INNERAR INOUTAR INPUTAN INS INSERTAR INSTANCEAN
      INSTEADAN INTAR INTEGERAR INTEGERDATE INTERSECTAR
      INTERVALAR INTOAR ISAR ITERATEAR
      JARAR JOINAR JOURNAL
      KEYAN KURTOSIS
      LANGUAGEAR LARGEAR LE LEADINGAR LEAVEAR LEFTAR LIKEAR
      LIMIT LNAR LOADING LOCALAR LOCATORAN LOCK LOCKING
      LOG LOGGING LOGON LONG LOOPAR LOWERAR LT
      MACRO MAPAN MAVG MAXAR MAXIMUM MCHARACTERS MDIFF
      MERGEAR METHODAR MINAR MINDEX MINIMUM MINUS MINUTEAR
      MLINREG MLOAD MODAR MODE MODIFIESAR MODIFY MONITOR
      MONRESOURCE MONSESSION MONTHAR MSUBSTR MSUM MULTISETAR
      NAMED NATURALAR NE NEWAR NEW_TABLE NEXTAN NOAR NONEAR
      NONTEMPORAL NORMALIZE AR NOTAR NOWAIT NULLAR NULLIFAR
      NULLIFZERO NUMERICAR
      OBJECTAN OBJECTS OCTET_LENGTHAR OFAR OFF OLDAR
      OLD_TABLE ONAR ONLYAR OPENAR OPTIONAN ORAR ORDERAR
      ORDERINGAN OUTAR OUTERAR OVERAR OVERLAPSAR OVERRIDE
      PARAMETERAR PASSWORD PERCENT PERCENT_RANKAR PERM
      PERMANENT POSITIONAR PRECISIONAR PREPAREAR PRESERVEAN
      PRIMARYAR PRIVILEGESAN PROCEDUREAR PROFILE PROTECTION
      PUBLICAN
      QUALIFIED QUALIFY QUANTILE QUEUE
      RADIANS RANDOM RANGE_N RANKAR READSAR REALAR
      RECURSIVEAR REFERENCESAR REFERENCINGAR REGR_AVGXAR
      REGR_AVGYAR REGR_COUNTAR REGR_INTERCEPTAR REGR_R2AR
      REGR_SLOPEAR REGR_SXXAR REGR_SXYAR REGR_SYYAR RELATIVEAN
      RELEASEAR RENAME REPEATAR REPLACE REPLCONTROL REPLICATION
      REQUEST RESIGNALAR RESTARTAN RESTORE RESULTAR RESUME
      RET RETRIEVE RETURNAR RETURNSAR REVALIDATE REVOKEAR
      RIGHTAR RIGHTS ROLEAN ROLLBACKAR ROLLFORWARD ROLLUPAR
      ROWAR ROW_NUMBERAR ROWID ROWSAR
      SAMPLE SAMPLEID SCROLLAR SECONDAR SEL SELECTAR SESSIONAN
      SETAR SETRESRATE SETSAN SETSESSRATE SHOW SIGNALAR SIN
      SINH SKEW SMALLINTAR SOMEAR SOUNDEX SPECIFICAR SPOOL
      SQLAR SQLEXCEPTIONAR SQLTEXT SQLWARNINGAR SQRTAR SS
      STARTAR STARTUP STATEMENTAN STATISTICS STDDEV_POPAR
      STDDEV_SAMPAR STEPINFO STRING_CS  SUBSCRIBER SUBSTR
      SUBSTRINGAR SUMAR SUMMARY SUSPEND TABLEAR TAN TANH TBL_CS TEMPORARYAN TERMINATE THENAR
      THRESHOLD TIMEAR TIMESTAMPAR TIMEZONE_HOURAR TIMEZONE_MINUTEAR TITLE TOAR TOP TRACE TRAILINGAR
      TRANSACTIONAN TRANSACTIONTIME TRANSFORMAN TRANSLATEAR
      TRANSLATE_CHK TRIGGERAR TRIMAR TYPEAN
      UC UDTCASTAS UDTCASTLPAREN UDTMETHOD UDTTYPE UDTUSAGE
      UESCAPEAR UNDEFINED UNDOAN UNIONAR UNIQUEAR UNTILAR
      UNTIL_CHANGED UNTIL_CLOSED* UPD UPDATEAR UPPERAR UPPERCASE
      USERAR USINGAR
      VALIDTIME VALUEAR VALUESAR VAR_POPAR VAR_SAMPAR
      VARBYTE VARCHARAR VARGRAPHIC VARIANT_TYPE VARYINGAR
      VIEWAN VOLATILE
      WHENAR WHEREAR WHILEAR WIDTH_BUCKETAR WITHAR WITHOUTAR
      WORKAN
      XMLPLAN
      YEARAR YEAR
      ZEROIFNULL ZONEAN";

      static void InitReservedWords() {
         // Splitting on single spaces leaves each line break glued to the word before it and
         // yields an empty token for each extra indentation space; for example, ACOSH followed by
         // a line break and indentation gives ACOSH with a trailing break, then several empty
         // tokens.
         string[] keywords = allReservedWords.Split(' ');
         foreach (string keyword in keywords) {
            // This only skips a token that is exactly a line break; the Trim and the empty check
            // below remove the breaks and blanks left on other tokens.
            if (!keyword.Equals("\r\n")) {
               string trimmed = keyword.Trim();
               if (!string.IsNullOrEmpty(trimmed)) {
                  // HashSet.Add ignores a word that is already present, so duplicates in the list
                  // do no harm.
                  reservedWords.Add(trimmed);
               }
            }
         }
      }

      /// <summary>
      /// This runs once before the type is first used, so the word set is full before any
      /// NeedsQuoteInSql call.
      /// </summary>
      static PostgresScheme() {
         InitReservedWords();
      }

      public PostgresScheme() {
      }

      /// <summary>
      /// Both labels only leave the switch, so every type, these two included, is handled by the
      /// ODBC base implementation.
      /// </summary>
      public override ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn) {
         switch (type) {
            case "MATERIALIZEDVIEW":

            case "SEQUENCE":
               break;
         }
         return base.ImplementTrl(type, dbName, objName, dbOwner, objOwner, conn);
      }

      /// <summary>
      /// Dispatches on the parsed TRL type. For each Postgres-specific type, an empty object name
      /// selects the list TRL for the container and a present name selects the single-object TRL,
      /// both built from the original trl string. Unknown types go to the base.
      /// </summary>
      public override ITrl ImplementTrl(string trl, IConnection conn) {
         TrlParser parser = new TrlParser(trl);
         switch (parser.Type) {
            case "DATABASE": {
                  ITrl schemaTrl;
                  if (!string.IsNullOrEmpty(parser.Schema)) {
                     // The object part is cleared before ToString, so the schema TRL is built from
                     // the path rebuilt after clearing; the second argument is therefore always
                     // null.
                     parser.DatabaseObject = null;
                     schemaTrl = new Quest.Toad.Postgres.Trl.Schema.PgSchemaTrl(parser.ToString(), parser.DatabaseObject, conn);
                  } else {
                     // With no schema in the path, the database is shown as a list of schemas.
                     schemaTrl = new Quest.Toad.Postgres.Trl.Schema.PgSchemaListTrl(trl, conn);
                  }
                  return schemaTrl;
               }

            case "MATERIALIZEDVIEW":
               if (string.IsNullOrEmpty(parser.DatabaseObject)) {
                  return new Quest.Toad.Postgres.Trl.MaterializedViews.MaterializedViewListTrl(trl, conn);
               } else {
                  return new Quest.Toad.Postgres.Trl.MaterializedViews.MaterializedViewTrl(trl, conn);
               }

            case "INDEX":
               if (string.IsNullOrEmpty(parser.DatabaseObject)) {
                  return new Quest.Toad.Postgres.Trl.Indexes.IndexListTrl(trl, conn);
               } else {
                  return new Quest.Toad.Postgres.Trl.Indexes.IndexTrl(trl, conn);
               }

            case "SEQUENCE":
               if (string.IsNullOrEmpty(parser.DatabaseObject)) {
                  return new Quest.Toad.Postgres.Trl.Sequences.SequenceListTrl(trl, conn);
               } else {
                  return new Quest.Toad.Postgres.Trl.Sequences.SequenceTrl(trl, conn);
               }

            case "TABLE":
               if (string.IsNullOrEmpty(parser.DatabaseObject)) {
                  return new Quest.Toad.Postgres.Trl.Tables.TableListTrl(trl, conn);
               } else {
                  return new Quest.Toad.Postgres.Trl.Tables.TableTrl(trl, conn);
               }

            // Data types are only ever listed, so no object-name check is made.
            case "DATATYPES":
               return new Quest.Toad.Postgres.Trl.DataTypes.DataTypeListTrl(trl, conn);

            default:
               ITrl implTrl = base.ImplementTrl(trl, conn);
               return implTrl;
         }
      }

      public override string SchemaLabel {
         get {
            return Global.GetString("Schema");
         }
      }

      /// <summary>
      /// Unquotes first so that an already quoted name is not wrapped twice: "My""Tab" becomes
      /// My"Tab and then "My""Tab" again. Object names use double quotes and other values use
      /// single quotes, with the quote character doubled inside; for example, O'Brien becomes
      /// 'O''Brien'. A null or empty name gives an empty string.
      /// </summary>
      public override string Quote(IConnection conn, string name, bool objectName) {
         if (string.IsNullOrEmpty(name)) {
            return string.Empty;
         } else {
            name = Unquote(conn, name, objectName);
            if (objectName) {
               return string.Format("\"{0}\"", name.Replace("\"", "\"\""));
            } else {
               return string.Format("'{0}'", name.Replace("'", "''"));
            }
         }
      }

      public override string Unquote(IConnection conn, string name, bool objectName) {
         if (objectName) {
            // Strips the quotes only when the name is at least two characters long and both ends
            // carry the quote, then undoes the doubling; a lone quote, or a name quoted at one end
            // only, stays as it is.
            if (name.Length > 1 && name.StartsWith("\"") && name.EndsWith("\"")) {
               name = name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            }
         } else {
            if (name.Length > 1 && name.StartsWith("'") && name.EndsWith("'")) {
               name = name.Substring(1, name.Length - 2).Replace("''", "'");
            }
         }
         return name;
      }

      public override string ResolveDisplayName(IConnection conn, string type) {
         switch (type) {
            // DATABASE falls through to SCHEMA, so both show the schema label; any type not listed
            // is returned unchanged.
            case "DATABASE":

            case "SCHEMA":
               return Global.GetString("Schema");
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
         return type;
      }

      public override string ResolveTrlName(IConnection conn, ToadObjectType type) {
         switch (type) {
            // Schema and Database both map to DATABASE, the type that ImplementTrl turns into
            // schema TRLs; types not listed give null.
            case ToadObjectType.Schema:

            case ToadObjectType.Database:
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
            default:
               return null;
         } // switch 
      }

      /// <summary>
      /// The checks run in order: an empty name never needs quoting; a space or @ always does; so
      /// does any character changed by lowercasing, as in MyTable. Otherwise an all-lowercase name
      /// needs quoting only if it is in the word set; for example, limit matches LIMIT because case
      /// is ignored.
      /// </summary>
      public override bool NeedsQuoteInSql(IConnection conn, string name) {
         if (string.IsNullOrEmpty(name)) {
            return false;
         } else if (name.Contains(" ") || name.Contains("@")) {
            return true;
         } else if (!name.Equals(name.ToLower(), System.StringComparison.InvariantCulture)) {
            return true;
         } else return reservedWords.Contains(name);
      }

      public override Quest.Toad.CodeInsight.LanguageDialect CodeInsight(Quest.Toad.Db.IConnection conn) {
         // The connection must be a PostgresToadConnection, or the casts throw
         // InvalidCastException. Each branch loads the template from disk only on its first call
         // and then caches it on the connection; every call still returns a new dialect object
         // over the cached document.
         if (conn.Capabilities.Heterogeneous) {
            var doc = ((PostgresToadConnection)conn).docHeterogeneous;
            if (doc == null) {
               doc = new System.Xml.XmlDocument();
               doc.Load(Path.Combine(Global.ApplicationDirectory, @"Templates\Insight\Default.xml"));
               ((PostgresToadConnection)conn).docHeterogeneous = doc;
            }
            // Heterogeneous connections get the generic ODBC dialect and keep their own cached
            // copy of the same template.
            return new Quest.Toad.Odbc.HeterogeneousOdbcLanguageDialect(doc);
         } else {
            var doc = ((PostgresToadConnection)conn).doc;
            if (doc == null) {
               doc = new System.Xml.XmlDocument();
               doc.Load(Path.Combine(Global.ApplicationDirectory, @"Templates\Insight\Default.xml"));
               ((PostgresToadConnection)conn).doc = doc;
            }
            return new PostgresLanguageDialect(doc);
         }
      }

      /// <summary>
      /// Builds schema.object, quoting each part only when quotingSchema says it needs it. A
      /// missing schema defaults to public, and without an object only the schema is returned. For
      /// example, an empty schema and the object MyTable give public."MyTable" when quoted by this
      /// scheme. If the TRL's connection is not an OdbcToadConnection, the result is an empty
      /// string.
      /// </summary>
      public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema) {
         TrlParser parser = new TrlParser(trl);
         System.Text.StringBuilder name = new System.Text.StringBuilder();
         var conn = trl.Connection as OdbcToadConnection;
         if (conn != null) {
            string schema = parser.Schema;
            if (string.IsNullOrEmpty(schema)) {
               schema = "public";
            }
            if (quotingSchema.NeedsQuoteInSql(conn, schema)) {
               name.Append(quotingSchema.Quote(conn, schema, true));
            } else {
               name.Append(schema);
            }
            if (!string.IsNullOrEmpty(parser.DatabaseObject)) {
               name.Append(".");
               if (quotingSchema.NeedsQuoteInSql(conn, parser.DatabaseObject)) {
                  name.Append(quotingSchema.Quote(conn, parser.DatabaseObject, true));
               } else {
                  name.Append(parser.DatabaseObject);
               }
            }
         }

         return name.ToString();
      }
   }
}
