/*
 * Implements the naming scheme for Sybase-family connections. It turns TRL strings into
 * type-specific TRL objects, quotes and unquotes identifiers and string literals, decides when a
 * name needs quoting, and builds dotted object names. The first ImplementTrl overload fills a
 * TrlParser from separate parts and passes its string form to the second overload, which parses it
 * with SybaseTrlParser and dispatches on Type and on which parts are present. NeedsQuoteInSql
 * builds a sorted reserved-word list once, shared by every instance, and GetObjectName relies on
 * it through the quoting scheme it is given. CodeInsight caches two XML templates per instance,
 * and the remaining members supply labels and a connect string.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Toad.ConnectionManager;
using Quest.Toad.CodeInsight;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.IDE;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.SAP.Trl.SA.Table;
using Quest.Toad.SAP.Trl.SA.TextIndex;
using Quest.Toad.SAP.Trl.SA.View;
using Quest.Toad.SAP.Trl.SA.User;
using Quest.Toad.SAP.Trl.SA.Group;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.SAP.Trl.SA.Procedure;
using Quest.Toad.SAP.Trl.SA.Function;
using Quest.Toad.SAP.Trl.SA.Trigger;
using Quest.Toad.SAP.Trl.SA.DBSpaces;
using Quest.Toad.SAP.Trl.SA.Database;
using Quest.Toad.SAP.Trl.SA.Domain;
using Quest.Toad.SAP.Trl.SA.ExternalLogin;
using Quest.Toad.SAP.Trl.SA.Events;
using Quest.Toad.SAP.Trl.SA.LoginPolicy;
using Quest.Toad.SAP.Trl.SA.SAIndex;
using Quest.Toad.SAP.Trl.SA.JoinIndex;
using Quest.Toad.SAP.Trl.SA.Schedule;
using Quest.Toad.SAP.Trl.SA.IQStoreIndex;
using Quest.Toad.SAP.Trl.SA.CatalogStoreIndex;
using Quest.Toad.SAP.Trl.SA.ConfigurationObject;
using Quest.Toad.SAP.Trl.SA.ExternalEnvironment;
using Quest.Toad.SAP.Trl.SA.RemoteUser;
using Quest.Toad.SAP.Trl.SA.Publication;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Quest.Toad.SAP.Trl.SA.Column;

namespace Quest.Toad.SAP.Trl
{
   public sealed class SAScheme : TrlScheme
   {
      /// <summary>
      /// Shared by all instances. NeedsQuoteInSql fills it once under a lock and sorts it
      /// case-insensitively so that BinarySearch can be used on it.
      /// </summary>
      static List<string> reservedWords;

      /// <summary>
      /// Builds a TRL from separate parts and hands its string form to the string overload, so both
      /// entry points share one dispatch path. Names are unquoted before they are stored, so "[my
      /// tab]" is stored as my tab.
      /// </summary>
      public override ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
      {
         var p = new TrlParser(conn.TypeTrl);

         p.Type = type;

         // A null dbName leaves Schema unset. An empty one falls back to conn.DefaultSchema, and
         // any other value is unquoted as an object name.
         if (dbName != null)
            p.Schema = !String.IsNullOrEmpty(dbName) ? Unquote(conn, dbName, true) : conn.DefaultSchema;

         if (objName != null)
         {
            p.DatabaseObject = Unquote(conn, objName, true);

            // For IQProvider and SQLAnywhereProvider connections, an empty owner defaults to the
            // user name in the connect options. Other providers keep whatever was passed.
            if (conn.Provider is IQProvider || conn.Provider is SQLAnywhereProvider)
            {
               if (String.IsNullOrEmpty(objOwner))
                  objOwner = conn.ConnectOptions.UserName;
            }

            // Tell the TRL it is the object that object corresponds to. If it is not set, for 
            // assumed builds for the current user (aka: it will assume, your builing the new
            // object for yourself).

            p.Extra = new string[] {Unquote(conn, objOwner, true) };
         }
         return ImplementTrl(p.ToString(), conn);
      }

      /// <summary>
      /// Connections that are not SybaseConnection get a plain BaseTrl. Otherwise the checks run in
      /// order. A missing type gives a type list. A third Extra entry of DATA or COLUMNS (any case)
      /// overrides the type. After that, each type key picks a single-object class when its name
      /// part is present and a list class when it is not. Unrecognised keys fall back to BaseTrl.
      /// </summary>
      public override ITrl ImplementTrl(string trl, IConnection conn)
      {
         if (!(conn is SybaseConnection))
            return new BaseTrl(trl, conn);

         var p = new SybaseTrlParser(trl);

         if (p.Type == null)
            return new TypeListTrl(trl, conn);
         // Because this test comes before the type tests, a TABLE TRL whose Extra[2] is "data"
         // produces the data-tab TRL rather than a TableTrl.
         if (p.Extra != null && p.Extra.Length > 2 && p.Extra[2].Equals("DATA", StringComparison.InvariantCultureIgnoreCase))
            return TableDataTab.CreateTrl(trl, conn);
         if (p.Extra != null && p.Extra.Length > 2 && p.Extra[2].Equals("COLUMNS", StringComparison.InvariantCultureIgnoreCase))
            return new ColumnListTrl(p.Schema, p.DatabaseObject, p.Owner, p.Type, conn);
         // These comparisons are ordinal and case-sensitive. A key of "table" therefore matches
         // nothing and ends in BaseTrl, and mixed-case keys such as "ExternalEnvironment" must be
         // spelled exactly. For server-level types like this one, the object's name is carried in
         // Schema, and a null Schema means list them all.
         if (p.Type.Equals("DBSPACE"))
         {
            if (p.Schema != null)
               return new DBSpaceTrl(conn, p.Schema, null);
            // All
            return new DBSpaceListTrl(conn);
         }
         if (p.Type.Equals("EVENT"))
         {
            if (p.Schema != null)
               return new EventTrl(conn, p.Schema, p.ExtraData<EventData>());
            // All
            return new EventListTrl(conn);

         }
         if (p.Type.Equals("SCHEDULE"))
         {
            // A single schedule needs both Schema and DatabaseObject, and it also reads Extra[2]
            // directly. The list form keeps Schema as its filter.
            if (p.Schema != null && p.DatabaseObject != null)
               return new ScheduleTrl(p.Schema, p.DatabaseObject, p.Extra[2], p.ExtraData<ScheduleData>(), conn);
            // All
            return new ScheduleListTrl(p.Schema, null, conn);
         }
         if (p.Type.Equals("LOGINPOLICY"))
         {
            if (p.Schema != null)
               return new LoginPolicyTrl(conn, p.Schema, p.ExtraData<LoginPolicyData>());
            // All
            return new LoginPolicyListTrl(conn);

         }
         if (p.Type.Equals("EXTERNALLOGIN"))
         {
            if (p.Schema != null)
               return new ExternalLoginTrl(conn, p.Schema, p.ExtraData<ExternalLoginData>());
            // All
            return new ExternalLoginListTrl(conn);

         }
         if (p.Type.Equals("DOMAIN"))
         {
            if (p.Schema != null)
               return new DomainTrl(conn, p.Schema, null);
            // All
            return new DomainListTrl(conn);
         }
         if (p.Type.Equals("DATABASE"))
         {
            DatabaseListTrl dcc = new DatabaseListTrl(conn);

            // The owner from the TRL is passed along only for a single database.
            if (p.Schema != null)
               return new DatabaseTrl(conn, p.Schema, null, p.Owner);
            // All
            return dcc;
         }
         if (p.Type.Equals("TABLE"))
         {
            // A single table keeps Schema, name and owner together, so the same table name under
            // different owners maps to different TRLs.
            if (p.DatabaseObject != null)
               return new TableTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<TableData>(), conn);
            // Tab pages for table are by owner. TRL does not contain owner info. so we
            // have to try and guess it. if schema is empty, then it is owned by oursleves, 
            // otherwise, use owner.
            if (String.IsNullOrEmpty(p.Schema))
               return new TableListTrl(conn.DefaultSchema, conn);
            // A non-empty Schema is used as the list filter as given.
            return new TableListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("VIEW"))
         {
            if (p.DatabaseObject != null)
               return new ViewTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<ViewData>(), conn);
            return new ViewListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("USERORGROUP"))
         {
            // Users, groups and their combined form pass null where other single-object
            // constructors take the owner.
            if (p.DatabaseObject != null)
               return new UserOrGroupTrl(p.Schema, p.DatabaseObject, null, conn);
            return new UserOrGroupListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("USER"))
         {
            if (p.DatabaseObject != null)
               return new UserTrl(p.Schema, p.DatabaseObject, null, conn);
            return new UserListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("GROUP"))
         {
            if (p.DatabaseObject != null)
               return new GroupTrl(p.Schema, p.DatabaseObject, null, conn);
            return new GroupListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("ALIAS"))
         {
            if (p.DatabaseObject != null)
               return new AliasTrl(p.Schema, p.DatabaseObject, p.ExtraData<AliasData>(), conn);
            return new AliasListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("STOREDPROC"))
         {
            if (p.DatabaseObject != null)
               return new ProcedureTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<ProcedureData>(), conn);
            return new ProcedureListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("FUNCTION"))
         {
            if (p.DatabaseObject != null)
               return new FunctionTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<FunctionData>(), conn);
            return new FunctionListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("TRIGGER"))
         {
            // The trigger's third Extra entry is passed only when Extra has at least three
            // entries. Otherwise null is passed.
            if (p.DatabaseObject != null)
               return new TriggerTrl(p.Schema, p.DatabaseObject, p.Owner, (p.Extra.Length >= 3) ? p.Extra[2] : null, p.ExtraData<TriggerData>(), conn);
            return new TriggerListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("ExternalEnvironment"))
         {
            if (p.DatabaseObject != null)
               return new ExternalEnvironmentTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<ExternalEnvironmentData>(), conn);
            return new ExternalEnvironmentListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("RemoteUser"))
         {
            if (p.DatabaseObject != null)
               return new RemoteUserTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<RemoteUserData>(), conn);
            return new RemoteUserListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("Publication"))
         {
            if (p.DatabaseObject != null)
               return new PublicationTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<PublicationData>(), conn);
            return new PublicationListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("SAINDEX"))
         {
            // The index kinds take their fourth constructor argument from Extra[2], except
            // JOININDEX below, which reads Extra[0].
            if (p.DatabaseObject != null)
               return new SAIndexTrl(p.Schema, p.DatabaseObject, p.Owner, p.Extra[2].ToString(), p.ExtraData<SAIndexData>(), conn);
            return new SAInexListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("TEXTINDEX"))
         {
            if (p.DatabaseObject != null)
               return new TextIndexTrl(p.Schema, p.DatabaseObject, p.Owner, p.Extra[2].ToString(), p.ExtraData<TextIndexData>(), conn);
            return new TextIndexListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("JOININDEX"))
         {
            // Unlike the other index kinds, Extra[0] is passed here.
            if (p.DatabaseObject != null)
               return new JoinIndexTrl(p.Schema, p.DatabaseObject, p.Owner, p.Extra[0].ToString(), p.ExtraData<JoinIndexData>(), conn);
            return new JoinIndexListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("IQSTOREINDEX"))
         {
            if (p.DatabaseObject != null)
               return new IQStoreIndexTrl(p.Schema, p.DatabaseObject, p.Owner, p.Extra[2].ToString(), p.ExtraData<IQStoreIndexData>(), conn);
            return new IQStoreIndexListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("CATALOGSTOREINDEX"))
         {
            if (p.DatabaseObject != null)
               return new CatalogStoreIndexTrl(p.Schema, p.DatabaseObject, p.Owner, p.Extra[2].ToString(), p.ExtraData<CatalogStoreIndexData>(), conn);
            return new CatalogStoreIndexListTrl(p.Schema, conn);
         }
         // This branch covers server options, exposed as configuration objects.
         if (p.Type.Equals("CONFIGURATIONOBJECT")) // server options
         {
            if (p.DatabaseObject != null)
               return new ConfigurationObjectTrl(p.Schema, p.DatabaseObject, p.Owner, p.ExtraData<ConfigurationObjectData>(), conn);
            return new ConfigurationObjectListTrl(p.Schema, conn);
         }
         if (p.Type.Equals("COLUMN"))
         {
            // With at least three Extra entries, the column TRL gets the table name, Extra[0] and
            // Extra[2]. With fewer entries, a row-grid form is built with an empty string and
            // nulls.
            if (p.Extra != null && p.Extra.Length >= 3)
               return new ColumnTrl(trl, p.DatabaseObject, p.Extra[0], p.Extra[2], p.ExtraData<ColumnData>(), conn);
            else // make this a Row grid trl
               return new ColumnTrl(trl, null, string.Empty, null, null, conn);
         }
         // This is the fallback for any type key not matched above.
         return new BaseTrl(trl, conn);
      }

      /// <summary>
      /// Returns whether the list contains objects that can be sent.
      /// </summary>
      /// <param name="listTrl">The list to check.</param>
      /// <returns>Whether the list contains objects that can be sent.</returns>
      public override bool DoesListContainSendableObjects(ITrl listTrl)
      {
         // SQL-Anywhere's synonyms ARE sendable.
         return listTrl.Parser.Type == "SYNONYM" || base.DoesListContainSendableObjects(listTrl);
      }

      /// <summary>
      /// Returns whether the editor can send the object.
      /// </summary>
      /// <param name="trl">The trl for the object.</param>
      /// <returns>Whether the editor can send the object.</returns>
      public override bool IsObjectAbleToBeSent(ITrl trl)
      {
         // SQL-Anywhere's synonyms ARE sendable.
         return trl.Parser.Type == "SYNONYM" || base.IsObjectAbleToBeSent(trl);
      }

      /// <summary>
      /// Object names are wrapped in brackets with any "]" doubled, so a]b becomes [a]]b]. Any
      /// other text becomes a single-quoted literal with quotes and backslashes doubled, so it's
      /// becomes 'it''s'.
      /// </summary>
      public override string Quote(IConnection conn, string name, bool objectName)
      {
         if (objectName)
            return "[" + name.Replace("]", "]]") + "]";
         else
            return "'" + name.Replace("'", "''").Replace(@"\", @"\\") + "'";
      }

      /// <summary>
      /// This is the inverse of Quote. Strings shorter than two characters come back unchanged.
      /// Object names accept [..] or "..." wrapping, and [a]]b] becomes a]b. Literals accept '..'
      /// or ".." and also collapse doubled backslashes. Text whose first and last characters are
      /// not a matching pair, such as "[abc", is returned as is.
      /// </summary>
      public override string Unquote(IConnection conn, string name, bool objectName)
      {
         if (name.Length > 1)
         {
            if (objectName)
            {
               if (name.StartsWith("[") && name.EndsWith("]"))
                  return name.Substring(1, name.Length - 2).Replace("]]", "]");
               if (name.StartsWith("\"") && name.EndsWith("\""))
                  return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            }
            else
            {
               if (name.StartsWith("'") && name.EndsWith("'"))
                  return name.Substring(1, name.Length - 2).Replace("''", "'").Replace(@"\\", @"\");
               if (name.StartsWith("\"") && name.EndsWith("\""))
                  return name.Substring(1, name.Length - 2).Replace("\"\"", "\"").Replace(@"\\", @"\");
            }
         }
         return name;
      }

      /// <summary>
      /// Builds an unquoted dotted name. Type TRLs that are not in a schema yield just Schema.
      /// Otherwise the name joins Schema (only if the connection has schemas), Extra[0] and
      /// DatabaseObject, with a dot only after text already written. For example, db, dba and t
      /// give db.dba.t, or dba.t without schema support.
      /// </summary>
      public override string GetObjectNameUnquoted(ITrl trl)
      {
         var name = new StringBuilder();
         if (trl is ITrlType && !((ITrlType)trl).InSchema)
         {
            name.Append(trl.Parser.Schema);
         }
         else
         {
            if (trl.Connection.Capabilities.HasSchema)
            {
               name.Append(trl.Parser.Schema);
            }
            if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
            {
               if (name.Length > 0)
                  name.Append(".");
               name.Append(trl.Parser.Extra[0]);
            }
            if (trl.Parser.DatabaseObject != null)
            {
               if (name.Length > 0)
                  name.Append(".");
               name.Append(trl.Parser.DatabaseObject);
            }
         }

         return name.ToString();
      }

      /// <summary>
      /// Returns true when the name is a reserved word, operator or function token (compared
      /// case-insensitively), or when it fails the plain-identifier pattern. Null or empty names
      /// return false.
      /// </summary>
      public override bool NeedsQuoteInSql(IConnection conn, string name)
      {
         if (string.IsNullOrEmpty(name))
            return false;
         // be careful with static var that is shared by all schemas of same type
         lock (notNeedQuotes)
         {
            if (reservedWords == null)
            {
               reservedWords = new List<String>();
               foreach (string s in EditorLanguages.GetLexicalPatterns(conn, "ReservedWordToken"))
                  reservedWords.Add(s);
               foreach (string s in EditorLanguages.GetLexicalPatterns(conn, "OperatorToken"))
                  reservedWords.Add(s);
               foreach (string s in EditorLanguages.GetLexicalPatterns(conn, "FunctionToken"))
                  reservedWords.Add(s);
               // Sorting with the same comparer that BinarySearch uses keeps the search results
               // meaningful.
               reservedWords.Sort(StringComparer.InvariantCultureIgnoreCase);
            }
         }

         if (reservedWords.BinarySearch(name, StringComparer.InvariantCultureIgnoreCase) >= 0)
            return true;

         // The name must start with a letter, _, # or @ and then contain only letters, digits, $,
         // _, # or @. So _tmp1 needs no quotes, while my col and 1abc do.
         return !notNeedQuotes.IsMatch(name);
      }

      /// <summary>
      /// With IgnoreCase set, the leading a-z class also accepts capitals.
      /// </summary>
      private static readonly Regex notNeedQuotes = new Regex("^[a-z_#@][a-zA-Z0-9$_#@]*$", RegexOptions.IgnoreCase);

      /// <summary>
      /// Builds a quoted dotted name. Both the need-quote check and the quoting go through
      /// quotingSchema, so another scheme's rules can be applied. A null Schema gives an empty
      /// string. For IQProvider and SQLAnywhereProvider, a DATABASE is just its schema, and other
      /// objects are owner.object with no schema prefix. For other providers the name is schema,
      /// then .owner and .object when present, and a DATABASE stops after the schema.
      /// </summary>
      public override string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
      {
         var p = trl.Parser;
         var output = new StringBuilder();
         if (p.Schema == null)
            return string.Empty;

         if (trl.Connection.Provider is IQProvider || trl.Connection.Provider is SQLAnywhereProvider)
         {
            if (p.Type.Equals("DATABASE"))
            {
               if (quotingSchema.NeedsQuoteInSql(trl.Connection, p.Schema))
                  return quotingSchema.Quote(trl.Connection, p.Schema, true);
               else
                  return p.Schema;
            }
            if (p.Extra != null && !String.IsNullOrEmpty(p.Extra[0]))
               output.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, p.Extra[0]) ? quotingSchema.Quote(trl.Connection, p.Extra[0], true) : p.Extra[0]);
            if (p.DatabaseObject != null)
            {
               output.Append(".");
               // For example, owner dba and object my tab give dba.[my tab].
               output.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, p.DatabaseObject) ? quotingSchema.Quote(trl.Connection, p.DatabaseObject, true) : p.DatabaseObject);
            }
            return output.ToString();
         }
         else
         {
            output.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, p.Schema) ? quotingSchema.Quote(trl.Connection, p.Schema, true) : p.Schema);

            if (p.Type.Equals("DATABASE"))
               return output.ToString();

            if (p.Extra != null && !String.IsNullOrEmpty(p.Extra[0]))
            {
               output.Append(".");
               output.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, p.Extra[0]) ? quotingSchema.Quote(trl.Connection, p.Extra[0], true) : p.Extra[0]);
            }

            if (p.DatabaseObject != null)
            {
               output.Append(".");
               output.Append(quotingSchema.NeedsQuoteInSql(trl.Connection, p.DatabaseObject) ? quotingSchema.Quote(trl.Connection, p.DatabaseObject, true) : p.DatabaseObject);
            }
            return output.ToString();
         }
      }

      /// <summary>
      /// Quotes a single name with this scheme's own rules, and only when NeedsQuoteInSql asks for
      /// it.
      /// </summary>
      public string GetQuotedObjectName(IConnection connection, string name)
      {
         if (this.NeedsQuoteInSql(connection, name))
            return this.Quote(connection, name, true);
         return name;
      }

      /// <summary>
      /// Maps object types to the TRL type keys used above. Database and Schema both give DATABASE,
      /// and any type not listed gives null.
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
         }
      }

      /// <summary>
      /// Maps a type key to a localized label. SCHEMA is shown as Database, and null or unknown
      /// keys are returned unchanged.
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
               case "SYNONYM":
                  return Global.GetString("Synonym");
               case "FUNCTION":
                  return Global.GetString("Function");
               case "STOREDPROC":
                  return Global.GetString("Procedure");
               case "TRIGGER":
                  return Global.GetString("Trigger");
               case "USER":
                  return Global.GetString("User");
               case "HOST":
                  return Global.GetString("Host");
               case "SESSION":
                  return Global.GetString("Session");
               case "VARIABLE":
                  return Global.GetString("Variable");
               case "STATUS":
                  return Global.GetString("Status");
            }
         }

         return type;
      }

      /// <summary>
      /// Both documents are cached per instance and loaded together by CodeInsight.
      /// </summary>
      XmlDocument doc;
      XmlDocument sybaseDoc;

      /// <summary>
      /// Loads both templates on first use. If either load throws, both fields are cleared and the
      /// exception is rethrown, so the next call tries again instead of keeping one document
      /// without the other. Each call returns a new dialect over the cached documents.
      /// </summary>
      public override LanguageDialect CodeInsight(IConnection conn)
      {
         if (doc == null || sybaseDoc == null)
         {
            try
            {
               doc = new XmlDocument();
               doc.Load(Path.Combine(Global.ApplicationDirectory, @"Templates\Insight\Default.xml"));

               sybaseDoc = new XmlDocument();
               sybaseDoc.Load(Path.Combine(Global.ApplicationDirectory, @"Templates\Insight\Sybase.xml"));
            }
            catch
            {
               doc = null;
               sybaseDoc = null;
               throw;
            }

         }
         return new SybaseLanguageDialect(doc, sybaseDoc);
      }

      public override string SchemaLabel
      {
         // The schema level is labelled as Database, matching the DATABASE key.
         get { return Global.GetString("Database"); }
      }

      public override string SpotlightProductId
      {
         // This is a fixed identifier string returned to callers.
         get { return "SoSyb"; }
      }

      public override string SpotlightUrl
      {
         get { return null; }
      }

      /// <summary>
      /// Builds comma-separated key=value pairs from the connection's options cast to
      /// SybaseConnectMediator. The server value fills both the server and host keys, and the
      /// stored password is decrypted before it is written. The last pair has no trailing comma. A
      /// null connection gives an empty string.
      /// </summary>
      public override string GetSpotlightConnectString(Connection connection)
      {
         StringBuilder sb = new StringBuilder();
         if (connection != null)
         {
            SybaseConnectMediator mediator = connection.ConnectOptions as SybaseConnectMediator;
            sb.AppendFormat("ASE Server={0},", mediator.Server);
            sb.AppendFormat("Host Name={0},", mediator.Server);
            sb.AppendFormat("Port={0},", mediator.Port);
            sb.AppendFormat("Login Name={0},", mediator.UserName);
            sb.AppendFormat("Password={0},", Encryption.Decrypt(mediator.Password));
            if (mediator.EnableEncryptionPassword)
            {
               sb.AppendFormat("Encrypt Password=true,");
            }
            else
            {
               sb.AppendFormat("Encrypt Password=false,");
            }
            sb.Append("Monitor OS=false");
         }
         return sb.ToString();
      }

      /// <summary>
      /// Returns a one-element array holding the path from SybaseScheme.GetSpotlightPath, or null
      /// when that path is null or empty.
      /// </summary>
      public override string[] GetSpotlightInstallations()
      {
         String spotLightPath = SybaseScheme.GetSpotlightPath();
         if(String.IsNullOrEmpty(spotLightPath))
         {
            return null;
         }
         else
         {
            return new String[] {spotLightPath};
         }
      }
   }
}
