/*
 * Lists the choices for LUW table locking, logging and range partitions, each member paired with a
 * GlobalizedName text. Values count up from 0 in declaration order, so inserting or reordering
 * members changes the integer behind any cast or stored value.
 */
namespace Quest.Toad.DB2.Doe.Table
{
    /// <summary>
    /// This is the type of ILuwTableProperties.Locksize, and Row, as value 0, is the default.
    /// </summary>
    public enum LocksizeEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Row")]
        Row,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Block insert")]
        BlockInsert,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Table")]
        Table
    };

    /// <summary>
    /// This is the type of ILuwTableProperties.LogUOW, and Default is value 0.
    /// </summary>
    public enum LoggingEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Default logging")]
        Default,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Not logged initially")]
        NotLogged,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Activate no logging")]
        Activate
    };

    /// <summary>
    /// Singular and plural forms alternate, so each singular unit has an even value and its plural
    /// the next odd one, for example Year 0, Years 1, Microsecond 12 and Microseconds 13.
    /// </summary>
    public enum PartDurationEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("YEAR")]
        Year,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("YEARS")]
        Years,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MONTH")]
        Month,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MONTHS")]
        Months,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DAY")]
        Day,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("DAYS")]
        Days,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("HOUR")]
        Hour,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("HOURS")]
        Hours,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MINUTE")]
        Minute,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MINUTES")]
        Minutes,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("SECOND")]
        Second,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("SECONDS")]
        Seconds,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MICROSECOND")]
        Microsecond,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MICROSECONDS")]
        Microseconds
    };

    /// <summary>
    /// The five states run from Old at 0 to Remove at 4.
    /// </summary>
    public enum PartStatusEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Old")]
        Old,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("New")]
        New,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Attach")]
        Attach,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Detach")]
        Detach,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Remove")]
        Remove
    };

    /// <summary>
    /// Value is 0 and is the default; MinValue and MaxValue carry the texts MINVALUE and MAXVALUE.
    /// </summary>
    public enum PartValueTypeEnum
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Value")]
        Value,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MINVALUE")]
        MinValue,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("MAXVALUE")]
        MaxValue
    };
}
