/*
 * Internal log severity with two levels, debug and error.
 */
namespace Quest.Reactive
{
    enum LogLevel
    {
        DEBUG,
        ERROR
    }
}
