using Quest.Toad.DB2.Doe;

namespace Quest.Toad.DB2.Utilities.RollForward
{
    /// <summary>The point in time a roll forward stops at (yyyy-mm-dd-hh.mm.ss[.nnnnnn]).</summary>
    public sealed class DateTimeEditPropertyControl : TextPropertyControl
    {
    }
}
