// The hub client's own code, missing from the sources; written from its callers.
using System;
using System.Data;

namespace Quest.Toad.CloudDB.Trl.SnapshotStatusUtils
{
    /// <summary>Reads schedule columns that may be NULL.</summary>
    public static class Utils
    {
        public static int GetIntValue(IDataReader reader, int index) { return reader.IsDBNull(index) ? 0 : Convert.ToInt32(reader.GetValue(index)); }
        public static string GetStringEmptyValue(IDataReader reader, int index) { return reader.IsDBNull(index) ? string.Empty : Convert.ToString(reader.GetValue(index)); }
        public static DateTime? GetDateTimeValue(IDataReader reader, int index) { return reader.IsDBNull(index) ? (DateTime?)null : Convert.ToDateTime(reader.GetValue(index)); }
    }
}
