/*
 * Holds static helpers for the SQL Server nodes. They work out the platform of a connection from
 * its type and version, and turn catalog permission codes, grant states, tab captions, object type
 * codes and dependency kinds into display text. They also list the TRLs a permissions tab listens
 * to. None of them keeps state besides the read-only permission table, so they can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Data.Sql.Data;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer
{
    /// <summary>
    /// Helpers the SQL Server nodes share: the server platform, permission codes and object kinds
    /// turned into display text. Callers name it Utils (from the plug-in's namespaces) or
    /// Common.Utils (see Quest.Toad.SqlServer.Common.Utils).
    /// </summary>
    public class Utils
    {
        /// <summary>
        /// The protected constructor blocks direct instances but still allows a subclass.
        /// </summary>
        protected Utils()
        {
        }

        /// <summary>
        /// Maps the short codes found in the permission catalogs to full permission names. Lookup
        /// ignores case, so "sl" finds the same entry as "SL". A duplicate key here would make the
        /// type initializer throw the first time Utils is used.
        /// </summary>
        private static readonly Dictionary<string, string> PermissionNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "AL", "ALTER" }, { "ALAK", "ALTER ANY ASYMMETRIC KEY" }, { "ALAR", "ALTER ANY APPLICATION ROLE" },
            { "ALAS", "ALTER ANY ASSEMBLY" }, { "ALCF", "ALTER ANY CERTIFICATE" }, { "ALDS", "ALTER ANY DATASPACE" },
            { "ALED", "ALTER ANY DATABASE EVENT NOTIFICATION" }, { "ALFT", "ALTER ANY FULLTEXT CATALOG" },
            { "ALMT", "ALTER ANY MESSAGE TYPE" }, { "ALRL", "ALTER ANY ROLE" }, { "ALRT", "ALTER ANY ROUTE" },
            { "ALSB", "ALTER ANY REMOTE SERVICE BINDING" }, { "ALSC", "ALTER ANY CONTRACT" },
            { "ALSK", "ALTER ANY SYMMETRIC KEY" }, { "ALSM", "ALTER ANY SCHEMA" }, { "ALSV", "ALTER ANY SERVICE" },
            { "ALTG", "ALTER ANY DATABASE DDL TRIGGER" }, { "ALUS", "ALTER ANY USER" }, { "AUTH", "AUTHENTICATE" },
            { "BADB", "BACKUP DATABASE" }, { "BALO", "BACKUP LOG" }, { "CL", "CONTROL" }, { "CO", "CONNECT" },
            { "CORP", "CONNECT REPLICATION" }, { "CP", "CHECKPOINT" }, { "CRAG", "CREATE AGGREGATE" },
            { "CRAK", "CREATE ASYMMETRIC KEY" }, { "CRAS", "CREATE ASSEMBLY" }, { "CRCF", "CREATE CERTIFICATE" },
            { "CRDB", "CREATE DATABASE" }, { "CRDF", "CREATE DEFAULT" }, { "CRED", "CREATE DATABASE DDL EVENT NOTIFICATION" },
            { "CRFN", "CREATE FUNCTION" }, { "CRFT", "CREATE FULLTEXT CATALOG" }, { "CRMT", "CREATE MESSAGE TYPE" },
            { "CRPR", "CREATE PROCEDURE" }, { "CRQU", "CREATE QUEUE" }, { "CRRL", "CREATE ROLE" }, { "CRRT", "CREATE ROUTE" },
            { "CRRU", "CREATE RULE" }, { "CRSB", "CREATE REMOTE SERVICE BINDING" }, { "CRSC", "CREATE CONTRACT" },
            { "CRSK", "CREATE SYMMETRIC KEY" }, { "CRSM", "CREATE SCHEMA" }, { "CRSN", "CREATE SYNONYM" },
            { "CRSO", "CREATE SEQUENCE" }, { "CRSV", "CREATE SERVICE" }, { "CRTB", "CREATE TABLE" }, { "CRTY", "CREATE TYPE" },
            { "CRVW", "CREATE VIEW" }, { "CRXS", "CREATE XML SCHEMA COLLECTION" }, { "DL", "DELETE" }, { "EX", "EXECUTE" },
            { "IM", "IMPERSONATE" }, { "IN", "INSERT" }, { "RC", "RECEIVE" }, { "RF", "REFERENCES" }, { "SL", "SELECT" },
            { "SN", "SEND" }, { "SPLN", "SHOWPLAN" }, { "SUQN", "SUBSCRIBE QUERY NOTIFICATIONS" }, { "TO", "TAKE OWNERSHIP" },
            { "UP", "UPDATE" }, { "VW", "VIEW DEFINITION" }, { "VWCT", "VIEW CHANGE TRACKING" }, { "VWDS", "VIEW DATABASE STATE" },
            { "AAES", "ALTER ANY EVENT SESSION" }, { "ADBO", "ADMINISTER BULK OPERATIONS" }, { "ALCD", "ALTER ANY CREDENTIAL" },
            { "ALCO", "ALTER ANY CONNECTION" }, { "ALDB", "ALTER ANY DATABASE" }, { "ALES", "ALTER ANY EVENT NOTIFICATION" },
            { "ALHE", "ALTER ANY ENDPOINT" }, { "ALLG", "ALTER ANY LOGIN" }, { "ALLS", "ALTER ANY LINKED SERVER" },
            { "ALRS", "ALTER RESOURCES" }, { "ALSR", "ALTER ANY SERVER ROLE" }, { "ALSS", "ALTER SERVER STATE" },
            { "ALST", "ALTER SETTINGS" }, { "ALTR", "ALTER TRACE" }, { "CADB", "CONNECT ANY DATABASE" },
            { "COSQ", "CONNECT SQL" }, { "CRAC", "CREATE AVAILABILITY GROUP" }, { "CRDE", "CREATE DDL EVENT NOTIFICATION" },
            { "CRHE", "CREATE ENDPOINT" }, { "CRSR", "CREATE SERVER ROLE" }, { "CRTE", "CREATE TRACE EVENT NOTIFICATION" },
            { "EAES", "EXTERNAL ACCESS ASSEMBLY" }, { "IAL", "IMPERSONATE ANY LOGIN" }, { "SHDN", "SHUTDOWN" },
            { "VWAD", "VIEW ANY DEFINITION" }, { "VWDB", "VIEW ANY DATABASE" }, { "VWSS", "VIEW SERVER STATE" },
            { "XA", "EXTERNAL ACCESS" }, { "XU", "UNSAFE ASSEMBLY" }
        };

        /// <summary>Whether the connection is to an Azure SQL database.</summary>
        public static bool IsAzure(IConnection connection)
        {
            // A null connection counts as not Azure.
            return connection != null && connection.Type == ConnectionTypes.Azure;
        }

        /// <summary>The platform of the connection: Azure, PDW, or the SQL Server version family.</summary>
        public static SSSqlPlatforms GetPlatform(IConnection connection)
        {
            // Azure and PDW are decided by connection type before the version is read, so their
            // version numbers never matter.
            if (connection == null)
                return SSSqlPlatforms.None;
            if (connection.Type == ConnectionTypes.Azure)
                return SSSqlPlatforms.Azure;
            if (connection.Type == ConnectionTypes.PDW)
                return SSSqlPlatforms.PDW;
            // A missing version counts as major 0 and so gives None.
            int major = connection.Version == null ? 0 : connection.Version.Major;
            // Every major version from 13 up maps to SqlServer2016. For example, 15 gives
            // SqlServer2016, while 7 falls through to None.
            if (major >= 13) return SSSqlPlatforms.SqlServer2016;
            if (major == 12) return SSSqlPlatforms.SqlServer2014;
            if (major == 11) return SSSqlPlatforms.SqlServer2012;
            if (major == 10) return SSSqlPlatforms.SqlServer2008;
            if (major == 9) return SSSqlPlatforms.SqlServer2005;
            if (major == 8) return SSSqlPlatforms.SqlServer2000;
            return SSSqlPlatforms.None;
        }

        /// <summary>The name of a permission from its catalog code (sys.*_permissions.type); unknown codes stay as given.</summary>
        public static string GetPermissionName(string code, object context)
        {
            // A null code yields an empty string.
            if (code == null)
                return string.Empty;
            string name;
            // Only the lookup key is trimmed. For example, "SL " gives "SELECT", while an unknown
            // " XX" comes back untrimmed as " XX". The context argument is not read.
            return PermissionNames.TryGetValue(code.Trim(), out name) ? name : code;
        }

        /// <summary>State G (grant) or W (grant with grant option) grants the permission.</summary>
        public static bool GetGrantState(string state)
        {
            // The compare is exact and case-sensitive, so "g" or "G " count as not granted.
            return state == "G" || state == "W";
        }

        public static bool GetWithGrantState(string state)
        {
            // Only W, grant with grant option, returns true.
            return state == "W";
        }

        public static bool GetDenyState(string state)
        {
            // Only D, deny, returns true; grant states return false.
            return state == "D";
        }

        /// <summary>
        /// The TRLs whose change makes a permissions tab stale: the connection's logins and users.
        /// </summary>
        public static List<string> CommonListenPaths(IConnection connection)
        {
            List<string> paths = new List<string>();
            // One TRL is built per type, for LOGIN, USER and ROLE, each carrying only the type on
            // the connection's TrlType. The connection must not be null.
            foreach (string type in new[] { "LOGIN", "USER", "ROLE" })
                paths.Add(new TrlParser(connection.TypeTrl) { Type = type }.Trl);
            return paths;
        }

        /// <summary>A right-hand tab name as shown: "EXTENDED_PROPERTIES" becomes "Extended Properties".</summary>
        public static string TrlRhsTabNameToDisplayName(string caption)
        {
            // Null or empty input is handed back as it is.
            if (string.IsNullOrEmpty(caption))
                return caption;
            // Underscores become spaces, and RemoveEmptyEntries drops the gaps, so runs of
            // separators collapse. For example, "EXTENDED__PROPERTIES" splits into "extended" and
            // "properties".
            string[] words = caption.Replace('_', ' ').ToLowerInvariant().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length; i++)
                words[i] = char.ToUpperInvariant(words[i][0]) + words[i].Substring(1);
            // The rebuilt words, such as "Extended Properties", are used as the lookup key for
            // Global.GetString.
            return Global.GetString(string.Join(" ", words));
        }

        /// <summary>The display name of a sys.objects type code.</summary>
        public static string GetObjectTypeLocalizedName(string objectType)
        {
            // The code is trimmed, since sys.objects pads one-letter types, and null is treated as
            // no code. For example, "U " gives the localized "Table".
            switch ((objectType ?? string.Empty).Trim())
            {
                case "U": return Global.GetString("Table");
                case "V": return Global.GetString("View");
                case "P":
                case "PC": return Global.GetString("Stored Procedure");
                case "FN":
                case "FS":
                case "IF":
                case "TF":
                case "FT": return Global.GetString("Function");
                case "AF": return Global.GetString("Aggregate");
                case "SN": return Global.GetString("Synonym");
                case "SO": return Global.GetString("Sequence");
                case "SQ": return Global.GetString("Queue");
                case "TR": return Global.GetString("Trigger");
                case "TT": return Global.GetString("Table Type");
                case "SCHEMA": return Global.GetString("Schema");
                case "DATABASE": return Global.GetString("Database");
                case "TYPE": return Global.GetString("Type");
                case "ASSEMBLY": return Global.GetString("Assembly");
                case "XML SCHEMA COLLECTION": return Global.GetString("XML Schema Collection");
                // An unknown code is returned untrimmed, and null returns null.
                default: return objectType;
            }
        }

        public static string GetObjDependencyName(ObjDependency dependency)
        {
            // Some kinds use fixed Strings resources, while others go through Global.GetString
            // lookups.
            switch (dependency)
            {
                case ObjDependency.Table: return Strings.displayTable;
                case ObjDependency.View: return Strings.displayView;
                case ObjDependency.StoredProc: return Strings.displayStoredProc;
                case ObjDependency.UDF: return Strings.displayUDF;
                case ObjDependency.UDDT: return Strings.displayUDDT;
                case ObjDependency.UDT: return Global.GetString("User-Defined Type");
                case ObjDependency.Assembly: return Global.GetString("Assembly");
                case ObjDependency.Trigger: return Global.GetString("Trigger");
                case ObjDependency.XMLSchemaCollection: return Global.GetString("XML Schema Collection");
                case ObjDependency.PartitionScheme: return Global.GetString("Partition Scheme");
                case ObjDependency.PartitionFunction: return Global.GetString("Partition Function");
                case ObjDependency.Sequence: return Strings.displaySequence;
                case ObjDependency.Synonym: return Global.GetString("Synonym");
                // Any other value, including a new enum member, shows as the localized "Unknown".
                default: return Global.GetString("Unknown");
            }
        }

        /// <summary>CLR functions: FS (scalar), FT (table-valued) and AF (aggregate).</summary>
        public static bool CheckIfCLRType(string typeCode)
        {
            // The code is trimmed first, so "FS " also counts. PC, the CLR stored procedure code,
            // returns true here too.
            switch ((typeCode ?? string.Empty).Trim())
            {
                case "FS":
                case "FT":
                case "AF":
                case "PC":
                    return true;
                default:
                    return false;
            }
        }
    }
}
