/*
 * Gives the severities the explicit values 0 to 2, so numeric comparison orders None, Warning,
 * Severe.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.SpaceAdmin.IdentifyExceptions
{
    public enum DB2ExceptionSeverity
    {
        [GlobalizedName("None")]
        None = 0,
        [GlobalizedName("Warning")]
        Warning = 1,
        [GlobalizedName("Severe")]
        Severe = 2
    }
}
