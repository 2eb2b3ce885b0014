/*
 * Lists LUW tablespace choices: start or stop, tablespace type, page size, container type and
 * storage management, each member labelled by GlobalizedName except TSType.STANDARD.
 */
namespace Quest.Toad.DB2.Doe.Tablespace
{
    public enum StartStopEnum { 
        
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Start")]
        Start, 
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Stop")]
        Stop };

    /// <summary>
    /// STANDARD is value 4, after the four labelled types.
    /// </summary>
    public enum TSType
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Regular")]
        REGULAR,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Large")]
        LARGE,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("System temporary")]
        SYSTEM_TEMPORARY,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("User temporary")]
        USER_TEMPORARY,
        // names the DB2 plug-in uses
        STANDARD,
    }
    /// <summary>
    /// The members start with an underscore because a C# identifier cannot begin with a digit; _4KB
    /// is 0 and _32KB is 3.
    /// </summary>
    public enum TSPageSize
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("4KB")]
        _4KB,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("8KB")]
        _8KB,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("16KB")]
        _16KB,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("32KB")]
        _32KB
    }

    public enum TSContainerType
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("File")]
        File,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Device")]
        Device
    }
    public enum TSManagedBy
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("System")]
        SYSTEM,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Database")]
        DATABASE
    }

    /// <summary>
    /// SYSTEM and DATABASE have the same values, 0 and 1, as in TSManagedBy, so a cast between the
    /// two enums keeps them; AUTOMATIC, at 2, has no counterpart.
    /// </summary>
    public enum TSManagedByAuto
    {
        [Quest.Toad.GlobalizedProperties.GlobalizedName("System")]
        SYSTEM,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Database")]
        DATABASE,
        [Quest.Toad.GlobalizedProperties.GlobalizedName("Automatic storage")]
        AUTOMATIC
    }
}
