using System;

namespace Quest.Toad.DB2.Settings
{
    /// <summary>How utility statements are run on z/OS.</summary>
    [Serializable]
    public sealed class UtilityExecutionSettingsZOS
    {
        /// <summary>Stored procedure that runs utility statements (DSNUTILU or DSNUTILV).</summary>
        public string UtilityExecutionProcName { get; set; } = "SYSPROC.DSNUTILU";
    }
}
