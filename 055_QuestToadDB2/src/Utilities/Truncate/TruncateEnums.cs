using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Truncate
{
    /// <summary>
    /// Story: 83748    Task: 126799 [TRUNCATE] TRUNCATE (DB2 for z/OS)
    /// </summary>
    public enum StorageEnum
    {
        /// <summary>
        /// Default is 0, so an unset value carries no explicit storage choice.
        /// </summary>
        [GlobalizedNameAttribute("Default")]
        Default = 0,
        [GlobalizedNameAttribute("Drop storage")]
        DropStorage = 1,
        [GlobalizedNameAttribute("Reuse storage")]
        ReuseStorage = 2
    }

    /// <summary>
    /// Story: 83748    Task: 126799 [TRUNCATE] TRUNCATE (DB2 for z/OS)
    /// </summary>
    public enum TriggersEnum
    {
        /// <summary>
        /// Default is 0, so an unset value carries no explicit trigger choice.
        /// </summary>
        [GlobalizedNameAttribute("Default")]
        Default = 0,
        /// <summary>
        /// The label says "delete triggers" while the member name is just IgnoreTriggers; the label
        /// is the text that is shown.
        /// </summary>
        [GlobalizedNameAttribute("Ignore delete triggers")]
        IgnoreTriggers = 1,
        [GlobalizedNameAttribute("Restrict when delete triggers")]
        RestrictTriggers = 2
    }
}
