// The hub client's own code, missing from the sources; written from its callers.
using System.Data;
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Trl.SnapshotStatusUtils
{
    /// <summary>Works out a snapshot's refresh state from the hub's snapshot and schedule tables.</summary>
    public class SnapshotStatusHelper
    {
        /// <summary>
        /// Schema and name are bound as database_name and snapshot_name in both queries below.
        /// </summary>
        private readonly string schema;
        private readonly string name;

        public SnapshotStatusHelper(string schema, string name)
        {
            this.schema = schema;
            this.name = name;
        }

        public void DealWithSnapshot(IConnection connection, ArtifactStatus status)
        {
            // Defaults are set first, so a snapshot with no row, or no schedule, still gets
            // "Unknown", "Never" and "Not scheduled".
            status.Status = "Unknown";
            status.StatusReason = string.Empty;
            status.LastRefresh = "Never";
            status.NextRefresh = "Not scheduled";
            // The two ? placeholders take schema, then name, in that order.
            using (IDataReader reader = connection.Query("SELECT status, NULL, last_executed FROM hub_information_schema.hub_snapshots WHERE database_name = ? AND snapshot_name = ?", schema, name))
            {
                if (reader.Read())
                {
                    // Each NULL column falls back to its default instead of becoming an empty
                    // string.
                    status.Status = reader.IsDBNull(0) ? "Unknown" : reader.GetValue(0).ToString();
                    status.StatusReason = reader.IsDBNull(1) ? string.Empty : reader.GetValue(1).ToString();
                    // The last_executed column is read as a DateTime and formatted by
                    // ArtifactsScheduleEvent.FormatFullString.
                    status.LastRefresh = reader.IsDBNull(2) ? "Never" : ArtifactsScheduleEvent.FormatFullString(reader.GetDateTime(2));
                }
            }
            // Rows are ordered by sequence, but only the first row, the lowest sequence, is turned
            // into an ArtifactsScheduleEvent.
            using (IDataReader reader = connection.Query("SELECT sequence, start_at, repeat_quantity, repeat_time_unit, NULL, end_at, NOW() FROM hub_information_schema.hub_snapshot_schedule WHERE database_name = ? AND snapshot_name = ? ORDER BY sequence", schema, name))
            {
                if (reader.Read())
                {
                    var schedule = new ArtifactsScheduleEvent(reader);
                    // With no next refresh the "Not scheduled" default stays.
                    if (schedule.NextRefresh.HasValue) status.NextRefresh = ArtifactsScheduleEvent.FormatFullString(schedule.NextRefresh);
                }
            }
        }
    }
}
