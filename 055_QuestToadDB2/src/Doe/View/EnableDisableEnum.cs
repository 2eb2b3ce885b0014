/*
 * Chooses statistics on all or on key columns, and Enable or Disable; All and Enable are each 0.
 */
namespace Quest.Toad.DB2.Doe.View
{
    public enum ColumnStatsEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("On all columns")]
        All,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("On key columns")]
        Key
    };

    public enum EnableDisableEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Enable")]
        Enable,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Disable")]
        Disable
    };
}
