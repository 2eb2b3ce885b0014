/*
 * Reorg utility options: cleanup, dictionary keep or reset, online or offline execution, inplace
 * control and table truncation, each member with a GlobalizedName display text.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.Reorg
{
    /// <summary>
    /// Enum for reorg cleanup options
    /// </summary>
    public enum ReorgCleanupEnum
    {
        /// <summary>
        /// None is 0, so an unset cleanup option reads as None.
        /// </summary>
        [GlobalizedName("None")]
        None,

        [GlobalizedName("All")]
        All,

        [GlobalizedName("Pages")]
        Pages
    }

    /// <summary>
    /// Enum for reorg keep/reset dictionary options
    /// </summary>
    public enum ReorgDictionaryEnum
    {
        [GlobalizedName("Keep")]
        Keep,

        [GlobalizedName("Reset")]
        Reset
    }

    /// <summary>
    /// Online is 0, so a default-initialised mode is Online.
    /// </summary>
    public enum ReorgExecutionMode
    {
        [GlobalizedName("Online")]
        Online,

        [GlobalizedName("Offline")]
        Offline
    }
   
    /// <summary>
    /// Enum for reorg inplace status
    /// </summary>
    public enum ReorgInplaceEnum
    {
        /// <summary>
        /// Start is 0, Stop 1, Pause 2 and Resume 3, so an unset value reads as Start.
        /// </summary>
        [GlobalizedName("Start")]
        Start,

        [GlobalizedName("Stop")]
        Stop,

        [GlobalizedName("Pause")]
        Pause,

        [GlobalizedName("Resume")]
        Resume
    }

    /// <summary>
    /// Undefined is 0, so an unset value stays distinct from both Yes (1) and No (2).
    /// </summary>
    public enum TruncateTable
    {
        [GlobalizedName("Undefined")]
        Undefined,

        [GlobalizedName("Yes")]
        Yes,

        [GlobalizedName("No")]
        No
    }
}
