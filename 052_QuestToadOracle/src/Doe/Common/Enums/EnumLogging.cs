/*
 * Logging choice: Default is 0, Logging 1 and NoLogging 2, so an unset value is Default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Common.Enums
{
    public enum EnumLogging
    {
        [GlobalizedName("Default")]
        Default = 0,

        [GlobalizedName("Logging")]
        Logging,
        
        [GlobalizedName("No Logging")]
        NoLogging
    }
}
