/*
 * Holds the texts the SQL Server browser shows for folders, tabs and object kinds. Each property
 * passes its English text as the key to Global.GetString and returns the result. The lookup runs
 * on every read, so nothing here stores a translated value. To add a text, add a property of the
 * same form with its English key.
 */
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Common
{
    /// <summary>
    /// Texts the SQL Server browser shows for its folders, tabs and object kinds.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// The name of the property and the key it looks up can differ; for example
        /// displayServerSecurity looks up "Security".
        /// </summary>
        public static string displayAvailability { get { return Global.GetString("Availability"); } }
        public static string displayAvailabilityReplica { get { return Global.GetString("Availability Replica"); } }
        public static string displayAvailabilityReplicas { get { return Global.GetString("Availability Replicas"); } }
        public static string displayDefault { get { return Global.GetString("Default"); } }
        /// <summary>
        /// "Used By" and "Uses" are the two opposite lists, each with its own text.
        /// </summary>
        public static string displayDepUsedBy { get { return Global.GetString("Used By"); } }
        public static string displayDepUses { get { return Global.GetString("Uses"); } }
        public static string displayExtProperties { get { return Global.GetString("Extended Properties"); } }
        public static string displayLogins { get { return Global.GetString("Logins"); } }
        public static string displayObjPermissions { get { return Global.GetString("Object Permissions"); } }
        public static string displayPermissions { get { return Global.GetString("Permissions"); } }
        public static string displayProgrammability { get { return Global.GetString("Programmability"); } }
        public static string displayProperties { get { return Global.GetString("Properties"); } }
        public static string displayRule { get { return Global.GetString("Rule"); } }
        public static string displaySequence { get { return Global.GetString("Sequence"); } }
        /// <summary>"{0} {1}": the kind of a server object, then its name.</summary>
        public static string displayServerObjectFormat { get { return Global.GetString("{0} {1}"); } }
        public static string displayServerRoles { get { return Global.GetString("Server Roles"); } }
        public static string displayServerSecurity { get { return Global.GetString("Security"); } }
        public static string displayStoredProc { get { return Global.GetString("Stored Procedure"); } }
        public static string displayTable { get { return Global.GetString("Table"); } }
        public static string displayUDDT { get { return Global.GetString("User-Defined Data Type"); } }
        /// <summary>
        /// displayUDF is the singular name of the object kind; displayUDFs below is the "Functions"
        /// folder, so the two are not interchangeable.
        /// </summary>
        public static string displayUDF { get { return Global.GetString("User-Defined Function"); } }
        public static string displayUDFs { get { return Global.GetString("Functions"); } }
        public static string displayView { get { return Global.GetString("View"); } }
    }
}
