// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.Trl
{
    public abstract partial class TrlScheme
    {
        /// <summary>The node of an object given by type, schema, name, the name's sub-part and an extra locator part.</summary>
        public static ITrl CreateTrl(string type, string schema, string name, string subName, string extra, IConnection conn)
        {
            var parser = new TrlParser(conn.TypeTrl == null ? null : conn.TypeTrl.Location) { Type = type, Schema = schema, DatabaseObject = name };
            if (!string.IsNullOrEmpty(subName) || !string.IsNullOrEmpty(extra))
                parser.Extra = string.IsNullOrEmpty(subName) ? new[] { extra } : new[] { subName, extra };
            return CreateTrl(parser.Trl, conn);
        }

        /// <summary>A name quoted for SQL; as a data value (isDataValue) it is written for use inside a string literal.</summary>
        public string Quote(IConnection conn, string name, bool objectName = true, bool isDataValue = false)
        {
            if (isDataValue) return name == null ? null : Unquote(conn, name, objectName).Replace("'", "''");
            return Quote(conn, name, objectName);
        }

        /// <summary>A name without its SQL quotes (as the catalog stores it).</summary>
        public string Unquote(IConnection conn, string name, bool objectName = true, bool isDataValue = false)
        {
            return Unquote(conn, name, objectName);
        }
    }
}
