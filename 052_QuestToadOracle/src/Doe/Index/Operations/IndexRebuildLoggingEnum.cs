/*
 * Logging is 0, so an unset value is Logging rather than DoNotSpecify.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Doe.Index.Operations
{
    public enum IndexRebuildLoggingEnum
    {
        Logging = 0,
        NoLogging,
        DoNotSpecify
    }
}
