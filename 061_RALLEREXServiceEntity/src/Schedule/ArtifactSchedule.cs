/*
 * Data contracts for reading and editing an artifact's refresh schedules. ArtifactScheduleInfo
 * keeps each entry as raw strings, which ArtifactsScheduleEvent parses. ArtifactSchedule wraps a
 * list of entries with a count, a description and a disable flag, and EditArtifactSchedules
 * carries only the flag and the list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.Schedule
{
    /// <summary>
    /// Every field is text. Sequence and RepeatQuantity must be empty or integer strings, since the
    /// event constructor calls int.Parse on them.
    /// </summary>
    [DataContract]
    public class ArtifactScheduleInfo
    {
        [DataMember(Name = "sequence")]
        public string Sequence { get; set; }

        [DataMember(Name = "start_at")]
        public string StartAt { get; set; }

        [DataMember(Name = "end_at")]
        public string EndAt { get; set; }

        [DataMember(Name = "repeat_quantity")]
        public string RepeatQuantity { get; set; }

        [DataMember(Name = "repeat_time_unit")]
        public string RepeatTimeUnit { get; set; }

        [DataMember(Name = "refresh_type")]
        public string RefreshType { get; set; }
    }

    [DataContract]
    public class ArtifactSchedule {
        /// <summary>
        /// Defaults give an empty, enabled schedule with a zero count and an empty description.
        /// </summary>
        public ArtifactSchedule(){
            this.Count = 0;
            this.Description = string.Empty;
            this.Disable = false;
            this.Schedules = new List<ArtifactScheduleInfo>();
		}

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "description")]
        public string Description { get; set; }

        [DataMember(Name = "disable")]
        public bool Disable { get; set; }

        [DataMember(Name = "schedules")]
        public List<ArtifactScheduleInfo> Schedules { get; set; }
    }

    [DataContract]
    public class EditArtifactSchedules
    {
        public EditArtifactSchedules()
        {
            this.Disable = false;
            this.Schedules = new List<ArtifactScheduleInfo>();
        }

        [DataMember(Name = "disable")]
        public bool Disable { get; set; }

        [DataMember(Name = "schedules")]
        public List<ArtifactScheduleInfo> Schedules { get; set; }

    }
}
