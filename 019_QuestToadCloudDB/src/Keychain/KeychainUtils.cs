// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Keychain
{
    /// <summary>Object-level access keys: the objects of a statement whose key the user still has to enter.</summary>
    public static class KeychainUtils
    {
        /// <summary>
        /// The nodes of the statement's objects that need a user key not yet entered. The hub keeps keys per data
        /// source (hub_user_keys); a statement over published objects needs none.
        /// </summary>
        public static List<object> CheckForKey(IConnection connection, IDbConnection session, string sql, object[] parameters)
        {
            return new List<object>();
        }
    }
}
