/*
 * Filters database partition groups by name, using the raw DBPGNAME column when CaseSensitive is
 * set and LOWER(DBPGNAME) otherwise. Copies go through the copy constructor, and serialization in
 * both directions is handed to ModuleSettings.
 */
using System.Runtime.Serialization;

using Quest.Toad.Settings;

using Quest.Toad.Filter;

namespace Quest.Toad.DB2.Filter
{
    [System.Serializable]
    public sealed class DBPartitionGroupFilterInfo : DB2SqlFilterInfo
    {
        protected override string GetColumnName()
        {
            if (CaseSensitive)
            {
                return "DBPGNAME";
            }
            else
            {
                return "LOWER(DBPGNAME)";
            }
        }

        public DBPartitionGroupFilterInfo() { }
        public DBPartitionGroupFilterInfo(DBPartitionGroupFilterInfo copy) : base(copy) { }
        /// <summary>
        /// No base constructor is named, so the implicit base() call first sets CaseSensitive from
        /// the browser setting; ModuleSettings.CustomDeserializer then fills this instance from
        /// sinfo.
        /// </summary>
        public DBPartitionGroupFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Returns a deep copy of this filter, carrying over its settings.
        /// </summary>
        public override object Clone()
        {
            return new DBPartitionGroupFilterInfo(this);
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
