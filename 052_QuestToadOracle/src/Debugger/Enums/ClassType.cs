namespace Quest.Toad.Oracle.Debugger.Enums
{
    /// <summary>
    /// Defines the available type of class
    /// </summary>
    internal enum ClassType
    {
        /// <summary>
        /// Undefined type
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The numbers are fixed values, so existing members must keep them when others are added.
        /// </summary>
        Procedure = 1,
        Function = 2,
        Package = 3,
        PackageBody = 4,
        Block = 5,
        JavaSource = 6,
        Exception = 7,
        Trigger = 8,
        None = -1
    }
}
