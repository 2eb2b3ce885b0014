/*
 * Describes an artifact schedule as a disable flag, a description and a list of Schedule entries.
 * Each entry holds a sequence number plus start, end, repeat count, repeat unit and refresh type
 * as strings.
 */
using System.Collections.Generic;

namespace RALLEREX.Web.Model
{
    public class ArtifactSchedule
    {
        public ArtifactSchedule()
        {
            this.disable = false;
        }
        public bool disable { get; set; }
        public string description { get; set; }
        public List<Schedule> schedules { get; set; }
    }

    public class Schedule
    {
        public int sequence { get; set; }
        public string start_at { get; set; }
        public string end_at { get; set; }
        public string repeat_quantity { get; set; }
        public string repeat_time_unit { get; set; }
        public string refresh_type { get; set; }
    }
}
