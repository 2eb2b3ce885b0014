using Quest.Toad.DB2.Doe.TypeMapping;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.UDDT
{
    public enum SizeUnit
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Byte")]
        None,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Kb")]
        Kb,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Mb")]
        Mb,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Gb")]
        Gb
    };
}
