// Own code: small extensions over the engine's interface types.
using System.Linq;

namespace DorleRia.Schema.Common.PlInterfaces
{
    public static class PlInterfacesExt
    {
        /// <summary>Objects named under a schema (not database-level objects such as schemas, spaces, roles).</summary>
        public static bool IsSecondLevel(this SQLObject type)
        {
            switch (type)
            {
                case SQLObject.Database:
                case SQLObject.Schema:
                case SQLObject.Tablespace:
                case SQLObject.Unknown:
                case SQLObject.None:
                    return false;
            }
            string name = type.ToString().ToUpperInvariant();
            return !(name.Contains("BUFFERPOOL") || name.Contains("STOGROUP") || name.Contains("STORAGEGROUP") || name.Contains("ROLE")
                || name.Contains("USER") || name.Contains("GROUP") || name.Contains("SERVER") || name.Contains("WRAPPER") || name.Contains("WORKLOAD")
                || name.Contains("SERVICECLASS") || name.Contains("THRESHOLD") || name.Contains("TRUSTEDCONTEXT") || name.Contains("AUDITPOLICY"));
        }

        /// <summary>
        /// The SQL keyword of an object kind (TABLE, VIEW, INDEX...). A kind has several names in
        /// the model, so its enum name alone does not give the keyword.
        /// </summary>
        public static string ToKeyword(this SQLObject type)
        {
            switch (type)
            {
                case SQLObject.Table: return "TABLE";
                case SQLObject.View: return "VIEW";
                case SQLObject.Index: return "INDEX";
                case SQLObject.Schema: return "SCHEMA";
                case SQLObject.Tablespace: return "TABLESPACE";
                case SQLObject.Nickname: return "NICKNAME";
                case SQLObject.Alias: return "ALIAS";
                case SQLObject.Sequence: return "SEQUENCE";
                case SQLObject.Trigger: return "TRIGGER";
                case SQLObject.Procedure: return "PROCEDURE";
                case SQLObject.Function: return "FUNCTION";
                case SQLObject.Column: return "COLUMN";
            }
            return type.ToString().ToUpperInvariant();
        }

        /// <summary>True when the value is one of the given ones.</summary>
        public static bool In<T>(this T value, params T[] values)
        {
            return values.Contains(value);
        }
    }
}
