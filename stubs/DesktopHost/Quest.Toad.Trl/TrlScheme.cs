// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;
using Quest.Toad.CodeInsight;

namespace Quest.Toad.Trl
{
    /// <summary>
    /// Base of a provider's browser scheme: ImplementTrl turns a TRL into its node; the quoting rules here
    /// are the SQL standard's (double quotes), providers override them.
    /// </summary>
    public abstract partial class TrlScheme : ITrlScheme
    {
        public abstract ITrl ImplementTrl(string trl, IConnection conn);

        public virtual ITrl ImplementTrl(string type, string dbName, string objName, string dbOwner, string objOwner, IConnection conn)
        {
            var parser = new TrlParser(((Connection)conn).TypeTrlPath) { Type = type, Schema = dbName, DatabaseObject = objName };
            return ImplementTrl(parser.Trl, conn);
        }

        public virtual string SchemaLabel { get { return "Schema"; } }

        /// <summary>The node of a TRL on a connection (through the connection's scheme).</summary>
        public static ITrl CreateTrl(string trl, IConnection conn) { return conn.Scheme.ImplementTrl(trl, conn); }

        /// <summary>The node of an object of the connection given by its type, schema and name.</summary>
        public static ITrl CreateTrl(string type, string schema, string name, IConnection conn)
        {
            var parser = new TrlParser(conn.TypeTrl == null ? null : conn.TypeTrl.Location) { Type = type, Schema = schema, DatabaseObject = name };
            return CreateTrl(parser.Trl, conn);
        }

        /// <summary>The qualified name of an object node, quoted by its connection's scheme.</summary>
        public static string ObjectName(ITrl trl) { return trl.Connection.Scheme.GetObjectName(trl, trl.Connection.Scheme); }

        /// <summary>The column nodes of a table or view node (its COLUMN children).</summary>
        public static TrlCollection ListColumns(ITrl trl)
        {
            if (trl == null) return new TrlCollection();
            if (trl is ITrlColumnList) return ((ITrlColumnList)trl).GetColumnTrls() ?? new TrlCollection(); // a table node that lists its own columns
            var parser = new TrlParser(trl) { Type = "COLUMN" };
            ITrl list = CreateTrl(parser.Trl, trl.Connection);
            return list == null ? new TrlCollection() : list.GetTrls();
        }

        private static readonly Dictionary<string, TrlScheme> _handlers = new Dictionary<string, TrlScheme>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Registers the scheme that handles TRLs of a URI scheme ("odbc", "postgres"...).</summary>
        public static void RegisterSchemeHandler(string scheme, TrlScheme handler) { lock (_handlers) _handlers[scheme] = handler; }

        public static TrlScheme SchemeHandler(string scheme)
        {
            TrlScheme s;
            lock (_handlers) return scheme != null && _handlers.TryGetValue(scheme, out s) ? s : null;
        }

        /// <summary>A name as the SQL text must write it (quoted when it needs quotes).</summary>
        public virtual string GetSqlName(IConnection conn, string name)
        {
            return NeedsQuoteInSql(conn, name) ? Quote(conn, name, true) : name;
        }

        public string Quote(IConnection conn, string name) { return Quote(conn, name, true); }
        public virtual bool IsHeterogeneous { get { return false; } }

        public virtual string Quote(IConnection conn, string name, bool objectName)
        {
            if (name == null) return null;
            if (name.StartsWith("\"") && name.EndsWith("\"") && name.Length > 1) return name;
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public virtual string Unquote(IConnection conn, string name, bool objectName)
        {
            if (name != null && name.Length > 1 && name.StartsWith("\"") && name.EndsWith("\""))
                return name.Substring(1, name.Length - 2).Replace("\"\"", "\"");
            return name;
        }

        public virtual bool NeedsQuoteInSql(IConnection conn, string name)
        {
            if (string.IsNullOrEmpty(name)) return false;
            if (!(char.IsLetter(name[0]) || name[0] == '_')) return true;
            foreach (char c in name)
                if (!(char.IsLetterOrDigit(c) || c == '_')) return true;
            return false;
        }

        public virtual string GetObjectName(ITrl trl, ITrlScheme quotingSchema)
        {
            var p = new TrlParser(trl);
            string obj = quotingSchema == null ? p.DatabaseObject : quotingSchema.Quote(trl.Connection, p.DatabaseObject, true);
            if (string.IsNullOrEmpty(p.Schema)) return obj;
            string schema = quotingSchema == null ? p.Schema : quotingSchema.Quote(trl.Connection, p.Schema, true);
            return schema + "." + obj;
        }

        public virtual string ResolveDisplayName(IConnection conn, string type) { return type; }
        public virtual string ResolveTrlName(IConnection conn, ToadObjectType type) { return type.ToString().ToUpperInvariant(); }
        public virtual bool DoesListContainSendableObjects(ITrl listTrl) { return false; }
        public virtual bool IsObjectAbleToBeSent(ITrl trl) { return false; }
        public virtual LanguageDialect CodeInsight(IConnection conn) { return null; }
    }
}
