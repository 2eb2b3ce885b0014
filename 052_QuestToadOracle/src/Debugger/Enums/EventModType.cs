/*
 * Byte-sized event modifier codes: four kinds, with gaps between their values.
 */
namespace Quest.Toad.Oracle.Debugger.Enums
{
    enum EventModType : byte
    {
        ReportOccurrence = 1,
        ExcludeClass = 6,
        LocationOnly = 7,
        ReportSteps = 10
    }
}
