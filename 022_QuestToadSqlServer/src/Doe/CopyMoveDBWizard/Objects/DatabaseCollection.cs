/*
 * Collection of database wrappers that can also be looked up by database name.
 */
using System.Collections.ObjectModel;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>The user databases of a server the wizard offers.</summary>
    public sealed class DatabaseCollection : Collection<DatabaseWrapper>
    {
        public DatabaseWrapper this[string name]
        {
            get
            {
                // The search is linear and case-sensitive; the first database with that exact name
                // is returned, and null is returned when none matches.
                foreach (DatabaseWrapper database in this)
                    if (database.DatabaseName == name)
                        return database;
                return null;
            }
        }
    }
}
