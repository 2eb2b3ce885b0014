/*
 * Names the DBM and DB parameter kinds and the four comparison outcomes, each outcome tagged with
 * an IconIndex number.
 */
using Quest.Toad.Controls;

namespace Quest.Toad.DB2.CompareDBParameters
{
    public enum ParameterType
    {
        DBM,
        DB
    }

    public enum CompareStatusEnum
    {
        [IconIndex(856)]
        Different,

        [IconIndex(857)]
        Equal,

        [IconIndex(859)]
        SourceOnly,

        [IconIndex(860)]
        TargetOnly
    }
}
