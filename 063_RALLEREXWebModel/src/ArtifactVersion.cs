/*
 * Groups plain request shapes keyed by artifact and object names. They cover an object's
 * connection details, a key update for an object, the names needed to drop a shared key, and a
 * link to another artifact with its relationship.
 */
namespace RALLEREX.Web.Model
{
    public class XQueryObjectInfo
    {
        public string database_name { get; set; }
        public string database_type { get; set; }
        public string authentication_type { get; set; }
        public string object_name { get; set; }
        public string object_type { get; set; }
        public string hub_configuration { get; set; }
        public string key_type { get; set; }
    }

    public class OLAKeyInfo
    {
        public string artifact_key { get; set; }
        public string database_name { get; set; }
        public string object_name { get; set; }
        public string credentials { get; set; }
        public bool apply_to_other { get; set; }
        /// <summary>
        /// old_key_type uses the AuthKeyType enum, while XQueryObjectInfo carries key_type as a
        /// string.
        /// </summary>
        public AuthKeyType old_key_type { get; set; }
    }

    public class DropSharedKeyInfo
    {
        public string artifact_key { get; set; }

        public string object_database_name { get; set; }
        public string object_name { get; set; }

        public string shared_key_database_name { get; set; }
        public string shared_key_name { get; set; }
    }

    public class LinkDetail
    {
        public string linked_artifact_key { get; set; }
        public string relationship { get; set; }
    }
}
