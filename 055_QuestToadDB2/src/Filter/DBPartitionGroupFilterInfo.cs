using System.Runtime.Serialization;

using Quest.Toad.Settings;

using Quest.Toad.Filter;

namespace Quest.Toad.DB2.Filter
{
    /// <summary>
    /// Filter for partition groups, matched on DBPGNAME. It has no fields beyond the base name
    /// filter.
    /// </summary>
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
        public DBPartitionGroupFilterInfo(SerializationInfo sinfo, StreamingContext sc)
        {
            ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Returns a fresh filter with default settings. Nothing is carried over from this
        /// instance.
        /// </summary>
        public override object Clone()
        {
            return new DBPartitionGroupFilterInfo();
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            ModuleSettings.CustomSerializer(this, info, context);
        }
    }
}
