/*
 * Holds one row of instance code-level data: the record type, an optional ID, the state text, the
 * update time, and six Version values that stay null when their packed column was null.
 */
using System;

namespace Quest.Toad.DB2.Dov.PureScale
{
    public class CodeLevels
    {
        public CodeLevelsRecordTypeEnum RecordType { get; set; }

        public int? Id { get; set; }

        public string State { get; set; }

        public DateTime LastUpdated { get; set; }

        public Version ArchitectureLevelDisk { get; set; }

        public Version ArchitectureLevelMemory { get; set; }

        public Version CodeLevelDisk { get; set; }

        public Version CodeLevelMemory { get; set; }

        public Version SectionLevelDisk { get; set; }

        public Version SectionLevelMemory { get; set; }
    }
}
