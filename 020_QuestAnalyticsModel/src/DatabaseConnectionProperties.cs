/*
 * Holds one database connection's settings (database, schema, username, password, ODBC connection
 * string, description and a validity flag) and can copy them with Clone.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Utils;
    using System;

    public class DatabaseConnectionProperties : ICloneable
    {
        public DatabaseConnectionProperties(bool getUserLastUsed)
        {
        }

        public string database { get; set; }

        public string description { get; set; }

        public bool isValid { get; set; }

        public string ODBCConnectionString { get; set; }

        public string password { get; set; }

        public string schema { get; set; }

        public string username { get; set; }

        public virtual object Clone()
        {
            // MemberwiseClone makes a shallow copy, but every property here is a string or a bool,
            // so the copy shares no mutable state with the original.
            return MemberwiseClone();
        }
    }
}
