// Stand-in for the desktop host's publishing: the options of one object to publish that the hub client's wizard sets.
using System;
using System.Collections.Generic;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Trl;

namespace Quest.Toad.Publishing
{
    public partial class PublishingAction
    {
        /// <summary>The kind of file published as an artifact (e.g. "WORKBOOK").</summary>
        public string FileType { get; set; }
        private string objectDisplayName;
        /// <summary>The name the user sees (with the hub's unique ids the object name is an id); the object name when none is set.</summary>
        public string ObjectDisplayName { get { return string.IsNullOrEmpty(objectDisplayName) ? ObjectName : objectDisplayName; } set { objectDisplayName = value; } }
        public string OriginalFileName { get; set; }
        public string FileLocation { get; set; }
        public string[] FileCollection { get; set; }
        /// <summary>The name of the object of the same name found on the hub (empty: none).</summary>
        public string ExistsObjectName { get; set; }
        public void SetExistsObjectName(string name) { ExistsObjectName = name; }
        public bool UseSecuredFolder { get; set; }
        public ITrl SecuredFolderTrl { get; set; }
        public bool IsSupportScriptUniqueID { get; set; }
        public bool EditScript { get; set; }
        public bool CreateDatasetTable { get; set; } = true;
        public bool IsAllRead { get; set; }
        public string Domain { get; set; }
        public List<ConnectMediator> ConnectionMedidators { get; set; }
        /// <summary>The data preparation steps (Quest.FastETL IETLStep[]) and their output.</summary>
        public object[] ETLSteps { get; set; }
        public object ETLOutput { get; set; }
        // Snapshot refresh and script scheduling.
        public bool DoRefresh { get; set; }
        public bool OneTimeRun { get; set; }
        public bool EnableScheduling { get; set; }
        public bool TestRun { get; set; }
        public bool EmailNotifications { get; set; }
        public DateTime SchedulingTimeStart { get; set; }
        public DateTime? SchedulingTimeEnd { get; set; }
        public List<DateTime> SchedulingTimeRefresh { get; set; }
        public int RepetitionValue { get; set; }
        public RepetitionTimeUnit RepetitionTimeUnit { get; set; }

        public PublishingAction Clone() { return (PublishingAction)MemberwiseClone(); }
    }
}
