// Own code: how a migration is carried out (the advanced options of a migration project).
using System;

namespace DorleRia.Schema.Common.PlInterfaces
{
    [Serializable]
    public class MigrationExecutionOptions : ICloneable
    {
        public enum ConflictResolutionInd
        {
            Stop,
            Ignore,
            /// <summary>Conflicts are resolved in favour of the source model.</summary>
            SourceModel
        }

        public ConflictResolutionInd ConflictResolution { get; set; }
        /// <summary>Run the migration script at once (else only write it).</summary>
        public bool MigrateObjectsNow { get; set; }
        public bool SaveScript { get; set; }
        public string ScriptPath { get; set; }
        public bool OpenScriptInEditor { get; set; }
        public bool GenerateReport { get; set; }
        public string ReportPath { get; set; }
        public bool AddCompareDetailsToReport { get; set; }
        public bool IgnoreEqualObjects { get; set; }
        public bool AutoResolveConflicts { get; set; }
        public bool AutoShowFromBackground { get; set; }
        /// <summary>Where the tests of migrated routines are written.</summary>
        public string Db2TestPath { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
